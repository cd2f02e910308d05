/*
 * Loads a stage from a binary .btb file under StreamingAssets/StreamStage and sets up the scene
 * around it. LoadStage builds the path and hands it to DataReader.Load with LoadStageFromStream as
 * callback. That method reads the header fields in a fixed order, gated by the file's version
 * string. It then passes the rest of the stream to RoadManager and, for fixed stages, to ItemGroup
 * objects. Afterwards it applies render settings and light, starts repeating timers, loads the
 * skybox in Base view and initialises the UI. Start must run before LoadStage, and OnDestroy
 * cancels the timers.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using dradevan.Road;
using dradevan.Item;
using dradevan.Data;
using System.IO;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class ParentBLL : MonoBehaviour
{
    public Light directionLight;
    //管理道路类
    public RoadManager roadManager = null;
    //管理道具类
    public ItemManager itemManager = null;
    //管理玩家类
    public PlayerManager playerManager = null;

    //主镜头
    public Camera mainCamera;
    [HideInInspector]
    public Enum_StageJointModel jointModel;
    //-----------------------------------天空盒____
    [HideInInspector]
    public Enum_Sky skyboxType;


    //=======================================胜利条件
    [HideInInspector]
    public Enum_WinType winType;
    [HideInInspector]
    public Enum_StartRoadType startRoadType;
    /// <summary>
    /// Stage length read from the file, or 1000 for versions before 1.04; exposed through
    /// stageDistance.
    /// </summary>
    int iStageDistance;

    public GameObject objBaseViewParent = null;

    //=======================进度条----
    public ProgressBar scriptProgressBar;

    string strStagePath = string.Empty;

    [HideInInspector]
    protected Enum_SoundBack soundBackType = Enum_SoundBack.None;
    [HideInInspector]
    public Enum_RenderSetting renderSetting = Enum_RenderSetting.CityCloudy;
    protected string strParam1 = "0";   //通关条件参数1，距离
    protected string strParam2 = "0";   //通关条件参数2，道具，杀敌数
    /// <summary>
    /// Numeric forms of strParam1 and strParam2, set by LoadStageFromStream according to winType.
    /// </summary>
    protected int iParam1;
    protected int iParam2;

    SkyboxManager sky = null;

    #region -----关联QTE邻接表‘s_1.4’------
    /// <summary>
    /// Distances of QTE marks read from the file, kept in ascending order.
    /// </summary>
    public List<int> listQTEDistance;
    #endregion


    public int stageDistance
    {
        get { return iStageDistance; }
    }

    #region Unity函数

    #region Start

    protected virtual void Start()
    {
        strStagePath = Path.Combine(Application.streamingAssetsPath, "StreamStage");
    }
    #endregion

    #region OnDestory
    protected virtual void OnDestroy()
    {
        CancelInvoke();
    }
    #endregion



    #endregion

    #region 设置方向光
    /// <summary>
    /// Reads row (int)type of ConstValue.arrRenderSetting. Columns 9–11 are 0–255 colour channels
    /// scaled to 0–1, and column 12 is intensity in hundredths, so 80 gives 0.8. Without a light it
    /// does nothing.
    /// </summary>
    protected void SetDirectionLight(Enum_RenderSetting type)
    {
        if (null == directionLight)
        {
            return;
        }
        int index = (int)type;

        float color_r = ConstValue.arrRenderSetting[index, 9] / 255f;
        float color_g = ConstValue.arrRenderSetting[index, 10] / 255f;
        float color_b = ConstValue.arrRenderSetting[index, 11] / 255f;
        directionLight.color = (new Color(color_r, color_g, color_b));

        float intensity_ = ConstValue.arrRenderSetting[index, 12] / 100f;//使用缩小100，才能正常调节

        directionLight.intensity = intensity_;
    }
    #endregion

    #region Manager

    /// <summary>
    /// Loads a prefab from the Game pool and parents it under objBaseViewParent when set, otherwise
    /// under this object, with zero position and unit scale. Returns null if loading failed.
    /// </summary>
    protected Transform LoadManagerPrefab(string prefabName)
    {
        Transform trans = ObjectManager.LoadPrefab(Enum_PoolName.Game.ToString(), prefabName, transform);//加载ItemManager
        if (trans != null)
        {
            if (null == objBaseViewParent)
            {
                trans.parent = transform;
            }
            else
            {
                trans.parent = objBaseViewParent.transform;
            }
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            trans.name = prefabName;
        }
        return trans;
    }

    #endregion



    #region 加载关卡

    /// <summary>
    /// 通过解析包实现加载关卡
    /// </summary>
    /// <param name="name"></param>
    /// <param name="model"></param>
    public void LoadStage(string name, Enum_ViewModel model)
    {
        // A null or empty name is ignored; otherwise .btb is appended, so callers pass the stage
        // name without extension.
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        name = name + ".btb";

        // strStagePath is only filled in Start; if this runs earlier, the path is just the file
        // name.
        string path = System.IO.Path.Combine(strStagePath, name);

        List<object> listParam = new List<object>();
        // The view model travels boxed at index 0 for LoadStageFromStream to read back.
        listParam.Add(model);
        DataReader.Load(path, this, LoadStageFromStream, listParam);
    }

    /// <summary>
    /// 通过解析二进制实现加载关卡的具体方法
    /// </summary>
    /// <param name="r"></param>
    /// <param name="listParam">List<object>0.Enum_ViewModel</param>
    void LoadStageFromStream(System.IO.BinaryReader r, List<object> listParam)
    {
        Enum_ViewModel source = (Enum_ViewModel)(int)listParam[0];
        //-------------------------------------------------------------
        float BTB_Version = float.Parse(r.ReadString(), CultureInfo.InvariantCulture);
        // Every read below consumes the stream in file order, so a field must be read even when
        // its value is discarded. Skipping one would misalign every field after it.
        if (BTB_Version >= 1.04f)
        {
            iStageDistance = r.ReadInt16();
        }
        else
        {
            iStageDistance = 1000;//默认为1000
        }

        string type = r.ReadString();
        skyboxType = (Enum_Sky)(System.Enum.Parse(typeof(Enum_Sky), type));
        if (BTB_Version > 1.02f)
        {
            type = r.ReadString();
            renderSetting = (Enum_RenderSetting)(System.Enum.Parse(typeof(Enum_RenderSetting), type));
        }
        // The sky and render values just read are replaced by fixed ones; the reads above still
        // advance the stream.
        skyboxType = Enum_Sky.CitySunny;
        renderSetting = Enum_RenderSetting.NSNS_Sunny;

        //读入背景音

        if (BTB_Version >= 1.05f)
        {
            // The sound name is read only to advance the stream, then replaced by Back_City as in
            // the older-version branch.
            type = r.ReadString();
            soundBackType = (Enum_SoundBack)System.Enum.Parse(typeof(Enum_SoundBack), type);
            soundBackType = Enum_SoundBack.Back_City;
        }
        else
        {
            soundBackType = Enum_SoundBack.Back_City;
        }

        if (BTB_Version >= 1.06f)
        {
            byte startType = r.ReadByte();
            // A start type other than None makes the straight manager build a camera path group
            // before the road data is parsed.
            startRoadType = (Enum_StartRoadType)startType;
            if (Enum_StartRoadType.None != startRoadType)
            {
                roadManager.scriptStraightManager.CreateCameraPathGroup(startRoadType);
            }
        }
        if (BTB_Version >= 1.1f)
        {
            // From version 1.1 a signed byte selects the stage mode; older files always get 普通关卡.
            int stageMode = r.ReadSByte();
            Enum_StageMode theStageMode = (Enum_StageMode)stageMode;
            ConstValue.SetStageMode(theStageMode);
            if (ConstValue.attrStageMode == Enum_StageMode.答题模式)
            {
                // 答题模式 files hold a signed-byte count followed by that many 16-bit distances. 手势模式
                // has the same list only from 1.11. Both then tell the UI to place the QTE
                // markers.
                int count = r.ReadSByte();
                for (int i = 0; i < count; i++)
                {
                    listQTEDistance.Add(r.ReadInt16());
                    // The list is re-sorted after each add, so it is ascending when the loop ends.
                    listQTEDistance.Sort();
                }
                GameMainBLL.ins.uiRootBLL.SetBiaoJi_QTE_Sign();
            }
            else if (ConstValue.attrStageMode == Enum_StageMode.手势模式)
            {
                if (BTB_Version >= 1.11f)
                {
                    int count = r.ReadSByte();
                    for (int i = 0; i < count; i++)
                    {
                        listQTEDistance.Add(r.ReadInt16());
                        listQTEDistance.Sort();
                    }
                }

                GameMainBLL.ins.uiRootBLL.SetBiaoJi_QTE_Sign();
            }
        }
        else
        {
            ConstValue.SetStageMode(Enum_StageMode.普通关卡);
        }

        Debug.LogError(BTB_Version + " >>>>>>>>>" + ConstValue.attrStageMode);
        type = r.ReadString();
        // Enum.Parse throws on a name not in the enum, which stops the rest of the load.
        winType = (Enum_WinType)(System.Enum.Parse(typeof(Enum_WinType), type));

        type = r.ReadString();
        jointModel = (Enum_StageJointModel)(System.Enum.Parse(typeof(Enum_StageJointModel), type));

        strParam1 = r.ReadString();
        // Empty parameters become "0" so the int.Parse calls below always get a number.
        if (string.IsNullOrEmpty(strParam1))
        {
            strParam1 = "0";
        }

        strParam2 = r.ReadString();
        if (string.IsNullOrEmpty(strParam2))
        {
            strParam2 = "0";
        }
        //-------------------------------------------------------------


        roadManager.ParseFromStream(r, jointModel, BTB_Version);
        // RoadManager has just consumed its part of the stream. For Fixed stages the item groups
        // follow, each parsed against the straight segments RoadManager built; Random stages read
        // nothing more here.
        switch (jointModel)
        {
            case Enum_StageJointModel.Fixed:
                {
                    //------------------------读取固定关卡方式---------------------

                    List<StraightGroup> listStraight = roadManager.scriptStraightManager.GetStraightList();
                    // A 16-bit group count comes first, then one block per ItemGroup taken from
                    // the item pool.
                    int itemGroupCount = r.ReadInt16();
                    Transform itemGroupTrans = null;
                    string prefabName = "ItemGroup";
                    for (int i = 0; i < itemGroupCount; i++)
                    {
                        itemGroupTrans = ItemManager.GetItem(prefabName, itemManager.transform);
                        if (!itemGroupTrans)
                            continue;
                        ItemGroup itemGroupScript = itemGroupTrans.GetComponent<ItemGroup>();
                        if (itemGroupScript)
                        {
                            itemGroupScript.ParseStream(r, listStraight);
                        }
                    }
                    // Road connections and the starting group are set up only after all item
                    // groups are placed.
                    roadManager.UpdateRoadConnect();
                    roadManager.InitStartDiWuGroup(source);
                }
                break;
            case Enum_StageJointModel.Random:
                {
                    break;
                }
        }



        GodBLL.SetRenderSetting(renderSetting);

        SetDirectionLight(renderSetting);

        // Parses only the parameters each win type uses. For example, Distance with strParam1
        // "1500" sets iParam1 to 1500, while EarnItem and KillEnemyNum also set iParam2.
        switch (winType)
        {
            case Enum_WinType.Base:
            case Enum_WinType.Distance:
                iParam1 = int.Parse(strParam1);
                break;
            case Enum_WinType.EarnItem:
            case Enum_WinType.KillEnemyNum:
                iParam1 = int.Parse(strParam1);
                iParam2 = int.Parse(strParam2);
                break;
            case Enum_WinType.TotalKillEnemy:
                iParam1 = int.Parse(strParam1);
                break;
            default:
                break;
        }
        if (Enum_WinType.Base != winType)
        {
            // Any win type other than Base calls CheckWinCondition every second after a one-second
            // delay. The call is made by name, so that method must exist on the runtime class.
            InvokeRepeating("CheckWinCondition", 1.0f, 1.0f);//定时检查胜利条件是否满足
        }
        // && binds tighter than ||, so Base always starts progress updates and Distance only when
        // a progress bar is assigned. Updates run every 0.5 s.
        if (Enum_WinType.Base == winType || Enum_WinType.Distance == winType && null != scriptProgressBar)
        {
            InvokeRepeating("UpdateStageProgress", 1.0f, 0.5f);
        }
        // The skybox loads only for the Base view model.
        if (Enum_ViewModel.Base == GameMainBLL.viewModel)
        {
            LoadSkybox();
        }

        GameMainBLL.ins.uiRootBLL.InitStart_UI();

    }
    #endregion
    /// <summary>
    /// Always loads the CitySunny skybox prefab from Resources and parents it like the managers,
    /// keeping the prefab's local position and rotation. It then links its SkyboxManager to the
    /// main camera. A missing prefab leaves sky null.
    /// </summary>
    void LoadSkybox()
    {
        string skyPath = ConstTools.GetPrefabPath("CitySunny", Enum_PrefabType.Skybox);
        GameObject skybox = Resources.Load(skyPath) as GameObject;
        if (skybox)
        {
            GameObject sk = Instantiate(skybox) as GameObject;
            if (objBaseViewParent == null)
            {
                sk.transform.parent = transform;
            }
            else
            {
                sk.transform.parent = objBaseViewParent.transform;
            }
            sk.transform.localPosition = skybox.transform.localPosition;
            sk.transform.localRotation = skybox.transform.localRotation;
            sk.transform.localScale = Vector3.one;
            sk.name = "Skybox";
            sky = sk.GetComponent<SkyboxManager>();
            if (sky)
            {
                sky.mainCamera = mainCamera;
                sky.InitDeltaPosition();
            }
        }
    }

    /// <summary>
    /// Does nothing when no skybox was loaded.
    /// </summary>
    public void EnableSkyScript(bool enabled)
    {
        if (null != sky)
            sky.enabled = enabled;
    }

    /// <summary>
    /// 显示或隐藏摄像机
    /// </summary>
    /// <param name="show"></param>
    public void ShowHideCamera(bool show)
    {
        mainCamera.enabled = show;

        // The light is toggled together with the camera when one is assigned.
        if (directionLight != null)
            directionLight.enabled = show;
    }


}
