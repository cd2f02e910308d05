/*
 * Sends the happy-endless event requests (1007 to 1012) and a compensation request (1004) through
 * Net.Instance, and applies their replies to GodBLL.publicData or to caller delegates. Each public
 * static entry point does the same steps on the single instance held in ins: it stores the
 * caller's delegate and request state, subscribes its own error handler to
 * Net.Instance.NetErrorCallback, usually shows the small loading indicator, then sends. The
 * matching reply callback hides the indicator, unsubscribes the error handler, checks the error
 * code, and then either shows a message or updates data and fires the delegate. Some replies chain
 * into others: a successful exchange (1009) or item use (1010) sends 1007 again to refresh player
 * data, and a revive reply supplies the verification index sent with the next 1008 upload. Every
 * static entry point returns without sending while ins is null, so nothing runs until an instance
 * has been constructed.
 */
using UnityEngine;
using System.Collections.Generic;
using GameRanking.Pack;
using System.Linq;


public class NetEvent
{
    public delegate void RefreshData();
    public delegate void DeleGetJiangPinData();
    public delegate void SetPlayerInfo(string name, string phone, string address);
    public delegate void RefreshAction1008();
    public delegate void DuiHuanSuccess();
    public delegate void DeleUseItem();
    public delegate void DeleBuChangGem();

    /// <summary>
    /// One owned item from the 1007 reply: its id and the time the reply gave for it.
    /// </summary>
    public struct Struct_OwenItem
    {
        public int id;
        public System.DateTime dateTime;
    }

    /// <summary>
    /// Fired once after a successful 1007 reply and then cleared. It is also cleared when 1007
    /// fails, so subscribers never carry over to a later request. Other callers add to it with +=,
    /// so it can hold several handlers.
    /// </summary>
    public RefreshData OnRefreshData = null;
    public DeleGetJiangPinData OnDeleGetJiangPinData = null;
    public SetPlayerInfo OnSetPlayerInfo = null;
    public RefreshAction1008 OnRefreshAction1008 = null;
    /// <summary>
    /// Invoked on every successful 1009 reply and not cleared afterwards, so it stays set until the
    /// next exchange call replaces it.
    /// </summary>
    public DuiHuanSuccess OnDuiHuanSuccess = null;
    /// <summary>
    /// Like OnDuiHuanSuccess, this is not cleared after it fires. It is invoked on each successful
    /// 1010 reply until replaced.
    /// </summary>
    public DeleUseItem OnDeleUseItem = null;
    public DeleBuChangGem OnDeleBuChangGem = null;

    /// <summary>
    /// Rebuilt from a 1007 reply only when that request asked for owned-item data. Otherwise it
    /// keeps the entries from the last reply that did.
    /// </summary>
    public List<Struct_OwenItem> listOwenItem = new List<Struct_OwenItem>();

    /// <summary>
    /// Set by each 1007 send and read by the 1007 reply callback, so when requests overlap, the
    /// flag of the most recent send decides whether listOwenItem is rebuilt.
    /// </summary>
    private bool isHaveOwenItemInfo = false;            // 是否需要拥有物品数据，里面包含总刷新时间

    /// <summary>
    /// Kept with the point and rate fields so that a failed 1008 upload can be re-sent unchanged
    /// from the retry dialog.
    /// </summary>
    private int iHappyEndlessDistance = 0;              // 活动跑动距离
    /// <summary>
    /// Starts at 0 and is replaced by the index from each successful revive reply (1010). It is
    /// sent with every 1008 upload.
    /// </summary>
    private int iVerificationIndex = 0;                 // 验证标记

    // -----------------------------------------------------------

    // 协议编号
    private Request1011Pack.EnumOptType operateType = Request1011Pack.EnumOptType.Enum_Get;

    /// <summary>
    /// Point and rate of the last 1008 upload, kept in Encryption_float holders and read back by
    /// Dele_UploadPointAgain.
    /// </summary>
    private Encryption_float fPoint_HuanLe = new Encryption_float();
    private Encryption_float fBeiShu_HuanLe = new Encryption_float();

    // -----------------------------------------------------------

