// The prefab table: for each prefab path the code loads, the scripts its root carries (and a child by name only where
// the code looks one up). Prefabs are engine assets; this table is how the stand-in engine serves them.
// Scripts are named by string and found by reflection (src classes may still be held out of the build: a missing one
// is skipped with a note on stderr). P(path, "Script1,Script2", parts...) registers a prefab; C(name, scripts, parts...)
// is a child ("!name" = inactive, "name#Tag" = tagged). A part "field=value" sets a serialized field of the object's
// scripts: "/" the prefab root, "/A/B" an object of the prefab by path, "/A,/B" an array or list of them, ">Prefabs/X"
// another prefab, "null" leaves it empty (children only: the engine refills a root's empty references), "!" an inactive
// blank holder, "[3]" / "[3:UISprite]" three blank objects, "[1,2]" an array of literals, "{a,b}" a list of literals,
// "(x,y,z)" a Vector3, "$Name" a data asset of the table, else a literal (enum, number, text); P("path#Tag", ...) tags
// the root. A still-empty serialized reference takes the direct child of the same name if there is one, the script
// itself if it is of the script's own kind, else a blank placeholder child, as the engine does for a root (a blank game
// script stays inactive); empty texts, arrays, lists and [Serializable] values get Unity's empty ones. "enabled=false"
// switches the object's scripts off (a tween the code starts later).
#pragma warning disable SYSLIB0050 // IsNotSerialized, Serializable: Unity's own serialization rules
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Each prefab is described once as a tree of N specs and handed to Resources as a factory, so
    /// every call of the factory builds a new hierarchy from the same spec. Script names resolve
    /// through T when the spec is made, which happens inside Register. Field values stay as text
    /// until Make parses them against the real field types.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>
        /// One object of a prefab as the table writes it: its scripts already resolved to types,
        /// its children in order, and its field settings as raw name/value text that Wire parses
        /// later.
        /// </summary>
        public sealed class N
        {
            public string Name, Tag;
            /// <summary>
            /// Active is false when the name starts with "!". Missing is true when at least one
            /// listed script name did not resolve, and Wire then stays quiet about fields it cannot
            /// find, because a dropped script's fields are not on the object.
            /// </summary>
            public bool Active = true, Missing;
            /// <summary>
            /// Only resolved types are kept; names T could not resolve are removed, so an empty
            /// array means a bare object.
            /// </summary>
            public Type[] Scripts;
            /// <summary>
            /// Kids are built in list order, which sets their sibling order under the parent.
            /// </summary>
            public readonly List<N> Kids = new List<N>();
            /// <summary>
            /// Each entry is {field, value}, split at the first '=', and Wire applies the entries
            /// in this order.
            /// </summary>
            public readonly List<string[]> Sets = new List<string[]>();
        }

        /// <summary>
        /// The sections only register factories, so the order of the calls does not matter for
        /// cross-references such as "&gt;Prefabs/Other/GameMainRoot" or the Resources.Load in
        /// Others, which are looked up only when a factory runs. Work does happen at registration
        /// time, though: C throws ArgumentException for a malformed part, and T scans the
        /// assemblies and prints its notes, all within this call.
        /// </summary>
        public static void Register()
        {
            StartChain();
            MainMenu();
            SelectStage();
            Run();
            Settlement();
            Others();
            Art();
        }

        // ---------------- 1. 启动: GodBLL → StartLoadingRoot → InitStart → 选关资源 → 主菜单/首次选角 ----------------
        static void StartChain()
        {
            P("Prefabs/UI/StartLoadingRoot", "StartLoadingBLL");
            P("AdjustData", "AdjustData");                                      // 池 God
            P("Pool_Sound", "SpawnPool,SoundManager");                          // 池 God → 池 Sound
            P("Back_Music", "AudioSource");                                     // 池 Sound
            // One AudioSource prefab is registered under the bare name of each member of
            // Enum_SoundEffect; when the enum is absent, Names yields nothing and no sound prefab
            // is registered.
            foreach (string s in Names("Enum_SoundEffect")) P(s, "AudioSource"); // 池 Sound / SoundGesture
            // C splits this part at its first '=', so the field receives
            // ">Prefabs/Other/GameMainRoot". Value then loads that registered path each time this
            // prefab is made and views the result as the field's type through As.
            P("Prefabs/Other/Res_SelectStage_0", "PreloadRes", "objGameMainRoot=>Prefabs/Other/GameMainRoot");
            // 主菜单: 脚本在子物体 MainMenuRoot 上 (GodBLL.LoadMainMenu FindChild), objRoot_Parent 是整个界面
            P("Prefabs/UI_V2/V2_UIRoot_MainMenuView", "",
                C("MainMenuRoot", "V2_UIRoot_MainMenuView_CS,Manager_PopupView_MainMenu", "objRoot_Parent=/",
                    C("theRole", "Role3D", "eType3D=E_FORM"), C("!objStartGameHand", ""), C("!objForbidOther", ""),
                    C("!objGuideChongke", ""), C("!objViewAbout", ""),
                    C("Button_EnterGame", "TeachInfo", "group=SystemRENWU", "step=0", "type=Button")));   // 任务教学第 0 步: 进入游戏
            // Split with RemoveEmptyEntries turns the empty script list into no types at all, so
            // the root is bare.
            P("Prefabs/UI_V2/V2_UIRoot_MainMenuBack", "");
            // 首次选角: FirstSelectRole 在子物体上 (ClickNext 销毁 transform.parent)
            P("Prefabs/UI_V2/V2_UIRoot_FirstSelectRole_View", "",
                C("FirstSelectRoot", "FirstSelectRole", "objRoot=/", C("the3D_Root", "Role3D", "eType3D=E_ROLE"),
                    C("!objCover3D", ""), C("Drag", "FirstSelectButton", "objFirstSelectRole=/FirstSelectRoot")));
            // 右上角金币钻石条
            P("Prefabs/UI_V2/V2_UIRoot_Anchor_RT_OverALL", "V2_UIRoot_Anchor_RT_OverALL_CS", Coins("anchorRT", "/anchorRT"));
            // 角色模型 (Role3D 展示, 关卡里 LoadHero): 轻甲 qingjia / 重甲 zhongjia / PlayerView 由代码 FindChild;
            // 根上的胶囊碰物件的触发器, PlayerView 的盒子收进视野里的物件
            foreach (string r in new[] { "Wanglele", "Yusheng", "Nvchongke", "Dama", "Lgn", "Dabai", "Xihanan", "Newgirl" })
                P("Prefabs/Hero/Role_" + r + "#Player", "Rigidbody,CapsuleCollider,PlayerCamera,PlayerManager,PlayerMaterial",
                    "center=(0,0.96,0)", "height=1.8", "radius=0.3", "playerAnimator=/qingjia", "playerView=/PlayerView", "currentRoadNode=!",
                    C("qingjia", "Animator,ThePlayerAnimator", "playerAnimator=/qingjia", "runtimeAnimatorController=$HeroAnimator"),
                    C("zhongjia", "Animator,ThePlayerAnimator", "playerAnimator=/zhongjia", "runtimeAnimatorController=$HeroAnimator"),
                    C("PlayerView", "PlayerView,BoxCollider", "isTrigger=true", "size=(8,1,1)"));
        }

        // ---------------- 2. 主菜单与它打开的界面 ----------------
        static void MainMenu()
        {
            // "[7]" makes seven blank children under the root, named "objDay_yes 0" to "objDay_yes
            // 6", and the same for objDay_no; the array's element type decides which component
            // each blank carries.
            P("Prefabs/UI_V2/V2_OneDayUiRoot_33", "OneDayUiRoot", "objDay_yes=[7]", "objDay_no=[7]");
            P("Prefabs/UI_V2/V2_OneDayNode", "OneDayNode");
            P("Prefabs/UI_V2/V2_UIRoot_GongGao", "UI_GongGao");
            P("Prefabs/UI/GongGao_LabelNode", "UILabel");
            P("Prefabs/UI_V2/V2_HuoDong_View_UiRoot", "HuoDongUiRoot_CS");
            // The five children come from an object[] built by Select. C splices such an array
            // into its parts one level deep, so the children sit among the kids exactly as if they
            // were listed one by one. The obj_node paths resolve in the written order, /103 first.
            P("Prefabs/UI_V2/V2_HuoDong_View_Node", "HuoDong_Node_CS", "obj_node=/103,/104,/105,/106,/107", "label_qixian=[5]",
                new[] { "103", "104", "105", "106", "107" }.Select(id => (object)C(id, "BoxCollider")).ToArray());   // 各活动一格, 按名字留下当前的
            P("Prefabs/UI_V2/V2_UI_Setting", "MenuSettingBLL");
            P("Prefabs/UI_V2/V2_UI_DuiHuaMa", "UI_DuiHuanMa_View_CS", C("input", "UIInput", "label=/input/label", C("label", "UILabel")));
            P("Prefabs/UI_V2/V2_UI_KeFu", "UI_KeFu_View_CS");
            P("Prefabs/UI/V2_UI_KeFu", "UI_KeFu_View_CS");
            P("Prefabs/UI_V2/V2_UIRoot_Shop_View", "V2_UIRoot_Shop_View_CS");
            P("Prefabs/UI_V2/V2_UIRoot_Shop_View_Node", "V2_UIRoot_Shop_View_Node_CS");
            P("Prefabs/UI_V2/V2_ActiveModel", "Active_CS");
            // Five prefabs, Prefabs/UI/Active_Node_Type_103 through _107, are registered, each
            // with the same three-element blank arrays.
            foreach (int id in new[] { 103, 104, 105, 106, 107 }) P("Prefabs/UI/Active_Node_Type_" + id, "Active_UI_Node", "spriteIcon=[3]", "objIcon=[3]", "arrNode103=[3]");
            P("Prefabs/UI/shiyong", "Active_Icon_Node_ShiYong");
            P("Prefabs/UI/Active_Node_103_ShuoMing Need", "Active_Node_103_ShuoMingNeed");
            P("Prefabs/UI_V2/V2_UIRoot_LiBao_LieBiao_View", "V2_UIRoot_LiBao_LieBiao_View_CS");
            P("Prefabs/UI_V2/V2_UIRoot_LiBao_LieBiao_View_Node", "V2_UIRoot_LiBao_LieBiao_View_Node_CS");
            P("Prefabs/UI_V2/V2_Icon_Node", "V2_Icon_Node_CS");
            // "[1,2,1]" contains a comma and targets an array, so Value reads it as three
            // literals, each converted to the element type. "zp=/" resolves to the root itself,
            // viewed through As as the field's component type.
            P("Prefabs/UI_V2/V2_UIRoot_ZhuanPan_View", "ZhuanPanUiRoor_CS,UI_ZhuanPan_CS", "zp=/", "fScaleOf_123=[1,2,1]", C("!objTiShi", ""));
            P("Prefabs/UI/ZhuanPan_View_UiRoot", "ZhuanPanUiRoor_CS,UI_ZhuanPan_CS", "zp=/", "fScaleOf_123=[1,2,1]", C("!objTiShi", ""));
            P("Prefabs/UI/ZhuanPan_Pro_Node", "", C("Sprite", "UISprite"));
            // 冲客: 6 个角色位, 2 个技能 (各 5 级星)
            P("Prefabs/UI_V2/V2_UIRoot_ChongKeView", "V2_UIRoot_ChongKeView_CS", "arrRolePoint=[6]", "obj_JiNeng=[2]",
                "obj_JiNeng_DengJi_1=[5]", "obj_JiNeng_DengJi_2=[5]", "obj_JiNeng_DengJiBack_1=[5]", "obj_JiNeng_DengJiBack_2=[5]",
                "sprite_JiNeng_Icon=[2]", "label_JiNeng_Name=[2]", "label_JiNeng_Text=[2]", C("the3D_Root", "Role3D", "eType3D=E_FORM"));
            P("Pool_SoundRoleTalk", "SpawnPool");                              // 池 God → 池 SoundRoleTalk
            P("Prefabs/UI_V2/V2_UIRoot_ShuXingView", "V2_UIRoot_ShuXingView_CS");
            P("Prefabs/UI_V2/V2_UIRoot_ShuXingView_Node", "V2_UIRoot_ShuXingView_Node_CS", "label_text=[5]");
            P("Prefabs/UI_V2/V2_UIRoot_ShangCheng_RMB_View", "V2_UIRoot_ShangCheng_RMB_View_CS");
            P("Prefabs/UI_V2/V2_UIRoot_ShangCheng_RMB_View_Node", "V2_UIRoot_ShangCheng_RMB_View_Node_CS");
            P("Prefabs/UI/HuanLeWuJin_View", "HuanLeWuJin_View_CS");
            P("Prefabs/UI/HuanLe_GuiZe_View", "HuanLe_GuiZe_View_CS");
            P("Prefabs/UI/HuanLe_GuiZe_LabelNode", "UILabel,BoxCollider");
            P("Prefabs/UI/HuanLe_ShangDian_View", "HuanLe_ShangDian_View_CS");
            P("Prefabs/UI/HuanLe_Node", "HuanLe_Node_CS");
            P("Prefabs/UI/PlayerData_UIRoot", "PlayerData_UIRoot_CS", "input=[3]");
            P("Prefabs/UI/LabelNode_HuanLe", "HuanLe_JiangPin_Node_CS");
            // "bg=[5:UISprite]" makes five blanks, "bg 0" to "bg 4", under the root, and each one
            // gets a UISprite unless it already has one; bgLeft and bgRight get two plain blanks
            // each.
            P("Prefabs/UI/SelectRoleUiRoot", "SelectRoleUiRoot", "bg=[5:UISprite]", "bgLeft=[2]", "bgRight=[2]", Coins("anchorRT2", "/anchorRT2"));
            P("Prefabs/UI/SelectHeroRootNew", "Role3D", "eType3D=E_FORM");    // 选英雄界面的 3D 英雄 (InitHero3D)
            P("MessageBox", "MessageBox");                                     // 池 God
            P("Prefabs/UI_V2/V2_Message_Label", "Message_Label_CS");
            P("Prefabs/UI_V2/V2_Message_Info_Node", "UILabel");
            P("Prefabs/UI_V2/V2_PromptRoot", "", C("PromptRoot", "V2_PromptRoot"));   // DestroyMyself 销毁父物体
            P("Prefabs/UI/TeachRoot", "TeachBLL", C("spriteBlack", "UISprite,TweenAlpha"), C("spriteBlack_3D", "UISprite,TweenAlpha"));   // 池 UI, 教学遮罩
            P("Prefabs/UI/ShiYong_View_UIRoot", "ShiYong_View_UIRoot_CS", C("theForm3D", "Role3D", "eType3D=E_FORM"));
            P("Prefabs/UI_V2/V2_UIRoot_GameEnd_View", "GameEnd_View_UIRoot_CS");
            P("Prefabs/UI_V2/V2_UIRoot_GongGao_PHB_View", "UI_GongGao_PHB_CS");
            P("Prefabs/UI_V2/V2_UIRoot_JiangLiFaFang_View", "JiangLiFaFang_View_CS", "label_info=[3]");
            P("Prefabs/UI_V2/V2_UIRoot_FuWuQi_BuChang_View", "UI_FuWuQi_BuChang_CS");
            for (int i = 1; i <= 5; i++) P("Prefabs/UI_V2/V2_UIRoot_BeiJing_" + i, "V2_UIRoot_BeiJing_CS");
            P("Prefabs/UI/ShenMi_View_UIRoot", "ShenMi_View_UIRoot_CS", "label_text=[5]");
            P("Prefabs/UI/LiBaoViewUiRoot_33", "new_LiBaoView_CS");
            // Values with no recognised prefix are literals, so MoveOver is stored as written.
            // Both tween and eventReceiver resolve by path from the root to objBaseNode itself,
            // and Make switches objBaseNode off only after this wiring.
            P("Prefabs/UI/PopupLabelRoot", "PopupLabelBLL",
                C("!objBaseNode", "PopupNode,TweenPosition", "tween=/objBaseNode", "eventReceiver=/objBaseNode", "callWhenFinished=MoveOver"));
            P("SmallLoading", "SmallLoadingBLL");                              // 池 God
            P("touch", "");                                                    // 池 God, 点屏特效
            // "/" resolves through Find to the prefab root, so objDele refers to the whole view
            // that was just made.
            P("Prefabs/UI_V2/V2_UIRoot_MissionView", "V2_UIRoot_MissionView_CS", "objDele=/", "sprite_line=[3]",   // 任务教学第 2 步领取, 第 3 步前往
                C("objKey_over", "TeachInfo", "group=SystemRENWU", "step=2", "type=Button"), C("objKey_go", "TeachInfo", "group=SystemRENWU", "step=3", "type=Button"));
            P("Prefabs/UI_V2/V2_UIRoot_MissionView_Node", "MissionNode_New", "objIconLabel=[1]", "label_jinbi_new=[1]");
            P("Prefabs/UI_V2/V2_UIRoot_ChengJiu_View", "AchieveRoot");
            // "!" gives achieveRoot an inactive child named achieveRoot that carries the field's
            // component type, so the field is not empty and that blank never runs.
            P("ChengJiuNode", "AchieveLine", "achieveRoot=!");                // 池 Achieve; achieveRoot 由 AchieveRoot 设
            P("Prefabs/UI/ChengJiuUiRoot_33", "AchieveRoot");
            P("Prefabs/UI/PaiHangUiRoot", "PaiHangRoot", "arrPaiMing=[3]", C("panelClip", "UIPanel,UIGrid"), C("!obj_guize", "PaiHangLine_GuiZe"),
                C("!objPrefLine", "PaiHangLine"), C("!objPrefabJiFenNode", "PaiHangLine"));   // 排名列表; 奖励规则的一行, 本期第 4 名起与总榜的一行 (模板)
            P("Prefabs/UI_V2/V2_UIRoot_XingJi_View", "V2_UIRoot_XingJi_View_CS");
            P("Prefabs/UI_V2/V2_UIRoot_XingJi_View_Node", "V2_UIRoot_XingJi_View_Node_CS", "label=[7]", "sprite_icon=[3]", "sprite_icon_bg=[3]", "sprite_icon_bg2=[3]");
            P("Prefabs/UI_V2/V2_UIRoot_JiFen_View", "V2_UIRoot_JiFen_View_CS");
            P("Prefabs/UI_V2/V2_UIRoot_JiFen_View_Node", "V2_UIRoot_JiFen_View_Node_CS");
            P("Prefabs/UI_V2/V2_UIRoot_OneDay_View", "V2_UIRoot_OneDay_View_CS");
            P("Prefabs/UI_V2/V2_UIRoot_PaiHangBang_View_Node", "V2_UIRoot_PaiHangBang_View_Node_CS");
            // 旧版冲客界面: 脚本在子物体上 (ClickBack 销毁 transform.parent)
            P("Prefabs/UI/HuaZhuangJianRoot_33", "", C("HuaZhuangJianRoot", "HuaZhuangJianRoot", "spriteLine_Green=[3]", "spriteLine_Yellow=[3]",
                C("the3D_Root", "Role3D", "eType3D=E_FORM"), C("objJinBi", "UISprite")));
            P("Prefabs/UI/LevelUp_ViewUiRoot_33", "LevelUp_ViewUiRoot_33", "spriteLine_Green=[3]", "objLevel=[5]");
            P("Prefabs/UI/ShangCheng_Big_UIRoot", "ShangCheng_Big_UIRoot_CS");
            P("Prefabs/UI/ShangCheng_Small_UIRoot", "ShangCheng_Small_UIRoot_CS");
            P("Prefabs/UI/DaoJuLine new 5 zuanshi", "ShangCheng_Node");
            P("Prefabs/UI/DaoJuLine new 6 jinbi", "ShangCheng_JinBi_Node");
            P("Prefabs/UI/DaoJuLine new 7 daoju", "ShangCheng_DaoJu_Node");
            P("Prefabs/UI/DaoJuUiRoot_LiBao_33", "LiBaoRoot");
            P("Prefabs/UI/DaoJuLine new 3 liBao", "");
            P("Prefabs/UI/IosInnerShop", "iosInnerShop");
            P("Prefabs/UI/IosShop_New", "ShopMgr");
            // 旧版主菜单 (MainMenuBLL): 进入键下有 "Key 1"
            P("Prefabs/UI/MainMenuRoot_33", "MainMenuBLL", "objRoot_Parent=/", "act_huodong=[2]", "obj_TanHao=[3]",
                C("objKeyEnter", "", C("Key 1", "")), C("heroRoot_3D", "Role3D", "eType3D=E_FORM"), C("theRole", "Role3D", "eType3D=E_FORM"),
                C("!objViewAbout", ""), C("objDuiHuan", "TranslatePostion"),
                C("!objPhone1", ""), C("!objPhone2", ""), C("!objPhone3", ""));   // 画质选中标记, InitSetting 打开一个
            P("Prefabs/UI/UI_Setting", "MenuSettingBLL");
            P("Prefabs/UI/StoryRoot", "StoryBLL");
            P("Prefabs/UI/WeaponRoot_New", "WeaponRoot");
            P("Prefabs/UI/WeaponRoot_New_2", "WeaponRoot");
            P("Prefabs/UI/weapon Icon", "WeaponIconNode,TeachInfo");          // 武器行用 TeachInfo, 其他行删掉它
            P("Prefabs/UI/DaoJuUiRoot_33_LieBiao", "DaoJuUiRoot");
            P("Prefabs/UI/DaoJuUiRoot_new", "DaoJuUiRoot");
            P("Prefabs/UI/MissionView_33", "", C("MissionView", "V2_UIRoot_MissionView_CS"));
            P("Prefabs/UI/GameMissionRoot", "MissonView", "Mark=[7]");
            P("Prefabs/UI/accountMissionLine 1", "", C("Label", "UILabel"));
            P("Prefabs/UI/dayLogin", "", C("ok", ""), C("no", "", C("UI_liudongStar", "")), C("Label", "UILabel"));
        }

        // ---------------- 3. 选关 → 关卡开始 → 大加载 ----------------
        static void SelectStage()
        {
            // 选关: BaseRoot 上的静态部分 (UI_GongGao_PHB_CS 用 FindChild("BaseRoot")), Map 上的动态地图 (10 个关卡挂点)
            string nodes = string.Join(",", Enumerable.Range(1, 10).Select(i => "/Map/SelectStage_02/Node " + i));
            // Settings such as "ssR=null", "popWindow=null", "scriptSelectStageRoot=null" and
            // "theCover=null" are recorded as kept but never set, so Wire's fill pass leaves those
            // fields empty instead of giving them a blank. arrStageNode receives the ten paths
            // built above, "/Map/SelectStage_02/Node 1" to "Node 10", in that order.
            P("Prefabs/UI/NSNS109_SelectStageRoot", "",
                C("BaseRoot", "NSNSSelectStageRoot_Static,StageInput", "rootDynamic=/Map", "stageInput=/BaseRoot", "ssR=null",
                    "m_mover=/Map/SelectStage_02", "popWindow=null", Coins("anchorRT2", "/BaseRoot/anchorRT2")),
                C("Map", "NSNSSelectStageRoot_Dynamic", "rootStatic=/BaseRoot", "scriptSelectStageRoot=null", "SelectStage_02=/Map/SelectStage_02",
                    "stageMover=/Map/SelectStage_02", "arrStageNode=" + nodes, "arrStagePos=[6]", "arrStageCloud=[1]",
                    "objRightCloud=[2]", "posRightCloud_localTmp=[2]", "theCover=null",
                    C("SelectStage_02", "StageMover", "m_input=/BaseRoot",
                        Enumerable.Range(1, 10).Select(i => (object)C("Node " + i, "NodeParent")).ToArray()),
                    C("camera3D", "Camera"), C("cameraDrag", "Camera")));
            // Replace is case-sensitive, so "objStarsParent" keeps its name and only the last
            // segments change; the first entry of shine becomes "/objStarsParent/shine 0".
            string stars = "/objStarsParent/star 0,/objStarsParent/star 1,/objStarsParent/star 2", shine = stars.Replace("star", "shine");
            // The star and shine children start with "!", but Make switches them off only after
            // Wire has resolved both lists, so the lookups run while those children are still
            // active.
            P("NSNS110_StageNode", "NSNSSelectStageNode110,UIDragCamera", "listStar=" + stars, "listStarShine=" + shine, "nodeParent=!", "root=!",
                C("objStarsParent", "", C("!star 0", ""), C("!star 1", ""), C("!star 2", ""), C("!shine 0", ""), C("!shine 1", ""), C("!shine 2", "")),
                C("!objHand", ""), C("!objOnlyHand", ""));                       // 池 SelectStage
            P("Scene_AN_Paizi", "StagePaizi");                                  // 池 SelectStage
            foreach (string e in new[] { "Eff_Role_xuanguan_guangbao", "Eff_Role_xuanguang_guangfu", "Effect_StageStarMove", "Effect_StageStarBomb",
                "Eff_Scene_ren_daiji", "Eff_Scene_ren_qitiao", "Eff_Scene_ren_luoxia" }) P(e, "");
            P("Prefabs/UI_V2/V2_UIRoot_SelectStage_View", "V2_UIRoot_SelectStage_View_CS", "root=!");
            P("Prefabs/UI_V2/V2_UIRoot_StageStart_View", "V2_UIRoot_StageStart_View_CS", "objDestoy=/", "label_StarScore=[3]", "skillNode=[2]", C("obj_Icons_xunbao", "UIGrid"));
            P("Prefabs/UI/BaoXiangModel", "BaoXiangModel_CS");
            P("Prefabs/UI_V2/V2_UIRoot_WuJin_Start_View", "V2_UIRoot_WuJin_Start_View_CS");
            P("Prefabs/UI_V2/V2_UIRoot_WuJin_Start_View_Node", "V2_UIRoot_WuJin_Start_View_Node_CS");
            P("Prefabs/UI_V2/V2_UIRoot_StarOpen_View", "V2_UIRoot_StarOpen_View_CS", "sprite_icon=[3]", "sprite_icon_bg=[3]",
                "sprite_icon_bg2=[3]", "label_icon_num=[3]", "label_icon_name=[3]", C("!objHand", ""), C("!objEffectSaoGuang", ""), C("!objEffectBorder", ""));
            P("Prefabs/UI_V2/V2_StarOpen_Node", "V2_StarOpen_Node_CS", C("!objBomb", ""), C("!objFlash", ""));
            // The path is read from the root, so the atlas field on objLoading gets its own
            // child's UIAtlas; As adds a UIAtlas only if the child lacks one, and this child is
            // created with it.
            P("Prefabs/UI/BigLoadingRoot", "BigLoadingBLL", C("objLoading", "UISprite", "atlas=/objLoading/atlas", C("atlas", "UIAtlas")));  // 池 God
            // 旧版选关 (SelectStageRoot): SelectStageRoot_new 建关卡节点, 点关卡经 scriptSelectStageRoot 开 GameStartPauseUiRoot; 节点在 SelectStage_02 上找 StageInput
            P("Prefabs/UI/SelectStageRoot", "SelectStageRoot,SelectStageRoot_new", "stageInput=/SelectStage_02", "scriptSelectStageRoot=/",
                "objRightCloud=[2]", "posRightCloud_localTmp=[2]", "theCover=!",
                C("SelectStage_02", "StageMover,StageInput", "m_input=/SelectStage_02", "m_mover=/SelectStage_02", "popWindow=null"));
            P("Prefabs/UI/StageNode", "SelectStageNode", "listStar=[3]");
            P("Prefabs/UI/GameStartPauseUiRoot", "GameStartPauseView", "button=[1]", "labelStar=[3]", "labelMission=[3]",
                "Icon_JiangLi=[3]", "Icon_JiangLi_bg=[3]", "Label_JiangLi=[3]", "objIcon_S=[3]", "label_pingzheng=[3]");
            P("Prefabs/UI_V2/V2_Text_Temp", "UILabel");
        }

        // ---------------- 4. 关卡: 游戏根 GameMainRoot 与它的对象池、主角、HUD ----------------
        static void Run()
        {
            // GameRootBLL 在根上, GameMainBLL 在子物体上 (GameMainBLL 用 transform.parent 找根)
            P("Prefabs/Other/GameMainRoot", "GameRootBLL", "currentBLL=/GameMain", "prevBLL=!",
                C("GameMain", "GameMainBLL,Times_CS", "playerManager=null", "scriptCameraPath=null", "uiRootBLL=/GameMain/GameUIRoot",
                    "roadManager=/GameMain/objBaseViewParent/RoadManager", "itemManager=/GameMain/objBaseViewParent/ItemManager",
                    "eventManager=/GameMain/objBaseViewParent/EventManager", "bossCamera=null",
                    C("mainCamera#MainCamera", "Camera"), C("directionLight", "Light"),
                    C("theRecognizer", "PointCloudRegognizer", "newTemplates=$GestureTemplates"),
                    C("objBaseViewParent", "",
                        C("RoadManager", "RoadManager,StraightManager", "scriptStraightManager=/GameMain/objBaseViewParent/RoadManager"),
                        C("ItemManager", "ItemManager"), C("EventManager", "EventManager")),
                    C("!GameUIRoot", "GameUIRootBLL", "gameRoot=/GameMain", "spriteStar=[3]", "labelStar=[3]",
                        "label_daoju_right=[3]", "objCopyedBuff=null", "stageStar_Node=null",
                        C("objRight", "", C("Temp", "")), C("objCenter", ""), C("!objBossBlood", ""), C("chongCi_CS", "ChongCi_CS"), C("objKuang_BiaoJi", "UISprite")),
                    C("!objPauseRoot", ""), C("objSkill_rb1", "UISprite")));
            P("Prefabs/Other/Pool_Game", "SpawnPool");                          // → 池 Game
            foreach (string pool in new[] { "Pool_Road", "Pool_Item", "Pool_Effect", "Pool_CameraPath", "Pool_SoundGesture", "Pool_Teach" })
                P(pool, "SpawnPool");                                           // 池 Game → 池 Road/Item/Effect/CameraPath/SoundGesture/Teach
            // "enabled=false" switches off every Behaviour on tweenClose, that is its TweenScale,
            // while tweenOpen stays enabled. Both tweens report to objBaseItem, which is switched
            // off only after the wiring.
            P("GamePopupRoot", "GamePopupBLL", C("!objBaseItem", "GamePopupNode",   // 池 Game
                C("tweenOpen", "TweenScale", "eventReceiver=/objBaseItem", "callWhenFinished=OnTweenOpenOver"),
                C("tweenClose", "TweenScale", "enabled=false", "eventReceiver=/objBaseItem", "callWhenFinished=OnTweenCloseOver")));
            // 幻境 (池 Game): 自己的路、物件管理和镜头, 进入时换下关卡的 (GameRootBLL.LoadHuanJing), 流 View_FS_1
            P("HuanJingRoot", "HuanJingBLL", "roadManager=/objBaseViewParent/RoadManager", "itemManager=/objBaseViewParent/ItemManager",
                "playerManager=!", "scriptProgressBar=!", C("mainCamera", "Camera"), C("directionLight", "Light"),
                C("objBaseViewParent", "", C("RoadManager", "RoadManager,StraightManager", "scriptStraightManager=/objBaseViewParent/RoadManager"),
                    C("ItemManager", "ItemManager")));
            P("BossCamera", "Camera,BossCamera");                               // 池 God
            P("Shadow", "");                                                    // 池 God
            P("Teach_Dialog", "TeachDialog");                                   // 池 Teach
            foreach (string a in Names("Enum_PlayerAction")) P("Teach_" + a, "TeachArrow");   // 池 Teach, 教学操作提示
            P("ItemGroup", "ItemGroup");                                        // 池 Item, 关卡流里的物件整合
            P("ItemGroupNode", "ItemGroupNode");
            // 物件 (池 Item): 触发器在 Triggers 的第一个子物体上 (ItemNode.SetCollider), 碰到标签 Player 的主角时起作用
            foreach (var (it, id, v, eff) in new[] { ("Item_Money", "XiaoJinBi", 1, 68), ("Item_Score", "huanledian", 1, 4), ("Item_Energy", "XiaoNengLiangDou", 10, 20) })
                P(it, "ItemNode,ItemFly", "fPrimaryMoveSpeed=20", "fAcceleration=40", "type=JinBi", "itemID=" + id, "iItemValue=" + v, "iItemValueZ=5",
                    Item("Eat", eff, "(1,1,1)", "(0,0.5,0)"));                  // 金币 / 能量豆: 磁铁吸引时飞向主角
            // Item writes the trigger child as "Trigger#DiWu", which C splits into the name
            // Trigger and the tag DiWu, so "/Triggers/Trigger" reaches it. "scriptBurstItem=/"
            // gives that field the root's Money_EnemyBurst component.
            P("Item_Money_EnemyBurst", "ItemNode,Money_EnemyBurst,Rigidbody,CapsuleCollider", "fPrimaryMoveSpeed=20", "fAcceleration=40", "type=JinBi",
                "itemID=XiaoJinBi", "iItemValue=1", "scriptBurstItem=/", "objTrigger=/Triggers/Trigger", Item("Eat", 68, "(1,1,1)", "(0,0.5,0)"));   // 敌人爆出的金币: 落地后飞向主角
            // Parts passed to Item after its four arguments, here "itemSingleEffect=CiTie", go
            // into the C call for the Trigger child, so they set fields on the trigger and not on
            // the root.
            P("DaoJu_CiTie", "ItemNode", "type=DaoJu", "itemID=CiTie", Item("Eat", 4, "(1,1,1)", "(0,0.5,0)", "itemSingleEffect=CiTie"));   // 磁铁
            foreach (string id in new[] { "WuDi", "JinBiShuangBei", "AddSpeed" })   // 无敌, 双倍金币, 加速
                P("DaoJu_" + id, "ItemNode", "type=DaoJu", "itemID=" + id, Item("Eat", 4, "(1,1,1)", "(0,0.5,0)", "itemSingleEffect=" + id));
            P("DaoJu_HuanJing", "ItemNode", "type=DaoJu", Item("Eat", 4, "(1,1,1)", "(0,0.5,0)", "itemSingleEffect=EnterHuanJing"));   // 进入幻境
            // Item writes isDestroyAfterTrigger from a bool, so a "Hurt" trigger gets the text
            // "False", which Convert.ChangeType turns back into false; only "Eat" triggers get
            // true.
            P("ZA_LuZhang", "ItemNode", "type=ZhangAi", "iHurtNum=9", Item("Hurt", 33, "(2,1,1)", "(0,0.5,0)"));      // 低路障: 跳过或换道
            P("ZA_HengGan", "ItemNode", "type=ZhangAi", "iHurtNum=9", Item("Hurt", 33, "(2,2,1)", "(0,2,0)"));        // 高横杆: 下滑或换道
            // 手势障碍: 前方 20 米的触发器出题 (各回合的手势面板), 画对一回合爆出金币, 全部画对后伤害触发器关掉; 面板按手势模板名从池 Item 取
            P("ZA_Gesture", "ItemNode,ItemGestureManager", "type=ZhangAi_Gesture", "iHurtNum=9", "gestureManager=/", "triggerHurt=/Triggers/Trigger", "eTOK=E_TOK_DropMoreMoney",
                "lstGesturePool={Circle,Triangle,Square,Lightning,V}", "lstGestureRank1=/P1", "lstGestureRank2=/P1,/P2", "lstGestureRank3=/P1,/P2,/P3",
                C("P1", "GesturePanel", "theParent=null"), C("P2", "GesturePanel", "theParent=null"), C("P3", "GesturePanel", "theParent=null"), Item("Hurt", 33, "(6,3,1)", "(0,1.5,0)",
                    C("Init", "BoxCollider,ItemTrigger", "isTrigger=true", "size=(8,4,1)", "center=(0,1,-20)", "itemNode=/", "type=InitGesture")));
            // The prefab names follow the pattern "Gesture_" + member + "_Big"/"_Small", the same
            // pattern GestureTemplates writes into strPanelBig and strPanelSmall, so each
            // template's panel names match registered paths whenever the member is in this enum.
            foreach (string g in Names("Enum_GestureType2015")) foreach (string size in new[] { "_Big", "_Small" })
                P("Gesture_" + g + size, "starChangeColor", C("obj01", "MeshRenderer"));
            // iItemValue is written as the text "1" to "3" and converted back to the field's type
            // when the prefab is made.
            for (int i = 1; i <= 3; i++)                                         // 手势模式的每日礼包, 第 i 个
                P("DaoJu_Gesture_LiBao" + i, "ItemNode", "type=DaoJu", "itemID=shoushilibao", "iItemValue=" + i, Item("Eat", 0, "(1,1,1)", "(0,0.5,0)"));
            foreach (string d in new[] { "Up", "Down" })                         // 答题的箭头: 吃到即作答
                P("Item_Arrow_" + d, "ItemNode", "type=Arrow", "direction=" + d, Item("Eat", 0, "(1,2,1)", "(0,0.5,0)"));
            P("Tool_Trigger", "ItemNode", "type=Collider", "objColliderTirgger=/Triggers/Trigger", Item("Collider", 0, "(1,1,1)", "(0,0,0)"));
            // 伏兵 (池 Item): 主角到前方 20 米跃出; 身上的 DestroyEnemy 被穿铠甲或无敌的主角撞飞, 否则主角掉血; Attack 区让穿铠甲的主角出刀
            foreach (string e in new[] { "Human1", "Human2" })
                P("Enemy_" + e, "ItemNode,EnemyAction", "type=Enemy", "enemyType=" + e, "iHurtNum=1", "listMaterialObj=/model", "scriptEnemyAction=/",
                    "objEnemyJumpTrigger=/Triggers/Trigger/Jump", C("model", ""), Item("DestroyEnemy", 0, "(1.5,2,1)", "(0,1,0)",
                        C("Jump", "BoxCollider,ItemTrigger", "isTrigger=true", "size=(8,4,1)", "center=(0,1,-20)", "itemNode=/", "type=JumpOut"),
                        C("Attack", "BoxCollider,ItemTrigger", "isTrigger=true", "size=(2,2,6)", "center=(0,1,-5)", "itemNode=/", "type=Attack")));
            // Boss (池 Item): 主角到前方 20 米出场, 之后停在主角前方; 模型 shudun, skill 上是 AI 与近身技能, 近身出招时身上的 DestroyEnemy 碰到主角
            P("Boss_ZhutianTongzi", "ItemNode,ZhutianTongzi", "type=Enemy", "enemyType=Boss_ZhutianTongzi", "iHurtNum=1", "fBossMaxLife=30",
                C("shudun", "Animator,BossAnimator", "myAnimator=/shudun"), C("skill", "BossAI,MeleeNormalSkill"), Item("DestroyEnemy", 0, "(2,3,3)", "(0,1.5,0)",
                    C("Active", "BoxCollider,ItemTrigger", "isTrigger=true", "size=(8,4,1)", "center=(0,1,-20)", "itemNode=/", "type=BossActive")));
            P("Prefabs/Effect/BOSS_ZTTZ_chuchang", "");                        // Boss 出场特效
            // 路段 (池 Road): 终点柱子 transTarget 的父物体里有 Scene_End_zhuzi, 祖父物体里有 Scene_End; 地面 transGround 上表面 y=0
            foreach (string r in Names("Enum_RoadPrefabName"))
                P(r, "RoadNode", "transTarget=/End/transTarget",
                    C("transGround", "BoxCollider", "size=(12,1,15)", "center=(0,-0.5,7.5)"), C("Scene_End", ""),
                    C("End", "", C("transTarget", ""), C("Scene_End_zhuzi", "")));
            P("Prefabs/Other/ShaderChange", "shaderChange");
            P("Prefabs/Skybox/CitySunny", "SkyboxManager");
            P("Prefabs/UI/QTE_View", "QTEViewBLL");
            P("Prefabs/UI/QTE_BiaoJi", "UISprite");
            P("Prefabs/UI/buff", "UISprite,BuffUI");                               // buff 图标 (复活后的蓄能冲刺)
            P("Prefabs/UI_V2/MoveLabel_prefab", "MoveLabel_CS");
            P("Prefabs/UI_V2/V2_UIRoot_ShouShi_Node", "V2_UIRoot_JieSuan_ShouShi_Node_CS");
            P("Prefabs/UI_V2/V2_UIRoot_ShopGame_View", "V2_UIRoot_ShopGame_View_CS");
            P("Prefabs/UI_V2/V2_UIRoot_ShopGame_View_Node", "V2_UIRoot_ShopGame_View_Node_CS");
            P("Prefabs/UI_V2/V2_UIRoot_GamePause_View_PuTong", "PauseView", "labelStar=[3]", "Star=[3]");
            P("Prefabs/UI_V2/V2_UIRoot_GamePause_View_WuJin", "GamePause_Endless");
            P("Prefabs/UI_V2/V2_UIRoot_GamePause_View_Sign", "GamePause_Message_UiRoot_Sign_CS");
        }

        // ---------------- 5. 复活、失败、结算 ----------------
        static void Settlement()
        {
            P("Prefabs/UI_V2/V2_UIRoot_GameFail_View", "GameFailBLL");
            P("Prefabs/UI_V2/V2_UIRoot_GameFail_View_WuJin", "GameFailBLL_Endless");
            P("Prefabs/UI_V2/V2_UIRoot_GameFail_View_ShouShi", "GameFailUiRoot_Sign_CS");
            P("Prefabs/UI/GameFailUiRoot", "GameFailFront");
            P("Prefabs/UI/GameFailUiRoot_33", "GameFailBLL");
            P("Prefabs/UI/GameFailUiRoot_Endless_33", "GameFailBLL_Endless");
            P("Item_DropGroup", "ItemNode");                                    // 池 Item, 死亡处掉落
            // "arrHead=[6]" makes six blanks, "arrHead 0" to "arrHead 5", under the root; the Head
            // grid sits two levels down, under Panel.
            P("Prefabs/UI/ReviveSelectHeroRoot", "ReviveSelectHeroBLL", "arrHead=[6]", C("Panel", "", C("Head", "UIGrid")));
            // 免费复活: 5 段绿条, 每段有 Block 1 / Block 2; 指针在 ±45° 间来回摆
            P("Prefabs/UI_V2/V2_UIRoot_FirstRevive_View", "FirstRevive_CS", "obj_lvtiao=" + string.Join(",", Enumerable.Range(1, 5).Select(i => "/obj_lvtiao/" + i)),
                "tr=/objPointer", C("objPointer", "TweenRotation", "from=(0,0,45)", "to=(0,0,-45)", "style=PingPong", "enabled=false"),
                C("obj_lvtiao", "", Enumerable.Range(1, 5).Select(i => (object)C(i.ToString(), "", C("Block 1", "UISprite"), C("Block 2", "UISprite"))).ToArray()));
            // Three prefabs, Prefabs/UI_V2/V2_UIRoot_JieSuan_PuTong, _XunBao and _DaTi, share one
            // script and the same blank array sizes.
            foreach (string v in new[] { "PuTong", "XunBao", "DaTi" })
                P("Prefabs/UI_V2/V2_UIRoot_JieSuan_" + v, "V2_UIRoot_JieSuan_CS", "obj_XingXing=[3]", "label_Text=[8]");
            P("Prefabs/UI_V2/V2_UIRoot_JieSuan_WuJin", "V2_UIRoot_JieSuan_WuJin_CS", "obj=[3]", "label_Fail_Data=[7]");
            P("Prefabs/UI_V2/V2_UIRoot_JieSuan_ShouShi", "V2_UIRoot_JieSuan_ShouShi_CS", "label_jinbi=[2]");
            P("Prefabs/UI_V2/V2_UIRoot_JieSuan_ShouShi_Node", "V2_UIRoot_JieSuan_ShouShi_Node_CS");
            P("Prefabs/UI_V2/V2_UIRoot_JieSuan_Failed", "V2_UIRoot_JieSuan_Failed");
            P("Prefabs/UI/Sign_BiaoJi_Node_Account", "V2_UIRoot_JieSuan_ShouShi_Node_CS");
            P("Prefabs/UI/EndlessMessageBox", "EndlessMessageBLL");
            // eventReceiver "/" is the prefab root, not the input object, and functionName stays
            // the literal SubmitName.
            P("Prefabs/UI/InputNameRoot", "InputNameBLL", "endless=!", C("input", "UIInput", "eventReceiver=/", "functionName=SubmitName"));   // 回车提交名字
            // This is the same spec under a second path; each registration builds its own separate
            // tree.
            P("Prefabs/UI_V2/InputNameRoot", "InputNameBLL", "endless=!", C("input", "UIInput", "eventReceiver=/", "functionName=SubmitName"));
            P("Prefabs/UI/AccountBackRoot_33", "");
            P("Prefabs/UI/GameAccountUiRoot_HuanLe", "GameAccountUiRoot_HuanLe_CS");
            P("Prefabs/UI/PayPause", "");
        }

        // ---------------- 6. 特效 (空物体) ----------------
        static void Others()
        {
            // Distinct drops any name that appears both in Enum_Effect_DanMu_UI and in the literal
            // list, so each effect path is registered once; without the enum, only the literal
            // names remain.
            foreach (string e in Names("Enum_Effect_DanMu_UI").Concat(new[] {
                "BOSS_ZTTZ_Ultimate", "BOSS_ZTTZ_chuchang", "DeadShockWave", "HJ_PlayerLocation", "HeroWuDi_End", "HuanjingCiTie",
                "Player_Revive", "SkillText_ZTTZ_0", "SpeedUp", "TanMu_BossWaring", "TanMu_TongGuan", "TanMu_XinLiuHuanjing", "UI_HeroBeInjured",
                "UI_jifenjiabei", "Eff_DanMu_Center_FansJieli", "Eff_DanMu_HDWC", "Eff_DanMu_sjcg1", "Eff_DanMu_sjcg2", "Eff_DaoJu_ChuShou",
                "Eff_DaoJu_xuanwo", "Eff_Role_CiTie", "Eff_Role_Defense", "Eff_Role_Defense_end", "Eff_Role_EatEnergy", "Eff_Role_Eatglod",
                "Eff_Role_GodSpeedUp", "Eff_Role_GodSpeedUp_1", "Eff_Role_bianshen", "Eff_Role_fenlixiangqian1", "Eff_Role_jiantoutishi",
                "Eff_Role_xingyun", "Eff_Role_xingyun_1", "Eff_Role_xuanyun", "Eff_Scene_AnNiu", "Eff_Scene_GanBing", "Eff_Scene_ren_daiji",
                "Eff_Scene_ren_luoxia", "Eff_Scene_ren_qitiao", "Eff_UI_CTlibao", "Eff_UI_ChaoYue", "Eff_UI_Chongci500", "Eff_UI_HuxiBoom",
                "Eff_UI_JiLuYi", "Eff_UI_ShouShiTuBiao", "Eff_UI_SkillBall", "Eff_UI_YJMJ01", "Eff_UI_YJMJ02", "Eff_UI_choujiang",
                "Eff_UI_choujiang_GO", "Eff_UI_choujiang1", "Eff_UI_choujiang2", "Eff_UI_choujiang3", "Eff_UI_libao2", "Eff_UI_libao_Back", "Eff_UI_lijigoumai_huo", "Eff_UI_nengliangtiao2" }).Distinct())
                P("Prefabs/NSNS_Effect/" + e, "");
            // isTrigger, size and center are matched by field name across all of the object's
            // components, engine ones included, so they land on the BoxCollider; a name that both
            // components had would go to the first one in GetComponents order.
            P("Prefabs/NSNS_Effect/CiTieEffect", "ItemCiTieEffect,BoxCollider", "isTrigger=true", "size=(9,4,16)", "center=(0,1,4)");   // 磁铁: 吸附范围
            P("Prefabs/NSNS_Effect/Eff_UI_FirstRevive", "Effect_HuXi", "obj=[5]");   // 免费复活: 5 级的呼吸圈
            // "targetObj=/" is the effect's own root, and "delayDestroyTime=1" is converted to the
            // field's number type.
            P("Prefabs/NSNS_Effect/Eff_UI_ChaoYue", "EffectAnim4", "isRunDestroy=true", "delayDestroyTime=1", "targetObj=/");   // 无尽: 超过排行榜上的人
            // Four names times i = 0 to 3 gives sixteen bare prefabs, from
            // Prefabs/NSNS_Effect/huoshen0_1 to shuishen3_1.
            foreach (string r in new[] { "huoshen", "guanghui", "tuoshen", "shuishen" })
                for (int i = 0; i < 4; i++) P("Prefabs/NSNS_Effect/" + r + i + "_1", "");
            // 各冲客的技能特效: <RoleType>_0_SkillRoot 里有 Camera, SkillText_<RoleType>_0, <RoleType>_HJ_BO
            foreach (string r in new[] { "HuoYanShen", "GuangHuiShen", "TuoShen", "ShuiShen", "TianShen", "HuiHuangDi" })
            {
                // Each entry yields three prefabs: for example HuoYanShen_0_SkillRoot with a
                // Camera child, SkillText_HuoYanShen_0 and HuoYanShen_HJ_BO.
                P("Prefabs/NSNS_Effect/" + r + "_0_SkillRoot", "", C("Camera", "Camera"));
                P("Prefabs/NSNS_Effect/SkillText_" + r + "_0", "");
                P("Prefabs/NSNS_Effect/" + r + "_HJ_BO", "");
            }
            P("Prefabs/Effect/Effect_StageStarBomb", "");
            P("Prefabs/Effect/Jiesuo", "");
            // 地图编辑器 (Resources.LoadAll("Prefabs/NSNS_Item")): 池 Item 的物件, 在 Unity 里就在这个文件夹
            foreach (string it in new[] { "Item_Money", "Item_Score", "Item_Energy", "DaoJu_CiTie", "ZA_LuZhang", "ZA_HengGan", "ZA_Gesture", "Tool_Trigger" })
                Resources.Register("Prefabs/NSNS_Item/" + it, () => { GameObject g = Object.Instantiate((GameObject)Resources.Load(it)); g.name = it; return g; });
        }

        // 美术资源: 背景音乐, 贴图, 材质 (空的占位资源)
        static void Art()
        {
            // Each call passes Resources a path prefix and the asset type served under it; what
            // gets created for a given path is decided in Resources.RegisterArt.
            Resources.RegisterArt("Prefabs/Sound/", typeof(AudioClip));
            Resources.RegisterArt("Res/Texture/", typeof(Texture2D));
            Resources.RegisterArt("Res/Materials/", typeof(Material));
        }

        // 数据资源: 手势模板 (FingerGestures 的模板: 圆、三角、方、闪电、V 各一笔), 按 Enum_GestureType2015 的顺序
        static readonly Dictionary<string, Func<object>> assets = new Dictionary<string, Func<object>> { ["GestureTemplates"] = GestureTemplates,
            ["HeroAnimator"] = HeroAnimator };
        /// <summary>
        /// The result is returned as object so it fits the assets table, and each
        /// "$GestureTemplates" setting calls this again and gets a new list.
        /// </summary>
        static object GestureTemplates()
        {
            // Each shape is a flat x,y list. The first has 17 points at angles i·π/8 for i = 0 to
            // 16, so i = 0 and i = 16 both give (1,0) and the stroke closes. The second runs
            // (0,0), (0.5,1), (1,0), (0,0).
            float[][] shapes = { Enumerable.Range(0, 17).SelectMany(i => new[] { Mathf.Cos(i * Mathf.PI / 8), Mathf.Sin(i * Mathf.PI / 8) }).ToArray(),
                new[] { 0f, 0f, .5f, 1f, 1f, 0f, 0f, 0f }, new[] { 0f, 0f, 0f, 1f, 1f, 1f, 1f, 0f, 0f, 0f },
                new[] { .6f, 1f, .2f, .5f, .8f, .5f, .4f, 0f }, new[] { 0f, 1f, .5f, 0f, 1f, 1f } };
            List<GestureTemplate2015> list = new List<GestureTemplate2015>();
            for (int i = 0; i < shapes.Length; i++)
            {
                // The i-th shape becomes enum value i, so the shapes must stay in the order of
                // Enum_GestureType2015's values; a shape past the last defined value would get a
                // name made of digits.
                Enum_GestureType2015 type = (Enum_GestureType2015)i;
                // These panel names use the same pattern as the Gesture_ prefabs registered in
                // Run, so each name is a registered path.
                GestureTemplate2015 t = new GestureTemplate2015 { name = type.ToString(), eMyType = type, strPanelBig = "Gesture_" + type + "_Big", strPanelSmall = "Gesture_" + type + "_Small" };
                // k steps by two, so each (x, y) pair becomes one point; the triangle's eight
                // numbers give four points at k = 0, 2, 4 and 6. The first argument is 0 for every
                // point.
                for (int k = 0; k < shapes[i].Length; k += 2) t.AddPoint(0, shapes[i][k], shapes[i][k + 1]);
                list.Add(t);
            }
            return list;
        }

        // 物件的触发器: 类型, 效果 (Enum_ItemEffect 之和), 盒子大小与中心; 吃的物件吃到就收回
        static object[] Item(string type, int effect, string size, string center, params object[] more) => new object[] { "objTriggerParent=/Triggers",
            C("Triggers", "", C("Trigger#DiWu", "BoxCollider,ItemTrigger", "isTrigger=true", "size=" + size, "center=" + center, "itemNode=/",
                "type=" + type, "iEffect=" + effect, "isDestroyAfterTrigger=" + (type == "Eat"), more)) };

        // 金币钻石条 (AnchorRT2): 安卓版的两个 "+" 键, iOS 部分不显示
        static N Coins(string name, string path) =>
            C(name, "AnchorRT2", "objAnchorRT2=" + path, C("!objIos", ""), C("!objAndroid_add_2_zs", ""), C("!objAndroid_add_2_jb", ""));

        // 主角的动画控制器 (轻甲、重甲同一个): 有事件的动作片段, 按 iAnimatorState (Enum_PlayerAnimatorState) 的值进入;
        // 事件 "函数@秒": 接力 (两人各自播放, 结束点换人), 穿钢铁时砍敌人 (出手点与结束, 连砍时 attack2-4 接着播), 收刀
        static object HeroAnimator() => Controller("iAnimatorState", "Enum_PlayerAnimatorState",
            "JieLi:LoadJieliEffect@0.3,JieLiEnd@1", "attackBegin:HurtPoint@0.15,AttackEnd@0.4,HurtPoint@0.55,AttackEnd@0.8,HurtPoint@0.95,AttackEnd@1.2,HurtPoint@1.35,AttackEnd@1.6",
            "attackEnd:SheathEnd@0.3");

        static RuntimeAnimatorController Controller(string parameter, string enumName, params string[] states)
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = enumName };
            // The enum type comes from T; if it is missing, Enum.Parse throws when the
            // "$HeroAnimator" asset is built. A second state for the same member overwrites the
            // first one's events.
            foreach (string[] s in states.Select(s => s.Split(':')))
                c.states[parameter + "=" + (int)Enum.Parse(T(enumName), s[0])] = s[1].Split(',').Select(e => new AnimationEvent { functionName = e.Split('@')[0],
                    time = float.Parse(e.Split('@')[1], System.Globalization.CultureInfo.InvariantCulture) }).ToArray();
            return c;
        }

        // ---------------- the table's machinery ----------------
        static Dictionary<string, Type> types;
        /// <summary>
        /// Records the names already reported, so a missing class is noted once no matter how many
        /// prefabs name it.
        /// </summary>
        static readonly HashSet<string> noted = new HashSet<string>();
        /// <summary>
        /// Marks engine types: Fields stops climbing at this assembly unless asked to continue, and
        /// Wire treats types from any other assembly as game scripts.
        /// </summary>
        static readonly Assembly engine = typeof(Object).Assembly;

        /// A script type by class name (or full name), from the game's assembly or the stand-ins; null if held out.
        public static Type T(string name)
        {
            // The map is built on the first call, which comes from Register; later calls only look
            // names up.
            if (types == null)
            {
                types = new Dictionary<string, Type>();
                // The game's assembly is loaded by the name "Program", and if that fails only
                // engine types are mapped. Only components and enums are mapped, so T cannot
                // resolve any other class.
                foreach (Assembly a in new[] { SafeLoad("Program"), engine }.Where(a => a != null))
                    foreach (Type t in Loadable(a).Where(t => typeof(Component).IsAssignableFrom(t) || t.IsEnum))
                    {
                        types[t.FullName] = t;
                        // Full names always map. A short name keeps the first type seen, unless
                        // the stored type has a namespace and the new one is top-level with none;
                        // a nested type never takes over. The game assembly is scanned first, so a
                        // global game class beats an engine class of the same short name.
                        if (!types.TryGetValue(t.Name, out Type had) || had.Namespace != null && t.Namespace == null && !t.IsNested) types[t.Name] = t;
                    }
            }
            // The lookup uses the default comparer, so names must match exactly, including case.
            if (types.TryGetValue(name, out Type found)) return found;
            // A missing name is noted once and null is returned; C and Names then drop it.
            if (noted.Add(name)) Console.Error.WriteLine("prefabs: no class " + name + " in the build, left off its prefabs");
            return null;
        }

        /// <summary>
        /// Any load failure counts as absent, so T falls back to engine types alone.
        /// </summary>
        static Assembly SafeLoad(string name) { try { return Assembly.Load(name); } catch { return null; } }
        static IEnumerable<Type> Loadable(Assembly a)
        {
            // When some types cannot load, GetTypes throws; the exception's Types array holds the
            // ones that did load and nulls for the rest, so only the broken types are lost.
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        /// The names of an enum of the game (its None/EnumLength excluded); empty if the enum is held out.
        static IEnumerable<string> Names(string enumName)
        {
            Type t = T(enumName);
            // Only None and EnumLength are excluded; Enum.GetNames lists the remaining members in
            // order of their values.
            return t == null ? new string[0] : Enum.GetNames(t).Where(n => n != "None" && n != "EnumLength");
        }

        /// <summary>
        /// Turns one written object into an N, resolving its scripts now and sorting its parts into
        /// children and settings.
        /// </summary>
        public static N C(string name, string scripts, params object[] parts)
        {
            // TrimStart drops every leading '!', and the rest is split at '#'. "Trigger#DiWu"
            // gives the name Trigger and the tag DiWu; anything after a second '#' is ignored.
            string[] nt = name.TrimStart('!').Split('#');   // "name#Tag"
            N n = new N { Name = nt[0], Tag = nt.Length > 1 ? nt[1] : null, Active = !name.StartsWith("!") };
            // Names are trimmed and empty entries dropped, so "" gives no scripts and "A," gives
            // one.
            n.Scripts = scripts.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => T(s.Trim())).ToArray();
            // Missing is recorded before the unresolved nulls are filtered out on the next line.
            n.Missing = n.Scripts.Contains(null);
            n.Scripts = n.Scripts.Where(t => t != null).ToArray();
            // Arrays among the parts are spliced in one level deep, which is how the object[] from
            // Item or from Select(...).ToArray() becomes separate parts; an array nested inside
            // such an array reaches the else branch and throws.
            foreach (object p in parts.SelectMany(p => p is object[] many ? many : new[] { p }))
            {
                // A setting needs '=' after at least one character and is split at the first '=';
                // any other part throws ArgumentException at registration time.
                if (p is N kid) n.Kids.Add(kid);
                else if (p is string s && s.IndexOf('=') > 0) n.Sets.Add(new[] { s.Substring(0, s.IndexOf('=')), s.Substring(s.IndexOf('=') + 1) });
                else throw new ArgumentException("prefab part " + p);
            }
            return n;
        }

        public static void P(string path, string scripts, params object[] parts)
        {
            // The root takes the last path segment, with any "#Tag" still attached, so
            // "Prefabs/Hero/Role_Dama#Player" yields the name Role_Dama and the tag Player.
            N root = C(path.Substring(path.LastIndexOf('/') + 1), scripts, parts);   // "path#Tag": a tagged root
            // The registered path drops the tag. The factory captures this one spec tree, which
            // Make never changes, and builds a new hierarchy from it on each call.
            Resources.Register(path.Split('#')[0], () => Make(root));
        }

        /// Builds the prefab's hierarchy, then wires each object's serialized references.
        public static GameObject Make(N root)
        {
            var built = new List<(N spec, GameObject go)>();
            // Every object exists before any wiring, so a path can point to a later sibling or to
            // a deeper child.
            GameObject top = Build(root, null, built);
            // Objects are wired in creation order, which puts each parent before its children.
            foreach (var (spec, go) in built) Wire(spec, go, top);
            // Objects marked "!" are switched off only now, so all lookups and component additions
            // during wiring happen on active objects. Blanks made during wiring are not in built,
            // so this loop leaves them as they are.
            foreach (var (spec, go) in built) if (!spec.Active) go.SetActive(false);
            return top;
        }

        /// <summary>
        /// Builds depth-first: each object gets its scripts on creation, joins its parent with its
        /// local position kept, takes its tag, and is listed before its children.
        /// </summary>
        static GameObject Build(N spec, Transform parent, List<(N, GameObject)> built)
        {
            GameObject go = new GameObject(spec.Name, spec.Scripts);
            if (parent != null) go.transform.SetParent(parent, false);
            if (spec.Tag != null) go.tag = spec.Tag;
            built.Add((spec, go));
            foreach (N kid in spec.Kids) Build(kid, go.transform, built);
            return go;
        }

        static IEnumerable<FieldInfo> Fields(Component c, bool withEngine = false)
        {
            // Climbs from the component's type through its bases, stopping before MonoBehaviour
            // and, unless withEngine is set, at the first engine type. Each level lists only its
            // own fields, so none repeats. A field counts when it is neither [NonSerialized] nor
            // readonly and is public or carries an attribute named SerializeField.
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && (withEngine || t.Assembly != engine); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.GetCustomAttributes().Any(a => a.GetType().Name == "SerializeField")))
                        yield return f;
        }

        /// <summary>
        /// depth is 0 for objects of the table and 1 for a blank's game script, which gets only the
        /// fill pass because its empty spec has no settings.
        /// </summary>
        static void Wire(N spec, GameObject go, GameObject top, int depth = 0)
        {
            // Holds every field named by a setting, "null" ones included, so the fill pass below
            // leaves all of them alone.
            var kept = new HashSet<FieldInfo>();
            foreach (string[] set in spec.Sets)
            {
                // "enabled" applies to every Behaviour on the object, not to one script;
                // bool.Parse accepts "false" or "true" in any case.
                if (set[0] == "enabled") { foreach (Behaviour b in go.GetComponents<Behaviour>()) b.enabled = bool.Parse(set[1]); continue; }
                // All components are searched, engine ones included, so engine components take
                // settings such as size. The first component in GetComponents order with that
                // field name wins, and a same-named field on a later component stays open to the
                // fill pass.
                var hit = go.GetComponents<Component>().SelectMany(c => Fields(c, true).Where(f => f.Name == set[0]).Select(f => (c, f))).FirstOrDefault();
                // An unknown field is noted on stderr unless the spec lost a script, and is
                // skipped either way.
                if (hit.f == null) { if (!spec.Missing) Console.Error.WriteLine("prefabs: " + go.name + " has no field " + set[0]); continue; }
                kept.Add(hit.f);
                // "null" keeps the field out of the fill pass without giving it a value.
                if (set[1] != "null") hit.f.SetValue(hit.c, Value(set[0], hit.f.FieldType, set[1], go, top));
            }
            // The fill pass looks only at game-side fields, so engine components keep their own
            // defaults.
            foreach (Component c in go.GetComponents<Component>())
                foreach (FieldInfo f in Fields(c))
                {
                    Type ft = f.FieldType;
                    if (kept.Contains(f)) continue;
                    // For fields that are not engine objects, only null values change. Value types
                    // are never null here, so numbers and structs keep their defaults; other
                    // classes that are not text, a one-dimensional array, a List<> or serializable
                    // stay null.
                    if (!typeof(Object).IsAssignableFrom(ft))
                    {
                        // Unity's serializer never leaves a text, an array, a list or a [Serializable] class empty
                        if (f.GetValue(c) != null) continue;
                        if (ft == typeof(string)) f.SetValue(c, "");
                        else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                        else if (ft.IsClass && Serializable(ft)) f.SetValue(c, NewSerializable(ft, go, f.Name));
                        continue;
                    }
                    // A reference that already holds an object, for example one set by the
                    // script's own field initializer, is kept.
                    if (f.GetValue(c) as Object) continue;
                    // A game-typed field that the component itself satisfies, whether of its own
                    // class or of a base class, points back at the component instead of at a new
                    // blank.
                    if (ft.IsInstanceOfType(c) && ft.Assembly != engine) { f.SetValue(c, c); continue; }   // a script's reference to its own kind: itself
                    // At depth 1, game-script fields stay empty, so a blank's own game-script
                    // references do not spawn further blanks; engine-typed and GameObject fields
                    // are still filled.
                    if (depth > 0 && typeof(Component).IsAssignableFrom(ft) && ft.Assembly != engine) continue;
                    // A plain name makes Transform.Find look among direct children only, so a
                    // grandchild of the same name is not taken.
                    Transform kid = go.transform.Find(f.Name);
                    // A child found by name is viewed through As, which may add the needed
                    // component to it; otherwise a new child named after the field is created
                    // under this object.
                    object v = kid != null ? As(kid.gameObject, ft) : Placeholder(go, f.Name, ft);
                    f.SetValue(c, v);
                    // a blank object carrying a game script stays inactive (it must not run as a second manager or view; the
                    // code assigns the live one), and gets that script's blank widgets (not further scripts)
                    if (kid == null && v is Component pc && pc.GetType().Assembly != engine)
                    {
                        pc.gameObject.SetActive(false);
                        // The recursion runs only once, because the inner call has depth 1 and
                        // cannot wire further blanks; it gives the blank's script its texts,
                        // arrays, lists and engine-typed references.
                        if (depth == 0) Wire(new N(), pc.gameObject, top, 1);
                    }
                }
        }

        /// <summary>
        /// Prefixes are checked in this order, so a plain text value that starts with "&gt;", "$",
        /// "[", "{", "(" or "/", or one that is exactly "!", cannot be written as a literal.
        /// </summary>
        static object Value(string name, Type type, string v, GameObject go, GameObject top)
        {
            // If the load yields nothing or no GameObject, As receives null and the field gets
            // null.
            if (v.StartsWith(">")) return As(Resources.Load(v.Substring(1)) as GameObject, type);
            if (v == "!")   // an inactive blank holder: the prefab's reference is replaced by the code, and the blank must not run
            {
                // The holder carries the field's component type when there is one. A Transform or
                // GameObject field gets a bare holder, because every GameObject already has a
                // Transform.
                GameObject holder = new GameObject(name, typeof(Component).IsAssignableFrom(type) && type != typeof(Transform) ? new[] { type } : new Type[0]);
                holder.transform.SetParent(go.transform, false);
                holder.SetActive(false);
                return As(holder, type);
            }
            // Each Make builds the asset anew; an unknown name throws KeyNotFoundException.
            if (v.StartsWith("$")) return assets[v.Substring(1)]();   // "$Name": a data asset of the table (not a prefab)
            // This branch needs a comma and an array field: "[1,2,1]" on a float[] gives {1, 2,
            // 1}. "[7]" has no comma and falls to the blank-count branch below, so a one-element
            // literal array cannot be written.
            if (v.StartsWith("[") && v.Contains(',') && type.IsArray)   // "[1,2,1]": an array of literal values
            {
                string[] vs = v.Trim('[', ']').Split(',');
                Array a = Array.CreateInstance(type.GetElementType(), vs.Length);
                for (int i = 0; i < vs.Length; i++) a.SetValue(Value(name, type.GetElementType(), vs[i].Trim(), go, top), i);
                return a;
            }
            // Only the field type's generic-ness is checked, and its first type argument converts
            // each item, so "{Circle,Triangle,Square,Lightning,V}" on a list of enum values gives
            // five parsed members in that order.
            if (v.StartsWith("{") && type.IsGenericType)   // "{a,b}": a list of literal values
            {
                IList l = (IList)Activator.CreateInstance(type);
                foreach (string x in v.Trim('{', '}').Split(',')) l.Add(Value(name, type.GetGenericArguments()[0], x.Trim(), go, top));
                return l;
            }
            if (v.StartsWith("[") && type.IsArray)   // "[7]" / "[7:UISprite]": blank objects (or values), for an array the code reads by index
            {
                Type et = type.GetElementType();
                // The count comes before ':' and the script names after it, separated by '+':
                // "[5:UISprite]" gives {"5", "UISprite"}, so five elements, each with a UISprite.
                string[] nk = v.Trim('[', ']').Split(':');
                Array a = Array.CreateInstance(et, int.Parse(nk[0]));
                if (typeof(Object).IsAssignableFrom(et))
                    for (int i = 0; i < a.Length; i++)
                    {
                        // Blanks are children of this object named after the field plus their
                        // index, for example "label_info 0" to "label_info 2"; an abstract element
                        // type leaves the element null.
                        object o = Placeholder(go, name + " " + i, et);
                        // Each listed script is added when T resolves it and the blank does not
                        // already have it; unknown names are noted by T and skipped.
                        if (nk.Length > 1 && o is Object po) { GameObject pg = po is GameObject g ? g : ((Component)po).gameObject; foreach (string k in nk[1].Split('+')) if (T(k) != null && pg.GetComponent(T(k)) == null) pg.AddComponent(T(k)); }
                        a.SetValue(o, i);
                    }
                else if (Serializable(et)) for (int i = 0; i < a.Length; i++) a.SetValue(NewSerializable(et, go, name + " " + i), i);
                return a;
            }
            if (v.StartsWith("(") && type == typeof(Vector3))   // "(x,y,z)"
            {
                // Three invariant-culture floats, so "(0,0.96,0)" gives (0, 0.96, 0) on any
                // locale.
                float[] f = v.Trim('(', ')').Split(',').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(f[0], f[1], f[2]);
            }
            // Literals: enums parse by member name, text stays unchanged, and anything else goes
            // through Convert.ChangeType, so "20" becomes 20 in an int field or 20f in a float
            // field.
            if (!v.StartsWith("/"))
                return type.IsEnum ? Enum.Parse(type, v) : type == typeof(string) ? v : Convert.ChangeType(v, type, System.Globalization.CultureInfo.InvariantCulture);
            // A path value is a single "/..." for a plain field, or a comma list for an array or
            // list field, resolved in the written order.
            Type elem = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
            if (elem == null) return As(Find(top, v), type);
            // Each path resolves on its own; one that is not found becomes a null element after
            // its note.
            var objs = v.Split(',').Select(p => As(Find(top, p.Trim()), elem)).ToArray();
            // Array.Copy moves the object[] into an array of the element type.
            if (type.IsArray) { Array a = Array.CreateInstance(elem, objs.Length); Array.Copy(objs, a, objs.Length); return a; }
            IList list = (IList)Activator.CreateInstance(type);
            foreach (object o in objs) list.Add(o);
            return list;
        }

        static GameObject Find(GameObject top, string path)
        {
            // "/" is the root itself. Otherwise the leading '/' is dropped and the rest, such as
            // "Map/SelectStage_02/Node 3", is followed segment by segment from the root by
            // Transform.Find.
            Transform t = path == "/" ? top.transform : top.transform.Find(path.Substring(1));
            if (t == null) Console.Error.WriteLine("prefabs: " + top.name + " has no object " + path);
            return t != null ? t.gameObject : null;
        }

        // a GameObject seen as the field's type: itself, its transform, or its component of that type (added if missing)
        static object As(GameObject go, Type type)
        {
            // A missing path or a failed load arrives here as null and stays null.
            if (go == null) return null;
            // GameObject fields, and fields typed as a base of GameObject such as Object, get the
            // object itself.
            if (type.IsAssignableFrom(typeof(GameObject))) return go;
            if (type == typeof(Transform)) return go.transform;
            // A non-component type, such as a Material field given a path, gets null.
            if (!typeof(Component).IsAssignableFrom(type)) return null;
            // An existing component of the type is reused; otherwise one is added, except for an
            // abstract type, which gives null.
            return go.GetComponent(type) ?? (type.IsAbstract ? null : go.AddComponent(type));
        }

        /// <summary>
        /// A type needs the [Serializable] flag and must not be a primitive, an enum, text or a
        /// delegate. A class also needs a public parameterless constructor, since
        /// GetConstructor(Type.EmptyTypes) finds only public ones, while structs always qualify.
        /// </summary>
        static bool Serializable(Type t) => (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsPrimitive && !t.IsEnum && t != typeof(string)
            && !typeof(Delegate).IsAssignableFrom(t) && (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null);

        // a [Serializable] struct or class of the game's: its references get blank objects under a child of the same name
        static object NewSerializable(Type t, GameObject owner, string name)
        {
            object inst = Activator.CreateInstance(t);
            // Only public instance fields holding engine objects are filled; private fields and
            // nested serializable values keep what the constructor set.
            FieldInfo[] refs = t.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => typeof(Object).IsAssignableFrom(f.FieldType)).ToArray();
            // Without reference fields, no holder child is made.
            if (refs.Length == 0) return inst;
            // The holder is named after the field, or after the array slot, such as "data 0", and
            // each of its references gets a blank of the same name beneath it.
            GameObject holder = new GameObject(name);
            holder.transform.SetParent(owner.transform, false);
            foreach (FieldInfo f in refs) f.SetValue(inst, Placeholder(holder, f.Name, f.FieldType));
            return inst;
        }

        static object Placeholder(GameObject owner, string name, Type type)
        {
            // An abstract type cannot be created, so its field stays null.
            if (type.IsAbstract) return null;
            // Engine objects that are neither a GameObject nor a component, such as a Material or
            // an AudioClip, are created directly, non-public constructors allowed, then named, and
            // belong to no object in the hierarchy.
            if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
            {
                Object o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
                return o;
            }
            // Any other type gets a new child of the owner, named after the field and viewed
            // through As, which adds the component.
            GameObject kid = new GameObject(name);
            kid.transform.SetParent(owner.transform, false);
            return As(kid, type);
        }
    }
}
