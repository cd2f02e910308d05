// Stand-in for the Scut network client: NetWriter (the address set by the game, the params an action writes) and
// NetReader (the body of an answer, read into the pack class an action names). GAME_SERVER_URL replaces the address.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameRanking
{
    public class NetWriter
    {
        internal static string GameUrl;
        internal static string Url
        {
            get { string u = Environment.GetEnvironmentVariable("GAME_SERVER_URL"); return string.IsNullOrEmpty(u) ? null : u; }
        }
        public static void SetUrl(string url) { GameUrl = url; }

        internal readonly Dictionary<string, object> Params = new Dictionary<string, object>();
        public void writeInt32(string name, int value) { Params[name] = value; }
        public void writeString(string name, string value) { Params[name] = value; }
    }
}

public class NetReader
{
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
    public readonly PackageHead Head;
    readonly byte[] body;
    public NetReader(PackageHead head, byte[] body) { Head = head; this.body = body; }
    public T Read<T>() { return body == null || body.Length == 0 ? default(T) : JsonSerializer.Deserialize<T>(body, options); }
}