	public NetEvent()
    {
        // Each new instance replaces the static reference, so the static entry points always act
        // on the most recently constructed NetEvent.
        ins = this;
    }

    public static NetEvent ins = null;
    public static void Action1007_HappyEndlessData(bool haveOwenItemInfo, bool showLoading = true)
    {
        if (ins == null)
            return;

        // Saved on the instance because the reply callback receives only the response package, not
        // this argument.
        ins.isHaveOwenItemInfo = haveOwenItemInfo;

		// The order of the values added to param matters. They are appended to the list from
		// getParamLst in the order that request 1007 expects.
		List<object> param = Action1007.getParamLst();
        
		param.Add(AndroidNetSDK.attrUserID);
        param.Add((byte)(haveOwenItemInfo ? 1 : 0));             // 是否需要拥有物品数据，里面包含总刷新时间
        param.Add(AndroidManager.attrChannelName); 
		param.Add (AndroidNetSDK.attrStrUserID);
        	
        // Added before Send so that a network error raised during the send still reaches the
        // handler.
        ins.addErrorCallBack(ins.CallbackError_1007_GetHappyEndlessData);

        if (showLoading)
            SmallLoadingBLL.Show();
	
		Net.Instance.Send(1007, ins.Callback_1007_GetHappyEndlessData, param);
	}

	/// <summary>
	/// Handles a 1007 reply. A null package or a nonzero error code clears OnRefreshData and shows
	/// a toast. A good reply copies points, revive count and entry counts into GodBLL.publicData,
	/// optionally rebuilds listOwenItem, and then fires OnRefreshData once.
	/// </summary>
	private void Callback_1007_GetHappyEndlessData(object responsePackage)
	{
        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1007_GetHappyEndlessData);

		Response1007Pack response = responsePackage as Response1007Pack;
		
		if(response == null || response.errorCode != 0)
		{
            // Dropped so the handlers waiting on this failed request do not run after some later
            // 1007 reply.
            OnRefreshData = null;
            
            ShowMessage_GetDataFailed();
			return;
		}

        GodBLL.publicData.attrHappyPoint = response.happyPoint;
        GodBLL.publicData.attrHappyReviveNum = response.happyReLiveNum;
        GodBLL.publicData.attrHappyEndlessTime = response.enterNum;
        GodBLL.publicData.attrHappyEndlessMaxTime = response.maxEnterNum;

        if (isHaveOwenItemInfo)
        {
            // Cleared first so that items missing from this reply do not survive from an earlier
            // one.
            listOwenItem.Clear();
            Struct_OwenItem struct_;

            foreach (Action1007RealItem item in response.realItemsIds)
            {
                struct_ = new Struct_OwenItem();
                struct_.id = item.id;
                struct_.dateTime = item.theTime;
                listOwenItem.Add(struct_);
            }
        }

