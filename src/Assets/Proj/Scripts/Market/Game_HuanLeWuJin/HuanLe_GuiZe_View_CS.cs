/*
 * Shows the rules text: each string becomes its own label prefab under objPanel, named with a
 * 1-based index. The UIGrid is then enabled and repositioned once all labels exist. Click_X closes
 * the view.
 */
using UnityEngine;
using dradevan.Tools;

public class HuanLe_GuiZe_View_CS : MonoBehaviour 
{

    public GameObject objPanel;
    public UIGrid grid;

    string[] data = new string[]{"1、欢乐无尽模式在记忆模式之后有可能产出欢乐点获得加倍道具。游戏越后期所得到的欢乐点将越多。" ,
                                "2、欢乐无尽中只能使用特殊的欢乐复活进行复活。欢乐复活只能在联网状态下进行购买。" ,
                                "3、欢乐无尽每天限制进入2次，活动期间内凌晨5点刷新次数。" ,
                                "4、欢乐无尽模式在游戏中得到的欢乐点能够兑换实物奖励。但在活动结束后所有欢乐点都将清空。不会累积到下次活动。" ,
                                "5、为了防止一些作弊玩家对游戏造成极大地财产损失欢乐无尽必须在联网登陆状态下才能进行游戏。" ,
                                "6、玩家需要正确的上传获奖相关信息才有可能正确的得到相应奖励。" ,
                                "7、欢乐无尽模式兑换的奖励将有客服工作人员专门联系。请勿专门联系客服人员减缓工作进度。" ,
                                "8、活动以一个自然周作为一次发放奖励周期。原则上一周时间完成所有奖励发放的信息确认并发放对应奖励。" ,
                                "9、与主持人共进晚餐所产生的路费以及餐费由兑换者承担。"};

	// Use this for initialization
	void Start () 
    {
        Init(data);
	}

    /// <summary>
    /// 初始化规则说明
    /// </summary>
    void Init(string[] data)
    {
        int startX = -300;
        int startY = 308;
        // Because offY starts at -60, the first label's y is 308 + 60 = 368. After it, offY grows
        // by each label's height, so every label moves down by the height of the one above.
        int offY = -60;

        for (int i = 0; i < data.Length; i++)
        {
            string strPrefabName = "HuanLe_GuiZe_LabelNode";
            string strPath = ConstTools.GetPrefabPath(strPrefabName, Enum_PrefabType.UI);
            GameObject go = Resources.Load(strPath) as GameObject;
            GameObject obj = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;

            int iTag = i + 1;
            obj.transform.parent = objPanel.transform;
            obj.transform.name = strPrefabName + "_" + iTag;
            obj.transform.localScale = Vector3.one;

            UILabel label = obj.transform.GetComponent<UILabel>();
            label.text = data[i];
            // The font size is set before label.height is read below, so the height reflects the
            // 28-point text.
            label.fontSize = 28;
            obj.transform.localPosition = new Vector3(startX, startY - offY, 0);
            offY += label.height;

            BoxCollider box = obj.transform.GetComponent<BoxCollider>();
            // Every label gets the same 680 by 120 collider, whatever its text height.
            box.size = new Vector3(680, 120, 0);
            
        }

        grid.enabled = true;
        grid.Reposition();

    }
    public void Click_X()
    {
        DestroyImmediate(gameObject);
    }

}
