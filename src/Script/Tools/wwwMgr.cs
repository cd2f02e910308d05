/*
 * Fetches a text config over HTTP with Unity's WWW and passes its body to a callback. Start must
 * run first: it sets the static ins and the default handler, which logs the text and decodes it as
 * JSON into a Hashtable. loadConfigCoroutine waits for the download and, on error, logs it and
 * stops. Otherwise it hands the text to the given callback, or to the default handler when none is
 * given.
 */
using UnityEngine;
using System;
using System.Collections;

public class wwwMgr : MonoBehaviour {

    public static wwwMgr ins;
    /// <summary>
    /// 未指定回调时使用的默认配置处理
    /// </summary>
    private Action<string> defaultconfigAct;

    public wwwMgr() {}

    private static string _IP = "www.game-config.example";

    void Start () {
        ins = this;
        defaultconfigAct = (string str) => {
            dradevan.Tools.Debug.Log(str);
            Hashtable table = Json.jsonDecode(str) as Hashtable;
            string userName = table["name"].ToString();
            int age = int.Parse(table["age"].ToString());
            float money = float.Parse(table["money"].ToString());
        };
    }

    void Update () {
    }

    private string createConfigPath()
    {
        return "http://" + _IP + "/Unity3d/Config/";
    }

    public IEnumerator loadConfigCoroutine(Action<string> configAct)
    {
        string url = createConfigPath() + "config.txt";
        WWW w = new WWW(url);
        yield return w;
        if (!string.IsNullOrEmpty(w.error))
        {
            dradevan.Tools.Debug.Log(w.error);
            yield break;
        }
        if (configAct == null)
        {
            defaultconfigAct(w.text);
        }
        else
        {
            configAct(w.text);
        }
    }

    public void loadConfig()
    {
        Action<string> configAct = null;
        StartCoroutine(loadConfigCoroutine(configAct));
    }

    public void loadConfig(Action<string> configAct)
    {
        StartCoroutine(loadConfigCoroutine(configAct));
    }
}
