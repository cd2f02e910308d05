/*
 * Drives a single in-game button that either opens the in-game shop or uses a stored item. On
 * Start, InitShopGame reads the stored item ID, picks 道具图标 when the ID is positive and 商店图标
 * otherwise, and toggles the matching icon objects. Click_Icon acts on that mode. Both branches
 * lead back to InitShopGame: the shop branch through the shop view's callback, and the item branch
 * directly after the item is used, so the button is rebuilt from the stored ID.
 */
using UnityEngine;
using dradevan.Tools;
using dradevan.Item;

public class V2_GameUI_AnchorRight_CS : MonoBehaviour {
    public GameObject obj_GameShop;
    public GameObject obj_GameShop_Icon ;

    public GameObject obj_Icon;
    public UISprite sprite_icon;

    public UISprite sprite_icon_bg;
    public UISprite sprite_icon_bg2;
    public UILabel label_name;
    public UILabel label_num;

    [HideInInspector] public  Enum_ButtonType enum_ButtonType;

    /// <summary>
    /// This item ID is read in InitShopGame and reused by Click_Icon. It changes only when
    /// InitShopGame runs again.
    /// </summary>
    int ID_5;

	// Use this for initialization
	void Start () {
        InitShopGame();
	}
	
    public void Set_Button_Shop_Visible(bool b)
    {
        obj_GameShop.SetActive(b);
    }

    /// <summary>
    /// 初始化按钮状态（道具有就道具没有就商店）
    /// </summary>
    void InitShopGame()
    {
        ID_5 = GodBLL.publicData.Get_DaoJu_InGame_ID5();

        // Zero or negative IDs select 商店图标, so InitShopGame never chooses None.
        if (ID_5 > 0)
        {
            enum_ButtonType = Enum_ButtonType.道具图标;
        }
        else
        {
            enum_ButtonType = Enum_ButtonType.商店图标;
        }

        switch (enum_ButtonType)
        {
            case Enum_ButtonType.None:
                break;
            case Enum_ButtonType.商店图标:
                obj_GameShop_Icon.SetActive(true);
                obj_Icon.SetActive(false);
                break;

            case Enum_ButtonType.道具图标:
                obj_GameShop_Icon.SetActive(false);
                obj_Icon.SetActive(true);
                DrawIcon(ID_5);
                break;

        }
    }

    /// <summary>
    /// 按钮出触发
    /// </summary>
    public void Click_Icon()
    {
        switch (enum_ButtonType)
        {
            case Enum_ButtonType.None:
                break;
            case Enum_ButtonType.商店图标:
                dradevan.Tools.Debug.Log("弹出游戏内商店--暂停游戏--");

                Transform transUI = ChangeView.ShowView("V2_UIRoot_ShopGame_View",Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform);
                if (transUI != null)
                {
                    // Registers InitShopGame so that the button is rebuilt from the stored ID when
                    // the shop view calls back.
                    transUI.GetComponent<V2_UIRoot_ShopGame_View_CS>().OnCallBack_InGame = InitShopGame;
                    GameMainBLL.ins.GamePauseForced(false);
                }
                break;

            case Enum_ButtonType.道具图标:
                if (PlayerManager.ins != null)
                {
                    Enum_ItemID itemID = (Enum_ItemID)GodBLL.publicData.From_ID5_To_EnumIndex(ID_5);

                    dradevan.Tools.Debug.Log("---传递buff----ID_5: " + ID_5 + "   item: " + itemID);
                    // IDs 20001, 20002 and 20003 bypass the buff system and call Gaming_ChongCi
                    // with 100, 200 and 500 respectively. Every other ID becomes a buff through
                    // GetBuff_FromItem. For these three IDs, itemID only feeds the log line.
                    if (ID_5 == 20001 || ID_5 == 20002 || ID_5 == 20003)
                    {
                        if (ID_5 == 20001)
                        {
                            GameMainBLL.ins.uiRootBLL.chongCi_CS.Gaming_ChongCi(100);
                        }
                        else if (ID_5 == 20002)
                        {
                            GameMainBLL.ins.uiRootBLL.chongCi_CS.Gaming_ChongCi(200);
                        }
                        else
                        {
                            GameMainBLL.ins.uiRootBLL.chongCi_CS.Gaming_ChongCi(500);
                        }
                    }
                    else
                    {
                        PlayerManager.ins.buffManager.Buff_DaoJuEffect(BuffManager.ins.GetBuff_FromItem(itemID));
                    }

                    // Stores 0 after use and then re-reads it, so the button is redrawn from
                    // whatever value is now stored.
                    GodBLL.publicData.Save_DaoJu_InGame(0);
                    InitShopGame();
                }
                break;
        }
    }

    /// <summary>
    /// 画Icon
    /// </summary>
    /// <param name="ID_5"></param>
    void DrawIcon(int ID_5)
    {
        sprite_icon.spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName(ID_5);
        sprite_icon_bg.spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName_bg(ID_5);
        // This line must follow the one above, because the second background is looked up from the
        // first background's sprite name.
        sprite_icon_bg2.spriteName = GodBLL.ins.LoadIconBg(sprite_icon_bg.spriteName);
    }

    public enum Enum_ButtonType
    {
        None,
        商店图标,
        道具图标,
    }
}
