// Stand-in for the Scut network client: GameAction, the base of the game's Action<id> classes. Net finds the class
// named "Action" + actionId, lets it write the request params and decode the answer body into its pack.
using System.Collections.Generic;
using GameRanking;

public abstract class GameAction
{
    public static List<object> getParamLst() { return new List<object>(); }
    protected internal abstract void SendParameter(NetWriter writer, List<object> param);
    protected internal abstract object DecodePackage(NetReader reader);
}
