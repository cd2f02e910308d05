/*
 * Finds the highest-keyed open stage whose mode field equals treasure mode, opens the stage start
 * view for it, passes on the OnEnterGame callback and destroys this box view. When no such stage
 * exists, it shows a message and the box view stays open.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Tools;

/// <summary>
/// 寻宝模式(勇夺宝藏)的宝箱界面: 点宝箱打开已解锁的最新寻宝关的开始界面(冷却与奖励在那里), 开始后回调 OnEnterGame 进入游戏
/// </summary>
public class BaoXiangModel_CS : MonoBehaviour
{
    public V2_UIRoot_StageStart_View_CS.VoidDelegate OnEnterGame;

    public void Click_BaoXiang()
    {
        int id = -1;
        foreach (KeyValuePair<int, StageStar_Node> kv in GodBLL.publicData.List_JiangLi_Stage)
        {
            // A stage counts when it has a star record other than 0 and the 15th field of its star
            // data parses to the treasure mode value.
            if (ConstValue.prefab_StageStar_fenjie.TryGetValue(kv.Key, out int state) && state != 0 && int.Parse(kv.Value.strStageStarData[14]) == (int)Enum_StageMode.寻宝模式)
            {
                id = Mathf.Max(id, kv.Key);
            }
        }
        if (id < 0)
        {
            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "还没有开启的宝藏哦~");
            return;
        }
        ConstValue.iStageIndex = id;
        Transform trans = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_StageStart_View.ToString(), Enum_PrefabType.UI_V2);
        V2_UIRoot_StageStart_View_CS scrip = trans.GetComponent<V2_UIRoot_StageStart_View_CS>();
        scrip.OnEnterGame = OnEnterGame;
        scrip.Init_V2_UIRoot_StageStart_View(id);
        Destroy(gameObject);
    }
}
