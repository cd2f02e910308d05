// Stand-in for the channel's sign-in SDK behind AndroidNetSDK (an Android plug-in, not to be had here).
// It signs in one plain local account: the user id is made the first time and kept in PlayerPrefs; the answer comes on the next frame.
using System;
using UnityEngine;

namespace SignIn
{
    public static class SignInStandIn
    {
        const string KeyUserID = "SignIn_LocalUserID";

        public static bool HasAccount { get { return PlayerPrefs.HasKey(KeyUserID); } }

        public static void Login(Action<int, string> signedIn)
        {
            if (!HasAccount)
            {
                PlayerPrefs.SetInt(KeyUserID, new System.Random().Next(100000, int.MaxValue));
                PlayerPrefs.Save();
            }
            int id = PlayerPrefs.GetInt(KeyUserID);
            EngineHost.NextFrame(() => signedIn(id, "local_" + id));
        }
    }
}
