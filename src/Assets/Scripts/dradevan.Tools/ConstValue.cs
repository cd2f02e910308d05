/*
 * Holds game-wide state as static fields and constants: save version, stage mode and flags, star
 * and grade records, scene tables, role text, item lookups and server config. Most members are
 * plain fields that other code reads and writes directly; the computed ones read PlayerPrefs or
 * GodBLL.publicData when accessed. prefab_StagePingJi builds its table lazily from a saved string
 * and rebuilds it when the stage count changes. The item helpers search GodBLL.publicData lists by
 * enum value and fall back to zero or the enum name when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Item;

namespace dradevan.Tools
{
    /// <summary>
    /// 游戏全局状态与常量
    /// </summary>
    public class ConstValue
    {
        #region 版本
        /// <summary> 本地存档版本号 (GodBLL.InitAwake 与 KeyVersion 比较, 1.11 -> 2.00 有数据转换) </summary>
        public const float version = 2.00f;
        public const string attrVersion = "2.00.0";
        #endregion

        #region 关卡与模式
        /// <summary>
        /// Private, so outside code changes the mode only through SetStageMode; enumLoadStageMode
        /// below is a separate field.
        /// </summary>
        private static Enum_StageMode stageMode = Enum_StageMode.普通关卡;
        /// <summary> 当前关卡模式 (由关卡数据 SetStageMode 设置) </summary>
        public static Enum_StageMode attrStageMode { get { return stageMode; } }
        public static void SetStageMode(Enum_StageMode mode)
        {
            stageMode = mode;
        }
        /// <summary> 即将加载的关卡模式 (进入游戏前设置) </summary>
        public static Enum_StageMode enumLoadStageMode = Enum_StageMode.普通关卡;

        public static int iStageIndex;
        public static int iStageIndexMax;
        /// <summary>
        /// Starts at -1, unlike the other stage counters, which start at 0.
        /// </summary>
        public static int iStageFinished = -1;
        public static string strStageID_XunBao = string.Empty;
        public static int iDistance;
        public static int attrEndlessScoreMultiple = 1;
        public static int i_NengLiangDou_Num;
        public static int iDaoJuState;
        public static int iMainMenu;
        public static int iSelectRoleState;
        public static int iZhuangBeiState;

        public static bool isEndless;
        public static bool isHappyEndless;
        public static bool isTeachModel;
        public static bool isUITeachModel;
        public static bool isEditorModel;
        public static bool isInGame;
        public static bool isInStage;
        public static bool isHideUI;
        public static bool isScreenTouch = true;
        public static bool isWinOrFail;
        public static bool isReviveState;
        public static bool isYuanDiFuHuo;
        public static bool isAccountBack;
        public static bool isAbleUploadEndlessData = true;  // 只有无尽速度校验不通过时才为 false (GameMainBLL.CheckEndlessTime)
        public static bool isMenuEnterLess;
        public static bool isPlaySelectStage;
        public static bool isMiddle;
        public static bool isFirstLogin = true;
        public static bool isTodayRevived;
        public static bool isGeted;
        public static bool isGongGao;
        public static bool isActive_GongGao;
        /// <summary> 商城充值是否显示赠送钻石 </summary>
        public static bool isHave_ZengSong = true;
        public static bool[] jumpMissionOrder = new bool[10];
        #endregion

        #region 关卡评星
        /// <summary> "关卡*星数,..." 存档串 与 拆分后的 [关卡]=星数 (0 未开启 9 已开启未评星 1~3 星) </summary>
        public static string prefab_StageStar = string.Empty;
        /// <summary>
        /// BaoXiangModel_CS treats a missing key, or a value of 0, as a stage that is not open yet.
        /// </summary>
        public static Dictionary<int, int> prefab_StageStar_fenjie = new Dictionary<int, int>();
        public static string prefab_StageOtherMission = string.Empty;
        public static int starGetAll;
        public static int iStarPreviousNum;
        /// <summary> 各关解锁所需星数 "关卡#星数,..." </summary>
        public static string strUnlockStageStar = "1#0,2#0,3#0,4#3,5#5,6#7,7#9,8#12,9#15,10#18,11#21,12#24,13#27,14#30,15#33,16#36";

        private static int[,] stagePingJi;
        /// <summary>
        /// 关卡评级 [关卡-1, 0]=关卡号 [关卡-1, 1]=Enum_StageScoreGrade, 从 KeyStagePingJiSave ("关卡*评级,...") 读出
        /// </summary>
        public static int[,] prefab_StagePingJi
        {
            get
            {
                // The table size follows the stage reward list, so the cache is rebuilt whenever
                // that count differs from the cached row count.
                int count = GodBLL.publicData.List_JiangLi_Stage.Count;
                if (stagePingJi == null || stagePingJi.GetLength(0) != count)
                {
                    stagePingJi = new int[count, 2];
                    // A missing key gives an empty string, which splits into one empty entry, so
                    // every stage then keeps grade 0.
                    string[] saved = PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyStagePingJiSave.ToString(), string.Empty).Split(',');
                    for (int i = 0; i < count; i++)
                    {
                        // Column 0 always holds the 1-based stage number, whatever the save
                        // contains.
                        stagePingJi[i, 0] = i + 1;
                        // Entries are matched by position, not by the stage number written in the
                        // save, so the i-th entry feeds stage i+1; for example, '3*2' as the third
                        // entry gives grade 2 to stage 3.
                        string[] kv = i < saved.Length ? saved[i].Split('*') : new string[0];
                        if (kv.Length == 2)
                        {
                            // A malformed grade leaves 0, because TryParse writes 0 to its out
                            // value on failure.
                            int.TryParse(kv[1], out stagePingJi[i, 1]);
                        }
                    }
                }
                return stagePingJi;
            }
        }

        /// <summary> 旧选关界面: 新得到的星 </summary>
        public static bool[] arrNewStars = new bool[3];
        /// <summary> 旧选关界面: 每关敌人图标类型 (1,2 普通 其他 Boss) / 背景 / 星 </summary>
        public static byte[] arrStageIconType = { 1, 1, 2, 1, 3, 1, 2, 1, 2, 4, 1, 2, 1, 2, 5 };
        /// <summary>
        /// These tables and arrStageStar below each have 15 rows.
        /// </summary>
        public static int[] arrBackgroundType = { 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2 };
        public static string[] arrStrBG = { "SelectStage_BG_City", "SelectStage_BG_Village", "SelectStage_BG_HuanJing" };
        public static bool[,] arrStageStar = new bool[15, 3];
        #endregion

        #region 场景
        /// <summary>
        /// Enum_RenderSetting 的渲染设置: 雾开关, 雾色 rgb, 雾起止距离, 环境光 rgb, 灯光 rgb, 灯光强度*100
        /// </summary>
        public static int[,] arrRenderSetting = {
            { 0, 0, 0, 0, 0, 0, 160, 160, 160, 255, 255, 255, 60 },
            { 1, 150, 160, 170, 30, 150, 120, 120, 130, 220, 220, 230, 50 },
            { 1, 170, 175, 160, 30, 150, 130, 130, 120, 230, 225, 210, 50 },
            { 1, 90, 60, 140, 20, 120, 110, 90, 150, 200, 170, 255, 60 },
            { 0, 0, 0, 0, 0, 0, 170, 170, 170, 255, 255, 255, 60 },
            { 1, 190, 215, 240, 40, 200, 150, 150, 150, 255, 245, 225, 70 },
            { 1, 200, 225, 245, 40, 220, 160, 160, 160, 255, 250, 235, 70 },
        };
        /// <summary> 敌人间距 [冲客类型, 第几个敌人] </summary>
        public static float[,] arrEnemySpace = {
            { 8f, 10f, 12f }, { 8f, 10f, 12f }, { 9f, 11f, 13f }, { 9f, 11f, 13f }, { 10f, 12f, 14f },
        };
        #endregion

        #region 角色与文字
        /// <summary> [0 切换提示, 1 名字, 2 图片][NSNS_RoleType] </summary>
        public static string[,] str_changeRole = {
            { "切换为雨生", "切换为王乐乐" },
            { "王乐乐", "雨生" },
            { "Role_Wanglele", "Role_Yusheng" },
        };
        public static string strPlayerName;
        public static string[] arrName = { "新宝贝儿" };
        /// <summary>
        /// Reads PlayerPrefs on every access and returns -1 when no user ID has been saved.
        /// </summary>
        public static int attrUserID { get { return PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyUserID.ToString(), -1); } }

        /// <summary>
        /// Color prefixes in NGUI's bracket syntax for label text.
        /// </summary>
        public const string strColor_red = "[ff0000]";
        public const string strColor_green = "[00ff00]";
        public const string strColor_yellow = "[ffff00]";

        /// <summary> 道具升级存档的键 </summary>
        public const string strKey = "KeyDaoJuData";
        public const string keyID = "KeyDaoJuID_";
        public const string keyLV = "KeyDaoJuLV_";
        /// <summary> 一组道具的数量 </summary>
        public static int numGroup = 1;
        #endregion

        #region 服务器配置
        public class CloudData
        {
            public bool isVerificationEndlessData;//无尽数据校验
        }
        public static CloudData cloudData = new CloudData();
        #endregion

        private static TimeCounter timeCounter;
        /// <summary> 建立全局计时器 TimeCounter (GodBLL.Awake 调用一次) </summary>
        public static void CreatTime()
        {
            // The null check makes repeat calls reuse the first counter object instead of adding
            // another.
            if (timeCounter == null)
            {
                timeCounter = new GameObject("TimeCounter").AddComponent<TimeCounter>();
            }
        }

        #region 道具
        /// <summary> 道具效果的持续时间: 道具表该道具当前等级的时间 </summary>
        public static float GetBuffData(Enum_ItemSingleEffect eEffect)
        {
            Enum_ItemID id;
            // The effect is mapped to an item by its enum name, so it must match the name of an
            // Enum_ItemID member; otherwise the duration is 0.
            if (!System.Enum.TryParse(eEffect.ToString(), out id))
            {
                return 0f;
            }
            foreach (DaoJu_Node_33 node in GodBLL.publicData.list_DaoJu_ShengJi)
            {
                if (node.enumIndex == (int)id && node.timeDelay != null)
                {
                    int level = 1;
                    GodBLL.publicData.Get_DaoJu_JiBie(id, ref level);
                    // Clamping keeps the lookup inside timeDelay: with three entries, level 0
                    // reads the first entry and level 5 reads the third.
                    level = Mathf.Clamp(level, 1, node.timeDelay.Length);
                    return node.timeDelay[level - 1];
                }
            }
            return 0f;
        }

        public static string GetNameItem(Enum_ItemID id)
        {
            DaoJu_Node_33 node = GetItemNode(id);
            // Falls back to the enum name when the item is not in list_DaoJu_EachOf.
            return node != null ? node.textName : id.ToString();
        }

        public static string GetPngNameItem(Enum_ItemID id)
        {
            DaoJu_Node_33 node = GetItemNode(id);
            return node != null ? node.iconName : id.ToString();
        }

        private static DaoJu_Node_33 GetItemNode(Enum_ItemID id)
        {
            // A linear search that returns the first node with a matching enumIndex, or null when
            // none matches.
            foreach (DaoJu_Node_33 node in GodBLL.publicData.list_DaoJu_EachOf)
            {
                if (node.enumIndex == (int)id)
                {
                    return node;
                }
            }
            return null;
        }
        #endregion
    }
}
