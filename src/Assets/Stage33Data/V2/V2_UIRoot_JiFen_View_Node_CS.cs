/*
 * Fills one row of the ranking list. Init_JiFen_Each sets the name and score labels, shows
 * obj_huang or obj_hui depending on isMy, and draws the rank with sprites whose names are its
 * digits. Init_Icon sets the reward icon, its background and the reward text.
 */
using UnityEngine;
using dradevan;
using dradevan.Tools;

/// <summary>
/// V2 --   积分排行界面 单条数据
/// </summary>

public class V2_UIRoot_JiFen_View_Node_CS : MonoBehaviour
{
    public UILabel label_xingming;
    public UILabel label_jifen;
    public UILabel label_jiangli_xiaoguo;
    public GameObject obj_hui;
    public GameObject obj_huang;
    public GameObject obj_mc_1;
    public GameObject obj_mc_2;
    public UISprite sprite_mingci;
    public UISprite sprite_mingci_1;
    public UISprite sprite_mingci_2;
    public UISprite sprite_jiangli_icon;
    public UISprite sprite_jiangli_icon_bg;

    void Start()
    {

    }

    public void Init_JiFen_Each(int mingci, string str_xm, string str_jf, bool isMy)
    {
        label_xingming.text = str_xm;
        label_jifen.text = str_jf;
        obj_huang.SetActive(isMy);
        obj_hui.SetActive(!isMy);
        // Ranks of 10 and above are split into a tens sprite and a units sprite shown under
        // obj_mc_2; rank 13 uses sprites "1" and "3". Ranks below 10 use the single sprite under
        // obj_mc_1.
        if (mingci > 9)
        {
            sprite_mingci_1.spriteName = "" + mingci / 10;
            sprite_mingci_2.spriteName = "" + mingci % 10;
            // Each digit sprite is resized to its own native size after its name changes, so that
            // digits of different widths keep their proportions.
            sprite_mingci_1.MakePixelPerfect();
            sprite_mingci_2.MakePixelPerfect();
            obj_mc_1.SetActive(false);
            obj_mc_2.SetActive(true);
        }
        else
        {
            sprite_mingci.spriteName = "" + mingci;
            sprite_mingci.MakePixelPerfect();
            obj_mc_1.SetActive(true);
            obj_mc_2.SetActive(false);
        }
    }

    public void Init_Icon(string str_icon, string str_icon_bg, string text)
    {
        sprite_jiangli_icon.spriteName = str_icon;
        sprite_jiangli_icon_bg.spriteName = str_icon_bg;
        label_jiangli_xiaoguo.text = text;
    }

    void Update()
    {

    }

    public void Click_GuiZe()
    {

    }

    public void DestroyMyself()
    {
        // This calls LoadMainMenu only; this row object itself is not destroyed here.
        GodBLL.ins.LoadMainMenu();
    }
}
