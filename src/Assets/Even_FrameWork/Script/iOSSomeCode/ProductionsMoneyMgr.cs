/*
 * Keeps a single shared instance that maps product ids to a price and to a reward, and raises or
 * lowers the player's two balances on GodBLL.publicData with an animated counter redraw. A
 * purchase enters through Pay, which looks up the price and passes a packed parameter list to
 * useMoneyShowMessage. That method either spends the balance and calls the success callback, or,
 * when the balance is short, offers a bundle big enough to cover the need through a message box.
 * Rewards are granted through addMoney, which doubles the amount on a product's first purchase
 * using a bit mask saved in PlayerPrefs. PushProcess and PopProcess use the shared disableList to
 * hide the active children of God/UI around shop screens and later restore them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using dradevan.productions;
using dradevan;
using dradevan.Tools;

public class ProductionsMoneyMgr
{
    /// <summary>
    /// The currency kinds a price or reward can be in. RMB is given the value 3 explicitly.
    /// getMoney and useMoney have no case for it.
    /// </summary>
    public enum moneyType
    {
        GouYu,
        JinBi,
        RMB = 3,
    }
    /// <summary>
    /// A price or reward: _type picks the balance and _need is the amount to take or give. Being a
    /// struct, it is copied on assignment, so changing _need on a local copy, as addMoney does,
    /// leaves the dictionary entries untouched.
    /// </summary>
    public struct moneyData
    {
        public moneyType _type;
        public int _need;
    }
    /// <summary>
    /// Price of each product, keyed by the Enum_PayID name string. It is static and filled once by
    /// init, so every caller reads the same table.
    /// </summary>
    private static Dictionary<string, moneyData> product2MoneyData = new Dictionary<string, moneyData>();
    /// <summary>
    /// Amount granted when a product is bought, keyed the same way. addMoney reads it, and
    /// fillIosItemData uses it to pick a row's money style.
    /// </summary>
    private static Dictionary<string, moneyData> product2RewardMoneyData = new Dictionary<string, moneyData>();
    /// <summary>
    /// Display rows for the shop, built in initProduct2ShopItemShow and read by getShopInfo.
    /// </summary>
    private static Dictionary<String,IosBuyItem.itemData> production2ShopItemShow = new Dictionary<String,IosBuyItem.itemData>();
    public delegate void cb_payResult();
    /// <summary>
    /// UI objects hidden by PushProcess, kept so PopProcess can re-enable them. It is created in
    /// initUIInfo, so it stays null until init has run.
    /// </summary>
    private List<GameObject> disableList;
    private List<GameObject> destroyList;

    public ProductionsMoneyMgr()
    {
    }
    private static ProductionsMoneyMgr ins = null;
    /// <summary>
    /// Creates the instance and runs init only on the first call. The static tables are filled with
    /// Dictionary.Add, so running init a second time would throw on duplicate keys.
    /// </summary>
    public static ProductionsMoneyMgr singleton()
    {
        if (ins == null)
        {
            ins = new ProductionsMoneyMgr();
            ins.init();
        }
        return ins;
    }
    /// <summary>
    /// Order matters here. initProduct2ShopItemShow calls fillIosItemData, which looks up each
    /// product in product2RewardMoneyData, so the reward table must be filled first or that lookup
    /// throws KeyNotFoundException.
    /// </summary>
    private void init()
    {
        initProduct2MoneyData();
        initProduct2RewardMoneyData();
        initProduct2ShopItemShow();
        initUIInfo();
    }

    private void CreatePayPauseUI()
    {
    }
    /// <summary>
    /// Returns true when the product's bit is already set in the saved mask. An id whose flag is 0
    /// gives all &amp; 0 == 0, so it always reports not yet bought.
    /// </summary>
    private static bool isAlreadyBuy(string payId)
    {
        int payFlag = getBuyFlag(payId);

        // A missing key reads as 0, so a fresh install counts every product as never bought.
        int all = PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyFirstBuyIos.ToString(), 0);

        if ((all & payFlag) == 0) return false;

        return true;
    }
    /// <summary>
    /// Maps a pay id to its bit in the saved mask. The _60 product gets bit 1. The four larger
    /// bundles listed share 16, so buying any one of them marks all four as bought. Any other id
    /// gets 0.
    /// </summary>
    private static int getBuyFlag(string payId)
    {
        int payFlag = 0;
        if (payId == Enum_PayID.com_dradevan_nsns_60.ToString())
        {
            payFlag = 1;
        }
        else if (payId == Enum_PayID.com_dradevan_nsns_180.ToString())
        {
            payFlag = 16;
        }
        else if (payId == Enum_PayID.com_dradevan_nsns_360.ToString())
        {
            payFlag = 16;
        }
        else if (payId == Enum_PayID.com_dradevan_nsns_600.ToString())
        {
            payFlag = 16;
        }
        else if (payId == Enum_PayID.com_dradevan_nsns_1280.ToString())
        {
            payFlag = 16;
        }

        return payFlag;
    }
    /// <summary>
    /// Sets the product's bit, saves PlayerPrefs at once, then records the matching state on GodBLL
    /// and refreshes the shop root if one exists. For an id whose flag is 0, the mask is unchanged
    /// and neither branch runs.
    /// </summary>
    private void setBuyInfo(string payId)
    {
        int all = PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyFirstBuyIos.ToString(), 0);
        int payFlag = getBuyFlag(payId);

        // Example: a saved mask of 1 combined with flag 16 gives 1 | 16 = 17, so both bits stay
        // set.
        all |= payFlag;


        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyFirstBuyIos.ToString(), all);
        PlayerPrefs.Save();


        if (payFlag == 1)
        {
            GodBLL.ins.SaveOnce_HuiKui();
            if (ShangCheng_Big_UIRoot_CS.ins != null)
            {
                ShangCheng_Big_UIRoot_CS.ins.Refresh_Show_HuiKui();
            }
        }
        else if (payFlag == 16)
        {
            GodBLL.ins.SaveFirst_ShouChong();
            if (ShangCheng_Big_UIRoot_CS.ins != null)
            {
                ShangCheng_Big_UIRoot_CS.ins.Refresh_IsFirst_ShouChong();
            }
        }
    }
    private void DestroyPayPauseUI()
    {
    }
    public void RegisterIosCallBack()
    {
    }
    /// <summary>
    /// Throws KeyNotFoundException for any id not added in initProduct2ShopItemShow.
    /// </summary>
    public IosBuyItem.itemData getShopInfo(Enum_PayID id)
    {
        return production2ShopItemShow[id.ToString()];
    }
    /// <summary>
    /// Returns the current balance that matches the price's type. Any other type, including RMB,
    /// yields 0.
    /// </summary>
    public int getMoney(moneyData md)
    {
        int nRet = 0;
        switch (md._type)
        {
            case moneyType.GouYu:
                nRet = GodBLL.publicData.attrGouYu;
                break;
            case moneyType.JinBi:
                nRet = GodBLL.publicData.attrJinBi;
                break;

            default:
                break;
        }

        return nRet;
    }
    /// <summary>
    /// Adds md._need to the matching balance and returns the new value. The counter animation
    /// starts before the field changes, so it runs from the old value to the old value plus the
    /// amount. Types other than the two handled leave the balances as they are and return 0, though
    /// RefreshMoneyUI still runs.
    /// </summary>
    public int addMoneyByMoneyData(moneyData md)
    {
        int new_nValue = 0;
        switch (md._type)
        {
            case moneyType.GouYu:
                if (AnchorRT2.ins)
                {
                    AnchorRT2.ins.DrawGouYu(GodBLL.publicData.attrGouYu, GodBLL.publicData.attrGouYu + md._need, true, 0.5f);
                }
                GodBLL.publicData.attrGouYu += md._need;
                new_nValue = GodBLL.publicData.attrGouYu;
                break;
            case moneyType.JinBi:
                if (AnchorRT2.ins)
                {
                    AnchorRT2.ins.DrawJinBi(GodBLL.publicData.attrJinBi, GodBLL.publicData.attrJinBi + md._need, true, 0.5f);
                }
                GodBLL.publicData.attrJinBi += md._need;
                new_nValue = GodBLL.publicData.attrJinBi;
                break;
        }
        RefreshMoneyUI();
        return new_nValue;
    }
    
    /// <summary>
    /// Grants a product's reward and returns the new balance. Example: for the bundle rewarding
    /// 2200, a first purchase doubles the amount to 4400 and sets its bit. The _60 product is never
    /// doubled, but its bit is set each time. An id missing from the reward table throws before
    /// anything changes.
    /// </summary>
    public int addMoney(string productionId)
    {
        moneyData newMd = getProductRewardMoney(productionId);

        if (productionId != Enum_PayID.com_dradevan_nsns_60.ToString())
        {
            // The value is true when the product was already bought, so the doubling below runs
            // only when it is false.
            bool first = isAlreadyBuy(productionId);

            if (first == false)
            {
                newMd._need *= 2;

                setBuyInfo(productionId);
            }
        }else{
            bool first = isAlreadyBuy(productionId);
            setBuyInfo(productionId);
        }
        return addMoneyByMoneyData(newMd);
    }
    public void showIosShopGY()
    {
        showIosShopCB(TableViewMgr.Enum_TableIdx.idx_GY);
    }
    /// <summary>
    /// Hides the current God/UI children before opening the shop prefab on the given tab.
    /// </summary>
    public void showIosShopCB(TableViewMgr.Enum_TableIdx idx)
    {
        PushProcess();
        showIosShop(idx);
    }
    /// <summary>
    /// Set only when showShop paused the game itself. notShowInnerShopCB undoes only that pause,
    /// and showIosInnerShop passes the flag on to the inner shop.
    /// </summary>
    private bool gamePauseBySelf = false;
    private void showInnerShopCB()
    {
        PushProcess();
        showIosInnerShop();
    }
    /// <summary>
    /// No-button handler for showShop's in-game box. It resumes the game and its timer only if this
    /// class paused them, then clears the flag.
    /// </summary>
    private void notShowInnerShopCB()
    {
        if (gamePauseBySelf)
        {
            GameMainBLL.ins.Resume();
            GameMainBLL.ins.uiRootBLL.Resume_TimeGame_Curr();
            gamePauseBySelf = false;
        }
    }
    /// <summary>
    /// Redraws both counters with no arguments, unlike the animated overloads used in
    /// addMoneyByMoneyData and useMoney.
    /// </summary>
    public void RefreshMoneyUI()
    {
        if (AnchorRT2.ins)
        {
            AnchorRT2.ins.DrawGouYu();
        }
        if (AnchorRT2.ins)
        {
            AnchorRT2.ins.DrawJinBi();
        }
    }
    void add2DisableUIList(GameObject ins)
    {
        disableList.Add(ins);
    }
    void add2DestroyUIList(GameObject ins)
    {
        destroyList.Add(ins);
    }
    /// <summary>
    /// Hides every active direct child of God/UI and records it in disableList. A repeated call
    /// skips the children already hidden, because they are no longer active. If nothing exists at
    /// that path, Find returns null and reading .transform throws.
    /// </summary>
    public void PushProcess()
    {
        Transform god_ui = GameObject.Find("God/UI").transform;
        foreach (Transform ui in god_ui)
        {
            if (ui.gameObject.activeSelf)
            {
                add2DisableUIList(ui.gameObject);
                ui.gameObject.SetActive(false);
            }
        }
    }
    public void PopProcess()
    {
        // DoEnable always returns true, so RemoveAll re-enables every recorded object and empties
        // the list in one pass.
        disableList.RemoveAll(o => { return DoEnable(o); });
    }
    /// <summary>
    /// These helpers return true so they can serve as RemoveAll predicates.
    /// </summary>
    bool DoDisable(GameObject o)
    {
        o.SetActive(false);
        return true;
    }
    bool DoEnable(GameObject o)
    {
        o.SetActive(true);

        return true;
    }
    bool DoDestroy(GameObject o)
    {
        // Unity's Destroy takes effect at the end of the current frame, not immediately.
        GameObject.Destroy(o);
        return true;
    }

    /// <summary>
    /// new 内购
    /// </summary>
    /// <param name="productId"></param>
    public void PayRMB(string productId)
    {
		CreatePayPauseUI();

		if (Application.platform == RuntimePlatform.Android)
		{
		}
    }

    /// <summary>
    /// Pay
    /// </summary>
    /// <param name="type"></param>
    /// <param name="payDes"></param>
    /// <param name="cbSuccess"></param>
    /// <param name="listParam"></param>
    public void Pay(SomeCode.Enum_PayCodeType type, string payDes, AndroidManager.delPayCallBack cbSuccess, List<System.Object> listParam)
    {
        // The enum member's name becomes the product id, so it must equal a key in
        // product2MoneyData.
        string productId = type.ToString();
        Pay(productId, payDes, cbSuccess, listParam);
    }
    /// <summary>
    /// Looks up the price, which throws for an unknown id. It then packs the price, callback and
    /// caller list, in that order, because useMoneyShowMessage and the message-box handlers unpack
    /// them by index 0, 1 and 2.
    /// </summary>
    public void Pay(string productId, string payDes, AndroidManager.delPayCallBack cbSuccess, List<System.Object> listParam)
    {
        ProductionsMoneyMgr.moneyData md = getProductMoneyData(productId);
        int myMoney = getMoney(md);

            List<System.Object> new_listParam = new List<System.Object>();
            new_listParam.Add(md);
            new_listParam.Add(cbSuccess);
            new_listParam.Add(listParam);

            useMoneyShowMessage(new_listParam);
    }
    /// <summary>
    /// Asks whether to go to the shop when md._need cannot be met; the text names the JinBi
    /// currency only for idx_JB. While GameRootBLL runs, it pauses the game if it is not already
    /// paused and offers the inner shop. Otherwise an open ShopMgr just switches tab. Otherwise a
    /// box offers the main shop, which always opens on idx_GY whatever tabIdx was.
    /// </summary>
    public void showShop(TableViewMgr.Enum_TableIdx tabIdx, ProductionsMoneyMgr.moneyData md)
    {
        String str = "需要消耗" + md._need + "钻石,是否进入商店购买";
        if (tabIdx == TableViewMgr.Enum_TableIdx.idx_JB)
        {
            str = "需要消耗" + md._need + "金币,是否进入商店购买";
        }
        {
            if (GameRootBLL.isRunning())
            {
                if (!GameMainBLL.ins.isBreak())
                {
                    GameMainBLL.ins.GamePauseForced(false);
                    GameMainBLL.ins.uiRootBLL.Pause_TimeGame_Curr();
                    gamePauseBySelf = true;
                }
                // Yes opens the inner shop; No resumes through notShowInnerShopCB.
                Transform t = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, str, showInnerShopCB, notShowInnerShopCB);
                MessageBox.SetMessageBox(t,MessageBox.Enum_ButtonFlash.ButtonRight,"是","否"
                    ,"UI_anniu_05","UI_anniu_05","UI_anniu_05_2","UI_anniu_05_2");
            }
            else if (ShopMgr.ins)
            {
                ShopMgr.ins.tableViewMgr.clickBtn(tabIdx);
            }
            else
            {
                Transform t = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, str, showIosShopGY);
                MessageBox.SetMessageBox(t, MessageBox.Enum_ButtonFlash.ButtonRight, "是", "否"
                    , "UI_anniu_05", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05_2");
            }
        }
    }
    /// <summary>
    /// Spawns the inner shop from the UI pool and places it 200 units up. It hands over the pause
    /// flag so the shop can resume the game, then hides every recorded UI object again.
    /// </summary>
    public Transform showIosInnerShop()
    {
        Transform t = ConstTools.NewPrefab(Enum_PrefabName.IosInnerShop.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        t.localPosition = new Vector3(0, 200, 0);
        iosInnerShop iosShop = t.gameObject.GetComponent<iosInnerShop>();
        iosShop.gamePauseBySelf = this.gamePauseBySelf;

        // disableList is left intact, so PopProcess can still restore these objects later.
        foreach (var o in disableList)
        {
            DoDisable(o);
        }

        return t;
    }
    public Transform showIosShop(TableViewMgr.Enum_TableIdx TabIdx)
    {
        {

            // The starting tab is stored in a static field before the shop prefab is taken from
            // the pool.
            TableViewMgr.showTableIdx = TabIdx;
            Transform t = ConstTools.NewPrefab(Enum_PrefabName.IosShop_New.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            ShopMgr iosShop = t.gameObject.GetComponent<ShopMgr>();
            return t;
        }
    }

    /// <summary>
    /// Yes-handler for the spend prompt, also called directly in battle. It unpacks the list built
    /// in Pay and calls the success callback only when useMoney returns a value of 0 or more. A
    /// failed spend returns silently.
    /// </summary>
    private void showMsgBoxUseMoney(List<System.Object> param)
    {
        moneyData md = (moneyData)param[0];
        AndroidManager.delPayCallBack cbSuccess = (AndroidManager.delPayCallBack)param[1];
        List<System.Object> listParam = (List<System.Object>)param[2];
        if (useMoney(md) >= 0)
        {
            cbSuccess(listParam, Enum_PayResult.Success);
            return;
        }
    }
    /// <summary>
    /// Picks the smallest bound that covers num_zs and returns it in fNum along with the matching
    /// id. Example: 700 is above 600 but at most 1800, giving fNum 1800 and the _180 id. Anything
    /// above 12800 also falls back to 1800 and _180.
    /// </summary>
    private Enum_PayID format2RMBProduction(int num_zs, out int fNum)
    {
        if (num_zs <= 600)
        {
            fNum = 600;
            return Enum_PayID.com_dradevan_nsns_60;
        }
        else if (num_zs <= 1800)
        {
            fNum = 1800;
            return Enum_PayID.com_dradevan_nsns_180;
        }
        else if (num_zs <= 3600)
        {
            fNum = 3600;
            return Enum_PayID.com_dradevan_nsns_360;
        }
        else if (num_zs <= 12800)
        {
            fNum = 12800;
            return Enum_PayID.com_dradevan_nsns_1280;
        }
        fNum = 1800;
        return Enum_PayID.com_dradevan_nsns_180;
    }
    /// <summary>
    /// The same rounding for a JinBi need, with bounds 1000, 2000, 4000 and 10000; anything above
    /// 10000 maps to 40000 and the _400 id. Example: 2500 gives 4000 and the _40 id.
    /// </summary>
    private Enum_PayID format2ZuanShiroduction(int num_jb, out int fNum)
    {
        if (num_jb <= 1000)
        {
            fNum = 1000;
            return Enum_PayID.com_dradevan_qmzj_jb_10;
        }
        else if (num_jb <= 2000)
        {
            fNum = 2000;
            return Enum_PayID.com_dradevan_qmzj_jb_20;
        }
        else if (num_jb <= 4000)
        {
            fNum = 4000;
            return Enum_PayID.com_dradevan_qmzj_jb_40;
        }
        else if (num_jb <= 10000)
        {
            fNum = 10000;
            return Enum_PayID.com_dradevan_qmzj_jb_100;
        }
        else
        {
            fNum = 40000;
            return Enum_PayID.com_dradevan_qmzj_jb_400;
        }
    }
    /// <summary>
    /// Yes-handler when the GouYu balance is short. It converts the needed amount to a bundle id
    /// and starts PayRMB with it; limitMoney mattered only for the prompt text.
    /// </summary>
    private void showMsgBoxPayRMB(List<System.Object> param)
    {
        moneyData md = (moneyData)param[0];
        int limitMoney;
        Enum_PayID payId = format2RMBProduction(md._need, out limitMoney);
        PayRMB(payId.ToString());
    }
    /// <summary>
    /// Callback for a JinBi bundle bought through showMsgBoxPayZS. A Lose result does nothing;
    /// otherwise the id appended last to the list decides which reward is added.
    /// </summary>
    void paySuccess(List<System.Object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Lose)
            return;

        // as string gives null if the last element is not a string, and addMoney's dictionary
        // lookup then throws on the null key.
        string payId = list[list.Count - 1] as string;
        addMoney(payId);
    }
    /// <summary>
    /// Yes-handler when JinBi is short. It buys the covering JinBi bundle by sending it back
    /// through Pay, priced in GouYu by product2MoneyData. Example: a need of 2500 picks the _40
    /// bundle, which costs 40 and rewards 12000.
    /// </summary>
    private void showMsgBoxPayZS(List<System.Object> param)
    {
        moneyData md = (moneyData)param[0];
        int limitMoney;
        Enum_PayID payId = format2ZuanShiroduction(md._need, out limitMoney);

        // param is the list built in Pay, so the id lands at index 3, after the price, callback
        // and caller list.
        param.Add(payId.ToString());

        Pay(payId.ToString(), string.Empty,
            paySuccess, param);
    }
    /// <summary>
    /// Decides what happens after Pay. When the balance is short, it shows a Yes/No box offering a
    /// covering bundle, and the Yes-handler receives param. Otherwise GouYu is spent after a
    /// confirm box outside battle or at once in battle, and JinBi is spent at once.
    /// </summary>
    private void useMoneyShowMessage(List<System.Object> param)
    {
        moneyData md = (moneyData)param[0];
        if (getMoney(md) < md._need)
        {
            if (md._type == moneyType.GouYu)
            {
                int limitMoney;
                // Only fNum is used here, for the price text. limitMoney / 100 is integer
                // division, so 1800 shows as 18.
                format2RMBProduction(md._need, out limitMoney);
                // NOTE "00ff00"为绿
                string str = "您的钻石不足\n是否[00ff00]" + limitMoney / 100 + "元[-]购买[00ff00]" + limitMoney + "钻石[-]";
                Transform t = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, str, showMsgBoxPayRMB, null,
                    param, null);
                MessageBox.SetMessageBox(t, MessageBox.Enum_ButtonFlash.ButtonRight, "是", "否"
                    , "UI_anniu_05", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05_2");
            }
            else
            {
                int limitMoney;
                // Example: a need of 2500 rounds to 4000, so the text shows 40 and 4000.
                format2ZuanShiroduction(md._need, out limitMoney);
                // NOTE "00ff00"为绿
                string str = "您的金币不足\n是否[00ff00]" + limitMoney / 100 + "钻石[-]购买[00ff00]" + limitMoney + "钻石[-]";
                Transform t = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, str, showMsgBoxPayZS, null,
                    param, null);
                MessageBox.SetMessageBox(t, MessageBox.Enum_ButtonFlash.ButtonRight, "是", "否"
                    , "UI_anniu_05", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05_2");
            }
            return;
        }
        if (md._type == moneyType.GouYu)
        {
            // A null GameMainBLL.ins counts as being out of battle, so a confirm box is shown; in
            // battle the spend runs without asking.
            if (GameMainBLL.ins == null)
            {
                string str = "是否消耗" + md._need + "钻石购买";
                Transform t = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, str, showMsgBoxUseMoney, null,
                    param, null);
                MessageBox.SetMessageBox(t, MessageBox.Enum_ButtonFlash.ButtonRight, "是", "否"
                    , "UI_anniu_05", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05_2");
            }
            else
            {//战斗中
                showMsgBoxUseMoney(param);
            }
        }
        else
        {
            // JinBi is deducted right away, with no prompt.
            useMoney(md);

        }
    }
    /// <summary>
    /// Deducts md._need when the balance covers it and returns the new balance. Otherwise it
    /// returns -1 and changes nothing. Example: balance 50 and need 30 returns 20; need 60 returns
    /// -1. For an RMB price it returns -1 in every case, since no switch case sets a value.
    /// </summary>
    public int useMoney(moneyData md)
    {
        int new_nValue = -1;
        if (getMoney(md) < md._need)
        {
            return new_nValue;
        }
        switch (md._type)
        {
            case moneyType.GouYu:
                if (AnchorRT2.ins)
                {
                    AnchorRT2.ins.DrawGouYu(GodBLL.publicData.attrGouYu, GodBLL.publicData.attrGouYu - md._need, true, 0.5f);
                }
                GodBLL.publicData.attrGouYu -= md._need;
                new_nValue = GodBLL.publicData.attrGouYu;
                break;
            case moneyType.JinBi:
                if (AnchorRT2.ins)
                {
                    AnchorRT2.ins.DrawJinBi(GodBLL.publicData.attrJinBi, GodBLL.publicData.attrJinBi - md._need, true, 0.5f);
                }
                GodBLL.publicData.attrJinBi -= md._need;
                new_nValue = GodBLL.publicData.attrJinBi;
                break;
        }
        RefreshMoneyUI();
        return new_nValue;
    }

    private moneyData fillMoneyData(moneyType t, int num)
    {
        moneyData md;
        md._type = t;
        md._need = num;

        return md;
    }
    public string formtPayID(string payId)
    {
        return payId;
    }
    public bool isPayRMB(string payId)
    {
        bool isPayRMB = true;
        return isPayRMB;
    }
    public moneyData getProductMoneyData(string payId)
    {
        return product2MoneyData[payId];
    }
    public moneyData getProductRewardMoney(string payId)
    {
        return product2RewardMoneyData[payId];
    }
    /// <summary>
    /// Multiplier used by RMB2GouYu, so 5 gives 50.
    /// </summary>
    private static int rmb2gy = 10;
    private static int gy2jinbi = 250;

    private int RMB2GouYu(int rmb)
    {
        return rmb * rmb2gy;
    }
    /// <summary>
    /// Adds num to JinBi with the animated redraw through the singleton and returns the new
    /// balance. There is no sign check, so a negative num lowers the balance.
    /// </summary>
    public int addJinBi(int num)
    {
        moneyData md = new moneyData();
        md._need = num;
        md._type = moneyType.JinBi;

        return singleton().addMoneyByMoneyData(md);
    }

    /// <summary>
    /// 使用金币num 
    /// </summary>
    /// <param name="num">金币数量</param>
    /// <returns>
    /// >0 success
    /// <0 failed
    /// </returns>
    public int useJinBi(int num)
    {
        // Returns the new balance or -1 through the singleton. A spend that leaves exactly 0
        // returns 0, which showMsgBoxUseMoney treats as success through its >= 0 test.
        moneyData md = new moneyData();
        md._need = num;
        md._type = moneyType.JinBi;

        return singleton().useMoney(md);
    }

    /// <summary>
    /// Builds one shop row from the given id, icon and labels. It then picks the money style from
    /// the reward's type: GouYu amounts are wrapped in the yellow colour tag, while JinBi amounts
    /// are white and have showKey1 turned off. The reward table must already be filled.
    /// </summary>
    private IosBuyItem.itemData fillIosItemData(Enum_PayID productId, string str_iconItem, string str_txtDesc, string str_txtRmb, string str_txtMoney)
    {
        IosBuyItem.itemData newData = new IosBuyItem.itemData();
        // NOTE 第一次充值送
        newData.showKey1 = true;
        newData.str_productId = productId.ToString();
        newData.str_iconItem = str_iconItem;
        newData.str_txtDesc = str_txtDesc;
        newData.str_txtRmb = str_txtRmb;
        ProductionsMoneyMgr.moneyData md = getProductRewardMoney(productId.ToString());
        if (md._type == moneyType.GouYu)
        {
            newData.showKey1 = true;
            newData.str_iconMoney = "TB_baoshi";
            newData.str_txtMoney = ConstValue.strColor_yellow + str_txtMoney + "[-]";
        }
        else if (md._type == moneyType.JinBi)
        {
            newData.showKey1 = false;
            newData.str_iconMoney = "TB_baoshi";
            newData.str_txtMoney = "[ffffff]" + str_txtMoney + "[-]";
        }

        return newData;
    }
    /// <summary>
    /// Must run before PushProcess or showIosInnerShop, both of which use disableList.
    /// </summary>
    private void initUIInfo()
    {
        destroyList = new List<GameObject>();
        disableList = new List<GameObject>();
    }
    /// <summary>
    /// Each row pairs an id with an icon, a label, price text and amount text. Dictionary.Add
    /// throws on a repeated id, so each id can appear only once.
    /// </summary>
    private void initProduct2ShopItemShow()
    {
        IosBuyItem.itemData tmp;
		Enum_PayID id = Enum_PayID.com_dradevan_nsns_60 ;
		tmp = fillIosItemData(id, "baoshi", "首冲送60钻石" , "6", "60");
        production2ShopItemShow.Add(id.ToString(), tmp);
		id = Enum_PayID.com_dradevan_nsns_180 ;
        tmp = fillIosItemData(id, "bs01", "送20钻石", "18", "180");
        production2ShopItemShow.Add(id.ToString(), tmp);
		id = Enum_PayID.com_dradevan_nsns_360 ;
        tmp = fillIosItemData(id, "bs02", "送100钻石", "30", "360");
        production2ShopItemShow.Add(id.ToString(), tmp);
		id = Enum_PayID.com_dradevan_nsns_600 ;
        tmp = fillIosItemData(id, "bs03", "送300钻石", "60", "660");
        production2ShopItemShow.Add(id.ToString(), tmp);
		id = Enum_PayID.com_dradevan_nsns_1280 ;
        tmp = fillIosItemData(id, "bs04", "送1280钻石", "128", "1280");
        production2ShopItemShow.Add(id.ToString(), tmp);

		id = Enum_PayID.com_dradevan_qmzj_jb_10 ;
		tmp = fillIosItemData(id, "jinbi", "送500金币", "10", "2000");
        production2ShopItemShow.Add(id.ToString(), tmp);
		id = Enum_PayID.com_dradevan_qmzj_jb_20 ;
		tmp = fillIosItemData(id, "ZhongJinBi", "送1000金币", "20", "5000");
        production2ShopItemShow.Add(id.ToString(), tmp);
        id = Enum_PayID.com_dradevan_qmzj_jb_40;
        tmp = fillIosItemData(id, "XiaoCaiBuDai", "送4000金币", "40", "8000");
        production2ShopItemShow.Add(id.ToString(), tmp);
        id = Enum_PayID.com_dradevan_qmzj_jb_100;
        tmp = fillIosItemData(id, "ZhongCaiBuDai", "送10000金币", "100", "20000");
        production2ShopItemShow.Add(id.ToString(), tmp);
        id = Enum_PayID.com_dradevan_qmzj_jb_400;
        tmp = fillIosItemData(id, "DaCaiBuDai", "送50000金币", "400", "800000");
        production2ShopItemShow.Add(id.ToString(), tmp);
    }
    /// <summary>
    /// The first five ids grant GouYu and the next five grant JinBi; addMoney may double these on a
    /// first purchase.
    /// </summary>
    private void initProduct2RewardMoneyData()
    {
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_nsns_60.ToString(), fillMoneyData(moneyType.GouYu, 1400));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_nsns_180.ToString(), fillMoneyData(moneyType.GouYu, 2200));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_nsns_360.ToString(), fillMoneyData(moneyType.GouYu, 4200));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_nsns_600.ToString(), fillMoneyData(moneyType.GouYu, 8600));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_nsns_1280.ToString(), fillMoneyData(moneyType.GouYu, 17800));

        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_10.ToString(), fillMoneyData(moneyType.JinBi, 2000));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_20.ToString(), fillMoneyData(moneyType.JinBi, 6000));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_40.ToString(), fillMoneyData(moneyType.JinBi, 12000));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_100.ToString(), fillMoneyData(moneyType.JinBi, 30000));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_400.ToString(), fillMoneyData(moneyType.JinBi, 130000));

    }
    /// <summary>
    /// Converts a pay code's price from SomeCode.GetPrice into a GouYu amount by multiplying by
    /// 100, so a price of 6 becomes 600.
    /// </summary>
    private int RMB2ZS(SomeCode.Enum_PayCodeType t)
    {
        return 100 * SomeCode.GetPrice(t);
    }
    /// <summary>
    /// GouYu bundles are priced in RMB. JinBi bundles cost GouYu equal to their numeric suffix. The
    /// named packs cost GouYu at 100 per price unit through RMB2ZS. Pay(SomeCode.Enum_PayCodeType,
    /// ...) finds these entries only when its enum name equals the Enum_PayID name used as the key.
    /// </summary>
    private void initProduct2MoneyData()
    {
        product2MoneyData.Add(Enum_PayID.com_dradevan_nsns_60.ToString(), fillMoneyData(moneyType.RMB, 6));
        product2MoneyData.Add(Enum_PayID.com_dradevan_nsns_180.ToString(), fillMoneyData(moneyType.RMB, 18));
        product2MoneyData.Add(Enum_PayID.com_dradevan_nsns_360.ToString(), fillMoneyData(moneyType.RMB, 30));
        product2MoneyData.Add(Enum_PayID.com_dradevan_nsns_600.ToString(), fillMoneyData(moneyType.RMB, 60));
        product2MoneyData.Add(Enum_PayID.com_dradevan_nsns_1280.ToString(), fillMoneyData(moneyType.RMB, 128));

        product2MoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_10.ToString(), fillMoneyData(moneyType.GouYu, 10));
        product2MoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_20.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_40.ToString(), fillMoneyData(moneyType.GouYu, 40));
        product2MoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_100.ToString(), fillMoneyData(moneyType.GouYu, 100));
        product2MoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_400.ToString(), fillMoneyData(moneyType.GouYu, 400));

        product2MoneyData.Add(Enum_PayID.冲客满级.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.冲客满级)));
        product2MoneyData.Add(Enum_PayID.道具满级.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.道具满级)));
        product2MoneyData.Add(Enum_PayID.复活大礼包.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.复活大礼包)));
        product2MoneyData.Add(Enum_PayID.冲关大礼包.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.冲关大礼包)));
        product2MoneyData.Add(Enum_PayID.购买道具.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.购买道具)));
        product2MoneyData.Add(Enum_PayID.终极冲客.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.终极冲客)));
        product2MoneyData.Add(Enum_PayID.冠军冲客.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.冠军冲客)));
        product2MoneyData.Add(Enum_PayID.体验礼包.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.体验礼包)));
        product2MoneyData.Add(Enum_PayID.理工男礼包.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.理工男礼包)));
        product2MoneyData.Add(Enum_PayID.挑战大礼包.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.挑战大礼包)));
        product2MoneyData.Add(Enum_PayID.碎片礼包.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.碎片礼包)));
        product2MoneyData.Add(Enum_PayID.新手礼包.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.新手礼包)));
        product2MoneyData.Add(Enum_PayID.全明星冲客.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.全明星冲客)));
        product2MoneyData.Add(Enum_PayID.超值大礼包.ToString(), fillMoneyData(moneyType.GouYu, RMB2ZS(SomeCode.Enum_PayCodeType.超值大礼包)));
    }
}
