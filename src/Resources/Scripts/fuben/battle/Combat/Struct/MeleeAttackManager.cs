/*
 * Resolves a boss melee hit. The player's offset from BasicBoss.ins is projected onto the boss's
 * right, up and forward axes, and the attack id picks the damage and the boxes. The player takes
 * damage at most once per call.
 */
using UnityEngine;
using dradevan.Item;

public static class MeleeAttackManager
{
    /// <summary>
    /// boss使用近身攻击
    /// </summary>
    public static void DoAttack(int iMeleeID)
    {
        if (null == PlayerManager.ins || null == BasicBoss.ins)
        {
            return;
        }

        Vector3 tmpVector3First = PlayerManager.ins.transform.position - BasicBoss.ins.transform.position;

        Vector3 tmpPos = new Vector3();

        // For example, a player 2 units ahead and 1 unit above gives (0, 1, 2), which is inside
        // the verticalCut box because z 2 is inclusive.
        tmpPos.x = Vector3.Dot(tmpVector3First, BasicBoss.ins.transform.right.normalized);
        tmpPos.y = Vector3.Dot(tmpVector3First, BasicBoss.ins.transform.up.normalized);
        tmpPos.z = Vector3.Dot(tmpVector3First, BasicBoss.ins.transform.forward.normalized);

        int mDamage = -1;
        HurtBox[] attackBox;

        switch ((Enum_BossMeleeAttack)iMeleeID)
        {
            case Enum_BossMeleeAttack.crossCut:
                mDamage = 1;
                attackBox = new HurtBox[] { new HurtBox(-3.9f, 3.9f, 1.2f, 2.6f, 0, 2), new HurtBox(-2.5f, 2.5f, 0, 5, 0, 2) };
                break;
            case Enum_BossMeleeAttack.verticalCut:
                mDamage = 1;
                attackBox = new HurtBox[] { new HurtBox(-2.5f, 2.5f, 0, 5, 0, 2) };
                break;
            default:
                {
                    // Unknown ids get no boxes, so nothing is hit.
                    attackBox =  new HurtBox[]{};
                    dradevan.Tools.Debug.LogError("触发了未知的boss近身攻击" + iMeleeID);
                    break;
                }
        }

        for (int i = 0; i < attackBox.Length; i++)
        {
            if (attackBox[i].IsPtInBox(tmpPos))
            {
                PlayerManager.ins.SufferMelee(mDamage);
                // Stops at the first box hit, so the overlapping crossCut boxes deal damage only
                // once.
                break;
            }
        }
    }
}
