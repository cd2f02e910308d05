using UnityEngine;

/// <summary>
/// 道具界面的根 (DaoJuUiRoot_* 预制)
/// </summary>
public class DaoJuUiRoot : MonoBehaviour
{
    public enum EnumTypeEnter
    {
        None,
        DaoJu_ShengJi,  //进入道具升级
    }
    public static EnumTypeEnter typeEnter = EnumTypeEnter.None;

    public const int levelFinal = 3;    //道具最高等级
}
