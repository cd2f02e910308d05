/*
 * Role screen. Start stores the instance in the static ins, builds the top-right currency bar and
 * calls Init. Init reads GodBLL.roleType_NSNS, fills the labels and sprite from
 * ConstValue.str_changeRole, then shows the 3D character. Every switch, from the button or from a
 * horizontal drag released in OnPress, writes the new role back to GodBLL.roleType_NSNS and calls
 * Init again, cycling between roles 0 and 1.
 */
using UnityEngine;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

/// <summary>
/// 人物界面
/// </summary>
public class SelectRole_33 : MonoBehaviour
{
    public static SelectRole_33 ins;

    public GameObject objOtherParent;
    public GameObject objParent_LT;
    public GameObject objParent_RT;

    public GameObject objTop;
    public UILabel labelName;
    public UILabel labelChange;
    public UILabel labelLv;
    public UILabel labelHp;
    public UISprite spriteRole;

    private int iRole;

    public Role3D the3D_Root;

    private bool isLeft;

    private bool isRight;

    // Use this for initialization
    private void Start ()
	{
	    ins = this;

	    LoadTop_LR();

	    Init();
	}

	/// <summary>
	/// 最基本的初始化对角色的显示
	/// </summary>
	public void Init()
	{
        iRole = (int)GodBLL.roleType_NSNS;

		int fLv = 3;
        labelLv.text = fLv.ToString();
		
		Debug.Log("--------------iRole----读取对应的人物的数据----------iRole: " + GodBLL.roleType_NSNS);
        // Rows 0, 1 and 2 of str_changeRole hold the change text, the name and the sprite name,
        // with the role value as the column.
        labelChange.text = ConstValue.str_changeRole[0, iRole];
        labelName.text = ConstValue.str_changeRole[1, iRole]; 
        spriteRole.spriteName = ConstValue.str_changeRole[2, iRole];
        spriteRole.MakePixelPerfect();

        the3D_Root.ShowCharacter();
	}

	/// <summary>
	/// 创建屏幕上的固定UD,LT,RT
	/// </summary>
	private void LoadTop_LR()
	{
        GodBLL.ins.LoadTop_LR(null, AnchorLT2.Enum_LT_TYPE.None, objParent_RT.transform, AnchorRT2.Enum_RT_TYPE.JinBi);
	}

	public void ClickBack()
	{
		Debug.Log("--------------ClickBack--------------ClickBack");
		// This screen's parent is destroyed only when the main menu prefab actually spawned.
		Transform trans = ConstTools.NewPrefab(Enum_PrefabName.MainMenuRoot_33.ToString(), Enum_PrefabType.UI,
            Enum_PoolName.UI.ToString());
		if (trans)
		{
			DestroyImmediate(transform.parent.gameObject);
		}
	}

	public void ClickLevelUp()
	{
		Debug.Log("--------------ClickLevelUp--------------");
	}

	public void ClickOneKeyFull()
	{
		Debug.Log("--------------ClickOneKeyFull--------------");
	}

	public void ClickHuaZhuangJian()
	{
		Debug.Log("--------------ClickHuaZhuangJian--------------");
		Transform trans = ConstTools.NewPrefab(Enum_PrefabName.HuaZhuangJianRoot_33.ToString(), Enum_PrefabType.UI,
            Enum_PoolName.UI.ToString());
		if (trans)
		{
		    // This screen's parent is recorded with Footprint_CS.PressIn and hidden, not
		    // destroyed.
		    Footprint_CS.isOpenFoot = true;
		    Footprint_CS.PressIn(transform.parent.gameObject);
            transform.parent.gameObject.SetActive(false);
		}
	}

	public void ClickChangeRole()
	{
    	// Toggles between 0 and 1: from 0 the increment gives 1 and 1 > 1 is false, so it stays 1;
    	// from 1 it gives 2, so it becomes 0.
    	iRole =  (iRole += 1) > 1 ? 0 : 1;
		Debug.Log("--------------ClickChangeRole----这里切换----------" + iRole);

        GodBLL.roleType_NSNS = (RoleData.NSNS_RoleType)iRole;

		Init();
	}

    void OnDrag(Vector2 v2)
    {
        // A drag only records its direction; the switch happens on release in OnPress. If both
        // flags were set, left wins.
        if (v2.x < 0)
        {
            isLeft = true;
        }
        else if (v2.x > 0)
        {
            isRight = true;
        }
    }
    void OnPress(bool isPressed)
    {
        if (isLeft)
        {
            // A leftward drag (negative x) calls ClickRightArrow and a rightward drag calls
            // ClickLeftArrow; both flags are cleared after either switch.
            if(!isPressed)
            {
                ClickRightArrow();
                isLeft = false;
                isRight = false;
            }
        }
        else if(isRight)
        {
            if (!isPressed)
            {
                ClickLeftArrow();
                isLeft = false;
                isRight = false;
            }
        }
    }

    void ClickRightArrow()
    {
            iRole--;
            // Decrementing wraps 0 around to 1.
            if (iRole < 0)
            {
                iRole = 1;
            }

            Debug.Log("--------------ClickRightArrow----这里切换----------" + iRole);

            GodBLL.roleType_NSNS = (RoleData.NSNS_RoleType)iRole;

            Init();
    }
    void ClickLeftArrow()
    {
            iRole++;
            // Incrementing wraps 2 around to 0.
            if (iRole >= 2)
            {
                iRole = 0;
            }

            Debug.Log("--------------ClickLeftArrow----这里切换----------" + iRole);
            GodBLL.roleType_NSNS = (RoleData.NSNS_RoleType)iRole;
            Init();
    }
}