        if (OnRefreshData != null)
        {
            OnRefreshData();
            OnRefreshData = null;
        }
	}

	/// <summary>
	/// Every subscribed error handler receives every network error, so each handler ignores action
	/// ids other than its own and unsubscribes only when its own request fails.
	/// </summary>
	private void CallbackError_1007_GetHappyEndlessData(Net.eNetError nType, int actionId, string strMsg)
	{
        if (actionId != 1007)
            return;

        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1007_GetHappyEndlessData);

        OnRefreshData = null;

        ShowMessage_GetDataFailed();
	}

    // -----------------------------------------------------------

    public static void Action1012_HappyEndlessJiangPinData(DeleGetJiangPinData dele)
    {
        if (ins == null)
            return;

        // Replaces any delegate still waiting from an earlier 1012 call instead of adding to it.
        ins.OnDeleGetJiangPinData = dele;

        List<object> param = Action1012.getParamLst();
        
		param.Add(AndroidNetSDK.attrUserID);
        param.Add(AndroidManager.attrChannelName);
		param.Add(AndroidNetSDK.attrStrUserID);

        ins.addErrorCallBack(ins.CallbackError_1012_HappyEndlessJiangPinData);

        SmallLoadingBLL.Show();

        Net.Instance.Send(1012, ins.Callback_1012_HappyEndlessJiangPinData, param);
    }

    /// <summary>
    /// Handles a 1012 reply by filtering and updating the shared shop list in place. Only nodes
    /// whose first field equals a returned item id are kept, in the order of the reply. Each kept
    /// node gets the returned point cost in field 6 and the name in field 1, and gets an entry in
    /// tableHappyEndlessExpandData holding num, refresh time and UI status.
    /// </summary>
    private void Callback_1012_HappyEndlessJiangPinData(object responsePackage)
    {
        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1012_HappyEndlessJiangPinData);

        Response1012Pack response = responsePackage as Response1012Pack;

        if (response == null || response.errorCode != 0)
        {
            ShowMessage_GetDataFailed();
            return;
        }

        List<Read_Data_Node> list = GodBLL.publicData.list_HuanLeShangCheng_Data;

        List<Read_Data_Node> list2 = new List<Read_Data_Node>();

        Read_Data_Node node = null;
        int index = 0;

        string itemID = null;
        Read_Data_Node node2 = null;

        // Emptied first because the loop below adds one entry per matched id.
        GodBLL.publicData.tableHappyEndlessExpandData.Clear();
        foreach (RealItemData item in response.Data)
        {
            itemID = item.id.ToString();

            // Matches on the item id as a string, for example id 12 matches a node whose
            // strStageStarData[0] is "12". A reply item with no matching node is skipped.
            node = list.FirstOrDefault((item_) => { return item_.strStageStarData[0].Equals(itemID); });

            if (node != null)
            {
                // 更改数据 -------------------------
                node.strStageStarData[6] = item.happyPoint.ToString();
                node.strStageStarData[1] = item.name;     // 物品的名字

                node2 = new Read_Data_Node();
                // The three slots are positional: 0 holds the count, 1 holds the refresh time and
                // 2 holds the UI status. Readers of tableHappyEndlessExpandData depend on these
                // positions.
                node2.InitObjectArray(3);
                node2.arrObject[1] = item.timeForReflesh;
                node2.arrObject[0] = item.num;
                node2.arrObject[2] = item.uiStatus;
                GodBLL.publicData.tableHappyEndlessExpandData.Add(itemID, node2);

                // ----------------------------------
                list2.Add(node);
            }

            ++index;
        }

        // The list object is modified in place, not replaced, so any other code holding a
        // reference to list_HuanLeShangCheng_Data sees only the matched nodes after this.
        list.Clear();
        list.AddRange(list2);

        if (OnDeleGetJiangPinData != null)
        {
            OnDeleGetJiangPinData();
            OnDeleGetJiangPinData = null;
        }
    }

    private void CallbackError_1012_HappyEndlessJiangPinData(Net.eNetError nType, int actionId, string strMsg)
    {
        if (actionId != 1012)
            return;

        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1012_HappyEndlessJiangPinData);

        ShowMessage_GetDataFailed();
    }

    // -----------------------------------------------------------

    public static void Action1011_HappyEndlessPlayerInfo(Request1011Pack.EnumOptType oper, string name, string phone, string address, SetPlayerInfo dele)
    {
        if (ins == null)
            return;

        ins.OnSetPlayerInfo = dele;
        ins.operateType = oper;

        List<object> param = Action1011.getParamLst();
        param.Add(AndroidNetSDK.attrUserID);
        param.Add(oper);
        param.Add(name);
        param.Add(phone);
        param.Add(address);
        param.Add(AndroidManager.attrChannelName);
        param.Add(AndroidNetSDK.attrStrUserID);

        ins.addErrorCallBack(ins.CallbackError_1011_HappyEndlessPlayerInfo);

        SmallLoadingBLL.Show();

        Net.Instance.Send(1011, ins.Callback_1011_HappyEndlessPlayerInfo, param);
    }

    /// <summary>
    /// Handles a 1011 reply. A null package shows a connection toast. A zero error code leads
    /// either to a success toast for Add or Update, or, for Get, to the returned name, phone and
    /// address being passed to OnSetPlayerInfo once. A nonzero error code shows nothing.
    /// </summary>
    private void Callback_1011_HappyEndlessPlayerInfo(object responsePackage)
    {
        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1011_HappyEndlessPlayerInfo);

        Response1011Pack response = responsePackage as Response1011Pack;

        if (response == null)
        {
            ShowMessage_CannotConnectServer();
            return;
        }

        if (response.errorCode == 0)
        {
            switch (operateType)
            {
                case Request1011Pack.EnumOptType.Enum_Update:
                case Request1011Pack.EnumOptType.Enum_Add:
                    ShowMessage_UploadSuccess();
                    break;
                case Request1011Pack.EnumOptType.Enum_Get:
                    string name = response.realName;
                    string phone = response.phoneNum;
                    string address = response.address;
                    if (OnSetPlayerInfo != null)
                    {
                        OnSetPlayerInfo(name, phone, address);
                        OnSetPlayerInfo = null;
                    }
                    break;
            }
        }
    }

    private void CallbackError_1011_HappyEndlessPlayerInfo(Net.eNetError nType, int actionId, string strMsg)
    {
        if (actionId != 1011)
            return;

        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1011_HappyEndlessPlayerInfo);

        ShowMessage_GetDataFailed();
    }

    // -----------------------------------------------------------

    // 保存欢乐点
    public static void Action1008_HappyEndless_UploadPoint(int happyPoint, float rate, int distance, RefreshAction1008 dele)
    {
        if (ins == null)
            return;

        // Not cleared when the upload fails, so a retry from the failure dialog can pass the same
        // delegate on.
        ins.OnRefreshAction1008 = dele;

        ins.fPoint_HuanLe.attrValue = happyPoint;
        ins.fBeiShu_HuanLe.attrValue = rate;

        ins.iHappyEndlessDistance = distance;

        List<object> param = Action1008.getParamLst();
        
		param.Add(AndroidNetSDK.attrUserID);
        param.Add(happyPoint);
        // The rate is sent as an integer in hundredths, truncated by the cast: a rate of 1.5 is
        // sent as 150.
        param.Add((int)(rate * 100));
        param.Add(distance);
        param.Add(ins.iVerificationIndex);
        param.Add(AndroidManager.attrChannelName);
		param.Add(AndroidNetSDK.attrStrUserID);

        ins.addErrorCallBack(ins.CallbackError_1008_HappyEndless_UploadPoint);

        SmallLoadingBLL.Show();

        Net.Instance.Send(1008, ins.Callback_1008_HappyEndless_UploadPoint, param);
	}

    /// <summary>
    /// Handles a 1008 reply. Success shows a toast, stores the server's point total and fires
    /// OnRefreshAction1008 once. A reply saying the data was already uploaded shows a dialog, and
    /// any other code shows a failure toast.
    /// </summary>
    private void Callback_1008_HappyEndless_UploadPoint(object responsePackage)
    {
        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1008_HappyEndless_UploadPoint);

        Response1008Pack response = responsePackage as Response1008Pack;

        if (response == null)
        {
            AndroidManager.Toast("数据上传失败");
            return;
        }

        Response1008Pack.EnumErrorCode enumErrorCode = (Response1008Pack.EnumErrorCode)response.errorCode;

        switch (enumErrorCode)
        {
            case Response1008Pack.EnumErrorCode.Enum_Success:
                ShowMessage_UploadSuccess();

                // 更新欢乐点
                GodBLL.publicData.attrHappyPoint = response.happyPoint;

                if (OnRefreshAction1008 != null)
                {
                    OnRefreshAction1008();
                    OnRefreshAction1008 = null;
                }

                break;
            case Response1008Pack.EnumErrorCode.Enum_DataUploaded:
                ShowMessage_DataHasUpload();
                break;
            default:
                AndroidManager.Toast("数据上传失败");
                break;
        }
    }

    private void CallbackError_1008_HappyEndless_UploadPoint(Net.eNetError nType, int actionId, string strMsg)
    {
        if (actionId != 1008)
            return;

        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1008_HappyEndless_UploadPoint);

        // Unlike the other error handlers, this one offers a yes/no dialog whose yes button
        // re-sends the same upload.
        ShowMessage_UploadPointFailed();
    }

    private void ShowMessage_UploadPointFailed()
    {
        Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "数据上传失败\n是否重新上传？",
            new MessageBox.ButtonYesEvent1(Dele_UploadPointAgain), null);
        MessageBox.SetMessageBox_2(trans, MessageBox.Enum_Word_Type.是, MessageBox.Enum_Word_Type.否_灰色, MessageBox.Enum_Word_Type.左键背景_1, MessageBox.Enum_Word_Type.右键背景_2);
    }

    // 继续上传
    private void Dele_UploadPointAgain()
    {
        // Rebuilds the upload from the stored values; the point is read back through attrIntValue.
        // A revive reply that arrived meanwhile has changed iVerificationIndex, so the resend
        // carries the newer index.
        Action1008_HappyEndless_UploadPoint(fPoint_HuanLe.attrIntValue, fBeiShu_HuanLe.attrValue, iHappyEndlessDistance, OnRefreshAction1008);
    }

    // -----------------------------------------------------------

    public static void Action1009_HappyEndless_DuiHuanItem(int itemID, RefreshData dele, DuiHuanSuccess deleDuiHuanSuccess)
    {
        if (ins == null)
            return;

        // Added to OnRefreshData rather than stored directly. It fires after the 1007 refresh that
        // a successful exchange triggers, or is dropped if that refresh fails.
        AddDelegate_RefreshData(dele);
        ins.OnDuiHuanSuccess = deleDuiHuanSuccess;

        List<object> param = Action1009.getParamLst();
        param.Add(AndroidNetSDK.attrUserID);
        param.Add(itemID);
        param.Add(AndroidManager.attrChannelName);
        param.Add(AndroidNetSDK.attrStrUserID);

        ins.addErrorCallBack(ins.CallbackError_1009_HappyEndless_DuiHuanItem);

        SmallLoadingBLL.Show();

        Net.Instance.Send(1009, ins.Callback_1009_HappyEndless_DuiHuanItem, param);
    }

    /// <summary>
    /// Handles a 1009 reply. Success starts a 1007 request for player data including owned items,
    /// and calls OnDuiHuanSuccess straight away, before that refresh returns. Each known failure
    /// code shows its own dialog and any other code shows a generic one.
    /// </summary>
    private void Callback_1009_HappyEndless_DuiHuanItem(object responsePackage)
    {
        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1009_HappyEndless_DuiHuanItem);

        Response1009Pack response = responsePackage as Response1009Pack;

        if (response == null)
        {
            ShowMessage_CannotConnectServer();
            return;
        }

        Response1009Pack.EnumErrorCode enumErrorCode = (Response1009Pack.EnumErrorCode)response.errorCode;

        switch (enumErrorCode)
        {
            case Response1009Pack.EnumErrorCode.Enum_Success:
                Action1007_HappyEndlessData(true, true);

                if (OnDuiHuanSuccess != null)
                    OnDuiHuanSuccess();
                break;
            case Response1009Pack.EnumErrorCode.Enum_NoEnoughPoint:
                MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "兑换失败\n欢乐点不足", null, null, true);
                break;
            case Response1009Pack.EnumErrorCode.Enum_IsOnlyChangeOnce:
                MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "兑换失败\n该物品只能兑换一次\n您已经兑换过了", null, null, true);
                break;
            case Response1009Pack.EnumErrorCode.Enum_TimeNotEnught:
                MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "兑换失败\n未到刷新时间", null, null, true);
                break;
            case Response1009Pack.EnumErrorCode.Enum_ItemNumNotEnoucht:
                MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "兑换失败\n物品已售罄，请等待刷新", null, null, true);
                break;
            default:
                MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "兑换失败", null, null, true);
                break;
        }
    }

    private void CallbackError_1009_HappyEndless_DuiHuanItem(Net.eNetError nType, int actionId, string strMsg)
    {
        if (actionId != 1009)
            return;

        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1009_HappyEndless_DuiHuanItem);

        ShowMessage_GetDataFailed();
    }

    // -----------------------------------------------------------

    // 使用物品
    public static void Action1010_HappyEndless_UseItem(Request1010Pack.EnumOptType type, DeleUseItem dele)
    {
        if (ins == null)
            return;

        ins.OnDeleUseItem = dele;

        List<object> param = Action1010.getParamLst();
        param.Add(AndroidNetSDK.attrUserID);
        param.Add(type);
        param.Add(AndroidManager.attrChannelName);
        param.Add(AndroidNetSDK.attrStrUserID);

        ins.addErrorCallBack(ins.CallbackError_1010_HappyEndless_UseItem);

        SmallLoadingBLL.Show();

        Net.Instance.Send(1010, ins.Callback_1010_HappyEndless_UseItem, param);
    }

    /// <summary>
    /// Handles a 1010 reply. On success it switches on the action id the server echoes back, not on
    /// the type that was sent. A revive stores the new verification index and refreshes player data
    /// with no loading indicator; ice time refreshes with the indicator. In both cases owned-item
    /// data is not requested, and OnDeleUseItem is then invoked.
    /// </summary>
    private void Callback_1010_HappyEndless_UseItem(object responsePackage)
    {
        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1010_HappyEndless_UseItem);

        Response1010Pack response = responsePackage as Response1010Pack;

        if (response == null)
        {
            ShowMessage_CannotConnectServer();
            return;
        }

        Response1010Pack.EnumErrorCode enumErrorCode = (Response1010Pack.EnumErrorCode)response.errorCode;

        switch (enumErrorCode)
        {
            case Response1010Pack.EnumErrorCode.Enum_Success:
                Request1010Pack.EnumOptType enumOptType = (Request1010Pack.EnumOptType)response.actionId;
                // 根据不同的类型，执行不同操作
                switch (enumOptType)
                {
                    // 复活
                    case Request1010Pack.EnumOptType.Enum_Revive:
                        // 客户端给服务器可以传验证序列号，目的用来生成随机种子。来确保，跑一段距离只可以用一次复活
                        iVerificationIndex = response.index;

                        // 更新玩家信息
                        Action1007_HappyEndlessData(false, false);

                        break;
                    // 冰冻时间
                    case Request1010Pack.EnumOptType.Enum_IceTime:

                        // 更新玩家信息
                        Action1007_HappyEndlessData(false, true);

                        break;
                }

                if (OnDeleUseItem != null)
                    OnDeleUseItem();
                break;
            // Each known failure code maps to its own message, and any unlisted code falls back to
            // the generic data-failed toast.
            case Response1010Pack.EnumErrorCode.Enum_ActivityTimesIsNotAllowed:
                ShowMessage_EnterTimeNotEnought();
                break;
            case Response1010Pack.EnumErrorCode.Enum_ItemNumIsNotAllowed:
                ShowMessage_ItemNumNotEnoucht();
                break;
            case Response1010Pack.EnumErrorCode.Enum_ActivityIsNotOpen:
                ShowMessage_HuoDongNotOpen();
                break;
            default:
                ShowMessage_GetDataFailed();
                break;
        }
    }

    private void CallbackError_1010_HappyEndless_UseItem(Net.eNetError nType, int actionId, string strMsg)
    {
        if (actionId != 1010)
            return;

        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1010_HappyEndless_UseItem);

        ShowMessage_GetDataFailed();
    }

    // -----------------------------------------------------------

    public static void Action1004_BuChang_Gem(DeleBuChangGem dele)
    {
        if (ins == null)
            return;

        ins.OnDeleBuChangGem = dele;

        List<object> param = Action1004.getParamLst();
        // Sends compensation type 2 and a 0 as the request fields. No loading indicator is shown
        // for this request.
        param.Add((byte)2);             // 补偿的类型
        param.Add(0);

        ins.addErrorCallBack(ins.CallbackError_1004_BuChang_Gem);
        // 不显示等待
        Net.Instance.Send(1004, ins.Callback_1004_BuChang_Gem, param);
    }

    /// <summary>
    /// Handles a 1004 reply. On success it parses extInfo if present, reports the order and the
    /// parsed counts through Click_Server, and fires OnDeleBuChangGem once. Non-success codes are
    /// ignored without any message.
    /// </summary>
    private void Callback_1004_BuChang_Gem(object responsePackage)
    {
        // Called even though the 1004 send shows no indicator, so an indicator left open by
        // another request is also hidden here.
        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1004_BuChang_Gem);

        Response1004Pack response = responsePackage as Response1004Pack;
        if (response == null)
        {
            ShowMessage_CannotConnectServer();
            return;
        }

        Response1004Pack.EnumErrorCode enumErrorCode = (Response1004Pack.EnumErrorCode)response.errorCode;
        switch (enumErrorCode)
        {
            case Response1004Pack.EnumErrorCode.Enum_Success:

                // extInfo is comma-separated, and at least four fields are needed before anything
                // is reported. For example "a,b,ord,40020*5|40005*100" gives gemNum 5, point 100
                // and order "ord". Entries with other ids or without a '*' are skipped, and a
                // repeated id keeps its last count.
                if (!string.IsNullOrEmpty(response.extInfo))
                {
                    try
                    {
                        string[] arrayInfo1 = response.extInfo.Split(',');
                        if (arrayInfo1.Length >= 4)
                        {
                            int point = 0;
                            int gemNum = 0;
                            // 四个参数: bufType  eventID, jiFengJichuPoint*size+tuiguangCode，itemlist
                            // 奖励格式：itemID(道具id)*num(道具数据)+…itemID+num)
                            string[] arrayInfo2 = arrayInfo1[3].Split('|');
                            for (int i = 0; i < arrayInfo2.Length; i++)
                            {
                                string[] arrayInfo3 = arrayInfo2[i].Split('*');
                                if (arrayInfo3.Length >= 2)
                                {
                                    if (arrayInfo3[0].Equals("40020"))
                                    {
                                        gemNum = int.Parse(arrayInfo3[1]);
                                    }
                                    else if (arrayInfo3[0].Equals("40005"))
                                    {
                                        point = int.Parse(arrayInfo3[1]);
                                    }
                                }
                            }

                            string order = arrayInfo1[2];

                            // 领取完成报送给MTA
                            GodBLL.publicData.Click_Server(order, gemNum, point);
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogError(e.ToString());
                    }
                }

                if (OnDeleBuChangGem != null)
                {
                    OnDeleBuChangGem();
                    OnDeleBuChangGem = null;
                }

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// This handler only hides the indicator and unsubscribes. A failed compensation request shows
    /// no message, and its delegate stays stored on the instance.
    /// </summary>
    private void CallbackError_1004_BuChang_Gem(Net.eNetError nType, int actionId, string strMsg)
    {
        if (actionId != 1004)
            return;

        SmallLoadingBLL.Hide();
        removeErrorCallBack(CallbackError_1004_BuChang_Gem);
    }

    // -----------------------------------------------------------

    public void addErrorCallBack(Net.NetError func)
    {
        Net.Instance.NetErrorCallback += func;
    }

    public void removeErrorCallBack(Net.NetError func)
    {
        Net.Instance.NetErrorCallback -= func;
    }

    public void ShowMessage_GetDataFailed()
    {
        AndroidManager.Toast("获取数据失败，请稍后再试");
    }

    public void ShowMessage_CannotConnectServer()
    {
        AndroidManager.Toast("无法连接服务器，请稍后再试");
    }

    public void ShowMessage_EnterTimeNotEnought()
    {
        MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "今日次数已用完", null, null, true);
    }

    public void ShowMessage_ItemNumNotEnoucht()
    {
        MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "道具数量不足", null, null, true);
    }

    public void ShowMessage_DataHasUpload()
    {
        MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "数据已上传", null, null, true);
    }

    public void ShowMessage_HuoDongNotOpen()
    {
        MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "活动已关闭", null, null, true);
    }

    public void ShowMessage_UploadSuccess()
    {
        AndroidManager.Toast("数据上传成功");
    }

    // -----------------------------------------------------------

    public static void AddDelegate_RefreshData(RefreshData dele)
    {
        if (ins != null)
            ins.OnRefreshData += dele;
    }
}
