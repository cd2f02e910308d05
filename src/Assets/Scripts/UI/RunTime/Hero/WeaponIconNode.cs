/*
 * Handles one equipment slot icon in a hero panel. InitNode stores the id, slot type (1 weapon, 2
 * armour, 3 shoes) and root, reads that slot's level from roleData, then fills name, stats and
 * upgrade cost through GetWeaponData and sets the exclamation marker. DrawName_Level and
 * DrawShuXing_Money need ID and level, so InitNode must run first. ClickIcon hands the node to the
 * root to open its info panel and advances the tutorial.
 */
using UnityEngine;
using dradevan.Tools;

/// <summary>
/// 武器节点
/// </summary>
public class WeaponIconNode : MonoBehaviour
{
    /// <summary>
    /// 武器根节点
    /// </summary>
    private WeaponRoot weaponRoot;
    /// <summary>
    /// 武器节点自身
    /// </summary>
    public WeaponIconNode node;
    /// <summary>
    /// 装备按钮
    /// </summary>
    public GameObject obj;
    /// <summary>
    /// 装备图标sp
    /// </summary>
    public UISprite spriteIcon;
    /// <summary>
    /// 显示等级的文本
    /// </summary>
    public UILabel label;
    /// <summary>
    /// 显示装备的等级
    /// </summary>
    public int level;
    /// <summary>
    /// 显示装备的名字
    /// </summary>
    public string strName;
    //----以下数据为节点存储数据-------//
    /// <summary>
    /// 装备的ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 升级所需金币数
    /// </summary>
    public int money;
    /// <summary>
    /// 当前属性
    /// </summary>
    public string shuxing_curr;
    /// <summary>
    /// 升级完属性 负代表 满级后的状态
    /// </summary>
    public string shuxing_xiaoguo;
    /// <summary>
    /// 属性数值的类型 对应1武器 2护甲 3靴子 随着绑定的不同 而存在相应的类型
    /// </summary>
    public int typeLine;
    /// <summary>
    /// 判断级别是否允许显示文本
    /// </summary>
    private bool isCanLevelUp;
    /// <summary>
    /// Turned on when an upgrade is affordable at level 1 or 2, and always at level 3 or 4.
    /// </summary>
    public GameObject objTanhao;

	// Use this for initialization
	void Start () {
	}

    #region 实现方法
    /// <summary>
    /// 初始化武器的节点
    /// </summary>
   public void InitNode(int id,int typeLine,WeaponRoot weaponRoot)
    {
        this.ID = id;
        this.typeLine = typeLine;
        this.weaponRoot = weaponRoot;
        // A typeLine outside 1 to 3 keeps level 1, so the lookups read row 0.
        level = 1;
        switch (this.typeLine)
        {
            case 1:
                level = weaponRoot.roleData.levelWeapon;
                //武器界面特有
                GetComponent<TeachInfo>().cameraSelf = weaponRoot.cCamera;
                break;
            case 2:
                level = weaponRoot.roleData.levelCamail;
                TeachInfo teachTemp_Like_Camail = GetComponent<TeachInfo>();
                if (teachTemp_Like_Camail!=null)
                {
                    DestroyObject(teachTemp_Like_Camail);
                }
                break;
            case 3:
                level = weaponRoot.roleData.levelShoes;
                //其他界面没有动画显示 暂时剔除掉
                TeachInfo teachTemp_Like_Shoes = GetComponent<TeachInfo>();
                if (teachTemp_Like_Shoes != null)
                {
                    DestroyObject(teachTemp_Like_Shoes);
                }
                break;
        }
        //加载武器 并显示武器的等级
        strName = GodBLL.publicData.GetWeaponData(ID, level - 1, 1);
        spriteIcon.spriteName = "EQ_" + ID;
        DrawName_Level();
        DrawShuXing_Money();
        // money is set by DrawShuXing_Money just above, so this check must come after it; at level
        // 2 with cost 300 and 500 gold the marker shows.
        if (money <= GodBLL.publicData.attrJinBi&&level<=2)
        {
            objTanhao.SetActive(true);
        }
        else if (level == 3)//速度武器及魔法武器满级需提示玩家合成
        {
            objTanhao.SetActive(true);
        }
        else if (level == 4)//PK武器满级需提示玩家合成
        {
            objTanhao.SetActive(true);
        }
        else
        {
            objTanhao.SetActive(false);
        }
    }

    #region 武器节点的等级显示和数据绘制
    public void DrawName_Level()
    {
        // The trailing "[-]" closes the colour code, giving for example "NameLV3" in yellow.
        label.text = ConstValue.strColor_yellow + strName + "LV" + level + "[-]";
    }
    /// <summary>
    /// 绘制信息面板上的属性
    /// </summary>
    public void DrawShuXing_Money()
    {
        shuxing_curr = GodBLL.publicData.GetWeaponData(ID, level-1, 5);
        // Below level 5, next-level effect and cost are read from row level; at level 5 the effect
        // is emptied and money keeps its old value.
        if (level < 5)
        {
            shuxing_xiaoguo = GodBLL.publicData.GetWeaponData(ID, level, 6);
            money = int.Parse(GodBLL.publicData.GetWeaponData(ID, level, 13));
        }
        else
        {
            shuxing_xiaoguo = string.Empty;
        }
    }
    /// <summary>
    /// 判断等级是否允许显示文本
    /// </summary>
    public bool JudgeLevel()
    {
        switch (typeLine)
        {   case 1:
                level = weaponRoot.roleData.levelWeapon;
                // Also refreshes level from roleData; true only when the item level is below the
                // hero level, such as 3 below 5.
                return isCanLevelUp = level < weaponRoot.roleData.level?true:false;
            case 2:
                level = weaponRoot.roleData.levelCamail;
                return isCanLevelUp = level < weaponRoot.roleData.level?true:false;
            case 3:
                level = weaponRoot.roleData.levelShoes;
                return isCanLevelUp = level < weaponRoot.roleData.level?true:false;
        }
        return false;
    }
    #endregion

    #endregion
    #region UI消息
    /// <summary>
    /// 点击图标 弹出相应图标的信息面板
    /// </summary>
    public void ClickIcon()
    {
        // Passes the node field, not this, to the root.
        weaponRoot.OpenView2(node);
        if (TeachBLL.ins!=null)
        {
            TeachBLL.ins.NextStep();
        }
    }
    #endregion
}
