/*
 * Keeps the endless-mode leaderboard for the local player: it uploads a new high score with
 * network action 1000, fetches rankings with action 1001, and turns the response into display rows
 * for the nearby ranking and the total ranking. Singleton creates the one instance, and Init
 * restores the saved own rank from PlayerPrefs before starting a first fetch. GetData, reset and
 * Init all go through GetDataFromNet. Its CB_Success rebuilds the lists and hands them to the
 * stored callback, while CB_NetError hands that callback null. tmpHightScore holds the high score
 * seen at the last successful fetch or reset. Comparing GodBLL.HighMeter against it decides
 * whether to upload and refetch or to reuse the cached rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameRanking.Pack;
using static Net;
using UnityEngine;
using dradevan.Tools;

public class PaiHangMgr
{
    /// <summary>
    /// Set once by Singleton; attrLessPos reads it without creating it.
    /// </summary>
    static PaiHangMgr ins;
    /// <summary>
    /// Display rows for the ranking around the player, rebuilt by RefreshDataDuang and returned by
    /// Data(); GetData hands it back unchanged when no new score needs uploading.
    /// </summary>
    private List<RankDataClient> _Data;
    private List<RankData> _NetData;
    /// <summary>
    /// Player's own row from the last refresh, or restored from PlayerPrefs in Init; a paiM of -1
    /// means no saved rank, which RefreshDataDuang treats as a rank rise.
    /// </summary>
    private RankDataClient _self;
    /// <summary>
    /// Success callback of the current 1001 request; each GetDataFromNet call replaces it, so only
    /// the latest caller is answered, with the row list on success or with null on error.
    /// </summary>
    private Action<object> CBProcessData;
    /// <summary>
    /// One display row: paiM is the shown rank, iconIdx is 0, 1 or 2 for the first three rows and 3
    /// for the rest.
    /// </summary>
    public class RankDataClient
    {
        public string UserName { get; set; }
        public int Score { get; set; }
        public int paiM { get; set; }
        public int iconIdx { get; set; }
        public int UserID { get; set; }
    }

    public class compRD : IComparer<RankData>
    {
        /// <summary>
        /// Orders by descending Score and, on equal scores, by descending UserID, so a negative
        /// result puts t1 first; for t1 at 900 and t2 at 700 it returns -200.
        /// </summary>
        public int Compare(RankData t1, RankData t2)
        {
            int score = t2.Score - t1.Score;
            if (score == 0)
            {
                score = t2.UserID - t1.UserID;
            }
            return score;
        }
    }

    /// <summary>
    /// Rows of the total ranking, filled by RefreshTotalData without the player's own first entry.
    /// </summary>
    private List<RankDataClient> _TotalData;
    private List<RankData> _TotalNetData;
    /// <summary>
    /// Latest 1001 response; RefreshDataDuang reads its position and player count, so CB_Success
    /// stores it first.
    /// </summary>
    private Response1001Pack responsePack;

    /// <summary>
    /// 全服排行榜百分比
    /// </summary>
    public int percentInTotalPlayer { get;private set; }

    /// <summary>
    /// 上传最高成绩的排名.
    /// </summary>
    public int selfPaiMing { get; private set; }

    /// <summary>
    /// New rank minus previously stored rank; a positive value means the rank number grew.
    /// </summary>
    public int lessPos { get; private set; }

    private static int paiHangNum = 20;

    /// <summary>
    /// Own total rank and score, taken from the first entry of the total list, or -1 when none was
    /// saved.
    /// </summary>
    public int selfPaiMingTotal { get; private set; }

    public int selfTotalScore { get; private set; }

    /// <summary>
    /// -1 until the first success or reset, so any score of 0 or more counts as new.
    /// </summary>
    private int tmpHightScore = -1;

    public List<RankDataClient> DataTotal()
    {
        return this._TotalData;
    }
    public List<RankDataClient> Data()
    {
        return this._Data;
    }

    /// <summary>
    /// Static read of lessPos that gives 0 before the singleton exists, without creating it.
    /// </summary>
    public static int attrLessPos
    {
        get
        {
            if(ins == null)
            {
                return 0;
            }
            return ins.lessPos;
        }
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="afterClear">最高成绩</param>
    public void reset(int afterClear)
    {
        GodBLL.HighMeter = afterClear;
        // Marks the given score as already confirmed, so later GetData calls neither upload it nor
        // refetch until a higher score arrives.
        tmpHightScore = GodBLL.HighMeter;
        var key = Enum_PlayerPrefsKey.KeyEndlessHighScore.ToString();
        PlayerPrefs.SetInt(key, GodBLL.HighMeter);
        PlayerPrefs.Save();

        // Refetches with no success callback, so only the cached lists and properties change.
        this.GetDataFromNet(new NetError(this.CB_NetError), null);
    }

    public static PaiHangMgr Singleton()
    {
        if (ins == null)
        {
            ins = new PaiHangMgr();
            // Init also starts a background fetch, so the first Singleton call sends a request.
            ins.Init();
        }
        return ins;
    }

    public void GetData(Action<object> processFunc)
    {
        try
        {
            // Uploads first; save2Net returns without sending unless the score is above
            // tmpHightScore, the speed check passes and a name and user ID exist.
            this.save2Net();
            dradevan.Tools.Debug.LogError("[GodBLL.HighMeter] " + GodBLL.HighMeter + " / [tmpHightScore] " + tmpHightScore);
            if (GodBLL.HighMeter > tmpHightScore) //超过最高成绩才需要上传最高成绩.否则只是刷新
            {
                // The pause view shown here is hidden again by CB_Success or CB_NetError, and
                // processFunc is answered later from those callbacks.
                netConnectPauseView.Singleton().show();
                this.GetDataFromNet(new NetError(this.CB_NetError), processFunc);
            }
            else
            {
                dradevan.Tools.Debug.LogError("[未超过最高成绩,不上传数据.]");
                processFunc(this._Data);
            }
        }
        catch (Exception)
        {
            dradevan.Tools.Debug.LogError("[上传数据出错.]");
            //已在CB_NetError 中弹提示框了
            processFunc(this._Data);
        }
    }

    public void GetDataFromNet(NetError errorFunc, Action<object> successFunc)
    {
        DebugInfoStr.Singleton().AddDebugInfo("PaiHangMgr GetDataFromNet~~~");
        // Callback and error handler are set before Send, so they are in place whenever the reply
        // or error for action 1001 arrives.
        this.CBProcessData = successFunc;
        this.addErrorCallBack(errorFunc);
        var _paramLst = Action1001.getParamLst();
        Instance.Send(1001, this.CB_Success, _paramLst);
    }

    //是否排名上升.
    public bool paiMingUp { get; set; }

    public bool hasSameName(string name)
    {
        // Searches the nearby-ranking rows only, with names as they stand after the duplicate
        // renaming.
        RankDataClient serchResult = this._Data.Find((RankDataClient o) => { return o.UserName == name;});
        return serchResult == null ? false : true;
    }
    private void Init()
    {
        // Builds a log line from the user ID (-1 if none saved), device identifier and player
        // name; it is only logged.
        string tmpInfo = string.Empty;
        int userid = -1;
        if (PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyUserID.ToString()))
        {
            userid = PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyUserID.ToString());
        }
        tmpInfo += userid + ":";
        tmpInfo += UnityEngine.SystemInfo.deviceUniqueIdentifier + ":";
        tmpInfo += ConstValue.strPlayerName;
        UnityEngine.Debug.LogError(tmpInfo);
        this._NetData = new List<RankData>();
        this._Data = new List<RankDataClient>();
        this._TotalData = new List<RankDataClient>();
        this._TotalNetData = new List<RankData>();
        tmpHightScore = -1;
        this.paiMingUp = false;
        // Restores the own row written by save2Local; a missing or malformed entry yields paiM -1.
        string selfData = PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyPaihangbang_Self.ToString(), string.Empty);
        this._self = this.string2RankData(selfData);
        this.selfPaiMing = this._self.paiM;
        string selfDataTotal = PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyPaihangbang_SelfTotal.ToString(), string.Empty);
        // Restores the own total rank and score written by save2LocalTotal, or -1 for both.
        this.string2RankDataTotal(selfDataTotal);
        this.GetDataFromNet(new NetError(this.CB_NetError), null);
    }
    void CB_NetError(eNetError nType, int actionId, string strMsg)
    {
        if(actionId == 1001)
        {
            // Removing with a new delegate works because delegates compare equal by target and
            // method; errors for other action IDs leave the handler registered.
            removeErrorCallBack(new NetError(this.CB_NetError));
            paiMingUp = false;
            if(null != this.CBProcessData)
            {
                // Callers of GetData must accept null here, unlike on the success path.
                this.CBProcessData(null);
            }
            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "网络不好,无法获取排行榜数据.", null, null);
            netConnectPauseView.Singleton().hid();
        }
    }
    private void CB_Success(object responsePackage)
    {
        DebugInfoStr.Singleton().AddDebugInfo("PaiHangMgr CB_Success~~~");
        // Set before the type check, so even a response of another type marks the current score as
        // confirmed and returns without calling CBProcessData.
        tmpHightScore = GodBLL.HighMeter;
        this.removeErrorCallBack(new NetError(this.CB_NetError));
        var package = responsePackage as Response1001Pack;
        if (package == null)
        {
            return;
        }
        // Must be stored before RefreshDataDuang, which reads position and player count from it.
        this.responsePack = package;
        this.RefreshDataDuang(package.Items);
        this.RefreshTotalData(package.ItemsExScore);
        if (this.CBProcessData != null)
        {
            this.CBProcessData(this._Data);
        }
        netConnectPauseView.Singleton().hid();
    }

    private void RefreshTotalData(List<RankData> res)
    {
        // An empty list keeps the previous total rows and own values.
        if (res.Count == 0)
        {
            return;
        }
        // The first entry describes the player; its score and pos are read and then it is removed
        // from the response list itself.
        this._TotalNetData = res;
        this._TotalData.Clear();
        this.selfTotalScore = this._TotalNetData[0].Score;
        this.selfPaiMingTotal = this._TotalNetData[0].pos;
        this._TotalNetData.RemoveAt(0);
        for (int i = 0; i < this._TotalNetData.Count; i++)
        {
            RankDataClient newData = new RankDataClient();
            RankData data = this._TotalNetData[i];
            newData.UserID = data.UserID;
            newData.UserName = data.UserName;
            newData.Score = data.Score;
            // Rank comes from list order: index 0 shows as 1, index 1 as 2, and so on.
            newData.paiM = this.formatPos(i + 1);
            newData.iconIdx = ((i > 2) ? 3 : i);
            this._TotalData.Add(newData);
        }
        this.save2LocalTotal();
    }

    /// <summary>
    /// 如果排名超过99999 则设定到0 显示-
    /// 如果排名是负数愣住按位取反 超过99999一样修正
    /// </summary>
    int formatPos(int pos)
    {
        if (pos < 0)
        {
            // Negative positions are bit-inverted, so -1 becomes 0 and -6 becomes 5; any result of
            // 99999 or more, such as 120000, is shown as 99998.
            pos = ~pos;
            if (pos + 1 > 99999)
            {
                pos = 99998;

            }
        }
        if (pos >= 99999)
        {
            pos = 99998;
        }
        return pos;
    }

    private void RefreshDataDuang(List<RankData> res)
    {
        // An empty response keeps the previous rows, own rank and saved data.
        if (res.Count == 0)
        {
            return;
        }
        this._NetData = res;
        this._Data.Clear();
        // Sorts the response list in place, highest score first.
        this._NetData.Sort(new compRD());
        int maxPaiMing = responsePack.hightScore;
        int minPaiMing = responsePack.lowScore;
        int total, myPaiMing;
        int youPaiMing = responsePack.youPos;
        total = responsePack.totalPlayer;
        // A negative saved rank counts as a rise; otherwise a smaller position number means the
        // player moved up, for example from 40 to 25.
        this.paiMingUp = this._self.paiM < 0 ? true : (youPaiMing < this._self.paiM);

        // Uses the old _self before it is replaced below: 25 - 40 gives -15 and leaves
        // isPaiMingChange untouched, while 40 - 25 gives 15 and sets it.
        this.lessPos = youPaiMing - this._self.paiM;
        if(lessPos > 0)
        {
            GodBLL.ins.isPaiMingChange = true;
        }

        // Own row uses the locally saved ID, name and high score with the server's position, not a
        // row from the list.
        RankDataClient newSelfData = new RankDataClient();
        newSelfData.UserID = PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyUserID.ToString(), -1);
        newSelfData.UserName = PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyPlayerName.ToString());
        newSelfData.paiM = youPaiMing;
        newSelfData.Score = GodBLL.HighMeter;
        for (int i = 0; i < this._NetData.Count; i++)
        {
            RankDataClient newData = new RankDataClient();
            RankData data = this._NetData[i];
            newData.UserID = data.UserID;
            newData.UserName = data.UserName;
            newData.Score = data.Score;
            newData.paiM = this.formatPos(data.pos);
            newData.iconIdx = ((i > 2) ? 3 : i);
            // The local player's row shows the locally saved name instead of the server's.
            if (newSelfData.UserID == data.UserID)
            {
                newData.UserName = newSelfData.UserName;
            }
            this._Data.Add(newData);
        }
        // Separates equal neighbouring ranks by bumping the later one, and the bumped value is
        // compared again: [5, 5, 6] becomes [5, 6, 6] and then [5, 6, 7].
        for (int i = 0; i + 1 < this._Data.Count; i++)
        {
            RankDataClient thisData = this._Data[i];
            RankDataClient nextData = this._Data[i + 1];
            if (thisData.paiM == nextData.paiM)
            {
                nextData.paiM++;
            }
        }

        // A later row that repeats an earlier name gets its index and an S as prefix, so a second
        // "Ann" at index 4 becomes "4SAnn"; the local player's row is never renamed.
        for (int j = 0; j < _Data.Count; j++)
        {
            RankDataClient d1 = _Data[j];
            for (int k = j + 1; k < _Data.Count; k++)
            {
                if (d1.UserName == _Data[k].UserName && newSelfData.UserID != _Data[k].UserID)
                {
                    _Data[k].UserName = k + "S" + _Data[k].UserName;
                }
            }
        }

        // Replaced only after paiMingUp and lessPos have used the old value.
        this._self = newSelfData;
        this.selfPaiMing = this._self.paiM;
        GodBLL.iMingCi = this._self.paiM;
        // Persists own row and percentile; save2Local does nothing while the high score is 0 or
        // less.
        this.save2Local(newSelfData, newSelfData.paiM, total);
    }

    /// <summary>
    /// Refresh where the first row's UserName carries comma-separated max, min, total and own
    /// position, optionally followed by begin and end; own position, begin and end get 1 added, and
    /// int.Parse throws on fewer than four fields or on text.
    /// </summary>
    private void RefreshData8Self8(List<RankData> res)
    {
        if(res.Count == 0)
        {
            return;
        }
        this._NetData = res;
        this._Data.Clear();

        string confireData = this._NetData[0].UserName;
        string[] strs = confireData.Split(',');
        int maxPaiMing = int.Parse(strs[0]);
        int minPaiMing = int.Parse(strs[1]);
        int total = int.Parse(strs[2]);
        int selfPai = int.Parse(strs[3]);
        // With own position 50, tmpSelfPai is 51 and the default window runs from 43 to 59.
        int tmpSelfPai = selfPai + 1;

        int beginPai =  tmpSelfPai - 8;
        int endPai = tmpSelfPai + 8;
        if (strs.Length == 6) //包含 begin end
        {
            beginPai = int.Parse(strs[4]) + 1;
            endPai = int.Parse(strs[5]) + 1;
        }
        // Ranks 1 to 3 belong to the first three rows, so the window starts at 4 or later.
        if (beginPai < 4)
        {
            beginPai = 4;
        }
        // Past the 99999 cap, the own rank is pinned to 99991 and the window start to 99983.
        if (endPai > 99999)
        {
            endPai = 99999;
            tmpSelfPai = 99991;
            beginPai = tmpSelfPai - 8;

        }
        if (GodBLL.HighMeter <= 0) //从未记录过最高分. => 排名为空.
        {
            // Int32.MaxValue makes paiMingUp false unless the saved rank is negative.
            tmpSelfPai = Int32.MaxValue;
        }

        this.paiMingUp = this._self.paiM < 0 ? true : (tmpSelfPai < this._self.paiM);

        // Drops the metadata row before the remaining rows are built.
        this._NetData.RemoveAt(0);
        RankDataClient newSelfData = new RankDataClient();
        newSelfData.UserID = PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyUserID.ToString(), -1);
        newSelfData.UserName = PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyPlayerName.ToString());
        newSelfData.paiM = tmpSelfPai;
        newSelfData.Score = GodBLL.HighMeter;
        for (int i = 0; i < this._NetData.Count; i++)
        {
            RankDataClient newData = new RankDataClient();
            RankData data = this._NetData[i];
            newData.UserID = data.UserID;
            newData.UserName = data.UserName;
            newData.Score = data.Score;
            // Rows 0 to 2 show ranks 1 to 3 and later rows count on from beginPai, so with
            // beginPai 43 row 3 shows 43 and row 5 shows 45.
            newData.paiM = (i > 2) ? (beginPai + (i - 3)) : (i + 1);
            newData.paiM = this.formatPos(newData.paiM);
            newData.iconIdx = ((i > 2) ? 3 : i);
            // A row named self is the player; its shown rank overrides the computed own rank.
            if (data.UserName == "self")
            {
                newData.UserName = newSelfData.UserName;
                newData.UserID = newSelfData.UserID;
                if (newSelfData.paiM != newData.paiM)
                {
                    newSelfData.paiM = newData.paiM;
                }
            }
            this._Data.Add(newData);
        }

        for (int j = 0; j < _Data.Count; j++)
        {
            RankDataClient d1 = _Data[j];
            for (int k = j + 1; k < _Data.Count; k++)
            {
                if (d1.UserName == _Data[k].UserName && newSelfData.UserID != _Data[k].UserID)
                {
                    _Data[k].UserName = k + "S" + _Data[k].UserName;
                }
            }
        }

        // paiMingUp was already computed from the old own row, so saving and replacing it here
        // come afterwards.
        this.save2Local(newSelfData, newSelfData.paiM, total);
        this._self = newSelfData;
        this.selfPaiMing = this._self.paiM;
        GodBLL.iMingCi = this._self.paiM;
    }

    /// <summary>
    /// 上传数据
    /// </summary>
    private void save2Net()
    {
        //数据无效时不上传
        if(!ConstValue.isAbleUploadEndlessData)
        {
            UnityEngine.Debug.LogError("[验证不通过,无法上传无尽数据]");
            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "您的游戏速度异常\n无法上传数据！", null, null,true);
            return;
        }


        // Only a score above the last confirmed one is sent; a missing player name or saved user
        // ID also skips the upload silently.
        if(GodBLL.HighMeter <= this.tmpHightScore)
        {
            return;
        }
        if (string.IsNullOrEmpty(ConstValue.strPlayerName))
        {
            return;
        }
        if (!PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyUserID.ToString()))
        {
            return;
        }
        // The action 1000 error handler is registered before Send and removed by save2NetSuccess
        // or RankAddNetError.
        this.addErrorCallBack(new NetError(this.RankAddNetError));
        List<object> _paramLst = Action1000.getParamLst();
        Instance.Send(1000, this.save2NetSuccess, _paramLst);
        // Logged right after Send, before any reply.
        dradevan.Tools.Debug.LogError("[无尽数据上传成功]");
    }

    /// <summary>
    /// 数据保持到本地.打开排行界面时直接使用.
    /// </summary>
    /// <param name="selfData"></param>
    /// <param name="selfPaiMing"></param>
    /// <param name="totalPlayer"></param>
    private void save2Local(RankDataClient selfData,int selfPaiMing,int totalPlayer )
    {
        // Nothing is saved while no high score exists, leaving percentInTotalPlayer at its earlier
        // value.
        if(GodBLL.HighMeter <= 0)
        {
            return;
        }
        
        // Percentile of players beaten, kept at least 1: rank 30 of 1000 gives 100 - 3 = 97, and
        // rank 1000 of 1000 gives max(1, 0) = 1.
        this.percentInTotalPlayer = Mathf.Max(1, (100 - (int)(((float)selfPaiMing * 100) / (float)totalPlayer)));
        // Only rank 1 may show 100; rank 5 of 10000 truncates 0.05 to 0 and drops from 100 to 99.
        if (percentInTotalPlayer == 100 && selfData.paiM != 1)
        {
            --percentInTotalPlayer;
        }
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.keyPerscentInTotal.ToString(), percentInTotalPlayer);
        PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyPaihangbang_Self.ToString(),this.RankData2String(selfData));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Writes entries as UserID,UserName,Score,# into the same key as the own row.
    /// </summary>
    private void save2Local(List<RankData> netLst)
    {
        if (netLst.Count < 0)
        {
            return;
        }
        string dataStr = string.Empty;
        RankData data = null;
        for (int i = 0; i < netLst.Count; i++)
        {
            data = netLst[i];
            dataStr += data.UserID + ",";
            dataStr += data.UserName + ",";
            dataStr += data.Score + ",";
            dataStr += "#";
        }
        PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyPaihangbang_Self.ToString(), dataStr);
        PlayerPrefs.Save();
    }

    private void save2LocalTotal()
    {
        // The pos,score format matches what string2RankDataTotal reads back in Init.
        string dataStr = this.selfPaiMingTotal + "," + this.selfTotalScore;
        PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyPaihangbang_SelfTotal.ToString(), dataStr);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 判断玩家是否玩过无尽模式.
    /// </summary>
    /// <returns></returns>
    private bool hasPlayEndless()
    {
        return true;
    }

    public void addErrorCallBack(NetError func)
    {
        // Handlers added here receive errors for every action, so each handler filters by action
        // ID.
        Instance.NetErrorCallback += func;
    }
    public void removeErrorCallBack(NetError func)
    {
        Instance.NetErrorCallback -= func;
    }

    #region 向服务器发送无尽数据.
    private void save2NetSuccess(object obj)
    {
        // A successful upload only unregisters the error handler; rankings are refreshed by the
        // separate 1001 fetch.
        this.removeErrorCallBack(new NetError(this.RankAddNetError));
    }

    private void RankAddNetError(eNetError nType, int actionId, string strMsg)
    {
        if (actionId != 1000)
        {
            return;
        }
        this.removeErrorCallBack(new NetError(this.RankAddNetError));
        // A failed upload is recorded with NetErrorHandler instead of being shown to the player.
        NetErrorHandler.getSingleton().saveNetError(NetErrorHandler.NetErrorType.NetErrorType_SendPaiHangFailed);
    }
    #endregion


    //判断是否需要假数据.
    public bool IsNeedCreateFakeData()
    {
        if(GodBLL.HighMeter <= 0) //从未玩过无尽可以直接生成
        {
            return true;
        }
        // A score above the one confirmed by the last fetch or reset has no server rank yet.
        if(GodBLL.HighMeter > this.tmpHightScore)
        {
            return true;
        }
        return false;
    }

    private void string2RankDataTotal(string str)
    {
        // Expects exactly two fields; any other count leaves both values at -1, while non-numeric
        // fields make int.Parse throw.
        string[] strs = str.Split(new char[] { ',' });
        this.selfPaiMingTotal = -1;
        this.selfTotalScore = -1;
        if (strs.Length == 2)
        {
            this.selfPaiMingTotal = int.Parse(strs[0]);
            this.selfTotalScore = int.Parse(strs[1]);
        }
    }

    private RankDataClient string2RankData(string str)
    {
        // Reads name,score,paiM,iconIdx as written by RankData2String; an empty string splits into
        // one field and yields the default row, as does a name containing a comma.
        string[] strs = str.Split(new char[] {','});
        RankDataClient newData = new RankDataClient();
        newData.UserName = string.Empty;
        newData.Score = 0;
        newData.iconIdx = 3;
        newData.paiM = -1;
        if (strs.Length == 4)
        {
            newData.UserName = strs[0];
            newData.Score = int.Parse(strs[1]) ;
            newData.paiM = int.Parse(strs[2]) ;
            newData.iconIdx = int.Parse(strs[3]) ;
        }
        return newData;
    }

    private string RankData2String(RankDataClient d)
    {
        string str = d.UserName + "," + d.Score + "," + d.paiM + "," + d.iconIdx;
        return str;
    }
}
