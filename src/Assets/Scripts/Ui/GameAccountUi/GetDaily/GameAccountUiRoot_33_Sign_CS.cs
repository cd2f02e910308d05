/*
 * Result screen for the daily sign-in challenge. InitData_Sign_Account receives one row per reward
 * tier: column 0 is the item ID, 1 the count, 2 a claimed flag and 3 a flag for tiers reached
 * today. If every tier is already claimed, or ConstValue.isWinOrFail is set, it only grants coins
 * and diamonds. Otherwise it lays out one node per tier in the win or fail window. On a win it
 * grants the newly reached tiers, saves them to PlayerPrefs and covers tiers above the highest one
 * reached. PiaoZi_jinbi_zuanshi adds the currencies and refreshes the top bar; Click_OK and
 * Click_GO leave the screen.
 */
using UnityEngine;
using dradevan.Tools;

public class GameAccountUiRoot_33_Sign_CS : MonoBehaviour
{
    public GameObject obj_RT;
    public GameObject obj_win;
    public GameObject obj_fail;
    public GameObject obj_win_2;
    public GameObject objWindow_1;
    public GameObject objWindow_2;
    public UILabel[] label_jinbi;
    public GameObject[] obj_Key;
    public UISprite spriteFill_sign;
    public UISprite spriteFill_sign2;

    private int iJinBi;
    private int iZuanShi;
    /// <summary>
    /// Kept from InitData_Sign_Account; it is the caller's array, not a copy, so any changes made
    /// here are visible to the caller.
    /// </summary>
    private int[,] sign_BiaoJi_Node_ToAccount;

