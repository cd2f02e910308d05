// Stand-in for the game's server (the Scut service behind the address in GodBLL.NetWorkInit): HTTP on 127.0.0.1,
// answers the game's actions from state it keeps in memory (and in the JSON file named by GAME_SERVER_STATE, if set).
// Request: a JSON object {"ActionId":n, param: value...}; answer: head JSON {"ActionId","ErrorCode","ErrorInfo"},
// a newline, then the pack JSON with the field names of the game's Response<id>Pack.
// 1000 name + endless score · 1001 ranking (season board, all-time board, own rank, total) · 1002 activity config ·
// 1004 rank reward (type 0; status 1 acknowledges the last) / compensation (type 2) · 1007 HuanLe data ·
// 1008 upload points · 1009 exchange a prize · 1010 enter (1) / ticket (2) / revive (3) / ice time (4) ·
// 1011 contact data get (1) / add (2) / modify (3) · 1012 prize list. Entries, prize stock and per-day exchanges renew daily.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class GameServerStandIn
{
    public class Player { public int UserID; public string UserName = ""; public int Score; public int Best; public List<int[]> Rewards = new List<int[]>(); public List<int> Compensated = new List<int>(); }
    public class Owned { public int id; public DateTime theTime; }
    public class HappyUser { public int Point; public int Revive; public int Enter; public int Run; public int Uploaded; public int Index; public string Name = "", Phone = "", Address = ""; public List<Owned> Items = new List<Owned>(); public List<int> GotToday = new List<int>(); }
    public class Prize { public int Id; public string Name; public int Cost; public int Stock; public int Left; public bool Once; }
    public class Activity { public int Id; public int Ext; public DateTime Begin; public DateTime End; }
    public class Compensation { public int EventId; public string Order; public int Gem; public int Point; }
    public class State
    {
        public string Day = "";
        public int NextUserID = 1, MaxEnter = 3, StartRevive = 1;
        public List<Player> Players = new List<Player>();
        public Dictionary<string, HappyUser> Happy = new Dictionary<string, HappyUser>();
        public List<Prize> Prizes = new List<Prize>
        {
            new Prize { Id = 1, Name = "话费充值卡10元", Cost = 3000, Stock = 5 },
            new Prize { Id = 2, Name = "移动电源", Cost = 8000, Stock = 2, Once = true },
            new Prize { Id = 3, Name = "钻石礼包", Cost = 1000, Stock = 20 },
            new Prize { Id = 4, Name = "金币礼包", Cost = 500, Stock = 50 },
        };
        public List<Activity> Activities = new List<Activity>
        {
            new Activity { Id = 106, Begin = Max(DateTime.Today.AddDays(-1), new DateTime(DateTime.Today.Year, 1, 1)),
                End = Min(DateTime.Today.AddDays(30), new DateTime(DateTime.Today.Year, 12, 31, 23, 59, 0)) },
        };
        public List<Compensation> Compensations = new List<Compensation>();
        static DateTime Max(DateTime a, DateTime b) { return a > b ? a : b; }
        static DateTime Min(DateTime a, DateTime b) { return a < b ? a : b; }
    }

    static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };
    public State Data = new State();
    HttpListener listener;
    readonly string file = Environment.GetEnvironmentVariable("GAME_SERVER_STATE");
    readonly Random random = new Random();

    public string Start(int port = 0)
    {
        if (!string.IsNullOrEmpty(file) && File.Exists(file)) Data = JsonSerializer.Deserialize<State>(File.ReadAllText(file), json);
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        string url = "http://127.0.0.1:" + port + "/";
        listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        HttpListener l = listener;
        Task.Run(() => Loop(l));
        return url;
    }

    public void Stop()
    {
        if (listener == null) return;
        listener.Close();
        listener = null;
    }

    // A season ends: the ranked players get gems[rank-1] diamonds (as a pending rank reward) and their season score is cleared.
    public void SettleSeason(params int[] gems)
    {
        lock (this)
        {
            List<Player> ranked = Season();
            for (int i = 0; i < ranked.Count && i < gems.Length; i++) ranked[i].Rewards.Add(new[] { gems[i], 0, i + 1 });
            foreach (Player p in Data.Players) p.Score = 0;
            Save();
        }
    }

    public void AddCompensation(int eventId, string order, int gem, int point)
    {
        lock (this) { Data.Compensations.Add(new Compensation { EventId = eventId, Order = order, Gem = gem, Point = point }); Save(); }
    }

    async Task Loop(HttpListener l)
    {
        while (l.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = await l.GetContextAsync(); } catch { return; }
            try
            {
                var req = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(ctx.Request.InputStream, json);
                string answer;
                lock (this) { answer = Handle(req); Save(); }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e) { ctx.Response.StatusCode = 500; Console.Error.WriteLine("GameServerStandIn: " + e.Message); }
            ctx.Response.Close();
        }
    }

    void Save()
    {
        if (!string.IsNullOrEmpty(file)) File.WriteAllText(file, JsonSerializer.Serialize(Data, json));
    }

    string Handle(Dictionary<string, JsonElement> q)
    {
        int I(string k) { return q.TryGetValue(k, out JsonElement v) ? (v.ValueKind == JsonValueKind.Number ? v.GetInt32() : int.TryParse(v.GetString(), out int n) ? n : -1) : 0; }
        string S(string k) { return q.TryGetValue(k, out JsonElement v) ? (v.ValueKind == JsonValueKind.String ? v.GetString() : v.ToString()) : ""; }
        int action = I("ActionId");
        NewDay();
        object pack;
        switch (action)
        {
            case 1000: pack = Submit(I("UserID"), S("UserName"), I("Score")); break;
            case 1001: pack = Ranking(I("UserID")); break;
            case 1002: pack = Data.Activities.Where(a => a.Begin <= DateTime.Now && DateTime.Now < a.End).Select(Config).ToList(); break;
            case 1004: pack = Reward(Data.Players.Find(p => p.UserID == I("UserID")), I("Type"), I("Status")); break;
            case 1007: pack = HappyData(S("UserID"), I("HaveItems") == 1); break;
            case 1008: pack = Upload(Happy(S("UserID")), I("Point"), I("Rate"), I("Index")); break;
            case 1009: pack = new { errorCode = Exchange(Happy(S("UserID")), I("ItemID")) }; break;
            case 1010: pack = Use(Happy(S("UserID")), I("OptType")); break;
            case 1011: pack = Contact(Happy(S("UserID")), I("OptType"), S("RealName"), S("PhoneNum"), S("Address")); break;
            case 1012: pack = new { errorCode = 0, Data = Data.Prizes.Select(p => PrizeData(Happy(S("UserID")), p)).ToList() }; break;
            default: return Answer(action, 10000, "unknown action " + action, null);
        }
        return Answer(action, 0, "", pack);
    }

    static string Answer(int action, int code, string info, object pack)
    {
        return JsonSerializer.Serialize(new PackageHead { ActionId = action, ErrorCode = code, ErrorInfo = info }, json) + "\n" + JsonSerializer.Serialize(pack, json);
    }

    void NewDay()
    {
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        if (Data.Day == today) return;
        Data.Day = today;
        foreach (Prize p in Data.Prizes) p.Left = p.Stock;
        foreach (HappyUser u in Data.Happy.Values) { u.Enter = Data.MaxEnter; u.GotToday.Clear(); }
    }

    List<Player> Season() { return Data.Players.Where(p => p.Score > 0).OrderByDescending(p => p.Score).ThenByDescending(p => p.UserID).ToList(); }

    object Submit(int userId, string name, int score)
    {
        Player p = Data.Players.Find(x => x.UserID == userId);
        if (p == null) { p = new Player { UserID = Data.NextUserID++ }; Data.Players.Add(p); }
        if (!string.IsNullOrEmpty(name)) p.UserName = name;
        p.Score = Math.Max(p.Score, score);
        p.Best = Math.Max(p.Best, score);
        return new { p.UserID };
    }

    object Ranking(int userId)
    {
        List<Player> season = Season();
        List<Player> all = Data.Players.Where(p => p.Best > 0).OrderByDescending(p => p.Best).ThenByDescending(p => p.UserID).ToList();
        Player self = Data.Players.Find(p => p.UserID == userId);
        int seasonPos = season.IndexOf(self) + 1, allPos = all.IndexOf(self) + 1;
        var items = season.Take(20).Select((p, i) => new { p.UserID, p.UserName, p.Score, pos = i + 1 }).ToList();
        var ex = all.Take(20).Select((p, i) => new { p.UserID, p.UserName, Score = p.Best, pos = i + 1 }).ToList();
        ex.Insert(0, new { UserID = userId, UserName = self?.UserName ?? "", Score = self?.Best ?? 0, pos = allPos > 0 ? allPos : all.Count + 1 });
        return new
        {
            Items = items, ItemsExScore = ex, totalPlayer = season.Count, youPos = seasonPos > 0 ? seasonPos : season.Count + 1,
            hightScore = season.Count > 0 ? season[0].Score : 0, lowScore = season.Count > 0 ? season[season.Count - 1].Score : 0,
        };
    }

    object Config(Activity a)
    {
        TimeSpan left = a.End - DateTime.Now;
        var d = new List<ushort> { (ushort)a.Id, (ushort)a.Ext, (ushort)left.Days, (ushort)left.Hours, (ushort)left.Minutes, (ushort)left.Seconds,
            (ushort)a.Begin.Month, (ushort)a.Begin.Day, (ushort)a.Begin.Hour, (ushort)a.Begin.Minute, (ushort)a.End.Month, (ushort)a.End.Day, (ushort)a.End.Hour, (ushort)a.End.Minute };
        return new { type = 254, data = d };
    }

    object Reward(Player p, int type, int status)
    {
        if (p != null && type == 2)
        {
            Compensation c = Data.Compensations.Find(x => !p.Compensated.Contains(x.EventId));
            if (c == null) return new { errorCode = 0, actionID = 2, status = 0, extInfo = "" };
            p.Compensated.Add(c.EventId);
            return new { errorCode = 0, actionID = 2, status = 1, extInfo = "2," + c.EventId + "," + c.Order + ",40020*" + c.Gem + "|40005*" + c.Point };
        }
        if (p != null && status == 1 && p.Rewards.Count > 0) p.Rewards.RemoveAt(0);
        if (p == null || p.Rewards.Count == 0) return new { errorCode = 0, actionID = type, status = 0, Result = new List<int>() };
        int[] r = p.Rewards[0];
        return new { errorCode = 0, actionID = 0, status = 1, Result = new List<int> { r[0], r[1], r[0], r[2] } };
    }

    HappyUser Happy(string userId)
    {
        if (!Data.Happy.TryGetValue(userId, out HappyUser u))
            Data.Happy[userId] = u = new HappyUser { Enter = Data.MaxEnter, Revive = Data.StartRevive };
        return u;
    }

    bool HappyOpen() { return Data.Activities.Exists(a => a.Id == 106 && a.Begin <= DateTime.Now && DateTime.Now < a.End); }

    object HappyData(string userId, bool items)
    {
        HappyUser u = Happy(userId);
        return new
        {
            errorCode = HappyOpen() ? 0 : 1, happyPoint = u.Point, happyReLiveNum = u.Revive, enterNum = u.Enter, maxEnterNum = Data.MaxEnter,
            realItemsIds = items ? u.Items : new List<Owned>(),
        };
    }

    // 0 success, 1 this run was uploaded, 2 no run entered or the verification index does not match
    object Upload(HappyUser u, int point, int rate, int index)
    {
        int code = u.Run == 0 || index != u.Index ? 2 : u.Uploaded == u.Run ? 1 : 0;
        if (code == 0) { u.Point += point * rate / 100; u.Uploaded = u.Run; }
        return new { errorCode = code, happyPoint = u.Point };
    }

    // 0 success, 1 not enough points, 2 only once, 3 already exchanged today, 4 sold out, 5 no such prize
    int Exchange(HappyUser u, int itemId)
    {
        Prize p = Data.Prizes.Find(x => x.Id == itemId);
        if (p == null) return 5;
        if (p.Left <= 0) return 4;
        if (p.Once && u.Items.Exists(x => x.id == itemId)) return 2;
        if (u.GotToday.Contains(itemId)) return 3;
        if (u.Point < p.Cost) return 1;
        u.Point -= p.Cost;
        p.Left--;
        u.Items.Add(new Owned { id = itemId, theTime = DateTime.Now });
        u.GotToday.Add(itemId);
        return 0;
    }

    object PrizeData(HappyUser u, Prize p)
    {
        int ui = p.Left <= 0 ? 1 : u.GotToday.Contains(p.Id) || (p.Once && u.Items.Exists(x => x.id == p.Id)) ? 2 : 0;
        return new { id = p.Id, name = p.Name, happyPoint = p.Cost, num = p.Left, timeForReflesh = DateTime.Today.AddDays(1) - DateTime.Now, uiStatus = ui };
    }

    // 0 success, 1 activity closed, 2 no entries left today, 3 no such item left (revive; ice time items are not sold)
    object Use(HappyUser u, int type)
    {
        int code = !HappyOpen() ? 1 : 0;
        if (code == 0 && (type == 1 || type == 2)) { if (u.Enter <= 0) code = 2; else { u.Enter--; u.Run++; } }
        else if (code == 0 && type == 3) { if (u.Revive <= 0) code = 3; else { u.Revive--; u.Index = random.Next(1, 1000000); } }
        else if (code == 0) code = 3;
        return new { errorCode = code, actionId = type, index = u.Index };
    }

    object Contact(HappyUser u, int op, string name, string phone, string address)
    {
        if (op == 2 || op == 3) { u.Name = name; u.Phone = phone; u.Address = address; }
        return new { errorCode = 0, realName = u.Name, phoneNum = u.Phone, address = u.Address };
    }
}
