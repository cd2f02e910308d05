/*
 * Runs a pooled 3-2-1-go countdown. OnSpawned resets it to "3". Each Run method leaves exactly one
 * of the four objects active. Over sends Time321_Call to objTarget and returns the object to the
 * Game pool.
 */
using UnityEngine;

public class StartTime321_CS : MonoBehaviour
{
    /// <summary>
    /// obj_101, obj_102 and obj_103 show 1, 2 and 3, and obj_104 shows "go", as the Run methods set
    /// them.
    /// </summary>
    public GameObject obj_101, obj_102, obj_103,obj_104;

    public GameObject objTarget;
    private string strFunc_Call = "Time321_Call";

    #region Spawn时机
    void OnSpawned()
    {
        // Runs on every spawn from the pool, so a reused countdown always starts at "3".
        obj_103.SetActive(true);
        obj_101.SetActive(false);
        obj_102.SetActive(false);
        obj_104.SetActive(false);
    }
    #endregion
    void Start()
    {
        
    }

    /// <summary>
    /// 3 -> 2
    /// </summary>
    public void Run3_2()
    {
        //显示 2
        obj_102.SetActive(true);
        obj_103.SetActive(false);
        obj_101.SetActive(false);
        obj_104.SetActive(false);
    }

    /// <summary>
    /// 2 -> 1
    /// </summary>
    public void Run2_1()
    {
        //显示 1
        obj_101.SetActive(true);
        obj_102.SetActive(false);
        obj_103.SetActive(false);
        obj_104.SetActive(false);
    }

    /// <summary>
    /// 1 -> go
    /// </summary>
    public void Run1_go()
    {
        //显示 go
        obj_104.SetActive(true);
        obj_101.SetActive(false);
        obj_102.SetActive(false);
        obj_103.SetActive(false);
    }

    /// <summary>
    /// 动画结束后，回调主体
    /// </summary>
    public void Over() 
    {
        if (gameObject != null)
        {
            // The callback is sent only when a target is assigned.
            if (objTarget != null && !string.IsNullOrEmpty(strFunc_Call))
            {
                objTarget.SendMessage(strFunc_Call);
            }

            // Despawns into the Game pool rather than destroying, so OnSpawned resets it on reuse.
            ObjectManager.Destroy(Enum_PoolName.Game.ToString(), transform);
        }
    }
}
