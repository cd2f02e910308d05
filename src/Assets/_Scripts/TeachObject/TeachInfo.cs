/*
 * Scene marker that defines one tutorial step for TeachBLL, which matches it by group and step;
 * type chooses how the step is presented, and the remaining fields are used only by some types.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan;

[AddComponentMenu("BTB/TeachInfo")]
public class TeachInfo : MonoBehaviour 
{
    public enum HandOffsetType
    {
        Base,
        PlayerSet
    }

    public enum TeachType
    {
        GiveMoney,
        Button,
        Dialog,
        Button_3D
    }

    public Enum_TeachGroup group;
    public int step;

    public HandOffsetType handType;


    public Vector3 v3HandOffset = new Vector3();
    public Vector3 v3HandRotate = new Vector3();

    public TeachType type;
    public int iGiveMoneyNum;

    /// <summary>
    /// GiveMoney splits this on '|' into two lines; Dialog shows it whole.
    /// </summary>
    public string strGiveMoneyInfo = string.Empty;

    public string strDescribe = string.Empty;
    public Vector2 v2DescribeOffset = new Vector2();



    public Camera cameraSelf;

    public List<GameObject> objNeedShow;

    public int iBlackRate;

    void Start()
    {

    }
}
