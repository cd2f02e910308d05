/*
 * Flies a coin toward the player once ActiveMove starts it, shrinking it along the way. Each
 * unpaused frame Update adds acceleration to the speed and steps toward a point fAimHeight above
 * the player. When that point is within one step, it snaps to the player and fires the
 * ItemTrigger. It does not move after the player dies.
 */
using UnityEngine;
using dradevan.Item;

public enum Enum_BurstMoneyType
{
    fly,
    lieDown
}

public class Money : MonoBehaviour
{
    public float fAcceleration = 10;
    
    //中心萌物改版
    protected bool bMoving = false;
    public float fPrimaryMoveSpeed;
    protected float fSpeed = 0;
    protected float fScale;
    protected float fScaleChange;
    public float fCoinScaleMax = 1;
    public float fCoinScaleMin = 0.2f;
    public float fChangeTime = 1.5f;
    public Transform objTrigger;
    public float fBaseRadius = 0.8f;
    public float fAimHeight = 1;

    void Start()
    {
        // Shrink rate per second that takes the scale from max to min in fChangeTime; for example,
        // (1 - 0.2) / 1.5 ≈ 0.53 per second.
        fScaleChange = (fCoinScaleMax - fCoinScaleMin) / fChangeTime;
    }

    public virtual void OnSpawned()
    { 
        
    }
    protected virtual void OnDespawned()
    {
        // Disabling the component stops Update until something enables it again.
        bMoving = false;
        enabled = false;
    }

    protected void Update()
    {
        if (GameMainBLL.isPauseAllExceptHero)
        {
            return;
        }
        if (bMoving && !PlayerManager.ins.dead)
        {
            fSpeed += fAcceleration * Time.deltaTime;
            float deltaDis = fSpeed * Time.deltaTime;
            //人变速度
            if (PlayerManager.ins.fRunSpeed_Cur > BuffManager.ins.fNormalSpeed)
            {
                // Any run speed above normal is added, so the coin keeps closing in on a faster
                // player.
                deltaDis = (fSpeed + PlayerManager.ins.fRunSpeed_Cur - BuffManager.ins.fNormalSpeed) * Time.deltaTime;
            }
            Vector3 toPoint = PlayerManager.ins.transform.position + Vector3.up * fAimHeight - transform.position;
            if (toPoint.magnitude < deltaDis)
            {
                //接近角色，结束移动
                transform.position = PlayerManager.ins.transform.position;
                if (objTrigger != null)
                {
                    objTrigger.GetComponent<ItemTrigger>().OnTriggerEnter(PlayerManager.ins.collider);
                }
            }
            else
            {
                transform.position += toPoint.normalized * deltaDis;
            }

            //缩小移动
            fScale -= fScaleChange * Time.deltaTime;
            // If fCoinScaleMax is below fCoinScaleMin the rate is negative and the coin grows
            // instead; either way it stops at fCoinScaleMin.
            if (fScaleChange > 0)
            {
                if (fScale < fCoinScaleMin)
                {
                    fScale = fCoinScaleMin;
                }
            }
            else
            {
                if (fScale > fCoinScaleMin)
                {
                    fScale = fCoinScaleMin;
                }
            }
            transform.localScale = new Vector3(fScale, fScale, fScale);
            if (objTrigger != null)
            {
                // The trigger child is scaled by the inverse, so its world size stays the same
                // while the coin shrinks.
                objTrigger.localScale = new Vector3(1 / fScale, 1 / fScale, 1 / fScale);
            }
        }
    }

    public void ActiveMove(Enum_BurstMoneyType eType)
    {
        fSpeed = fPrimaryMoveSpeed;
        switch (eType)
        {
            case Enum_BurstMoneyType.fly:
                fScale = fCoinScaleMax;
                break;
            case Enum_BurstMoneyType.lieDown:
                fSpeed += 1 * fAcceleration;
                // lieDown starts one second of acceleration faster and lifts the coin 1.2 units.
                // Its scale starts a third of the way from min to max: with 1 and 0.2 that is
                // about 0.47.
                fScale = fCoinScaleMax / 3 + fCoinScaleMin * 2 / 3;
                transform.Translate(Vector3.up * 1.2f);
                break;
            default:
                break;
        }
        bMoving = true;
    }
}
