/*
 * Boss posture whose attack plays animator clip 3 on BasicBoss.ins and spawns a "Bus" item next to
 * the boss. The hurt, end and interrupt hooks are empty.
 */
using UnityEngine;
using dradevan.Item;

public class BusGo_Posture : BossPosture
{
    public override void DoAttack()
    {
        BasicBoss.ins.ChangeAnimator_DoAttack(3);

        ItemNode theItem = ItemManager.CreateSingleItem("Bus");

        // The item keeps its spawn height, and only x and z come from the boss.
        float preHeigth = theItem.transform.position.y;

        Vector3 preVector3 = BasicBoss.ins.transform.position;
        preVector3.y = preHeigth;
        theItem.transform.position = preVector3; // Position

        theItem.transform.rotation = BasicBoss.ins.transform.rotation; // 朝向
        // Translate moves along the item's own axes, which now match the boss, so the item ends up
        // 3 units in front of it.
        theItem.transform.Translate(Vector3.forward * 3); // 偏移
    }
    public override void HurtPoint()
    {

    }

    public override void AttackEnd()
    {

    }
    public override void InterruptSkill()
    {

    }
}
