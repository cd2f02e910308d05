/*
 * Requests activity config with action 1002 and attaches an error hook for the request. On success
 * it saves the list to PlayerPrefs as JSON and loads it; on a 1002 error it loads the last saved
 * JSON instead. Both paths remove the hook, and Load passes to ActivityData each entry whose first
 * value is an activity that is not open yet.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using static Net;

// 从服务器取活动配置交给 ActivityData；取不到时用上次保存在本地的配置
public class configNet
{
    public class ConfigData
    {
        public int type;
        public List<UInt16> data = new List<UInt16>();
    }

    private static configNet ins = null;
    public static configNet Singleton()
    {
        if (ins == null)
            ins = new configNet();
        return ins;
    }

    private static string Key { get { return Enum_PlayerPrefsKey.KeyConfigNet.ToString(); } }
    /// <summary>
    /// IncludeFields is needed because ConfigData uses public fields, which System.Text.Json skips
    /// by default.
    /// </summary>
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public void Start()
    {
        Instance.NetErrorCallback += OnNetError;
        Instance.Send(1002, OnConfig, Action1002.getParamLst());
    }

    private void OnConfig(object responsePackage)
    {
        Instance.NetErrorCallback -= OnNetError;
        List<ConfigData> list = responsePackage as List<ConfigData>;
        if (list == null)
            return;
        PlayerPrefs.SetString(Key, JsonSerializer.Serialize(list, options));
        PlayerPrefs.Save();
        Load(list);
    }

    private void OnNetError(eNetError nType, int actionId, string strMsg)
    {
        // Errors for other actions are ignored, and the hook stays attached until action 1002
        // answers or fails.
        if (actionId != 1002)
            return;
        Instance.NetErrorCallback -= OnNetError;
        string saved = PlayerPrefs.GetString(Key, string.Empty);
        if (!string.IsNullOrEmpty(saved))
            Load(JsonSerializer.Deserialize<List<ConfigData>>(saved, options));
    }

    private void Load(List<ConfigData> list)
    {
        foreach (ConfigData data in list)
        {
            // The first value of an entry is read as the activity ID, and entries with no values
            // are skipped.
            if (data.data.Count > 0 && !ActivityData.Singleton().isOpen((ActivityData.EActivityID)data.data[0]))
                ActivityData.Singleton().LoadData(data);
        }
    }
}
