// Stand-in for the Scut network client: Net (Instance, Send, NetErrorCallback, HeadFormater). Each action goes over
// HTTP (POST of a JSON object: ActionId plus the params the game's Action class writes) to the address in the
// environment variable GAME_SERVER_URL, never to the address the game names; without it every Send answers with a
// network error. The answer is handed over on the main loop (UnityEngine.EngineHost.OnFrame): the frame after the Send
// waits for it, so a run of frames sees it at a fixed frame. Requests go out one after another, in the order sent.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using GameRanking;
using UnityEngine;

public class Net
{
    public enum eNetError { eConnectFailed, eTimeOut, eServerError }
    public delegate void NetError(eNetError nType, int actionId, string strMsg);

    public static readonly Net Instance = new Net();
    public NetError NetErrorCallback;
    public object HeadFormater; // the game's IHeadFormater: bool TryParse(byte[] data, out PackageHead head, out byte[] bodyBytes)

    static readonly HttpClient http = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
    readonly List<HttpPackage> pending = new List<HttpPackage>();
    Task last = Task.CompletedTask;

    // EngineHost.Reset starts a new game: no answer or error handler of the previous one is left
    Net() { EngineHost.OnReset += () => { pending.Clear(); NetErrorCallback = null; last = Task.CompletedTask; }; }

    public void Send(int actionId, Action<object> callback, List<object> param)
    {
        EngineHost.OnFrame -= Pump;
        EngineHost.OnFrame += Pump;
        var pkg = new HttpPackage { ActionId = actionId, Callback = callback, Action = CreateAction(actionId) };
        string url = NetWriter.Url;
        if (pkg.Action == null) pkg.Error = "no class Action" + actionId;
        else if (url == null) pkg.Error = "no game server: GAME_SERVER_URL is not set (" + NetWriter.GameUrl + " is not called)";
        else
        {
            var writer = new NetWriter();
            writer.writeInt32("ActionId", actionId);
            pkg.Action.SendParameter(writer, param);
            byte[] body = JsonSerializer.SerializeToUtf8Bytes(writer.Params);
            Task prev = last;
            pkg.Task = Task.Run(async () =>
            {
                try { await prev; } catch { }
                using var resp = await http.PostAsync(url, new ByteArrayContent(body));
                resp.EnsureSuccessStatusCode();
                return await resp.Content.ReadAsByteArrayAsync();
            });
            last = pkg.Task;
        }
        pending.Add(pkg);
    }

    static GameAction CreateAction(int actionId)
    {
        foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type t = a.GetType("Action" + actionId);
            if (t != null && typeof(GameAction).IsAssignableFrom(t)) return (GameAction)Activator.CreateInstance(t);
        }
        return null;
    }

    void Pump()
    {
        if (pending.Count == 0) return;
        HttpPackage[] now = pending.ToArray();
        pending.Clear();
        foreach (HttpPackage pkg in now)
        {
            try { Deliver(pkg); }
            catch (Exception e) { EngineHost.LogException(e); }
        }
    }

    void Deliver(HttpPackage pkg)
    {
        eNetError type = eNetError.eConnectFailed;
        object pack = null;
        if (pkg.Error == null)
        {
            try
            {
                byte[] data = pkg.Task.GetAwaiter().GetResult();
                if (!ParseHead(data, out PackageHead head, out byte[] body)) pkg.Error = HeadFormater == null ? "no HeadFormater" : "bad answer head";
                else if (head.ErrorCode != 0) { type = eNetError.eServerError; pkg.Error = head.ErrorInfo; }
                else pack = pkg.Action.DecodePackage(new NetReader(head, body));
            }
            catch (TaskCanceledException) { type = eNetError.eTimeOut; pkg.Error = "time out"; }
            catch (Exception e) { pkg.Error = e.GetBaseException().Message; }
        }
        if (pkg.Error != null)
        {
            Debug.Log("Net: action " + pkg.ActionId + " failed: " + pkg.Error);
            if (NetErrorCallback != null) NetErrorCallback(type, pkg.ActionId, pkg.Error);
        }
        else if (pkg.Callback != null) pkg.Callback(pack);
    }

    bool ParseHead(byte[] data, out PackageHead head, out byte[] body)
    {
        head = null; body = null;
        if (HeadFormater == null) return false;
        Type t = HeadFormater.GetType();
        MethodInfo m = t.GetInterface("IHeadFormater")?.GetMethod("TryParse") ?? t.GetMethod("TryParse");
        object[] args = { data, null, null };
        if (m == null || !(bool)m.Invoke(HeadFormater, args)) return false;
        head = (PackageHead)args[1];
        body = (byte[])args[2];
        return head != null;
    }
}
