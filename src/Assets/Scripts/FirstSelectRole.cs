/*
 * Lets the player pick one of two starting roles. Box clicks and drags both end in ClickBox1 or
 * ClickBox2, which slide the two boxes into one of two layouts, store the role in
 * GodBLL.roleType_NSNS and redraw the 3D character from it. ClickNext then saves that role, grants
 * an item, enters the teaching stage and destroys the whole screen.
 */
using UnityEngine;
using dradevan;
using dradevan.Tools;
using PathologicalGames;

// -------------------
/// <summary>
/// CS, 刚才开始试用免费角色的选择界面。
/// </summary>
public class FirstSelectRole : MonoBehaviour
{
	// 角色们的根节点。
	public GameObject objRoot;
	public GameObject objRB;
	public Role3D the3D_Root;
	public GameObject obj_box_left;
	public GameObject obj_box_right;
    public GameObject objCover3D;
    public Transform transBackEffectParent;    // 左右摇摆的角色后面的特效挂点。

	bool isLeft;
	bool isRight;
	
	// 数值该怎么理解呢。 第一个是left 所有y值， 第二个是right 所有y 值
	int[] pos_left = { 366, 109 };
	/// <summary>
	/// Index 0 is used by MoveBox_Left and index 1 by MoveBox_Right. For example, after ClickBox1
	/// the left box sits at x 366 and the right box at x -110, both at y pos_y.
	/// </summary>
	int[] pos_right = { -110, -344 };
	
	int pos_y = 255;
	
	private void Start()
	{
		GodBLL.SetRenderSetting(Enum_RenderSetting.SelectHero);
        Transform t = ConstTools.LoadNewPrefab("V2_UIRoot_MainMenuBack", 
                                               Enum_PrefabType.UI_V2,objRoot.transform);
        t.localPosition=new Vector3(-5000,5000,0);
	 	// ClickBox2 hides objCover3D, but the next line turns it back on, so the cover stays
	 	// visible until the player first picks a box.
	 	ClickBox2();
        
        objCover3D.SetActive(true);
        the3D_Root.ShowCharacter();
        ConstTools.RefreshMoney(false);
	}
	
	private void MoveBox_Left()
	{
		iTween_Move.Method_Move(new Vector3(pos_left[0], pos_y, 0), obj_box_left);
		iTween_Move.Method_Move(new Vector3(pos_right[0], pos_y, 0), obj_box_right);
	}
	private void MoveBox_Right()
	{
		iTween_Move.Method_Move(new Vector3(pos_left[1], pos_y,0), obj_box_left);
		iTween_Move.Method_Move(new Vector3(pos_right[1], pos_y,0), obj_box_right);
	}

    public void ClickBox1()
    {
        MoveBox_Left();
        objCover3D.SetActive(false);

        GodBLL.roleType_NSNS = RoleData.NSNS_RoleType.Wanglele;
        the3D_Root.ShowCharacter();
    }
    public void ClickBox2()
    {
        MoveBox_Right();
        objCover3D.SetActive(false);

        GodBLL.roleType_NSNS = RoleData.NSNS_RoleType.Yusheng;
        the3D_Root.ShowCharacter();
    }

    // 点击了下一步的时候。
    public void ClickNext()
    {
        // 保存本地数据, 表明是这个角色。用来解决。
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeySelectRoleFirst.ToString(), 
                           (int)GodBLL.roleType_NSNS);
        PlayerPrefs.Save();

        // 选择完了得到一个宝石。
        GodBLL.publicData.ChangeItemNum(50014, 1);


		GodBLL.formType_NSNS=RoleData.NSNS_FormType.Lgn;

        // 进入教学4  --》但是。。 教学4 之前，， 本该有个教学3 . 但是，现在是体验卡了
        // 则该进入。 教学5 。  之前的4 和5 合并 为现在的4 . 之前的 6 是 现在的5
        // 10125 。现在是10124
        SelectStageRoot.OnEnterTeach_Stage1();
        
        // Destroying the parent also removes this component, so this must stay the last step.
        DestroyImmediate(transform.parent.gameObject);
    }
	
    #region 鼠标拖拽判断

    /// <summary>
    /// 鼠标拖动左右角色。
    /// </summary>
    /// <param name="v2"></param>
	public void OnDrag(Vector2 v2)
	{
		if (v2.x < 0)
		{
			isLeft = true;
		}else if (v2.x > 0)
		{
			isRight = true;
		}
	}

    /// <summary>
    /// 按压的话。 才移动到左右边。。
    /// </summary>
    /// <param name="isPressed"></param>
	public void OnPress(bool isPressed)
	{
		// isLeft is checked first. If a drag went both ways before release, both flags are set and
		// the release picks ClickBox2. The flags are cleared only on release.
		if (isLeft)
		{
			if (isPressed)
			{
				
			}else
			{
				ClickBox2();
				isLeft = false;
				isRight = false;
			}
		}else if (isRight)
		{
			if (isPressed)
			{
				
			}else
			{
				ClickBox1();
				isLeft = false;
				isRight = false;
			}
		}
	}
#endregion 
}
