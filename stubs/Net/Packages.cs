// Stand-in for the Scut network client: PackageHead (the head of an answer), HttpPackage (one request in flight),
// SocketPackage (a pushed package; this client has no socket, the type is only named by the game).
using System;
using System.Threading.Tasks;

public class PackageHead
{
    public int ActionId;
    public int ErrorCode;
    public string ErrorInfo;
}

public class HttpPackage
{
    public int ActionId;
    public string Error;
    internal Action<object> Callback;
    internal GameAction Action;
    internal Task<byte[]> Task;
}

public class SocketPackage
{
}
