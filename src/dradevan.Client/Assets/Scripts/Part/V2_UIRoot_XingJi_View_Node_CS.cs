/*
 * Fills one star-unlock row from a data record. The third column is the star requirement. The
 * fourth column selects one of four layouts: item rewards, endless score, a unlocked character, or
 * another attribute. The player's total stars from ConstValue.starGetAll are compared with the
 * requirement to show the locked or unlocked key and the claimed or opened caption.
 */
using UnityEngine;
using dradevan.Tools;

public class V2_UIRoot_XingJi_View_Node_CS : MonoBehaviour
{


    public UILabel[] label;
    public UISprite sprite_shuxing;
    public UISprite[] sprite_icon;
    public UISprite[] sprite_icon_bg;
    public UISprite[] sprite_icon_bg2;

    public GameObject obj_shuxing;
    public GameObject obj_daoju;


    public GameObject obj_key1;
    public GameObject obj_key2;

    private V2_UIRoot_XingJi_View_CS v2_UIRoot_XingJi_View_CS;

    public void Click_X()
    {
        // Closes the whole list through the owning view passed in at initialization.
        v2_UIRoot_XingJi_View_CS.ClickX();
    }

	// Use this for initialization
	void Start () {
	
	}


    #region 星级开启数据

    public void InitData_XingJi_Node(Read_Data_Node node, V2_UIRoot_XingJi_View_CS v2_UIRoot_XingJi_View_CS)
    {
        this.v2_UIRoot_XingJi_View_CS = v2_UIRoot_XingJi_View_CS;


        // int.Parse throws on a non-numeric requirement, before any part of the row is filled.
        int key_X = int.Parse(node.strStageStarData[2]);
        label[0].text = key_X + "星开启";

        int type = 0;
        string reward = node.strStageStarData[3];
        // A "k" or empty reward switches to the item layout, reading '*'-separated icon ids from
        // column 7 and counts from column 8. "12*7" fills two icons, and its counts go to label[4]
        // and label[5].
        if (reward.Equals("k") || string.IsNullOrEmpty(reward))
        {
            obj_daoju.SetActive(true);
            obj_shuxing.SetActive(false);
			string s1 = node.strStageStarData[6];
			string[] arr1 = s1.Split('*');
			for (int i = 0; i < arr1.Length; i++)
			{
				int k = int.Parse(arr1[i]);
				sprite_icon[i].spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName(k);
				sprite_icon_bg[i].spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName_bg(k);
				sprite_icon_bg2[i].spriteName = GodBLL.ins.LoadIconBg(sprite_icon_bg[i].spriteName);
			}
			s1 = node.strStageStarData[7];
			arr1 = s1.Split('*');
			for (int i = 0; i < arr1.Length; i++)
			{
				label[4 + i].text = arr1[i].ToString();
			}
            // The type value records which layout was used: 1 for items, 2 for endless score, 3
            // for character unlock, 4 for other. Types 1 and 3 later read as claimed, the rest as
            // opened.
            type = 1;
        }
        else if (reward.Equals("无尽积分"))
        {
            obj_daoju.SetActive(false);
            obj_shuxing.SetActive(true);
            if (node.strStageStarData[5].Equals("k"))
            {
                // A "k" icon cell falls back to the Wujin sprite.
                sprite_shuxing.spriteName = "Wujin";
            }
            else
            {
                sprite_shuxing.spriteName = node.strStageStarData[5];
            }
            label[1].text = node.strStageStarData[4];
            type = 2;
        }
        else if (reward.Equals("解锁冲客"))
        {
            obj_daoju.SetActive(false);
            obj_shuxing.SetActive(true);
            // Column 8 selects a row of the role attribute table, and its third column gives the
            // sprite name. The size is set explicitly to 53 by 82.
            sprite_shuxing.spriteName = PublicData.arrRoleAttr[int.Parse(node.strStageStarData[7]),2];
            sprite_shuxing.width = 53;
            sprite_shuxing.height = 82;
            label[1].text = reward;
            type = 3;
        }
        else
        {
            obj_daoju.SetActive(false);
            obj_shuxing.SetActive(true);
            sprite_shuxing.spriteName = node.strStageStarData[5];
            label[1].text = reward;
            type = 4;
        }

        obj_key1.SetActive(false);
        obj_key2.SetActive(false);
		int starAll = ConstValue.starGetAll;
        // Shows owned over required stars, for example 12/10.
        label[2].text = starAll + "/" + key_X;

        string str = node.strStageStarData[2];
        int key_Intnt = 0;

        if (int.TryParse(str, out key_Intnt))
        {
            // Meeting the requirement exactly is enough. With 12 stars against a requirement of
            // 10, the unlocked key shows and the caption reads 已领取 for types 1 and 3 or 已开启
            // otherwise; with fewer stars, only the locked key shows.
            if (starAll >= key_Intnt)
            {
                obj_key2.SetActive(true);
                if (type == 1 || type == 3)
                {
                    label[3].text = "已领取";
                }
                else
                {
                    label[3].text = "已开启";
                }
            }
            else
            {
                obj_key1.SetActive(true);
            }
        }
        else
        {
            obj_key1.SetActive(true);
        }

    }
	#endregion

}
