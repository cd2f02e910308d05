/*
 * Moves an item in a straight line each time ItemManager calls UpdateMove, speeding up or slowing
 * down along its current direction, optionally for a limited time.
 */
using UnityEngine;
using dradevan.Item;

/// <summary>
/// 会移动的物件（车、飞来的道具等）：由 ItemManager 每帧推动，按速度方向匀加速运动，限时移动到时停下
/// </summary>
public class ItemMove : MonoBehaviour
{
    public ItemNode itemNode;
    /// <summary>加速度（沿运动方向）</summary>
    public float accelerate = 0f;
    public delegate void RemoveMoveItem(ItemMove move);
    public RemoveMoveItem OnRemoveMoveItem;

    private Vector3 v3Velocity;
    /// <summary>
    /// -1 means no time limit; a value of 0 or more is the remaining time, and reaching 0 stops
    /// movement.
    /// </summary>
    private float fMoveTime = -1f;

    /// <summary>沿物件自身朝向，以物件的移动速度运动</summary>
    public void Init()
    {
        v3Velocity = transform.forward * (itemNode != null ? itemNode.fMoveSpeed : 0f);
        fMoveTime = -1f;
    }

    /// <summary>以给定速度运动 time 秒（time 小于等于 0 则一直运动）</summary>
    public void InitWithDirect(Vector3 direct, float time)
    {
        v3Velocity = direct;
        fMoveTime = time > 0f ? time : -1f;
    }

    public void UpdateMove(float dt)
    {
        if (fMoveTime >= 0f)
        {
            if (fMoveTime <= 0f)
            {
                return;
            }
            // The last step is cut to the time left, so the item never moves longer than
            // requested.
            dt = Mathf.Min(dt, fMoveTime);
            fMoveTime -= dt;
        }
        if (v3Velocity.sqrMagnitude > 0f)
        {
            // Acceleration changes speed only along the current direction: velocity (0,0,10),
            // accelerate 2 and dt 0.5 give (0,0,11), and the item moves 5.5.
            v3Velocity += v3Velocity.normalized * (accelerate * dt);
        }
        transform.position += v3Velocity * dt;
    }
}