    void Start() { }
    /// <summary>
    /// 经过操作 节点变量 生成 传进方法 的分立数组
    /// </summary>
    /// <param name="sign_BiaoJi_Node_ToAccount"></param>
    /// <param name="iJinBi"></param>
    /// <param name="iZuanShi"></param>
    public void InitData_Sign_Account(int[,] sign_BiaoJi_Node_ToAccount, int iJinBi, int iZuanShi, float iFill)
    {
        // The currency bar is loaded before the null check, so it appears even when no tier data
        // is passed.
        GodBLL.ins.LoadTop_LR(null, AnchorLT2.Enum_LT_TYPE.None, this.obj_RT.transform,
         AnchorRT2.Enum_RT_TYPE.JinBi_GouYu);

        if (sign_BiaoJi_Node_ToAccount == null) { return; }
        this.sign_BiaoJi_Node_ToAccount = sign_BiaoJi_Node_ToAccount;
        this.iJinBi = iJinBi;
        this.iZuanShi = iZuanShi;

        int index = 0;
        bool isWin = false;
        int length = sign_BiaoJi_Node_ToAccount.GetLength(0);
        this.spriteFill_sign.fillAmount = iFill;
        this.spriteFill_sign2.fillAmount = iFill;

        // Stays -1 when no tier has column 3 set; otherwise it ends at the last tier that has it
        // set.
        int index_Max = -1;
        for (int i = 0; i < length; i++)
        {// 1.今天奖励 判断有没有胜利或失败
            // Any tier reached today counts as a win.
            if (sign_BiaoJi_Node_ToAccount[i, 3] == 1)
            {
                isWin = true;
                index_Max = i;
            }
        }
        for (int i = 0; i < length; i++)
        {// 2.今天奖励 查询明细
            dradevan.Tools.Debug.Log("<" + sign_BiaoJi_Node_ToAccount[i, 2] + ">");
            // Counts tiers already claimed; when it equals the row count, there is nothing left to
            // grant as an item.
            if (sign_BiaoJi_Node_ToAccount[i, 2] == 1)
            {
                index++;
            }
            dradevan.Tools.Debug.Log(sign_BiaoJi_Node_ToAccount[i, 0] + "  " + sign_BiaoJi_Node_ToAccount[i, 1] + "  " + sign_BiaoJi_Node_ToAccount[i, 2]);
        }

        dradevan.Tools.Debug.Log("根据这个数量 计算出每个坐标------------胜利or失败?   " + isWin + " 今天获得的最高档次的道具索引 0 1 2 3  indexMax: " + index_Max);
        dradevan.Tools.Debug.Log(" 今天的奖励是否全部领取过isGetedToday: " + (index >= sign_BiaoJi_Node_ToAccount.GetLength(0)));
        // Early path: shows the currency-only window, grants coins and diamonds, and skips
        // creating any tier nodes.
        if (index >= sign_BiaoJi_Node_ToAccount.GetLength(0) || ConstValue.isWinOrFail)
        {
            dradevan.Tools.Debug.Log("胜利 但没道具可拿---只有金币和钻石可以拿----  O(∩_∩)O哈哈~");
            this.obj_win_2.SetActive(true);
            this.PiaoZi_jinbi_zuanshi();
            this.obj_win.SetActive(false);
            this.obj_fail.SetActive(false);
            label_jinbi[1].text = iJinBi.ToString();
            return;
        }
        else
        {
            int size_node = 140;
            // Centres the nodes, which are 140 apart. With 4 tiers, they sit at -210, -70, 70 and
            // 210.
            int transX_Begin = -(70) * (length - 1);
            this.obj_win.SetActive(isWin);
            this.obj_fail.SetActive(!isWin);
            this.obj_win_2.SetActive(false);

            string uiNodeName = "Sign_BiaoJi_Node_Account";
            if (isWin) // 胜利 领取  按钮中间出来
            {
                label_jinbi[0].text = iJinBi.ToString();
                // On a win, coins and diamonds are granted before the tier nodes are built; the
                // fail branch grants nothing.
                this.PiaoZi_jinbi_zuanshi();
                Transform trans = null;
                V2_UIRoot_JieSuan_ShouShi_Node_CS script = null;

                for (int i = 0; i < length; i++)
                {
                    trans = ConstTools.LoadNewPrefab(uiNodeName, Enum_PrefabType.UI, this.objWindow_1.transform);
                    trans.name = uiNodeName + "_" + i;
                    trans.localPosition = new Vector3(transX_Begin + (i * size_node), 0, 0);
                    script = trans.GetComponent<V2_UIRoot_JieSuan_ShouShi_Node_CS>();
                    script.index_order_sign = i;
                    // A tier reached today is shown as not yet claimed, then marked claimed in the
                    // array. It is saved as "id*count*1" under a key built from
                    // Key_PerDay_Sign_DaoJu, an underscore and the tier index.
                    if (sign_BiaoJi_Node_ToAccount[i, 3] == 1) // 胜利-最高级
                    {
                        script.Init_Data_Sign_Node_Account(sign_BiaoJi_Node_ToAccount[i, 0], sign_BiaoJi_Node_ToAccount[i, 1], false);
                        sign_BiaoJi_Node_ToAccount[i, 2] = 1;
                        PlayerPrefs.SetString(Enum_PlayerPrefsKey.Key_PerDay_Sign_DaoJu + "_" + i,
                             sign_BiaoJi_Node_ToAccount[i, 0] + "*" + sign_BiaoJi_Node_ToAccount[i, 1] + "*" + sign_BiaoJi_Node_ToAccount[i, 2]);
                        // Saved right away, so the claimed flag survives even if the screen closes
                        // before the player leaves it normally.
                        PlayerPrefs.Save();

						// The item ID in column 0 is converted to an item enum first, so the
						// reward can be routed either to diamonds or to the item inventory.
						dradevan.Item.Enum_ItemID enumItem = (dradevan.Item.Enum_ItemID)GodBLL.publicData.From_ID5_To_EnumIndex(sign_BiaoJi_Node_ToAccount[i, 0]);
						dradevan.Tools.Debug.Log("编号:" + i + " 获得道具: " + enumItem + "  数量: " + sign_BiaoJi_Node_ToAccount[i, 1]);
						if (GodBLL.publicData.Is_In_ZuanShi_Enum(enumItem))
						{
							GodBLL.publicData.is_popupLabel = true;
							GodBLL.publicData.Change_Num_XiaoZuanShi(sign_BiaoJi_Node_ToAccount[i, 1], true);
						}
						else
						{
							GodBLL.publicData.ChangeItemNum_ShowPopupLabel(enumItem,
															 sign_BiaoJi_Node_ToAccount[i, 1], true);
						}
						// The top bar may not exist, so it is refreshed only when it is present.
						if (GodBLL.ins.anchorRT != null)
						{
							GodBLL.ins.anchorRT.DrawJinBi();
							GodBLL.ins.anchorRT.DrawGouYu();
						}
                        // A border effect at 0.6 scale marks each tier reward granted on this
                        // visit.
                        GameObject obj_eff = ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_UI_PublicBiankuang.ToString(), trans);
                        obj_eff.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                    }
                    else
                    {//胜利-中间+更高级
                        bool isShow = (sign_BiaoJi_Node_ToAccount[i, 2] == 1) ? true : false;
                        script.Init_Data_Sign_Node_Account(sign_BiaoJi_Node_ToAccount[i, 0], sign_BiaoJi_Node_ToAccount[i, 1], isShow);
                        dradevan.Tools.Debug.Log(i + "    " + index_Max);
                        // Tiers above the highest one reached get the cover overlay. Lower tiers
                        // that were not reached today only show their claimed state.
                        if (i > index_Max)
                        { //更高级
                            script.obj_zhedang.SetActive(true); // 折挡 显示
                        }
                    }
                }
            }
            else  //失败 重新挑战 按钮中间出来
            {
                dradevan.Tools.Debug.Log("未获得金币: " + iJinBi + "   未获得钻石: " + iZuanShi);
                // Fail path: nodes go into the second window and only show their stored claimed
                // state; nothing is granted or saved.
                for (int i = 0; i < sign_BiaoJi_Node_ToAccount.GetLength(0); i++)
                {
                    Transform trans = ConstTools.LoadNewPrefab(uiNodeName, Enum_PrefabType.UI, this.objWindow_2.transform);
                    trans.name = uiNodeName + "_" + i;
                    trans.localPosition = new Vector3(transX_Begin + (i * size_node), 0, 0);
                    V2_UIRoot_JieSuan_ShouShi_Node_CS script = trans.GetComponent<V2_UIRoot_JieSuan_ShouShi_Node_CS>();
                    bool isShow = (sign_BiaoJi_Node_ToAccount[i, 2] == 1) ? true : false;
                    script.Init_Data_Sign_Node_Account(sign_BiaoJi_Node_ToAccount[i, 0], sign_BiaoJi_Node_ToAccount[i, 1], isShow);
                }
            }
        }
    }
    private void PiaoZi_jinbi_zuanshi()
    {
        // Coins and diamonds are each added only when positive, so a zero or negative amount
        // changes nothing.
        if (this.iJinBi > 0)
        {
			GodBLL.publicData.is_popupLabel = true;
			GodBLL.publicData.JinBi_Add(this.iJinBi);

        }
        if (this.iZuanShi > 0)
        {
			GodBLL.publicData.Change_Num_XiaoZuanShi(this.iZuanShi,true);
        }
        if (GodBLL.ins.anchorRT != null)
        {
            GodBLL.ins.anchorRT.DrawJinBi();
            GodBLL.ins.anchorRT.DrawGouYu();
        }
    }

    public void Click_OK()
    {
        GodBLL.ins.LoadMainMenu();

        this.DestroyMyself();
    }

    public void Click_GO()
    {
        // The item screen is opened as a new UI prefab. The entry type is set, and this screen
        // destroyed, only if the prefab actually loaded.
        Transform trans = ConstTools.NewPrefab(Enum_PrefabName.DaoJuUiRoot_33_LieBiao.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (trans)
        {
            DaoJuUiRoot.typeEnter = DaoJuUiRoot.EnumTypeEnter.DaoJu_ShengJi;
            this.DestroyMyself();
        }
    }

    private void DestroyMyself()
    {
        // Unity's bool check on a destroyed object returns false, which guards against destroying
        // this screen twice.
        if (this.gameObject)
        {
            DestroyImmediate(this.gameObject);
        }
    }
    
}
