// Stand-in for the carrier billing / channel SDK that AndroidManager hands purchases to (an Android plug-in, not to be had here).
// No money can be taken here: every purchase is answered "unpaid" on the next frame, as the SDK's answer message would come.
// Only a test's own call (BillingStandIn.PayAnswerForTests = true) makes it answer "paid"; no setting, variable or start does.
using System;
using UnityEngine;

namespace Billing
{
    public static class BillingStandIn
    {
        public static bool PayAnswerForTests;
        public static string ChannelName = "local";
        public static string SimOperator = "";   // CMCC / CUCC / CTCC; this host has no SIM card

        public static void Pay(string code, int priceRMB, Action<bool> answer)
        {
            bool paid = PayAnswerForTests;
            Debug.Log("[billing] " + code + " " + priceRMB + "元: " + (paid ? "paid" : "unpaid"));
            EngineHost.NextFrame(() => answer(paid));
        }

        public static void Toast(string text) { Debug.Log("[toast] " + text); }
        public static void MoreGame() { Debug.Log("[billing] more-games page"); }
        // The SDK's exit dialog: there is none here, so the player's quit is confirmed.
        public static void Exit(Action confirmed) { EngineHost.NextFrame(confirmed); }
        public static void Destroy() { Debug.Log("[billing] released"); }
    }
}
