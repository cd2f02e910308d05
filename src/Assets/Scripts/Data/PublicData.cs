/*
 * Holds the player's saved economy and inventory: gold, diamonds, achievement points, account
 * level and experience, and an array of 143 item counts. Each value is kept in encoded form and
 * written to PlayerPrefs as soon as it changes. Construction settles the encoding key first and
 * then loads the saved values, so every later read goes through Decode. Item changes go through
 * the ChangeItemNum family: gold kinds are moved to the gold counter, trial items can open a
 * role-trial prompt and are capped at 9, and the result is stored and optionally shown as a popup.
 * The same object also carries configuration tables, a fixed role attribute table, badge checks,
 * pack granting and view-opening helpers. Many of its lookups read through the shared
 * GodBLL.publicData instance rather than through this object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using static Umeng.GA;
using Debug = dradevan.Tools.Debug;



/// <summary>
/// Encode, Decode, iKeyIndex, CreateKey and GetKeyByIndex are used here through the EncryptionData
/// base and are not declared in this class.
/// </summary>
public class PublicData : EncryptionData  {

    /// <summary>
    /// 对象的引用
    /// </summary>
    public LiBaoPushBLL liBaoPushBLL;

    /// <summary>
    /// The currency and account backing fields hold encoded values, never plain numbers. Read them
    /// only through the attr properties or through Decode.
    /// </summary>
    private int iJinBi;
    private int iGouYu;
    /// <summary>
    /// Holds the encoded count for each item, indexed by the integer value of Enum_ItemID.
    /// LoadItemNum allocates 143 slots, so any id of 143 or more is out of range.
    /// </summary>
    private int[] arrItemNum;
    private int iChengJiu;
    /// <summary>
    /// InitData replaces this initial value with Load, which stores either the saved encoded level
    /// or Encode(0).
    /// </summary>
    private int iAccountLevel = 11;
    private int iAccountExp;

    /// <summary>
    /// The happy-endless values are kept encoded in memory only. InitData resets them to Encode(0)
    /// on every construction, and their setters never call Save.
    /// </summary>
    private int iHappyEndlessTime;
    private int iHappyEndlessMaxTime;
    private int iHappyPoint;
    private int iHappyReviveNum;

    /// <summary>
    /// Judge_ShiYong_TurnTo sets this role type, and TurnTo_Role_View reads it later when the
    /// player confirms the trial prompt. Both calls must therefore reach the same instance.
    /// </summary>
    private RoleData.NSNS_FormType tempRoleType = RoleData.NSNS_FormType.Lgn;

    // 开始游戏的效果 例如1---2 或 音效/特效
    public Enum_StartGame_Effect enumStartGameEffect = Enum_StartGame_Effect.None;

    /// <summary>
    /// 1.金币: 300大于>  100中于>  50小于>  1
    /// </summary>
    public int attrJinBi
    {
        // Encodes the value and persists it under KeyMoneyNum right away. Save also calls
        // PlayerPrefs.Save, so every assignment writes to disk.
        set{
            iJinBi = Encode(value);
            Save(Enum_PlayerPrefsKey.KeyMoneyNum, iJinBi);
        }
        // Decodes on every read; no plain copy is cached anywhere.
        get{
            return Decode(iJinBi);
        }
    }
    public int attrGouYu
    {
        // Uses the same encode-and-save path as gold, under KeyGouYuNum. The log line reads the
        // value through GodBLL.publicData before the assignment replaces it.
        set{
            ConstTools.LogError("GodBLL.publicData.attrGouYu " + GodBLL.publicData.attrGouYu);
            iGouYu = Encode(value);
            Save(Enum_PlayerPrefsKey.KeyGouYuNum, iGouYu);
        }
        get{
            return Decode(iGouYu);
        }
    }
    public int attrChengJiu
    {
        // Persisted under KeyChengJiuNum. ChengJiu_Add and ChengJiu_Cut are the checked ways to
        // change it.
        set{
            iChengJiu = Encode(value);
            Save(Enum_PlayerPrefsKey.KeyChengJiuNum, iChengJiu);
        }
        get{
            return Decode(iChengJiu);
        }
    }
    public int attrAccountLevel
    {
        // Persisted under KeyAccountLevel, in the same encoded form that Load restores.
        set{
            iAccountLevel = Encode(value);
            Save(Enum_PlayerPrefsKey.KeyAccountLevel, iAccountLevel);
        }
        get{
            return Decode(iAccountLevel);
        }
    }
    public int attrAccountExp
    {
        // Persisted under KeyAccountExp and decoded on every read.
        set{
            iAccountExp = Encode(value);
            Save(Enum_PlayerPrefsKey.KeyAccountExp, iAccountExp);
        }
        get{
            return Decode(iAccountExp);
        }
    }

    ///<summary> 力量试炼值</summary>
    public int attrHappyEndlessTime
    {
        // Encoded but never saved, so the value lasts only as long as this object.
        set{
            iHappyEndlessTime = Encode(value);
        }
        get{
            return Decode(iHappyEndlessTime);
        }
    }
    ///<summary> 力量试炼距离最大</summary>
    public int attrHappyEndlessMaxTime
    {
        set{
            iHappyEndlessMaxTime = Encode(value);
        }
        get{
            return Decode(iHappyEndlessMaxTime);
        }
    }
    ///<summary> 力量试炼积分值</summary>
    public int attrHappyPoint
    {
        set{
            iHappyPoint = Encode(value);
        }
        get{
            return Decode(iHappyPoint);
        }
    }

    ///<summary> 力量试炼复活次数</summary>
    public int attrHappyReviveNum
    {
        set{
            iHappyReviveNum = Encode(value);
        }
        get{
            return Decode(iHappyReviveNum);
        }
    }


    /// <summary>
    /// 冲客升级需要的金币  [默认为0]
    /// [冲客类别,冲客等级]
    /// </summary>
    private int[,] data_LevelUp_JinBi =new int[5,5]{
            {0,99,299,2999,5999},
            {0,99,299,2999,5999},
            {0,99,299,2999,5999},
            {0,99,299,2999,5999},
            {0,99,299,2999,5999},
    };
    /// <summary>
    /// 失误的伤害值
    /// </summary>
    public static float[,] fRoleAttribute = new float[5,5]{
        {0,2,5,8,10},
        {0,0.5f,1,1.5f,2},
        {0,0.5f,1,1.5f,2},
        {0, 0.2f,0.4f,0.6f,0.8f},
        {0, 0.2f,0.4f,0.6f,0.8f},
    };

    /// <summary>
    /// 购买角色费用种类,和价钱
    /// </summary>
    public int[] data_BuyRole = new int[5];
    /// <summary>
    /// 角色属性区
    /// </summary>
    public enum Enum_RoleAttrIndex{
        /// <summary>
        /// These values are column indexes into arrRoleAttr. Any change to their order must be
        /// matched in every row of that table.
        /// </summary>
        ID = 0,    // 角色编号
        Name = 1,   // 角色名
        HeadSprite = 2,
        SpeedUp_Time = 3, //时间延长能力
        SkillSpeed = 4,   //冲刺速度
        MaxLevel = 5,   //最大等级  
        Skill_ID_1 = 6, //技能1
        Skill_ID_2 = 7, //技能2
        /// <summary>
        /// The strings in this column are numbers of Enum_GoldOrDiamond, parsed by
        /// GetBuyRolePayType.
        /// </summary>
        Type_Buy = 8,  //购买类型
        Price_Buy = 9,    //购买价格
        Type_LevelUp = 10,   //升级类型
        /// <summary>
        /// This column holds one price for each level step, separated by '*'. GetRoleAttr splits it
        /// when asked for this index.
        /// </summary>
        Price_LevelUp = 11,    //升级价格
        /// <summary>
        /// GetRoleBuyType parses this column as Enum_ChongKeType.
        /// </summary>
        ChongKeType = 12,   // 冲客类型
        ZuanshiNum_OneKeyFull = 13,  //一键满级的钻石数
        ChongkeDescribe_Main = 14,
        ChongkeDescribe2 = 15,
    };

    /// <summary>
    /// Each row belongs to one role, indexed by the integer value of RoleData.NSNS_FormType, and
    /// each column to one Enum_RoleAttrIndex value. Every cell is a string, parsed when needed by
    /// GetRoleAttr and its callers. Rows that have only one skill keep string.Empty in Skill_ID_2.
    /// There are seven rows, so a form type of 7 or more throws IndexOutOfRangeException.
    /// </summary>
    public static string[,] arrRoleAttr = {
        {"0",  "李教练",     "head_6", "5", "26", "5","801",string.Empty, "1","1",    "1","2000*3000*9000*15000",    "0","1500", "美女健身教练，你还是胖子因为你还没遇到她", "所有道具时间延长" },
        {"1",  "广场舞大妈", "head_3", "5", "28", "5","101",string.Empty, "5","16",   "1","3000*7000*12000*20000",   "0","1500", "在广场舞大妈出现时不由自主的会吸引周围的目光。", "冲刺带磁铁" },
        {"2",  "理工男",     "head_4", "5", "32", "5","201",string.Empty, "3","100",  "1","2000*6000*11000*18000",   "1","1500", "智商碾压型冲客。人的自豪感很多都是来自于自身最好的东西", "免费使用记录仪" },
        {"3",  "乐小白",     "head_5", "5", "28", "5","301","302",         "1","15000","1","3000*7000*12000*20000",   "0","1500", "年轻给予小白无尽的活力。快乐给她带来更多的财富", "免费进行高级冲刺" },
        {"4",  "嘻哈男孩",   "head_7", "5", "30", "5","401",string.Empty, "4","2",    "2","100*300*500*800",         "1","1500", "呦呦切克闹！Hip-hop之力附体。", "冲刺带护盾" },
        {"5",  "欢乐主播",   "head_8", "5", "30", "5","501",string.Empty, "1","20000","1","2000*6000*11000*18000",   "1","1500", "还在担心时间不够吗。冲刺就能补充剩余时间，女主播带给你无尽的乐趣。", "冲刺增加时间" },
        {"6",  "兔女郎",     "head_9", "3", "32", "5","601",string.Empty, "2","1500", "2","100*300*500*800",         "1","1500", "兔女郎给你带来无与伦比的爽快感。冲刺一次觉得不爽？那就两次，三次。最多可以拥有五次冲刺机会！", "连续冲刺多次" },
    };


    ///<summary> 取得当前金币数 </summary>
    public delegate_JinBi_Add On_JinBi_Add;
    /// <summary>
    /// JinBi_Add invokes this after gold has been updated, so handlers read the new total.
    /// </summary>
    public delegate void delegate_JinBi_Add();
    ///<summary> 减少金币数 </summary>
    public delegate_JinBi_Cut On_JinBi_Cut;
    /// <summary>
    /// JinBi_Cut invokes this only when the cut succeeds, after the subtraction.
    /// </summary>
    public delegate void delegate_JinBi_Cut();
    ///<summary> 选择抛字模式 </summary>
    public bool is_popupLabel = false;

    /// <summary>
    /// 枚举 付费类型(现金/金币)
    /// </summary>
    public enum Enum_GoldOrDiamond
    {
        /// <summary>
        /// The numeric values must match the Type_Buy and Type_LevelUp strings in arrRoleAttr,
        /// which are read with Enum.Parse. For example, "5" parses to StarUnlock and "1" parses to
        /// Gold.
        /// </summary>
        None = 0,
        Gold = 1,
        Diamond = 2,
        RolePiece = 3,
        LoginGet = 4,
        StarUnlock = 5,
    }

    /// <summary>
    /// 杂项表 数据列表
    /// </summary>
    public MissionOther_Node_33[] missionOther;

    /// <summary>
    ///  关卡表 教程关信息
    /// </summary>
    public StageStar_Node StageStar_Node_Teach;

    /// <summary>
    /// 道具成长界面列表
    /// </summary>
    public List<DaoJu_Node_33> list_DaoJu_ShengJi = new List<DaoJu_Node_33>();
    /// <summary>
    /// 道具列表------> 摆摊界面列表
    /// </summary>
    public List<DaoJu_Node_33> list_DaoJu_ChuShou = new List<DaoJu_Node_33>();
    /// <summary>
    /// 道具列表------> 购买界面列表
    /// </summary>
    public List<DaoJu_Node_33> list_DaoJu_LiBao = new List<DaoJu_Node_33>();
    /// <summary>
    /// 道具列表------> 礼包界面列表  兑换码
    /// </summary>
    public List<DaoJu_Node_33> list_DaoJu_EachOf = new List<DaoJu_Node_33>();
    /// <summary>
    /// 商城配表 用钻石数据的列表
    /// </summary>
    public List<Read_Data_Node> list_ShangCheng_DaoJu_Data_NB = new List<Read_Data_Node>();
    /// <summary>
    /// 商城充值 用人民币数据的列表
    /// </summary>
    public Dictionary<int, Read_Data_Node> Dic_ShangCheng_RMB_Data = new Dictionary<int, Read_Data_Node>();
    public Dictionary<int, Read_Data_Node> Dic_Shop_Game_Data = new Dictionary<int, Read_Data_Node>();
    /// <summary>
    /// 跑太多挑战页  数据列表
    /// </summary>
    public List<Read_Data_Node> list_PaiHangBang_Data = new List<Read_Data_Node>();
    /// <summary>
    /// 欢乐商场 数据列表
    /// </summary>
    public List<Read_Data_Node> list_HuanLeShangCheng_Data = new List<Read_Data_Node>();
    /// <summary>
    /// 签到界面 用礼包数据区分的列表
    /// </summary>
    public List<Read_Data_Node> list_Sign_DaoJu_Data = new List<Read_Data_Node>();

    // 注意提示的
    public List<Read_Data_Node> list_Tips = new List<Read_Data_Node>();

    public Dictionary<int, Read_Data_Node> dic_TipContent = new Dictionary<int, Read_Data_Node>();

    public Hashtable tableHappyEndlessExpandData = new Hashtable();

        /// <summary>
    /// 杂项表 数据列表
    /// </summary>
    public List<MissionOther_Node_33> list_Mission_Other = new List<MissionOther_Node_33>();
    /// <summary>
    /// 关卡卡表 获得每一关奖励的列表
    /// [皮肤/陷阱]
    /// </summary>
    public Dictionary<int, StageStar_Node> List_JiangLi_Stage = new Dictionary<int, StageStar_Node>();
    /// <summary>
    /// 活动表 获得每一关奖励的列表
    /// [皮肤/陷阱]
    /// </summary>
    public List<Active_Data_Node> List_Active_Data = new List<Active_Data_Node>();
    /// <summary>
    /// [活动表]活动间随机关卡用 掉落用
    /// </summary>
    public List<Active_Data_Node> List_Active_Data_Drop = new List<Active_Data_Node>();
    /// <summary>
    /// 活动表 转盘 关卡用
    /// </summary>
    public List<Active_Data_Node> List_Active_Data_ZhuanPan = new List<Active_Data_Node>();


    /// <summary>
    /// [转盘表]活动间随机关卡用 掉落用
    /// </summary>
    public List<Read_Data_Node> List_ZuanShi_Data = new List<Read_Data_Node>();
    /// <summary>
    /// 技能表 的列表
    /// [技能]
    /// </summary>
    public Dictionary<int, Read_Data_Node> List_Skill_Data = new Dictionary<int, Read_Data_Node>();
    /// <summary>
    /// DataCommon表 列表
    /// </summary>
    public Dictionary<int, Read_Data_Node> List_Common_Data = new Dictionary<int, Read_Data_Node>();
	/// <summary> 
    /// 距离-星星表
    /// </summary>
    public Dictionary<int, Read_Data_Node> Dic_StarOpen_Data = new Dictionary<int, Read_Data_Node>();

    /// <summary>
    /// 主线任务的列表
    /// </summary>
    public List<MissionMain_Data_Node> list_Mission_Main = new List<MissionMain_Data_Node>();
    /// <summary>
    /// 主线任务, 标志位索引记录
    /// </summary>
    public string key_Mission_Main = "KeyMissionMainIndex";
    /// <summary>
    /// 主线任务, 标志位索引记录. 现在使用的值
    /// </summary>
    public int index_Mission_Main;

    /// <summary>
    /// Click_ShiYong type 2 sets this role and payCode_ShiYong, and CallBack_Times_0 reads them.
    /// Both keep their values until the next such call.
    /// </summary>
    [HideInInspector]
    public RoleData.NSNS_FormType roleType_ShiYong;
    /// <summary>
    /// Set_JiangLi_FormType adds the integer value of a form type to this prefix, giving one
    /// accumulated trial-times key per role.
    /// </summary>
    [HideInInspector]
    public string Key_ShiYong_Times_ = "Key_ShiYong_Times_";
    /// <summary>
    /// Set_JiangLi_FormType builds each role's accumulated trial-level key from this prefix in the
    /// same way.
    /// </summary>
    [HideInInspector]
    public string Key_ShiYong_Level_ = "Key_ShiYong_Level_";
    [HideInInspector]
    public SomeCode.Enum_PayCodeType payCode_ShiYong = SomeCode.Enum_PayCodeType.None;

    /// <summary>
    /// This PlayerPrefs key holds a single five-digit item ID, written by Save_DaoJu_InGame and
    /// read by Get_DaoJu_InGame_ID5.
    /// </summary>
    private string KeyPrefs_DaoJu_InGame = "KeyPrefs_DaoJu_InGame";

    /// <summary>
    /// Loads the saved state before the pack-push helper is created. Every attr property and item
    /// method depends on InitData having run first.
    /// </summary>
    public PublicData(){
		InitData();
        liBaoPushBLL = new LiBaoPushBLL();
	}


    /// <summary>
    /// The order matters: the key index is restored or created first, then the encoded counters and
    /// the item array are loaded, and last the session-only values are reset.
    /// </summary>
    private void InitData()
    {
        string key = Enum_PlayerPrefsKey.KeyPublicDataKeyIndex.ToString();
        // A saved index means an earlier run already created the key. It is restored here, so the
        // stored encoded values are read with the same key they were written with.
        if(PlayerPrefs.HasKey(key))
        {   
            iKeyIndex = PlayerPrefs.GetInt(key);
            GetKeyByIndex(iKeyIndex);
        }
        else
        {
            // On the first run a key is created, and its index is persisted at once so the next
            // run takes the branch above.
            CreateKey();
            PlayerPrefs.SetInt(key, iKeyIndex);
            PlayerPrefs.Save();
        }

        // Load copies the stored encoded ints straight into the backing fields without decoding
        // them. A key that is not yet saved yields Encode(0).
        Load(Enum_PlayerPrefsKey.KeyMoneyNum, ref iJinBi);
        Load(Enum_PlayerPrefsKey.KeyGouYuNum, ref iGouYu);
        Load(Enum_PlayerPrefsKey.KeyChengJiuNum, ref iChengJiu);
        Load(Enum_PlayerPrefsKey.KeyAccountLevel, ref iAccountLevel);
        Load(Enum_PlayerPrefsKey.KeyAccountExp, ref iAccountExp);

        // LoadItemNum allocates arrItemNum, so GetItemNum and SaveItemNum cannot work before this
        // call.
        LoadItemNum();

        iHappyEndlessTime = Encode(0);
        iHappyEndlessMaxTime = Encode(0);
        iHappyPoint = Encode(0);
        iHappyReviveNum = Encode(0);
	}




    #region//获得道具数目 Enum_ItemID
    /// <summary>
    /// Decodes the slot for id. Any Enum_ItemID value outside 0 to 142, including a -1 that comes
    /// from an unmatched ID lookup, throws IndexOutOfRangeException.
    /// </summary>
    public int GetItemNum(Enum_ItemID id){
        return Decode(arrItemNum[(int)id]);
    }
    /// <summary>设置道具数目，一般不推荐使用</summary>
    public void SetItemNum(Enum_ItemID id, int num){
        if (AddJinBi(id, num)) {
			return;
		}
        arrItemNum[(int)id] = Encode(num);
        SaveItemNum();
    }
    /// <summary>
    /// This is the main path for adding or removing an item. It rejects None, sends gold kinds to
    /// the gold counter, checks trial items, adds num, clamps at 0, caps trial items at 9, encodes
    /// and saves, refreshes the revive count on the HUD, and shows a popup for gains. Example: a
    /// count of 2 with num -5 gives -3, which is clamped to 0.
    /// </summary>
    public void ChangeItemNum_ShowPopupLabel(Enum_ItemID id, int num, bool popupLabel = true)
    {
        Debug.Log("改变道具数量 Enum_ItemID: " + id + "  " + num + "   popupLabel: " + popupLabel);
        if(id == Enum_ItemID.None)
        {
            Debug.LogError("道具编号错误.");
            return;
        }


        // 是否选择不抛字
        if (popupLabel) {
            is_popupLabel = popupLabel;
        }

        // AddJinBi returns true for the six gold kinds after it has already added the gold.
        // Returning here keeps those kinds out of arrItemNum.
        if (AddJinBi(id, num)) {
            return;
        }
        int current = GetItemNum(id);
        // False means the trial data for the item could not be found. The whole change is then
        // dropped; nothing is partly applied.
        if (!Judge_ShiYong_TurnTo(current,num,id)) {
            return;
        }
        current = current + num;
        if (current < 0) {
			current = 0;
		}
        // This must run after the clamp, so that the cap of 9 for trial items applies to the final
        // value.
        WhenSaveItemEvent(id,ref current);
        arrItemNum[(int)id] = Encode(current);
        SaveItemNum();

        // The revive-guard count on the in-game HUD is redrawn only when the game scene and its UI
        // root both exist.
        if (id == Enum_ItemID.Revive_2 && GameMainBLL.ins != null && GameMainBLL.ins.uiRootBLL != null ) {
            GameMainBLL.ins.uiRootBLL.Draw_ShouHu_Num();
        }

        // Only gains show a popup. Outside a game scene (GameRootBLL.ins is null), or when
        // popupLabel was requested, a floating label appears at once. Inside a game, the gain is
        // queued through GamePopupBLL instead.
        if (num > 0) {
            if (GameRootBLL.ins == null || popupLabel) {      
                PopupLabelBLL.ShowEarnItem(Vector3.zero, ConstValue.GetNameItem(id), num.ToString(), ConstValue.GetPngNameItem(id));   
            }
            else {
                GamePopupBLL.AddEarnItemPopup(ConstValue.GetNameItem(id),num.ToString(), ConstValue.GetPngNameItem(id));
                
            }

        }
    }

    /// <summary>
    /// Uses the same path with popupLabel set to false. Inside a game the gain goes to the
    /// GamePopupBLL queue; outside a game a floating label still appears, because GameRootBLL.ins
    /// is null there.
    /// </summary>
    public void ChangeItemNum(Enum_ItemID id, int num)
    {
        ChangeItemNum_ShowPopupLabel(id, num, false);
    }

    /// <summary>
    /// Only the first unit of a trial item (a count of 0 with a positive change) can open the trial
    /// prompt. The item's row in list_DaoJu_EachOf must carry roleType_level as 'type*level'. For
    /// example, '2*3' gives the role type (RoleData.NSNS_FormType)2. The method returns false only
    /// when that string is empty, which makes the caller drop the change; every other case returns
    /// true.
    /// </summary>
    private bool Judge_ShiYong_TurnTo(int current, int num, Enum_ItemID id) {
        if (current == 0 && num > 0) {
            int ID_5 = From_EnumIndex_To_ID5(id);
            if (Is_In_ShiYong_ID_5(ID_5))
            {
                Debug.LogError("试用道具5位数编号:" + ID_5 + "  增加" + num + "个");
                string type_level = String.Empty;
                int times = 0;
                Get_JiangLi_DaoJu_Times_Level_ShiYong(ID_5, ref type_level, ref times);
                // type_level stays empty when the five-digit ID has no row in list_DaoJu_EachOf,
                // because the lookup leaves its ref arguments unchanged.
                if (String.IsNullOrEmpty(type_level)) {
                    Debug.LogError("-------->试用道具 错误!!");
                    return false;
                }
                string[] arrData = type_level.Split('*');
                // The role is kept in a field because TurnTo_Role_View runs later, from the
                // message box callback, and takes no arguments.
                tempRoleType = (RoleData.NSNS_FormType)int.Parse(arrData[0]);
                
                // Type 1 shows a yes/no box only if the role is not yet owned and
                // ConstValue.iStageIndexMax is above 1. The item change goes ahead in either case.
                Click_ShiYong(tempRoleType, new MessageBox.ButtonYesEvent1(TurnTo_Role_View),1);
            }
        }
        return true;
    }

    /// <summary>
    /// This is the confirm handler for the trial prompt. It makes tempRoleType the current form,
    /// stores it under KeyUseForm, opens the role dressing view, and clears the other UI views only
    /// if that view's prefab was created.
    /// </summary>
    public void TurnTo_Role_View() {
        Debug.LogError("跳入冲客界面对应角色处");
        GodBLL.formType_NSNS = tempRoleType;
        ConstTools.SetPlayerPrefsState(Enum_PlayerPrefsKey.KeyUseForm.ToString(), (int)tempRoleType);
        Transform prefab = ConstTools.NewPrefab(Enum_PrefabName.HuaZhuangJianRoot_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (prefab) {
            GodBLL.ins.ClearUI_NoAll(Enum_PrefabName.HuaZhuangJianRoot_33.ToString());
        }
    }
    



    /// <summary>
    /// Changes an item without any popup. Gold kinds go through AddJinBi_No_PiaoZi, which writes
    /// attrJinBi directly and skips the popup, the gold animation and On_JinBi_Add. The trial
    /// check, clamp, cap and HUD refresh are the same as in ChangeItemNum_ShowPopupLabel.
    /// </summary>
    public void ChangeItemNum_No_PiaoZi(Enum_ItemID id, int num)
    {
        if(id == Enum_ItemID.None)
        {
            Debug.LogError("道具编号错误.");
            return;
        }

        if (AddJinBi_No_PiaoZi(id, num)) 
		{
			return;
		}
        int current = GetItemNum(id);

        if (!Judge_ShiYong_TurnTo(current,num,id)) {
            return;
        }
        current = current + num;
        if (current < 0) {
			current = 0;
		}
        WhenSaveItemEvent(id,ref current);
        arrItemNum[(int)id] = Encode(current);
        SaveItemNum();
        if (id == Enum_ItemID.Revive_2 && GameMainBLL.ins != null && GameMainBLL.ins.uiRootBLL != null ) {
            GameMainBLL.ins.uiRootBLL.Draw_ShouHu_Num();
        }
    }

    //试用道具 数量不能大于 9
    private void WhenSaveItemEvent(Enum_ItemID id,ref int current) {
        int ID_5 = From_EnumIndex_To_ID5(id);
        if (Is_In_ShiYong_ID_5(ID_5) && current > 9) {
            current = 9;
        }
    }

    

    /// <summary>
    /// Trial items use IDs 50010 through 50099; 50100 itself is excluded.
    /// </summary>
    public bool Is_In_ShiYong_ID_5(int ID_5) {
        if (ID_5 >= 50010 && ID_5 < 50100) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Pack IDs must lie strictly between 30000 and 40000, so both of those bounds are excluded.
    /// </summary>
    public bool Is_In_LiBao_ID_5(int ID_5) {
        if (ID_5 > 30000 && ID_5 < 40000) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Relies on the declaration order of Enum_ItemID. Every value from xiaozuanshi through
    /// dasuijizuanshi counts as a diamond item, including any entry later inserted between them.
    /// </summary>
    public bool Is_In_ZuanShi_Enum(Enum_ItemID itemId)
    {
        if (itemId >= Enum_ItemID.xiaozuanshi && itemId <= Enum_ItemID.dasuijizuanshi) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks the inclusive range 40020 to 40024.
    /// </summary>
    public bool Is_In_ZuanShi_ID5(int id_5)
    {
        if (id_5 >= 40020 && id_5 <= 40024) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks a fixed set of five pack IDs, all of them inside the range accepted by
    /// Is_In_LiBao_ID_5.
    /// </summary>
    public bool Is_In_LiHe_ID_5(int ID_5) {
        if (
            ID_5 == 30037 ||
            ID_5 == 30038 ||
            ID_5 == 30039 ||
            ID_5 == 30052 ||
            ID_5 == 30054)
        {
            return true;
        }
        return false;
    }



    /// <summary>
    /// 改变道具数量  通过 ID_5
    /// </summary>
    /// <param name="ID_5">ID编号转化为物品枚举</param>
    /// <param name="num">数量</param>
    public void ChangeItemNum(int ID_5, int num) {
        // An ID without a row in list_DaoJu_EachOf converts to -1. That value is cast to
        // Enum_ItemID and passed to the enum overload as it is.
        ChangeItemNum((Enum_ItemID)From_ID5_To_EnumIndex(ID_5), num);
    }

    /// <summary>
    /// Parses node.text_piaoZi as 'ID*count'. For example, '10001*3' gives ID_5 = 10001 and num =
    /// 3. Without a '*' both come back as 0, anything after the second part is ignored, and a
    /// non-numeric part makes int.Parse throw.
    /// </summary>
    public void From_NewItemGroup_To_Item(DaoJu_Node_33 node, ref int ID_5,ref int num) {
        string[] arrCodeGroup = node.text_piaoZi.Split('*');
        if (arrCodeGroup.Length > 1) {
            ID_5 = int.Parse(arrCodeGroup[0]);
            num = int.Parse(arrCodeGroup[1]);
        }
        else {
            ID_5 = 0;
            num = 0;
        }
    }

    /// <summary>
    /// Changes an item with an explicit show flag. Unlike the other overloads, it shows losses too:
    /// outside a game it shows the absolute amount and sets is_Plush for negatives, while inside a
    /// game it queues the signed number. This method does not set is_popupLabel itself.
    /// </summary>
    public void ChangeItemNum(Enum_ItemID id, int num, bool bShow) {
        if (id == Enum_ItemID.None)
        {
            Debug.LogError("道具编号错误.");
            return;
        }

        if (AddJinBi(id, num)) 
		{
			return;
		}
        int current = GetItemNum(id);


        if (!Judge_ShiYong_TurnTo(current,num,id)) {
            return;
        }
        current +=  num;
        if (current < 0) current = 0;
        WhenSaveItemEvent(id,ref current);
        arrItemNum[(int)id] = Encode(current);
        SaveItemNum();

        if (bShow) {
            if (GameRootBLL.ins == null) {
                bool is_Plush = false;
                if (num < 0) {
                    is_Plush = true;
                }
                PopupLabelBLL.ShowEarnItem(Vector3.zero, ConstValue.GetNameItem(id), Mathf.Abs(num).ToString(), ConstValue.GetPngNameItem(id),is_Plush);
            } else {
                GamePopupBLL.AddEarnItemPopup(ConstValue.GetNameItem(id),num.ToString(), ConstValue.GetPngNameItem(id));

            }
        }        
    }
    /// <summary>
    /// Five-digit ID form of the overload above. IDs without a row become -1, as in
    /// ChangeItemNum(int, int).
    /// </summary>
    public void ChangeItemNum(int ID_5, int num, bool bShow) {
        ChangeItemNum((Enum_ItemID)From_ID5_To_EnumIndex(ID_5), num, bShow);
    }


    /// <summary>
    /// 改变数量 钻石
    /// </summary>
    /// <param name="id">ID枚举</param>
    /// <param name="multiple">如果砸的是钻石,有几倍,几背包</param>
    /// <param name="isPiaoZi">是否显示飘字</param>
    /// <param name="iValue">iValue带出有意义的数量值</param>
    public void Change_Num_ZuanShi(Enum_ItemID id,int multiple,bool isPiaoZi,ref int iValue) {
         
        // Diamonds go to attrGouYu, never to arrItemNum. Fixed kinds scale by multiple: zuanshi_5
        // with multiple 3 adds 15 and returns 15 in iValue. Random kinds roll once per unit of
        // multiple and add the rolls together, so multiple 2 with rolls of 4 and 7 adds 11. Any
        // other id adds nothing, leaves iValue unchanged and turns the popup off.
        int ID_5 = 0;
        int rangeValue = 0;
        int num = 0;
        switch (id) {
            case Enum_ItemID.xiaozuanshi:
                num = multiple;
                attrGouYu = attrGouYu + num;
                iValue = num;
                break;
            case Enum_ItemID.zuanshi_5:
                num = multiple * 5;
                attrGouYu = attrGouYu + num;
                iValue = num;
                break;
            case Enum_ItemID.zuanshi_100:
                num = multiple * 100;
                attrGouYu = attrGouYu + num;
                iValue = num;
                break;
            case Enum_ItemID.suijizuanshi:
                num = 0;
                ID_5 = From_EnumIndex_To_ID5(Enum_ItemID.suijizuanshi);
                // Each pass asks ZuanShi_Num for a new roll from the item's configured range. If
                // the item has no row in list_DaoJu_EachOf, every roll is 0.
                for (int i = 0; i < multiple; ++i) {
                    ZuanShi_Num(ID_5, ref rangeValue);
                    num = num + rangeValue;
                    rangeValue = 0;
                }
                attrGouYu = attrGouYu + num;
                iValue = num;
                break;
            case Enum_ItemID.dasuijizuanshi:
                num = 0;
                ID_5 = From_EnumIndex_To_ID5(Enum_ItemID.dasuijizuanshi);
                for (int i = 0; i < multiple; ++i) {
                    ZuanShi_Num(ID_5, ref rangeValue);
                    num = num + rangeValue;
                    rangeValue = 0;
                }
                attrGouYu = attrGouYu + num;
                iValue = num;
                break;
            default:
                isPiaoZi = false;
                break;
        }
        // A multiple of zero adds nothing, so no popup is shown even for a diamond id.
        if (multiple == 0) {
            isPiaoZi = false;
        }
        Debug.Log("获得钻石道具---------Enum_ItemID = " + id + "  multiple: " + multiple + "  数量: " + iValue + "  是否显示飘字: " + isPiaoZi);
        // Outside a game a floating label is shown at once; inside a game the mission-finish popup
        // queue is used.
        if (isPiaoZi) {
            if (GameRootBLL.ins == null) {
                PopupLabelBLL.ShowEarnItem(Vector3.zero, "钻石", num.ToString(), "xiaozuanshi");
            } else {
                GamePopupBLL.AddMissionFinishPopup("钻石", num.ToString());
            }
        }
    }

    /// <summary>
    /// Adds multiple diamonds directly and accepts negative values, so it also serves to spend
    /// them; no lower bound is applied. The floating-label path is used outside a game or when
    /// is_popupLabel was requested, and it clears that flag. A negative amount is shown in red with
    /// its minus sign, a positive one as a gain. Inside a game, positive amounts get a '+' prefix
    /// and negative ones keep their '-'.
    /// </summary>
    public void Change_Num_XiaoZuanShi(int multiple, bool isPiaoZi = true) {
        attrGouYu = attrGouYu + multiple;
        if (multiple == 0) {
            isPiaoZi = false;
        }
        Debug.Log("获得钻石道具------  multiple: " + multiple + "  数量: " + multiple + "  是否显示飘字: " + isPiaoZi);
        if (isPiaoZi) {
            if (GameRootBLL.ins == null || is_popupLabel) {
                if (is_popupLabel) {
                    is_popupLabel = false;
                }
                if (multiple < 0) {
                    PopupLabelBLL.ShowLabelAndIcon(Vector3.zero, "钻石" + multiple.ToString(), Color.red, "xiaozuanshi");
                }
                else {
                    PopupLabelBLL.ShowEarnItem(Vector3.zero, "钻石", multiple.ToString(), "xiaozuanshi");
                }
            } else {
                GamePopupBLL.AddMissionFinishPopup("钻石", (multiple>0? "+":string.Empty) + multiple.ToString());
            }
        }
    }

    /// <summary>
    /// 随机数钻石
    /// </summary>
    public void ZuanShi_Num(int ID_5,ref int num) {
        // Only the two random diamond kinds produce a value, drawn by ConstTools.RandomInRange
        // between node.iValueRan[0] and node.iValueRan[1]. Every other case, including an ID with
        // no row in list_DaoJu_EachOf, sets num to 0.
        DaoJu_Node_33 node = Get_DaoJu_Node(ID_5);
        if (node != null) {

            switch ((Enum_ItemID)node.enumIndex) {
                case Enum_ItemID.suijizuanshi:
                case Enum_ItemID.dasuijizuanshi:
                    num = ConstTools.RandomInRange(node.iValueRan[0], node.iValueRan[1]);
                    break;

                default:
                    num = 0;
                    break;
            }
        } else {
            num = 0;
            
        }
    }



    /// <summary>
    /// Returns true when id is a gold kind, after the gold has been added. The large, medium and
    /// small bags pay 300, 100 and 50 per unit, and coin kinds pay 1 per unit, so two ZhongCaiBuDai
    /// add 200. Gold is written straight to attrJinBi, with no popup, no animation and no
    /// On_JinBi_Add. False tells the caller that id is an ordinary item.
    /// </summary>
    public bool AddJinBi_No_PiaoZi(Enum_ItemID id, int multiple){
        switch(id){
            case Enum_ItemID.DaCaiBuDai:
                attrJinBi = attrJinBi + 300 * multiple;
                return true;
            case Enum_ItemID.ZhongCaiBuDai:
                attrJinBi = attrJinBi + 100 * multiple;
                return true;
            case Enum_ItemID.XiaoCaiBuDai:
                attrJinBi = attrJinBi + 50 * multiple ;
                return true;
            case Enum_ItemID.XiaoJinBi:
            case Enum_ItemID.ZhongJinBi:
            case Enum_ItemID.DaJinBi:
                attrJinBi = attrJinBi + multiple;
                return true;
        }
        return false;
    }
    /// <summary>
    /// Uses the same mapping as AddJinBi_No_PiaoZi but goes through JinBi_Add. JinBi_Add may show a
    /// popup, animates the gold display and raises On_JinBi_Add.
    /// </summary>
    private bool AddJinBi(Enum_ItemID id, int multiple){
        switch(id){
            case Enum_ItemID.DaCaiBuDai:
                JinBi_Add(300 * multiple);
                return true;
            case Enum_ItemID.ZhongCaiBuDai:
                JinBi_Add(100 * multiple);
                return true;
            case Enum_ItemID.XiaoCaiBuDai:
                JinBi_Add(50 * multiple);
                return true;
            case Enum_ItemID.XiaoJinBi:
            case Enum_ItemID.ZhongJinBi:
            case Enum_ItemID.DaJinBi:
                JinBi_Add(multiple);
                return true;
        }
        return false;
    }


    /// <summary>
    /// Writes the already encoded value and flushes PlayerPrefs at once. The key string is the name
    /// of the enum member.
    /// </summary>
    public void Save(Enum_PlayerPrefsKey key, int num){
       
        string strKey = key.ToString();
        PlayerPrefs.SetInt(strKey, num);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Reads the stored value as it is, because it was saved encoded. A key that is not yet saved
    /// gives Encode(0), so a new player starts at zero in encoded form.
    /// </summary>
    private void Load(Enum_PlayerPrefsKey key, ref int num){
         
        string strKey = key.ToString();
        if(PlayerPrefs.HasKey(strKey)){
            num = PlayerPrefs.GetInt(strKey);

        }else{
            num = 0;
            num = Encode(num);
        }
    }


    /// <summary>
    /// 保存道具表
    /// </summary>
    public void SaveItemNum(){
        // Writes the whole array as encoded ints joined by '|'; for example, three slots give
        // 'a|b|c'. The full string is rewritten on every item change.
        string key = Enum_PlayerPrefsKey.KeyItemNum.ToString();
        StringBuilder sb = new StringBuilder();
        int count = arrItemNum.Length;
        for(int i = 0; i < count; i++){
            sb.Append(arrItemNum[i]);
            if(i + 1 < count){
                sb.Append('|');
            }
        }
        PlayerPrefs.SetString(key, sb.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 读取道具表
    /// </summary>
    private void LoadItemNum(){
        // Always allocates 143 slots and fills them with Encode(0) before copying any saved
        // values. A shorter saved string leaves the later slots at zero, and a longer one is cut
        // to 143 entries. A non-integer entry makes int.Parse throw.
        string key = Enum_PlayerPrefsKey.KeyItemNum.ToString();
        // Fixed number of slots; Enum_ItemID values of 143 or more cannot be stored.
        int len = 143;
        if(PlayerPrefs.HasKey(key)){
            string str = PlayerPrefs.GetString(key);
            string[] arrStr = str.Split('|');
            int count = arrStr.Length;
            arrItemNum = new int[len];
            InitItemNum();
            count = Mathf.Min(count, len);
            for(int i = 0; i < count; i++){
                arrItemNum[i] = int.Parse(arrStr[i]);
            }
        }
        else{
            arrItemNum = new int[len];
            InitItemNum();
        }
    }

    /// <summary>
    /// Each slot is set to Encode(0) rather than a raw 0, because GetItemNum always decodes what it
    /// reads.
    /// </summary>
    private void InitItemNum(){
        if(arrItemNum == null){
            return;
        }
        int len = arrItemNum.Length;
        for(int i = 0; i < len; i++){
            arrItemNum[i] = 0;
            arrItemNum[i] = Encode(arrItemNum[i]);
        }
    }
	#endregion


    /// <summary>
    /// 返回 数组变量中 等级为level时的   当前角色 所需的升级需要的金币
    /// </summary>
    public int LvevlUpJinBi(int index, int level){
        // Levels of 5 or more return -1, meaning there is no next level. Example: index 0 at level
        // 2 gives 299. A negative level, or an index outside 0 to 4, throws.
        if(level >= 5){
            return -1;
        }
        return data_LevelUp_JinBi[index, level];
    }


    /// <summary>
    /// 取得能够到达下一等级的金币
    /// </summary>
    public bool GetCurrRole_JinBi(RoleData.RoleType role){
        // Returns false at the role's maximum level and when the cost table gives 0 (level 0) or
        // -1 (level 5 or more). Otherwise it returns true only if current gold covers the cost.
        // Example: level 1 costs 99, so 120 gold gives true.
        int index = GodBLL.GetTypeName(role);
        int level = GodBLL.roleData[index].level;
        int nextJinBi = LvevlUpJinBi(index, level);
        if(level >= GodBLL.roleData[index].levelMax || nextJinBi == 0 || nextJinBi == -1){
            return false;
        }
        if(attrJinBi >= nextJinBi){
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns false for every role.
    /// </summary>
    public bool GetCurrWeapon_JinBi(RoleData.RoleType role){
        return false;
    }

    /// <summary>
    /// Maps slots 0, 1 and 2 to the weapon, camail and shoe level of the role at GodBLL.roleType.
    /// Any other index returns -1.
    /// </summary>
    private int GetLevelWeapon(int index){
        int id = (int)GodBLL.roleType;
        RoleData rd = GodBLL.roleData[id];
        switch(index){
            case 0 :
                return rd.levelWeapon;
            case 1 :
                return rd.levelCamail;
            case 2 :
                return rd.levelShoes;
            default :
                return -1;
        }
    }
    /// <summary>
    /// Uses the same slot mapping as GetLevelWeapon but returns the slot's maximum level, or -1.
    /// </summary>
    private int GetLevelWeaponMaxLevel(int index){
        int id = (int)GodBLL.roleType;
        RoleData rd = GodBLL.roleData[id];
        switch(index){
            case 0 :
                return rd.iLevelWeaponMax;
            case 1 :
                return rd.iLevelCamailMax;
            case 2 :
                return rd.iLevelShoesMax;
            default :
                return -1;
        }
    }
    /// <summary>
    /// Returns "0" for every input.
    /// </summary>
    public string GetWeaponData(int ID, int hang, int lie){
        return "0";
    }

    /// <summary>
    /// 添加铜币
    /// </summary>
    public bool JinBi_Add(int num){
        // Only positive amounts get a popup. The floating-label style is used outside a game or
        // when is_popupLabel is set, and the flag is cleared so the request applies only once.
        if (num > 0) {
            if (GameRootBLL.ins == null || is_popupLabel) {
                if (is_popupLabel) {
                    is_popupLabel = false;
                }
                PopupLabelBLL.ShowEarnItem(Vector3.zero, "金钱", num.ToString(), "XiaoJinBi");
            }
            else {
                GamePopupBLL.AddEarnItemPopup("金钱",num.ToString(), "XiaoJinBi");

            }
        }
        
        // The gold display animates from the old total to the new one. This call must therefore
        // come before attrJinBi is updated.
        if(AnchorRT2.ins){
            AnchorRT2.ins.DrawJinBi(attrJinBi, attrJinBi+num, true, 0.5f);
        }
        // No lower bound is checked; a negative num lowers gold, and the method returns true for
        // every num.
        attrJinBi = attrJinBi + num;
        if(On_JinBi_Add != null)
        {
            On_JinBi_Add();
        }
        return true;
    }

    /// <summary>
    /// 扣除铜币
    /// </summary>
    public bool JinBi_Cut(int num)
    {
        // Refuses, changing nothing, when gold is below num. An exact balance is allowed and
        // leaves 0.
        if(attrJinBi < num){
            return false;
        }
        PopupLabelBLL.ShowLabelAndIcon(Vector3.zero,  "金钱-" + num, Color.red, "XiaoJinBi");
        if (AnchorRT2.ins) {
            AnchorRT2.ins.DrawJinBi(attrJinBi, attrJinBi - num, true, 0.5f);
        }

        // The subtraction comes after the animation call for the same reason as in JinBi_Add.
        // On_JinBi_Cut fires only when the cut succeeds.
        attrJinBi = attrJinBi - num;
        if(On_JinBi_Cut != null)
        {
            On_JinBi_Cut();
        }
        return true;
    }

    /// <summary>
    /// Applies the same check-then-subtract rule as JinBi_Cut to achievement points, with a red
    /// label and no event.
    /// </summary>
    public bool ChengJiu_Cut(int num){
        if(attrChengJiu < num){
            return false;
        }
        PopupLabelBLL.ShowLabelAndIcon(Vector3.zero,  "成就-" + num, Color.red,"XiaoJinBi");
        attrChengJiu = attrChengJiu - num;
        return true;
    }
    /// <summary>
    /// Rejects negative amounts. An amount of 0 is accepted and still shows a label.
    /// </summary>
    public bool ChengJiu_Add(int num){
        if(num < 0){
            return false;
        }
        PopupLabelBLL.ShowLabelAndIcon(Vector3.zero,  "成就+" + num, Color.red,"XiaoJinBi");
        attrChengJiu = attrChengJiu + num;
        return true;
    }


    /// <summary>
    /// Scans list_DaoJu_EachOf on the shared GodBLL.publicData instance and returns the enum value
    /// of the first row that matches, or Enum_ItemID.None when the ID is absent. The lookups that
    /// follow work the same way and differ only in the key they match and the field they return.
    /// </summary>
    public Enum_ItemID Get_JiangLi_DaoJu(int id_5) {
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++) {
            if (id_5 == GodBLL.publicData.list_DaoJu_EachOf[i].itemId) {
                return (Enum_ItemID)GodBLL.publicData.list_DaoJu_EachOf[i].enumIndex;
            }
        }
        return Enum_ItemID.None;
    }

    /// <summary>
    /// Looks up the five-digit ID for an enum value, returning 0 when the enum has no row.
    /// WhenSaveItemEvent and Judge_ShiYong_TurnTo rely on 0 lying outside the trial range.
    /// </summary>
    public int From_EnumIndex_To_ID5(Enum_ItemID itemId) {
        int ID_5 = 0;
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++) {
            if ((int)itemId == GodBLL.publicData.list_DaoJu_EachOf[i].enumIndex) {
                return GodBLL.publicData.list_DaoJu_EachOf[i].itemId;
            }
        }
        return ID_5;
    }

    /// <summary> 通过ID_5 取得物品枚举索引 </summary>
    /// <param name="ID_5">ID_5编号转化为物品枚举</param>
    public int From_ID5_To_EnumIndex(int ID_5) {
        // Returns -1, not Enum_ItemID.None, when the ID has no row.
        int itemId = -1;
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++) {
            if (ID_5 == GodBLL.publicData.list_DaoJu_EachOf[i].itemId) {
                itemId = GodBLL.publicData.list_DaoJu_EachOf[i].enumIndex;
                break;
            }
        }
        return itemId;
    }

    /// <summary>
    /// Matches on the row's enum_name with string.Equals, which is case-sensitive. Returns 0 when
    /// nothing matches, and a null itemId throws.
    /// </summary>
    public int Get_JiangLi_DaoJu_ID5_String(string itemId)
    {
        int ID_5 = 0; ;
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++)
        {
            if (itemId.Equals(GodBLL.publicData.list_DaoJu_EachOf[i].enum_name))
            {
                return GodBLL.publicData.list_DaoJu_EachOf[i].itemId;
            }
        }
        return ID_5;
    }

    /// <summary>
    /// Leaves both ref arguments unchanged when the ID has no row, so callers must set them first.
    /// Judge_ShiYong_TurnTo starts type_level empty so it can detect that case.
    /// </summary>
    public void Get_JiangLi_DaoJu_Times_Level_ShiYong(int itemId,ref string type_level,ref int times) {
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++) {
            if (itemId == GodBLL.publicData.list_DaoJu_EachOf[i].itemId) {
                type_level = GodBLL.publicData.list_DaoJu_EachOf[i].roleType_level;
                times = GodBLL.publicData.list_DaoJu_EachOf[i].times_shiyong;
                break;
            }
        }
    }

    public string Get_JiangLi_DaoJu_Name_CHN(int itemId) {
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++) {
            if (itemId == GodBLL.publicData.list_DaoJu_EachOf[i].itemId) {
                return GodBLL.publicData.list_DaoJu_EachOf[i].textName;                                      
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Matched by enum index rather than five-digit ID. Returns an empty string when nothing
    /// matches.
    /// </summary>
    public string Get_DaoJu_Name_CHN(int enumIndex) {
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++) {
            if (enumIndex == GodBLL.publicData.list_DaoJu_EachOf[i].enumIndex) {
                return GodBLL.publicData.list_DaoJu_EachOf[i].textName;
            }
        }
        return string.Empty;
    }

    public string Get_DaoJu_MiaoShu_Text(int enumIndex) {
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++) {
            if (enumIndex == GodBLL.publicData.list_DaoJu_EachOf[i].enumIndex) {
                return GodBLL.publicData.list_DaoJu_EachOf[i].text_miaoShu;
            }
        }
        return string.Empty;
    }

    public string Get_JiangLi_DaoJu_IconName(int itemId) {
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++) {
            if (itemId == GodBLL.publicData.list_DaoJu_EachOf[i].itemId) {
                return GodBLL.publicData.list_DaoJu_EachOf[i].iconName;
            }
        }
        return string.Empty;
    }

    public string Get_JiangLi_DaoJu_IconName_bg(int itemId) {
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++) {
            if (itemId == GodBLL.publicData.list_DaoJu_EachOf[i].itemId) {
                return GodBLL.publicData.list_DaoJu_EachOf[i].iconName_bg;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the stored row object itself, so any change made to it is seen by every other lookup
    /// on the list.
    /// </summary>
    public DaoJu_Node_33 Get_DaoJu_Node(int itemId) {
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++) {
            if (itemId == GodBLL.publicData.list_DaoJu_EachOf[i].itemId) {
                return GodBLL.publicData.list_DaoJu_EachOf[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the trial item for a role. It scans rows in the trial range, skips 50011 while
    /// ConstValue.iStageIndexMax is 0 or less, and takes the first row whose roleType_level names
    /// formType. For '3*2' and form type 3, it returns that row's enum index and level 2. With no
    /// match, both outputs are 0.
    /// </summary>
    public void Get_JiangLi_DaoJu_Num(RoleData.NSNS_FormType formType,ref int enumIndex, ref int level) {
        bool is_Get = false;

        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++) {
            int id_5 = GodBLL.publicData.list_DaoJu_EachOf[i].itemId;
            if (Is_In_ShiYong_ID_5(id_5)) {
                if (ConstValue.iStageIndexMax <= 0) {
                    if (id_5 == 50011) {
                        continue;
                    }
                }
                string type_level = GodBLL.publicData.list_DaoJu_EachOf[i].roleType_level;
                string[] typeData = type_level.Split('*');
                if (formType == (RoleData.NSNS_FormType)int.Parse(typeData[0])) {	//如果角色类型和试用道具类型一致                                                          
                    is_Get = true;
                    enumIndex = GodBLL.publicData.list_DaoJu_EachOf[i].enumIndex;
                    level = int.Parse(typeData[1]);
                    break;
                }
            }

        }
        if (is_Get) {

        } else {
            enumIndex = 0;
            level = 0;
        }
        Debug.Log(">>>>>试用enumIndex: " + enumIndex + "    " + (int)formType + "  formType试用: " + formType + "   ----------level:  " + level);
    }
    /// <summary>
    /// 获得数量 通过枚举来的
    /// </summary>
    public int Get_JiangLi_DaoJu_Num(int itemId) {
        // Converts the five-digit ID to its enum index and reads the decoded count. An ID with no
        // row returns 0 instead of throwing.
        int itemId_Num = -1;
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_EachOf.Count; i++) {
            if (itemId == GodBLL.publicData.list_DaoJu_EachOf[i].itemId) {
                itemId_Num = GodBLL.publicData.list_DaoJu_EachOf[i].enumIndex;
                break;
            }
        }
        if (itemId_Num == -1) {
            return 0;
        }
        return GetItemNum((Enum_ItemID)itemId_Num);
    }

    /// <summary>
    /// 清除 道具配置列表 信息list_DaoJu_EachOf
    /// </summary>
    public void ClearDaoJu_List() {
        // Clears the four item lists in place. Once list_DaoJu_EachOf is empty, every lookup above
        // returns its not-found value until the table is filled again.
        if (list_DaoJu_ShengJi != null) {
            list_DaoJu_ShengJi.Clear();
        }
        if (list_DaoJu_ChuShou != null) {
            list_DaoJu_ChuShou.Clear();
        }
        if (list_DaoJu_LiBao != null) {
            list_DaoJu_LiBao.Clear();
        }
        if (list_DaoJu_EachOf != null) {
            list_DaoJu_EachOf.Clear();
        }
    }


    /// <summary>
    /// Restores the main-mission index, creating it as 0 on first use. IsTanHao_RenWu calls this
    /// before reading list_Mission_Main.
    /// </summary>
    public void Have_MissionMainPlayerPrefs() {
        if (PlayerPrefs.HasKey(key_Mission_Main)) {
            index_Mission_Main = PlayerPrefs.GetInt(key_Mission_Main);
        }
        else {
            index_Mission_Main = 0;
            PlayerPrefs.SetInt(key_Mission_Main, index_Mission_Main);
            PlayerPrefs.Save();
        }

        Debug.Log("主线任务 索引 index_Mission_Main: " + index_Mission_Main);
    }


    /// <summary>
    /// Stores the index and flushes it at once; the index is not compared with
    /// list_Mission_Main.Count here.
    /// </summary>
    public void Save_MissionMainPlayerPrefs(int index) {
        index_Mission_Main = index;
        PlayerPrefs.SetInt(key_Mission_Main, index_Mission_Main);
        PlayerPrefs.Save();
        Debug.Log("主线任务 保存----索引 index_Mission_Main: " + index_Mission_Main);
    }



    /// <summary>
    /// 清除 主线任务配置信息list_Mission_Main
    /// </summary>
    public void ClearMissionMain_List() {
        if (list_Mission_Main != null) {
            list_Mission_Main.Clear();
        }
    }


    /// <summary>
    /// 清除 其他任务配置信息list_Mission_Other
    /// </summary>
    public void ClearMission_List() {
        if (list_Mission_Other != null) {
            list_Mission_Other.Clear();
        }
    }

    /// <summary>
    /// 清除 活动配置信息List_Active_Data
    /// </summary>
    public void Clear_Active_Data_List() {
        if (List_Active_Data != null) {
            List_Active_Data.Clear();
        }
    }
    /// <summary>
    /// 获得 活动配置信息List_Active_Data
    /// </summary>
    public Active_Data_Node Get_Active_Data(int id_3) {
        // Parses column 0 of each activity row on every call. A non-numeric value throws, and null
        // means no row matched.
        for (int i = 0; i < List_Active_Data.Count; ++i) {
            if (id_3 == int.Parse(List_Active_Data[i].strStageStarData[0])) {
                return List_Active_Data[i];
            }
        }
        return null;
    }




    /// <summary>
    /// 清除 钻石配置信息List_ZuanShi_Data
    /// </summary>
    public void Clear_ZuanShi_Data_List_Drop() {
        if (List_ZuanShi_Data != null) {
            List_ZuanShi_Data.Clear();
        }
    }



    /// <summary>
    /// 清除 活动配置信息List_Active_Data_Drop
    /// </summary>
    public void Clear_Active_Data_List_Drop() {
        if (List_Active_Data_Drop != null) {
            List_Active_Data_Drop.Clear();
        }
    }

    /// <summary>
    /// 清除 活动配置信息List_Active_Data_ZhuanPan
    /// </summary>
    public void Clear_Active_Data_List_ZhuanPan() {
        if (List_Active_Data_ZhuanPan != null) {
            List_Active_Data_ZhuanPan.Clear();
        }
    }

    /// <summary>
    /// 获得 活动配置信息List_Active_Data_Drop
    /// </summary>
    public Active_Data_Node Get_Active_Drop_Data(Enum_StageMode stageMode) {
        // Returns the first drop row whose mode matches stageMode, or null.
        if (List_Active_Data_Drop != null) {
            for (int i = 0; i < List_Active_Data_Drop.Count; i++) {
                if (List_Active_Data_Drop[i].enumActivityDropMode == stageMode) {
                    return List_Active_Data_Drop[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 获得 钻石配置信息List_ZuanShi_Data 死亡重生的随机钻石
    /// </summary>
    public Read_Data_Node Get_Gem_Drop_Data(Enum_StageMode stageMode) {
        if (List_ZuanShi_Data != null) {
            for (int i = 0; i < List_ZuanShi_Data.Count; i++) {

                if (List_ZuanShi_Data[i].enumGemDropMode == stageMode) {
                    return List_ZuanShi_Data[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 清除 关卡表的配置信息List_JiangLi_Stage
    /// </summary>
    public void ClearStageStar_Mission_List() {
        if (List_JiangLi_Stage != null) {
            List_JiangLi_Stage.Clear();
        }
    }

    /// <summary>
    /// 获得 关卡星级表ID 通过ID
    /// </summary>
    public StageStar_Node Get_StageStar_ID4(string id4) {
        // The null check covers only the dictionary itself. An id4 that is not present makes the
        // indexer throw KeyNotFoundException, and a non-numeric id4 makes int.Parse throw.
        if (List_JiangLi_Stage != null) {
            return List_JiangLi_Stage[int.Parse(id4)];
        }
        return null;
    }

    /// <summary>
    /// 获得 关卡表的  关卡类型 通过id_stage
    /// </summary>
    public int Get_StageType(int id_stage) {
        // Returns the parsed column 14 of the stage row. The result is -1 only when the dictionary
        // is null; an id_stage that is not present throws.
        int stageType = -1;
        if (List_JiangLi_Stage != null) {
            StageStar_Node stageNode = List_JiangLi_Stage[id_stage];
            stageType = int.Parse(stageNode.strStageStarData[14]);
        }
        //关卡类型索引（1为主线关卡，2为支线关卡）
        Debug.Log("关卡类型: " + stageType);
        return stageType;
    }

   
    /// <summary>
    /// 试用角色系统：任选此提示界面进入试用的角色。可以在试用过程中的任意时候随时更换试用的角色（充值界面），单次试用时间只会记录第一次开始选择的时候。
    /// </summary>
    //获得试用 总时长
    public void Set_JiangLi_FormType(RoleData.NSNS_FormType formType, int level, int times) {
        // The trial times and the trial level both add up per role instead of being replaced. A
        // role with 2 stored times that gains 3 ends with 5, and the level key grows the same way.
        // Each key is a prefix field followed by the form type's integer value.
        string keyTimes = Key_ShiYong_Times_ + (int)formType;
        bool isHaved = PlayerPrefs.HasKey(keyTimes);
        int totalTimes = 0;
        if (isHaved) {
            totalTimes = PlayerPrefs.GetInt(keyTimes);
            totalTimes += times;
        }
        else {
            totalTimes = times;
        }
        PlayerPrefs.SetInt(keyTimes, totalTimes);
        PlayerPrefs.Save();
        Debug.Log(keyTimes + "试用: " + formType + "  isHaved: " + isHaved + "-----------times: " + totalTimes);

        // Resets the working variables before they are reused for the level key.
        totalTimes = 0;
        isHaved = false;
        keyTimes = Key_ShiYong_Level_ + (int)formType;
        isHaved = PlayerPrefs.HasKey(keyTimes);
        if (isHaved) {
            totalTimes = PlayerPrefs.GetInt(keyTimes);
            totalTimes += level;
        }
        else {
            totalTimes = level;
        }
        PlayerPrefs.SetInt(keyTimes, totalTimes);
        PlayerPrefs.Save();

        Debug.Log(keyTimes + "试用: " + formType + "  isHaved: " + isHaved + "------level: " + totalTimes);

    }

    #region 角色区
    /// <summary>
    /// 取得角色属性
    /// </summary>
    /// <param name="roleType">角色ID编号</param>
    /// <param name="index">属性框架</param>
    /// <param name="level">等级</param>
    public string GetRoleAttr(RoleData.NSNS_FormType roleType, Enum_RoleAttrIndex index, int level = 0) {
        // Only Price_LevelUp is split. For row 0, '2000*3000*9000*15000' at level 1 returns
        // '3000'. A level outside 0 to 3 logs an error and returns '10000'. Every other index
        // returns the raw cell and ignores level.
        if (index == Enum_RoleAttrIndex.Price_LevelUp) {
            string str = arrRoleAttr[(int)roleType, (int)index];   // 例如: 2000*3000*9000*15000
            string[] arrStr = str.Split('*');
            if (level >= 0 && level < arrStr.Length) {
                return arrStr[level]; // 3000
            }
            else {
                Debug.LogError("冲客升级的金币数额有错误！");
                return "10000";
            }
        }
        return arrRoleAttr[(int)roleType, (int)index];
    }
    #endregion


    /// <summary>
    /// 获得普通冲客的花费情况
    /// </summary>
    /// <returns>The chong ke price.</returns>
    /// <param name="theFormType">The form type.</param>
    public SomeCode.Enum_PayCodeType GetRoleBuyType(RoleData.NSNS_FormType theFormType) {
        // Reads the ChongKeType column. Only ZhongJiChongKe and GuanJunChongKe map to pay codes;
        // any other value logs an error and returns None.
        int chongkeType = int.Parse(GetRoleAttr(theFormType, Enum_RoleAttrIndex.ChongKeType, 0));
        switch ((Enum_ChongKeType)chongkeType) {
            case Enum_ChongKeType.ZhongJiChongKe:
                return SomeCode.Enum_PayCodeType.终极冲客;
            case Enum_ChongKeType.GuanJunChongKe:
                return SomeCode.Enum_PayCodeType.冠军冲客;
            default:
                Debug.LogError("严重错误");
                return SomeCode.Enum_PayCodeType.None;


        }
    }

    /// <summary>
    /// 获得冲刺成功的分数
    /// </summary>
    /// <returns>The stage score.</returns>
    public int GetStageScore(RoleData.NSNS_FormType theFormType) {
        // Both terms are zero, so the score is 0 at every level. The level lookup still indexes
        // GodBLL.NSNS_formData and needs a valid form type.
        int resultScore = 0;
        int addScorePerLevel = 0;
        int level = GodBLL.NSNS_formData[(int)theFormType].level;
        return resultScore + addScorePerLevel * (level - 1);
    }

    /// <summary>
    /// 根据角色冲刺的类型，奖励的加成
    /// </summary>
    /// <returns>The type of the skill.</returns>
    /// <param name="theFormType">The form type.</param>
    public Enum_StageScoreGrade GetGradeLimit(RoleData.NSNS_FormType theFormType) {
        // Returns grade A for every role.
        return Enum_StageScoreGrade.A;

    }

    /// <summary>
    /// 每个角色的冲刺速度
    /// </summary>
    /// <returns>The speed limit.</returns>
    /// <param name="theFormType">The form type.</param>
    public Enum_SpeedGrade GetSpeedLimit(RoleData.NSNS_FormType theFormType) {
        // Sorts the SkillSpeed column into grades: 26 or less is C, 27 to 28 is B, 29 to 30 is A,
        // and above 30 is S. From the table, a speed of 26 gives C, 30 gives A and 32 gives S.
        int geSpeed = int.Parse(GetRoleAttr(theFormType, Enum_RoleAttrIndex.SkillSpeed, 0));
        if (geSpeed <= 26) {
            return Enum_SpeedGrade.C;
        }
        if (geSpeed <= 28) {
            return Enum_SpeedGrade.B;
        }
        if (geSpeed <= 30) {
            return Enum_SpeedGrade.A;
        }
        return Enum_SpeedGrade.S;
    }

    /// <summary>
    /// 当前formType的角色是用金币还是钻石
    /// </summary>
    /// <returns>The role buy type.</returns>
    /// <param name="theFormType">The form type.</param>
    public Enum_GoldOrDiamond GetBuyRolePayType(RoleData.NSNS_FormType theFormType) {
        // EnumLength marks the number of form types and has no table row, so None is returned
        // before arrRoleAttr is indexed.
        if (theFormType == RoleData.NSNS_FormType.EnumLength) {
            return Enum_GoldOrDiamond.None;
        }
        string type = GetRoleAttr(theFormType, Enum_RoleAttrIndex.Type_Buy, 0);
        // Enum.Parse accepts the numeric string, so '1' becomes Gold and '4' becomes LoginGet. A
        // number outside the declared members still parses, into an undefined enum value, without
        // an error.
        Enum_GoldOrDiamond geGoldOrDiamond = (Enum_GoldOrDiamond)System.Enum.Parse(typeof(Enum_GoldOrDiamond), type);
        return geGoldOrDiamond;
    }

    /// <summary>
    /// 当前formType的角色升级用的时金币还是钻石
    /// </summary>
    /// <returns>The level up pay type.</returns>
    /// <param name="theFormType">The form type.</param>
    public Enum_GoldOrDiamond GetLevelUpPayType(RoleData.NSNS_FormType theFormType) {
        if (theFormType == RoleData.NSNS_FormType.EnumLength) {
            return Enum_GoldOrDiamond.None;
        }
        string type = GetRoleAttr(theFormType, Enum_RoleAttrIndex.Type_LevelUp, 0);
        Enum_GoldOrDiamond geGoldOrDiamond = (Enum_GoldOrDiamond)System.Enum.Parse(typeof(Enum_GoldOrDiamond), type);
        return geGoldOrDiamond;
    }



    /// <summary>
    /// 成就界面 提示
    /// </summary>
    public bool IsTanHao_ChengJiu() {
        // Runs CheckAllChengJiu(false) first so the achievement states are refreshed before the
        // scan. Returns true at the first entry in the Finished state.
        List<MissionCondition> backUpList = GodBLL.missionData.listChengJiu;
        GodBLL.missionData.CheckAllChengJiu(false);
        for (int i = 0; i < GodBLL.missionData.listChengJiu.Count; ++i) {
            if (backUpList[i].enumChengJiuState == MissionCondition.Enum_ChengJiuState.Finished) {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 任务界面 提示
    /// </summary>
    /// <returns>The TanHao_ ren wu.</returns>
    public bool IsTanHao_RenWu() {
        // Decides the mission-screen badge. The result is true when any current mission is
        // finished but not yet claimed; otherwise the main mission at the saved index is checked.
        bool isOvered = false;
        GodBLL.missionData.CheckMission();
        for (int i = 0; i < GodBLL.missionData.arrCurrentMissionData.Length; ++i) {
            if (GodBLL.missionData.arrCurrentMissionData[i].attrFinish && !GodBLL.missionData.arrCurrentMissionData[i].attrLingQu) {
                isOvered = true;
                break;
            }
        }
        if (isOvered) {
            return isOvered;
        }
        else {
            Have_MissionMainPlayerPrefs();
            // When the saved index is past the end of list_Mission_Main, no main mission is
            // checked and the result stays false.
            if (index_Mission_Main < GodBLL.publicData.list_Mission_Main.Count) {
                MissionMain_Data_Node mmNode = GodBLL.publicData.list_Mission_Main[index_Mission_Main];
                // The columns used are: 2 for the text template, 3 for the type code, and 4 to 6
                // for the X, Y and Z numbers read by GetDataMissionMain.
                int missionType = int.Parse(mmNode.strMissionMainData[3]);
                bool iGetJinBiOvered = false;
                string label = mmNode.strMissionMainData[2];
                string neirong = string.Empty;
                string str_show = string.Empty;
                int iNum_X = 0;
                int iNum_Y = 0;
                int iNum_Z = 0;
                // The template is passed in, and the filled-in text comes back through neirong.
                // Only iGetJinBiOvered from JudgeType decides the result.
                GetDataMissionMain(mmNode, label, ref iNum_X, ref iNum_Y, ref iNum_Z, ref neirong);
                JudgeType(missionType, neirong, iNum_X, iNum_Y, iNum_Z, ref iGetJinBiOvered, ref str_show);
                isOvered = iGetJinBiOvered;
            }
        }
        return isOvered;
    }

    /// <summary>
    /// Fills X, Y and Z from columns 4 to 6, where 'k' marks a column to skip, and replaces every
    /// capital X, Y or Z in the text passed as neirong. Example: column 4 set to '12' turns 'clear
    /// X' into 'clear 12'. The result is written to str_show. Type '105' returns the raw column 2
    /// text with all three numbers set to 0.
    /// </summary>
    public void GetDataMissionMain(MissionMain_Data_Node mmNode, string neirong, ref int iNum_X, ref int iNum_Y, ref int iNum_Z, ref string str_show) {
        if (mmNode.strMissionMainData[3].Equals("105")) { //类型为不定怪物的字样
            iNum_X = 0;
            iNum_Y = 0;
            iNum_Z = 0;
            str_show = mmNode.strMissionMainData[2];
            return;
        }

        string mission_num_x = mmNode.strMissionMainData[4];
        if (!mission_num_x.Equals("k")) {
            iNum_X = int.Parse(mission_num_x);
            neirong = neirong.Replace("X", iNum_X.ToString());
        }

        string mission_num_y = mmNode.strMissionMainData[5];
        if (!mission_num_y.Equals("k")) {
            iNum_Y = int.Parse(mission_num_y);
            neirong = neirong.Replace("Y", iNum_Y.ToString());
        }

        string mission_num_z = mmNode.strMissionMainData[6];
        if (!mission_num_z.Equals("k")) {
            iNum_Z = int.Parse(mission_num_z);
            neirong = neirong.Replace("Z", iNum_Z.ToString());
        }

        str_show = neirong;
    }

    /// <summary>
    /// 判断类型----------> 根据类型,得到达到完成的条件,还有显示的文字细节处理
    /// </summary>
    /// <param name="missionType"></param>
    public void JudgeType(int missionType, string str_show, int iNum_X, int iNum_Y, int iNum_Z, ref bool isOvered, ref string label) {
        // Decides completion by type code. 101: stage X has 1 to 3 stars. 102: stage X also has at
        // least Y stars. 103: at least X roles at level Y. 104: treasure-mode count of at least X.
        // 105: ConstValue.iStageIndexMax is not 0. 106: endless-mode count of at least X. Unknown
        // codes give false and leave label unchanged.
        isOvered = false;

        switch (missionType) {
            case 101:
                int star = GodBLL.ins.GetPrefab_StageStar(iNum_X);
                if (star >= 1 && star <= 3) {
                    isOvered = true;
                }
                label = str_show;
                break;
            case 102:
                int star1 = GodBLL.ins.GetPrefab_StageStar(iNum_X);
                if (star1 >= 1 && star1 <= 3 && star1 >= iNum_Y) {
                    isOvered = true;
                }
                label = str_show;
                break;
            case 103:
                int sumName = GodBLL.GetChongkeNum_OnLevel(iNum_Y);
                if (sumName >= iNum_X) {    //到达sumName条件后
                    isOvered = true;
                }
                label = str_show;
                break;
            case 104:
                int xunBaoModelNum = GodBLL.ins.Get_XunBao_Model();
                if (xunBaoModelNum >= iNum_X) {    //到达sumName条件后
                    isOvered = true;
                }
                label = string.Empty;
                // Builds the progress text with colour tags. When done, count/X is all yellow;
                // otherwise the count is red and /X is yellow, so 3 of 5 shows the 3 in red.
                if (isOvered) {
                    label = str_show + " " + ConstValue.strColor_yellow + xunBaoModelNum + "/" + iNum_X + "[-]";
                }
                else {
                    label = str_show + " " + ConstValue.strColor_red + xunBaoModelNum + "[-]" + ConstValue.strColor_yellow + "/" + iNum_X + "[-]";
                }
                break;
            case 105:
                label = str_show;
                if (ConstValue.iStageIndexMax != 0) {
                    isOvered = true;
                }
                break;
            case 106:
                int endlessModelNum = GodBLL.ins.Get_WuJin_Model();
                Debug.LogError("通过无尽模式的次数:" + endlessModelNum + " 需求的次数 iNum_X: " + iNum_X);
                if (endlessModelNum >= iNum_X) {    //到达sumName条件后
                    isOvered = true;
                }
                label = string.Empty;
                // Uses the same progress-text colour scheme as type 104, applied to the
                // endless-mode count.
                if (isOvered) {
                    label = str_show + " " + ConstValue.strColor_yellow + endlessModelNum + "/" + iNum_X + "[-]";
                }
                else {
                    label = str_show + " " + ConstValue.strColor_red + endlessModelNum + "[-]" + ConstValue.strColor_yellow + "/" + iNum_X + "[-]";
                }
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// 点击推送 礼包界面
    /// </summary>
    public void Click_LiBao_Push(Read_Data_33.Enum_ID_LiBao ID) {
        // Creates the pack view from the UI pool, moves it to a fixed local position and sets it
        // up for the pack ID. Nothing happens if the prefab is not created.
        Transform prefab = ConstTools.NewPrefab(Enum_PrefabName.LiBaoViewUiRoot_33.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
        if (prefab) {
            prefab.localPosition = new Vector3(-6000, 6000, 0);
            new_LiBaoView_CS lbvCS = prefab.GetComponent<new_LiBaoView_CS>();
            lbvCS.InitLiBaoView((int)ID);
            lbvCS.isOneView = true;
        }
    }

    //截图用 返回这个礼包窗口的脚本

    public new_LiBaoView_CS Click_LiBao_Push_2(Read_Data_33.Enum_ID_LiBao ID) {
        // Does the same as Click_LiBao_Push but returns the view script, or null when the prefab
        // is not created.
        Transform prefab = ConstTools.NewPrefab(Enum_PrefabName.LiBaoViewUiRoot_33.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
        if (prefab) {
            prefab.localPosition = new Vector3(-6000, 6000, 0);
            new_LiBaoView_CS lbvCS = prefab.GetComponent<new_LiBaoView_CS>();
            lbvCS.InitLiBaoView((int)ID);
            lbvCS.isOneView = true;
            return lbvCS;
        }
        return null;
    }

    /// <summary>
    /// 点击推送 神秘道具窗口
    /// </summary>
    public ShenMi_View_UIRoot_CS Click_LiBao_ShenMi_Push(int ButtonID) {
        // Opens the mystery-item view for ButtonID and returns its script, or null when the prefab
        // is not created.
        Transform prefab = ConstTools.NewPrefab("ShenMi_View_UIRoot", Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
        if (prefab) {
            prefab.localPosition = new Vector3(6000, 6000, 0);
            ShenMi_View_UIRoot_CS prefab_script = prefab.GetComponent<ShenMi_View_UIRoot_CS>();
            prefab_script.InitData_ShenMiView(ButtonID);
            return prefab_script;
        }
        return null;
    }


    public void Click_LiBao_End_Push(GameEnd_View_UIRoot_CS.EnumViewType type) {
        // Shows the game-end view under GodBLL.ins.obiUI_2 and sets it up for the given view type.
        Transform prefab = ChangeView.ShowView("V2_UIRoot_GameEnd_View", Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform);
        if (prefab) {
            prefab.localPosition = new Vector3(6000, 6000, 0);
            GameEnd_View_UIRoot_CS GameEnd_View = prefab.GetComponent<GameEnd_View_UIRoot_CS>();
            GameEnd_View.InitData_View(type);
        }
    }

    public GameEnd_View_UIRoot_CS Click_LiBao_End_Push_2(GameEnd_View_UIRoot_CS.EnumViewType type) {
        // Does the same as Click_LiBao_End_Push and also returns the view script, or null.
        Transform prefab = ChangeView.ShowView("V2_UIRoot_GameEnd_View", Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform);
        if (prefab) {
            prefab.localPosition = new Vector3(6000, 6000, 0);
            GameEnd_View_UIRoot_CS GameEnd_View = prefab.GetComponent<GameEnd_View_UIRoot_CS>();
            GameEnd_View.InitData_View(type);
            return GameEnd_View;
        }
        return null;
    }

    /// <summary>
    /// 道具成长界面 提示
    /// </summary>
    public bool IsTanHao_DaoJu() {
        for (int i = 0; i < list_DaoJu_ShengJi.Count; i++) {
            int id_5 = list_DaoJu_ShengJi[i].itemId;
            // The level defaults to 1, and the stored level string is read only when
            // ConstValue.strKey exists in PlayerPrefs. Items already at DaoJuUiRoot.levelFinal are
            // skipped. Otherwise jinbi_up[level - 1] is the cost of the next step, so a level 2
            // item compares jinbi_up[1] with current gold.
            int level = 1;
            string keyLv = ConstValue.keyLV + id_5;
            if (PlayerPrefs.HasKey(ConstValue.strKey)) {
                string strLevel = PlayerPrefs.GetString(keyLv);
                level = int.Parse(PlayerPrefs.GetString(keyLv));
            }
            if (level == DaoJuUiRoot.levelFinal) {  //3级道具,已经是最高级
                continue;
            }

            if (list_DaoJu_ShengJi[i].jinbi_up[level - 1] <= attrJinBi) {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 测试用,开启所有陷阱
    /// </summary>
    public void XunBao_Model_Open() {
        // Touches only stage IDs that are four characters long. Each one gets its treasure key set
        // to 2, written to disk immediately.
        foreach (StageStar_Node stageNode in GodBLL.publicData.List_JiangLi_Stage.Values) {
            if (stageNode.strStageStarData[0].Length == 4) {
                int id_stage = int.Parse(stageNode.strStageStarData[0]);
                string keyXunBao = Enum_PlayerPrefsKey.XunBao_.ToString() + id_stage;
                PlayerPrefs.SetInt(keyXunBao, 2);
                PlayerPrefs.Save();     //--->已经开启了,根本没看到
            }
        }
    }


    /// <summary>
    /// 礼包领取共有方法
    /// </summary>
    public void LiBao_LingQu(Read_Data_33.Enum_ID_LiBao ID_LiBao) {
        // Finds the pack row by its five-digit ID in list_DaoJu_LiBao. If no row matches, it logs
        // an error and grants nothing. A found pack is granted with the redeem-code bonus source,
        // which also records one use of the pack item.
        int ID_5 = (int)ID_LiBao;
        DaoJu_Node_33 node33 = null;
        foreach (DaoJu_Node_33 node in GodBLL.publicData.list_DaoJu_LiBao) {
            if (node.itemId == ID_5) {
                node33 = node;
                break;
            }
        }
        if (node33 == null) {
            dradevan.Tools.Debug.LogError(ID_5 + " 加载 礼包 错误!!  " + ID_5);
            return;
        }
        //发放
        LiBao_Read_Save(node33,Umeng.GA.BonusSource.兑换码);
    }



    
    public void DuiHuanMa_LingQu(Enum_ActivationSequenceType eASType) {
        // Starts at None, so an unmapped activation type still calls LiBao_LingQu, which then
        // searches for the value of None as a pack ID.
        Read_Data_33.Enum_ID_LiBao eASType_2 = Read_Data_33.Enum_ID_LiBao.None;

        switch (eASType) {
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_XinShou_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.新手兑换礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_AnHuiTai_1:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.安徽台独家礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_360_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.独家预约礼包_360;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_A_100:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包A;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_B_100:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包B;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_C_100:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包C;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_D_100:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包D;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_E_100:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包E;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Super360_10000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.超值礼包_360;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ChaoZhi_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.超值礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TuHao_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.土豪礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TeQuan_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.特权礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ShuangKuai_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.爽快礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KuaiGan_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.快感礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_360NewPlayer_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.新手礼包_360;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_360Only_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.独家礼包_360;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ErTongJie_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.儿童节礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_DuanWuJie_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.端午节礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KaiJu_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.开局礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BinFen_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.缤纷礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_XiaRi_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.夏日礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KaiXin_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.开心礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_HuanLe_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.欢乐礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_HuanXiang_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.欢享礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_JiSu_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.极速礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ChongCi_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.冲刺礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KuangBiao_50000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.狂飙礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Role_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.角色补偿礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_LittleRole_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.小角色补偿礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_F_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包F;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_G_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包G;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_H_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包H;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_I_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包I;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ZhuanShu_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.专属礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ZhuanXiang_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.专享礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_DingZhi_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.定制礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_wifi_30000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.wifi礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_JiaRi_1:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.假日礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ChaoHang_10000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.超夯大礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TuCao_10000:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.吐槽礼包;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TeQuan2_5w:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.特权礼包2;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TeQuan3_5w:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.特权礼包3;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ShuangKuai2_5w:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.爽快礼包2;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ShuangKuai3_5w:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.爽快礼包3;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KuaiGan2_5w:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.快感礼包2;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KuaiGan3_5w:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.快感礼包3;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Gold:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包金币;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_ShuxingLevelMax:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包一键满级;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_RoleLevelMax:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包角色一键满级;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond6:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包钻石6元;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond12:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包钻石12元;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond18:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包钻石18元;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond30:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包钻石30元;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond60:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包钻石60元;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond120:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.补偿礼包钻石120元;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Nvchongke:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.解锁冲客_李教练;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Dama:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.解锁冲客_广场舞大妈;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Lgn:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.解锁冲客_理工男;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Dabai:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.解锁冲客_乐小白;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Xihanan:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.解锁冲客_嘻哈男孩;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Newgirl:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.解锁冲客_欢乐主播;
                break;
            case Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Tu:
                eASType_2 = Read_Data_33.Enum_ID_LiBao.解锁冲客_兔女郎;
                break;
            default:
                ConstTools.LogError("严重错误!!!");
                break;
        }
        LiBao_LingQu(eASType_2);
    }


    /// <summary>
    /// Only displays the pack and grants nothing. It shows one floating label per pack entry.
    /// Entries whose enum_libao is 999 are role unlocks, and their num_libao holds the form type;
    /// all other entries show the item name, count and icon.
    /// </summary>
    public void LiBao_PiaoZi(Read_Data_33.Enum_ID_LiBao ID_LiBao) {
        int ID_5 = (int)ID_LiBao;

        DaoJu_Node_33 node33 = null;
        foreach (DaoJu_Node_33 node in GodBLL.publicData.list_DaoJu_LiBao) {
            if (node.itemId == ID_5) {
                node33 = node;
                break;
            }
        }

        if (node33 == null) {
            dradevan.Tools.Debug.LogError(ID_5 + " 加载 礼包 错误!!  " + ID_5);
            return;
        }

        // The loop runs up to id_libao.Length, while enum_libao and num_libao are read with the
        // same index. Both must hold at least that many entries.
        for (int i = 0; i < node33.id_libao.Length; i++) {
            int lb_Num = node33.num_libao[i];
            if (node33.enum_libao[i] == 999) {
                string role_name = GetRoleAttr((RoleData.NSNS_FormType)lb_Num, Enum_RoleAttrIndex.Name, 0);
                PopupLabelBLL.ShowLabel(Vector3.zero, "解锁:" + role_name, Color.yellow);
            } else {
                Enum_ItemID enumIndex = (Enum_ItemID)node33.enum_libao[i];
                PopupLabelBLL.ShowEarnItem(Vector3.zero, ConstValue.GetNameItem(enumIndex), lb_Num.ToString(), ConstValue.GetPngNameItem(enumIndex));
            }
        }

    }


    /// <summary>
    /// 礼包领取-----------不抛字
    /// </summary>
    public void LiBao_Read_Save_No_PiaoZi(Read_Data_33.Enum_ID_LiBao ID_LiBao,BonusSource getType) {

        // Grants a pack without any popup. Role entries unlock the role. Item entries go through
        // ChangeItemNum_No_PiaoZi: gold kinds are added straight to attrJinBi, and every other
        // kind is added to arrItemNum, since there is no separate diamond branch here. Each item
        // entry is also reported as a pack reward, with gold kinds reported through UM_EarnCoin.
        int ID_5 = (int)ID_LiBao;


        DaoJu_Node_33 node33 = null;
        foreach (DaoJu_Node_33 node in GodBLL.publicData.list_DaoJu_LiBao) {
            if (node.itemId == ID_5) {
                node33 = node;
                break;
            }
        }

        if (node33 == null) {
            dradevan.Tools.Debug.LogError(ID_5 + " 加载 礼包 错误!!  " + ID_5);
            return;
        }

        // Only the redeem-code and wheel sources record a use of the pack item itself.
        if (getType == BonusSource.兑换码 || getType == BonusSource.转盘抽奖) {
             CountTools.UM_UseItem((Enum_ItemID)node33.enumIndex,1);  //兑换码,没有期限
        }

        for (int i = 0; i < node33.id_libao.Length; i++) {
            int lb_Num = node33.num_libao[i];

            if (node33.enum_libao[i] == 999) {
                RoleData.NSNS_FormType formType = (RoleData.NSNS_FormType)lb_Num;
                string role_name = GetRoleAttr(formType, Enum_RoleAttrIndex.Name, 0);

                GodBLL.ins.UnlockTheRole(formType);
            } else {
                Enum_ItemID enumIndex = (Enum_ItemID)node33.enum_libao[i];
                ChangeItemNum_No_PiaoZi(enumIndex, lb_Num);

                //给用户发放固定数量的虚拟币    金币
                if (enumIndex == Enum_ItemID.XiaoJinBi
	                 || enumIndex == Enum_ItemID.ZhongJinBi
                     || enumIndex == Enum_ItemID.DaJinBi) {
                    CountTools.UM_EarnCoin(lb_Num, BonusSource.礼包奖励);
                } else {
                    CountTools.UM_OtherJiangLi(enumIndex, lb_Num, 0, BonusSource.礼包奖励);   //注意: 在游戏中,除了金币之外的道具礼包格子中没有有效期的数据
                }
            }

        }


    }


    /// <summary>
    /// 礼包领取
    /// </summary>
    public void LiBao_Read_Save(DaoJu_Node_33 node33, BonusSource getType) {

        // node33 must not be null; callers look it up before calling. Each entry is granted with
        // feedback: role unlocks show a label, XiaoJinBi goes to JinBi_Add, diamond kinds go to
        // Change_Num_ZuanShi with the count as multiple, and other items go to
        // ChangeItemNum_ShowPopupLabel.
        if (getType == BonusSource.兑换码 || getType == BonusSource.转盘抽奖) {
              CountTools.UM_UseItem((Enum_ItemID)node33.enumIndex, 1);  //兑换码,没有期限
        }

        for (int i = 0; i < node33.id_libao.Length; i++) {
            int lb_Num = node33.num_libao[i];
            if (node33.enum_libao[i] == 999) {
                RoleData.NSNS_FormType formType = (RoleData.NSNS_FormType)lb_Num;
                string role_name = GetRoleAttr(formType, Enum_RoleAttrIndex.Name, 0);

                GodBLL.ins.UnlockTheRole(formType);
                if (GameRootBLL.ins == null) {
                    PopupLabelBLL.ShowLabel(Vector3.zero, "解锁:" + role_name, Color.yellow);
                } else {
                    GamePopupBLL.AddMissionFinishPopup("解锁:" + role_name, string.Empty);
                }
            } else {
                Enum_ItemID enumIndex = (Enum_ItemID)node33.enum_libao[i];
                if (enumIndex.Equals(Enum_ItemID.XiaoJinBi)) {
                    JinBi_Add(lb_Num);
                }
                else if (Is_In_ZuanShi_Enum(enumIndex)) {
                    int iValue = 0; Change_Num_ZuanShi(enumIndex, lb_Num, true, ref iValue);
                }
                else {
                    bool popupLabel = true;
                    // In a game scene with time stopped, the item change does not request the
                    // floating-label style.
                    if (GameMainBLL.ins != null && Time.timeScale == 0) {    //当关卡暂停,激活物品的时候不飘字
                        popupLabel = false;
                    }

                    ChangeItemNum_ShowPopupLabel(enumIndex, lb_Num, popupLabel);

                    //给用户发放固定数量的虚拟币    金币
                    if (enumIndex == Enum_ItemID.XiaoJinBi
	                     || enumIndex == Enum_ItemID.ZhongJinBi
                         || enumIndex == Enum_ItemID.DaJinBi) {         
                        CountTools.UM_EarnCoin(lb_Num, BonusSource.礼包奖励);
                    } else {
                        CountTools.UM_OtherJiangLi(enumIndex, lb_Num,0,BonusSource.礼包奖励);   //注意: 在游戏中,除了金币之外的道具礼包格子中没有有效期的数据
                    }
                }
            }

        }
    }

    /// <summary>
    /// 取得礼包的node33
    /// </summary>
    public DaoJu_Node_33 Get_DaoJu_Node_33_From_ID_5(int ID_5) {
        // Returns null when the ID is not a configured pack.
        DaoJu_Node_33 node33 = null;
        foreach (DaoJu_Node_33 node in GodBLL.publicData.list_DaoJu_LiBao) {
            if (node.itemId == ID_5) {
                node33 = node;
                break;
            }
        }
        return node33;
    }


    #region   角色音效区

    public static Enum_SoundEffect GetRoleSound(RoleData.NSNS_FormType eForm) {
        // Newgirl maps to no sound. Any other form type without a case logs an error and also
        // returns None.
        switch (eForm) {
            case RoleData.NSNS_FormType.Nvchongke:
                return Enum_SoundEffect.Sound_Role_01LiJiaoLian;
            case RoleData.NSNS_FormType.Dama:
                return Enum_SoundEffect.Sound_Role_02GuangChangWu;
            case RoleData.NSNS_FormType.Lgn:
                return Enum_SoundEffect.Sound_Role_03LiGongNan;
            case RoleData.NSNS_FormType.Dabai:
                return Enum_SoundEffect.Sound_Role_04DaBai;
            case RoleData.NSNS_FormType.Xihanan:
                return Enum_SoundEffect.Sound_Role_05XiHaNanHai;
            case RoleData.NSNS_FormType.Newgirl:
                return Enum_SoundEffect.None;
            default:
               ConstTools.LogError("严重错误");
                return Enum_SoundEffect.None;
        }
    }
    #endregion



    /// <summary>
    /// 活动字数
    /// </summary>
    /// <returns>The get word number.</returns>
    /// <param name="wordID">Word I.</param>
    public int Activity_GetWordNum(string wordID) {
        // The key is the enum member's name followed by wordID. A key that is not yet saved counts
        // as 0.
        StringBuilder sb = new StringBuilder();
        sb.Append(Enum_PlayerPrefsKey.Key_Activity_Word_);
        sb.Append(wordID);
        string key = sb.ToString();
        if (PlayerPrefs.HasKey(key))
            return PlayerPrefs.GetInt(key);
        else
            return 0;
    }
    /// <summary>
    /// Adds delta and never goes below 0, so 3 plus -5 stores 0. Writes to disk at once.
    /// </summary>
    public void Activity_ChangeWordNum(string wordID, int delta) {
        StringBuilder sb = new StringBuilder();
        sb.Append(Enum_PlayerPrefsKey.Key_Activity_Word_);
        sb.Append(wordID);
        string key = sb.ToString();
        int currentNum = 0;
        if (PlayerPrefs.HasKey(key)) {
            currentNum = PlayerPrefs.GetInt(key);
        }
        currentNum += delta;
        currentNum = Mathf.Max(0, currentNum);
        PlayerPrefs.SetInt(key, currentNum);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 获得道具的等级------------道具的提升
    /// </summary>
    public void Get_DaoJu_JiBie(Enum_ItemID itemID, ref int level) {
        // The loop does not stop at the first match, so when several upgrade rows share the enum
        // index, the last one's ID is used. Unknown items give level -1. Known items default to
        // level 1 and read the stored level only when ConstValue.strKey exists.
        int id_5 = 0;
        for (int i = 0; i < GodBLL.publicData.list_DaoJu_ShengJi.Count; i++) {
            if ((int)itemID == GodBLL.publicData.list_DaoJu_ShengJi[i].enumIndex) {
                id_5 = GodBLL.publicData.list_DaoJu_ShengJi[i].itemId;
            }
        }
        if (id_5 == 0) {
            level = -1;
            Debug.LogError("查无此道具---道具索引错误itemID: " + itemID);     //如果没有ID过来------------传过来没有用枚举
        }
        else {
            level = 1;
            string keyID = ConstValue.keyID + id_5;
            string keyLv = ConstValue.keyLV + id_5;
            bool isHaveKey = PlayerPrefs.HasKey(ConstValue.strKey);
            if (isHaveKey) {
                string str_ID = PlayerPrefs.GetString(keyID);
                string strLevel = PlayerPrefs.GetString(keyLv);
                level = int.Parse(strLevel);
            }
        }
    }

    /// <summary>
    /// 金币购买或者砸蛋 SomeCode
    /// </summary>
    public void Click_Push_JinBi(SomeCode.Enum_PayCodeType ID_SomeCode,PayALL.CallBack cb) {
        // Passes the pay code and callback straight to PayALL.Pay_New; cb receives the payment
        // result.
        PayALL.Pay_New(ID_SomeCode, cb, null);
    }


    /// <summary>
    /// 充值钻石购买或者钻石兑换
    /// </summary>
    public void Click_Push_ZuanShi(SomeCode.Enum_PayCodeType ID_SomeCode,PayALL.CallBack cb) {
        // Passes the pay code and callback straight to the diamond payment path of PayALL.
        PayALL.Pay_New_ZuanShi(ID_SomeCode,cb,null);
    }


    public void Click_Get_ZuanShi_ID_SomeCode(int num_zs, ref SomeCode.Enum_PayCodeType ID_SomeCode, ref string str_text,ref int iValue) {
        // Picks the smallest listed diamond pack that covers the shortfall. 600 or less uses the
        // 600 pack, up to 1800 uses the 1800 pack, and anything larger uses the 3000 pack, even
        // when more than 3000 is needed. Example: a shortfall of 700 selects 1800. When num_zs is
        // 0 or less, only ID_SomeCode is reset, to None; str_text and iValue keep their values.
        ID_SomeCode = SomeCode.Enum_PayCodeType.None;
        int price = 0;
        int zhuanshi = 0;
        if (num_zs > 0) {
            if (num_zs <= 600) {
                ID_SomeCode = SomeCode.StringCN_To_Enum("钻石600");
                price = SomeCode.GetPrice(ID_SomeCode);
                zhuanshi = 600;
            } else if (num_zs <= 1800) {
                ID_SomeCode = SomeCode.StringCN_To_Enum("钻石1800");
                price = SomeCode.GetPrice(ID_SomeCode);
                zhuanshi = 1800;
            } else {
                ID_SomeCode = SomeCode.StringCN_To_Enum("钻石3000");
                price = SomeCode.GetPrice(ID_SomeCode);
                zhuanshi = 3000;
            }
            iValue = zhuanshi;
            str_text = "您的钻石不足\n是否[00ff00]" + price + "元[-]购买[00ff00]" + zhuanshi + "钻石[-]";
        }
    }




    /// <summary>
    ///返回天数
    /// </summary>
    public string DrawTime_DHM(double active_seconds) {
        // Shows at most the two largest units and drops the smaller ones. Example: 90061 seconds
        // is 1 day, 1 hour, 1 minute and 1 second, and gives 1 day 1 hour. A zero second unit is
        // left out, so 1 day exactly gives only days and 120 seconds gives only 2 minutes. An
        // input of 0 or less returns an empty string.
        string strCou5 = string.Empty;
        if (active_seconds > 0) {
            TimeSpan ts5 = TimeSpan.FromSeconds(active_seconds);
            int day = ts5.Days;
            int hour = ts5.Hours;
            int min = ts5.Minutes;
            int sec = ts5.Seconds;
            if (day >= 1) {
                if (hour < 1) {
                    strCou5 = day + "天";
                } else {
                    strCou5 = day + "天" + hour + "小时";
                }
            } else if (hour >= 1) {
                if (min < 1) {
                    strCou5 = hour + "小时";
                } else {
                    strCou5 = hour + "小时" + min + "分钟";
                }
            } else if (min >= 1) {
                if (sec < 1) {
                    strCou5 = min + "分钟";
                } else {
                    strCou5 = min + "分钟" + sec + "秒";
                }
            } else {
                strCou5 = sec + "秒";
            }
        }
        return strCou5;
    }


    /// <summary>
    ///  点击超越视图
    /// </summary>
    /// <param name="iMingCi">超越的名次</param>
    public void Click_ChaoYue_View(int iMingCi) {
        // Opens the ranking notice only when endless mode is open, then sets it up for the rank
        // passed in.
        if (ConstTools.IsOpenMode_Endless()) {
            Transform t_result2 =  ChangeView.ShowView("V2_UIRoot_GongGao_PHB_View", Enum_PrefabType.UI_V2, null, null, null);
            t_result2.localPosition = new Vector3(3000, 3000, 0);
            t_result2.localScale = Vector3.one;
            UI_GongGao_PHB_CS GongGao_PHB = t_result2.GetComponent<UI_GongGao_PHB_CS>();
            GongGao_PHB.InitData_GongGao_PHB(iMingCi);
        }
    }

    /// <summary>
    /// 购买冲客:  点击[冲客试用界面]--> 取的是SomeCode
    /// </summary>
    /// <param name="roleType"></param>
    /// <param name="yes"></param>
    public void Click_ShiYong(RoleData.NSNS_FormType roleType, MessageBox.ButtonYesEvent1 yes, int type) {
        // Does nothing for a role already owned, or when type is 0 or less. Type 1 asks whether to
        // use the trial role now, but only when ConstValue.iStageIndexMax is above 1, and runs yes
        // on confirmation. Type 2 stores the role and pay code in roleType_ShiYong and
        // payCode_ShiYong, opens the trial view and registers Shiyong_Times_callBack as its
        // turn-view callback.
        dradevan.Tools.Debug.Log(roleType + "   " + "GodBLL.ins.isShowRoleShiYong: " + GodBLL.ins.isShowRoleShiYong);
        bool is_In = GodBLL.IsHaveChongKe(roleType);
        if (is_In) {
            return;
        }

        if (type > 0) {
            SomeCode.Enum_PayCodeType ShiYong_SomeCode = GetRoleBuyType(roleType);
            int price = SomeCode.GetPrice(ShiYong_SomeCode);
            string roleType_CN = arrRoleAttr[(int)roleType, (int)Enum_RoleAttrIndex.Name];
            string strShow = string.Empty;
            Transform t_result = null;
            switch (type) {
                case 1:
                    if (ConstValue.iStageIndexMax > 1) {
                        strShow = "已经获得[00ff00]" + roleType_CN + "试用[-]\n是否立即使用该角色";
                        t_result = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, strShow, yes, null);
                        MessageBox.SetMessageBox_2(t_result, MessageBox.Enum_Word_Type.是, MessageBox.Enum_Word_Type.否_灰色, MessageBox.Enum_Word_Type.左键背景_1, MessageBox.Enum_Word_Type.右键背景_2);
                    }
                    break;
                case 2:
                    payCode_ShiYong = ShiYong_SomeCode;
                    roleType_ShiYong = roleType;
                    t_result = ConstTools.LoadNewPrefab("ShiYong_View_UIRoot", Enum_PrefabType.UI, GodBLL.ins.objUi.transform);
                    t_result.localPosition = new Vector3(-3000, 3000, 0);
                    ShiYong_View_UIRoot_CS prefab_script = t_result.GetComponent<ShiYong_View_UIRoot_CS>();
                    prefab_script.InitData_ShiYongView(roleType_ShiYong, payCode_ShiYong);
                    prefab_script.OnCallBack_TurnView = new ShiYong_View_UIRoot_CS.CallBack_TurnView(Shiyong_Times_callBack);
                    break;
            }
        }
    }

    /// <summary>
    /// Creates the view first and clears the other UI views only if creation succeeded, keeping the
    /// new view by its name.
    /// </summary>
    public void EnterOneView_DelOther(string strPref) {
        Transform prefab = ConstTools.NewPrefab(strPref, Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (prefab) {

            GodBLL.ins.ClearUI_NoAll(strPref);
        }
    }

    /// <summary>
    ///  点击[冲客试用界面]-------->取的是SomeCode以及calss_UI通过回调来管理
    /// </summary>
    void Shiyong_Times_0() {
        // Starts a payment only when Click_ShiYong type 2 has set a pay code. The result goes to
        // CallBack_Times_0.
        if (payCode_ShiYong != SomeCode.Enum_PayCodeType.None) {
            PayALL.Pay_New(payCode_ShiYong, CallBack_Times_0,null);
        }
    }

    /// <summary>
    /// 这里注意会变换UI return的时候return错了,不太好找索引
    /// </summary>
    void Shiyong_Times_callBack() {
        //-->1.直接调用完成的回调  
        //-->2.转视图
        CallBack_Times_0(null, Enum_PayResult.Success);
        // The dressing view opens after the success handler has recorded the unlock and the
        // current form, so the view starts on that role.
        EnterOneView_DelOther(Enum_PrefabName.HuaZhuangJianRoot_33.ToString());
    }

    /// <summary>
    /// On success with a pay code set, this writes the key 'Unlock_' followed by the role's enum
    /// name, makes that role the current form and saves it under KeyUseForm. It uses
    /// roleType_ShiYong from the last Click_ShiYong type 2 call. Any other result changes nothing,
    /// and list is not read.
    /// </summary>
    void CallBack_Times_0(List<object> list, Enum_PayResult result) {
        if (result == Enum_PayResult.Success) {
            //1.发货或保存状态信息,设置成已经购买状态
            //2.解锁该角色,让其成为可以使用的
            if (payCode_ShiYong != SomeCode.Enum_PayCodeType.None) {
                string value = "Unlock_";
                string key = value + roleType_ShiYong.ToString();    
                PlayerPrefs.SetString(key, value);
                PlayerPrefs.Save();
                GodBLL.formType_NSNS = roleType_ShiYong;
                ConstTools.SetPlayerPrefsState(Enum_PlayerPrefsKey.KeyUseForm.ToString(), (int)roleType_ShiYong); //----最后试用的--默认选中-
            }
        }
    }
    #region 开服活动用,重要变化------------------------不会出现流程
    /// <summary>
    /// Opens the server compensation view, passes it the text and amounts, then moves it to a fixed
    /// local position. Nothing happens when the view is not returned.
    /// </summary>
    public void Click_Server(string str_text,int zhuanshi,int jinbi) {
        Transform t_result = ChangeView.ShowView("V2_UIRoot_FuWuQi_BuChang_View", Enum_PrefabType.UI_V2, null, null, null);
        if (t_result) {
            t_result.GetComponent<UI_FuWuQi_BuChang_CS>().InitDataServer(str_text, zhuanshi, jinbi);
            t_result.localPosition = new Vector3(1234, 1234, 0);
        }
    }
    #endregion

    /// <summary>
    /// Only one ID is kept; each call replaces the previous one.
    /// </summary>
    public void Save_DaoJu_InGame(int ID_Use) {
        PlayerPrefs.SetInt(KeyPrefs_DaoJu_InGame, ID_Use);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 0 means nothing has been stored, and it lies outside every five-digit ID range.
    /// </summary>
    public int Get_DaoJu_InGame_ID5() {
        if (PlayerPrefs.HasKey(KeyPrefs_DaoJu_InGame)) {
            return PlayerPrefs.GetInt(KeyPrefs_DaoJu_InGame);
        }
        return 0;
    }
}
