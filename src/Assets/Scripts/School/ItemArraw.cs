/*
 * Drives the arrow of a material item. LoadRightEffect spawns the completion effect under
 * transMaterialAndEff and records the arrow's local rotation at that moment. ResetRotation later
 * puts the arrow back to that recorded rotation.
 */
using UnityEngine;

/// <summary>
/// itemtest2 物品2（素材相关）的箭头部分脚本，该脚本用于修改箭头的旋转状态和产生、获取特效
/// </summary>
public class ItemArraw : MonoBehaviour
{
    /// <summary>
    /// 箭头本身的旋转组件
    /// </summary>
    public TweenRotation tweenRotate;

    /// <summary>
    /// 挂载素材/箭头特效的gameobject
    /// </summary>
    public Transform transMaterialAndEff;
    
    /// <summary>
    /// 箭头合成完成的时候，箭头处播放的特效
    /// </summary>
    [HideInInspector]
    public GameObject objRightEffect;

    /// <summary>
    /// 指示箭头底部的正确旋转（0，180，270，90）
    /// </summary>
    private Quaternion rotateOld = new Quaternion();

    void Awake()
    {

    }

    /// <summary>
    /// 加载素材完成时对象身上的特效
    /// </summary>
    public void LoadRightEffect()
    {
        // Without the mount point nothing is spawned and no rotation is recorded.
        if (transMaterialAndEff == null)
        {
            dradevan.Tools.ConstTools.LogError("请注意检查transMaterialAndEff");
            return;
        }

        // Because of the null check, repeated calls spawn only one effect and keep the first
        // recorded rotation.
        if (objRightEffect == null)
        {
            rotateOld = tweenRotate.transform.localRotation;
            Transform transEff = EffectManager.LoadEffect("Eff_Role_jiantoutishi", transMaterialAndEff, Vector3.zero, Quaternion.identity);
            objRightEffect = transEff.gameObject;
        }
    }

    /// <summary>
    /// 箭头合成完成,方向状态改变.使得特效的开启能正确处理
    /// </summary>
    public void ResetRotation()
    {
        // This restores a meaningful rotation only after LoadRightEffect has captured one.
        tweenRotate.transform.localRotation = rotateOld;
    }
}
