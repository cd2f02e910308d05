/*
 * Handles a physics coin that, until it starts moving, checks each frame whether the player is
 * close and keeps it within a sideways band around the player. When the coin falls inside a box
 * around the player it turns off its collider and gravity and calls ActiveMove, after which only
 * the base movement runs. If it stays outside, it tracks its distance and goes back to the buffer
 * once it has kept moving away for long enough.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dradevan.Item;


/// <summary>
/// 中心萌物改版
/// </summary>
public class Money_EnemyBurst : Money
{
    //几分算是找个吸收
    public float fDis_CiTie_Z=5;
    /// <summary>
    /// Half-width of the attraction box along the player's right axis; CheckBurstDis also uses it
    /// for the sideways clamp.
    /// </summary>
    public float fDis_CiTie_X = 8;
     [HideInInspector]
     public bool bDrag = true;

    /// <summary>
    /// After 3 s outside the box, the coin returns to the buffer once it has been getting farther
    /// for more than 2 s in a row.
    /// </summary>
    float fWaitingTimeLimit = 3;
    float fCheckingTimeLimit = 2; //可消失时长
    bool bFarChecking = false;
    float fWaitingTime=0;
    float fCheckingTime=0;
    float fDisFromRole=0;

    void Update()
    {
        if (GameMainBLL.isPauseAllExceptHero)
        {
            return;
        }
        if (!bMoving)
        {
            CheckAutoCitie();
            CheckBurstDis();
        } 
        base.Update();
    }

    public override void OnSpawned()
    {
        // Turns the collider and gravity back on, since CheckAutoCitie turns them off, and resets
        // the scale to max, with the inverse scale on the trigger.
        CapsuleCollider col = GetComponent<CapsuleCollider>();
        if (col != null)
        {
            col.enabled = true;
        }
        if (transform.rigidbody != null)
        {
            transform.rigidbody.useGravity = true;
        }
        transform.localScale = new Vector3(fCoinScaleMax, fCoinScaleMax, fCoinScaleMax);
        if (objTrigger != null)
        {
            objTrigger.localScale = new Vector3(1 / fCoinScaleMax, 1 / fCoinScaleMax, 1 / fCoinScaleMax);
        }
    }

    protected override void OnDespawned()
    {
        base.OnDespawned();
        if (rigidbody != null)
        {
            // Zeroing the velocity stops a reused coin from keeping its old momentum.
            rigidbody.velocity = Vector3.zero;
        }
        
        // The next spawn starts with a fresh wait.
        bFarChecking = false;
    }

    IEnumerator CounterForDestroy()
    {
        yield return new WaitForSeconds(5.0f);
    }


    void CheckAutoCitie()
    {
        if (PlayerManager.ins.dead)
            return;

        Vector3 distanceVector = PlayerManager.ins.transform.position;
        Vector3 checkVector = transform.position - distanceVector;
        // roleRight actually holds the player's forward axis and roleForward the right axis, so
        // fDis_CiTie_Z limits distance along forward and fDis_CiTie_X along right.
        Vector3 roleRight = PlayerManager.ins.transform.forward.normalized;
        Vector3 roleForward = PlayerManager.ins.transform.right.normalized;
        if (Mathf.Abs(Vector3.Dot(checkVector, roleRight)) < fDis_CiTie_Z &&
                Mathf.Abs(Vector3.Dot(checkVector, roleForward)) < fDis_CiTie_X
            )
        {
            // Collider and gravity are turned off before the fly, so physics does not fight the
            // scripted movement.
            if (GetComponent<CapsuleCollider>() != null)
            {
                GetComponent<CapsuleCollider>().enabled = false;
            }
            if (transform.rigidbody != null)
            {
                transform.rigidbody.useGravity = false;
            }
            ActiveMove(Enum_BurstMoneyType.fly);
        }
        else
        {
            //超过等待时间后如果比上次距离角色远离，5秒后销毁
            if (bFarChecking)
            {
                //超时等待
                if (fWaitingTime < fWaitingTimeLimit)
                {
                    fWaitingTime += Time.deltaTime;
                }
                else
                {
                    // Each frame's distance is compared with the previous frame's. Any frame that
                    // is not farther resets the timer. Because fDisFromRole starts at 0, the first
                    // measured frame always counts as farther.
                    float distance = checkVector.magnitude;
                    //比上次距离远
                    if (distance > fDisFromRole)
                    {
                        fCheckingTime += Time.deltaTime;
                        if (fCheckingTime > fCheckingTimeLimit)
                        {
                            transform.GetComponent<ItemNode>().AddToBuffer();
                        }
                    }
                    else
                    {
                        fCheckingTime = 0;
                    }
                    fDisFromRole = distance;
                }
            }
            else
            {
                // Tracking only starts while the player is alive.
                if (!PlayerManager.ins.dead)
                {
                    bFarChecking = true;
                    fWaitingTime = 0;
                    fCheckingTime = 0;
                    fDisFromRole = 0;
                } 
            }
        }
    }

    void CheckBurstDis()
    {
        if (bDrag)
        {
            Vector3 checkVector = PlayerManager.ins.posRoleInMiddle;
            Vector3 distanceVector = transform.position - checkVector;
            //限制距离
            Vector3 vec = PlayerManager.ins.transform.right.normalized;
            float disOfX = Vector3.Dot(distanceVector, vec);
            // The border is fDis_CiTie_X minus the player's largest sideways move, measured from
            // posRoleInMiddle. Example: 8 - 3 = 5, so a coin 7 units to the right is pulled back
            // to 5.
            float borderFriend = fDis_CiTie_X - PlayerManager.ins.moveHorizon.fMaxDis;
            if (disOfX > borderFriend)
            {
                transform.position -= (disOfX - borderFriend) * vec;
            }
            else if (disOfX < -borderFriend)
            {
                transform.position -= (disOfX + borderFriend) * vec;
            }
        }
    }
}
