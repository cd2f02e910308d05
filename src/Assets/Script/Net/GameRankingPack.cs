/*
 * Plain data classes that mirror the server's reply bodies. The DecodePackage methods in
 * GameRankingAction read bodies into the ResponseNNNN types, while the request classes only carry
 * enums of operation codes. Error codes arrive as int errorCode fields, and where a nested
 * EnumErrorCode exists its members give their meaning, starting with success at 0.
 */
using System;
using System.Collections.Generic;

// 排行榜与欢乐无尽的协议包（服务器返回的数据）
namespace GameRanking.Pack
{
    public class Request1010Pack
    {
        /// <summary>
        /// Starts at 1, so UseTicket is 2, Enum_Revive is 3 and Enum_IceTime is 4.
        /// </summary>
        public enum EnumOptType { E_OPT_TYPE_ENTER_GAME = 1, UseTicket, Enum_Revive, Enum_IceTime }
    }

    public class Request1011Pack
    {
        /// <summary>
        /// Enum_Get is 1, Enum_Add is 2 and Enum_Update is 3.
        /// </summary>
        public enum EnumOptType { Enum_Get = 1, Enum_Add, Enum_Update }
    }

    public class RankData
    {
        public int UserID;
        public string UserName;
        public int Score;
        public int pos;
    }

    public class RealItemData
    {
        public int id;
        public string name;
        public int happyPoint;
        public int num;
        public TimeSpan timeForReflesh;
        public int uiStatus;
    }

    public class Action1007RealItem
    {
        public int id;
        public DateTime theTime;
    }

    public class ResponsePack
    {
        public string ErrorInfo;
        public int UserID;
    }

    public class Response1001Pack
    {
        /// <summary>
        /// List fields are created empty rather than null.
        /// </summary>
        public List<RankData> Items = new List<RankData>();
        public List<RankData> ItemsExScore = new List<RankData>();
        public int hightScore;
        public int lowScore;
        public int youPos;
        public int totalPlayer;
    }

    public class Response1004Pack
    {
        /// <summary>
        /// Compare errorCode against (int)Enum_Success, which is 0.
        /// </summary>
        public enum EnumErrorCode { Enum_Success }
        public int errorCode;
        public int actionID;
        public int status;
        public List<int> Result = new List<int>();
        public string extInfo;
    }

    public class Response1007Pack
    {
        public int errorCode;
        public int happyPoint;
        public int happyReLiveNum;
        public int enterNum;
        public int maxEnterNum;
        public List<Action1007RealItem> realItemsIds = new List<Action1007RealItem>();
    }

    public class Response1008Pack
    {
        public enum EnumErrorCode { Enum_Success, Enum_DataUploaded }
        public int errorCode;
        public int happyPoint;
    }

    public class Response1009Pack
    {
        /// <summary>
        /// Values run from 0 for success to 4 for too few items left, matching errorCode by
        /// position.
        /// </summary>
        public enum EnumErrorCode { Enum_Success, Enum_NoEnoughPoint, Enum_IsOnlyChangeOnce, Enum_TimeNotEnught, Enum_ItemNumNotEnoucht }
        public int errorCode;
    }

    public class Response1010Pack
    {
        /// <summary>
        /// Enum_Success is 0 and Enum_ItemNumIsNotAllowed is 3.
        /// </summary>
        public enum EnumErrorCode { Enum_Success, Enum_ActivityIsNotOpen, Enum_ActivityTimesIsNotAllowed, Enum_ItemNumIsNotAllowed }
        public int errorCode;
        public int actionId;
        public int index;
    }

    public class Response1011Pack
    {
        public int errorCode;
        public string realName;
        public string phoneNum;
        public string address;
    }

    public class Response1012Pack
    {
        public int errorCode;
        public List<RealItemData> Data = new List<RealItemData>();
    }
}
