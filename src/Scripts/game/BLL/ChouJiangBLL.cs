/// <summary>
/// 局内抽奖：本局吃到的骰子（抽奖机会）数，开局清零
/// </summary>
public class ChouJiangBLL
{
    public static int iChouJiangTime = 0;
}
