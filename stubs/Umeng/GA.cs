// Stand-in for the Umeng game analytics SDK (Umeng.GA): each call is recorded in GA.Calls and logged, nothing is sent.
using System.Collections.Generic;

namespace Umeng
{
    public class GA
    {
        public enum BonusSource { 玩家赠送 = 1, RMB购买, 任务奖励, 兑换码, 成就奖励, 登陆奖励, 转盘抽奖, 礼包奖励 }
        public enum PaySource { AppStore = 1, 支付宝, 网银, 财付通, 移动通信, 联通通信, 电信通信, Paypal }

        public static readonly List<string> Calls = new List<string>();

        static void Record(string call)
        {
            Calls.Add(call);
            UnityEngine.Debug.Log("[Umeng] " + call);
        }

        public static void StartLevel(string level) { Record("StartLevel(" + level + ")"); }
        public static void FinishLevel(string level) { Record("FinishLevel(" + level + ")"); }
        public static void FailLevel(string level) { Record("FailLevel(" + level + ")"); }
        public static void Pay(double cash, PaySource source, double coin) { Record("Pay(" + cash + "," + source + "," + coin + ")"); }
        public static void Buy(string item, int amount, double price) { Record("Buy(" + item + "," + amount + "," + price + ")"); }
        public static void Use(string item, int amount, double price) { Record("Use(" + item + "," + amount + "," + price + ")"); }
        public static void Bonus(double coin, BonusSource source) { Record("Bonus(" + coin + "," + source + ")"); }
        public static void Bonus(string item, int amount, double price, BonusSource source) { Record("Bonus(" + item + "," + amount + "," + price + "," + source + ")"); }
        public static void Event(string eventId) { Record("Event(" + eventId + ")"); }
        public static void Event(string eventId, string label) { Record("Event(" + eventId + "," + label + ")"); }
        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, string> kv in attributes) parts.Add(kv.Key + "=" + kv.Value);
            Record("Event(" + eventId + "," + string.Join(";", parts) + ")");
        }
    }
}
