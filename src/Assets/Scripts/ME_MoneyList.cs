/*
 * Builds a row of pickups (money, energy or score) and lays it along a straight line or a cubic
 * Bezier arc, and saves or loads that layout as XML or binary. Each type has its own ItemNode list
 * under its own parent object. ShowHideListObject shows the first iNum nodes of the current list,
 * hides the rest and calls CreateNode when the list is short. UpdateListPosition then places the
 * shown nodes. In editor mode Update reruns these steps whenever iNum or type changes, while
 * UpdateInGame runs ChangeList, ShowHideListObject and UpdateListPosition in that order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using dradevan.Tools;
using dradevan.Item;

public class ME_MoneyList : MonoBehaviour
{
    //----------------------------
    public enum Type : int
    {
        /// <summary>
        /// Picks which list, parent object and prefab are used. prevType lets Update notice a
        /// change.
        /// </summary>
        Money,
        Energy,
        Score
    }
    public Type type;
    private Type prevType;
    public GameObject objMoney;
    public GameObject objEnergy;
    public GameObject objMoneyParent;
    public GameObject objEnergyParent;
    public GameObject objScoreParent;
    private List<ItemNode> listMoney = new List<ItemNode>();
    private List<ItemNode> listEnery = new List<ItemNode>();
    private List<ItemNode> listScore = new List<ItemNode>();
    /// <summary>
    /// Count last applied in editor mode; when it differs from iNum, the row is shown and hidden
    /// again.
    /// </summary>
    private int iPrevNum;
    /// <summary>
    /// Number of nodes shown and placed; editor mode clamps it to 1..30.
    /// </summary>
    public int iNum = 8;
    /// <summary>
    /// Forward length of the row, before fScaleOfLength is applied. fHeight is the peak height of
    /// the arc.
    /// </summary>
    public float fBaseLength = 8;
    public float fHeight = 3.5f;
    /// <summary>
    /// Sideways shift reached at the far end of the row; nodes in between are shifted in proportion
    /// to their forward distance.
    /// </summary>
    public float fHorizonMove;
    //----------------------------
    //编辑样子
    //两点一条线
    public enum Enum_ListType : int
    {
        StrightLine,
        Bridge,
        HalfBridge,
        InversehalfBridge
    }
    /// <summary>
    /// StrightLine spaces nodes evenly. Bridge rises from the start to fHeight at the midpoint and
    /// falls back to the far end. HalfBridge rises from the start to fHeight at the far end.
    /// InversehalfBridge puts node 0 on the ground at the far end and the last node at fHeight
    /// above the start.
    /// </summary>
    public Enum_ListType eListType = Enum_ListType.Bridge;
    [HideInInspector]
    public float fScaleOfLength = 1;
    /// <summary>
    /// fPtControl2 sets the first Bezier control point's height as a fraction of fHeight.
    /// fPtControl3 sets how far back from the end, as a fraction of the length, the second control
    /// point sits.
    /// </summary>
    public float fPtControl2 = 0.5f;
    public float fPtControl3 = 0.6f;

    // Use this for initialization
    void Start()
    {

    }
    
    void OnSpawned()
    {
        // Matching prevType stops the first editor Update from treating the type as changed. The
        // one node created here is not counted in iNum.
        prevType = type;
        CreateNode(false);
    }
    
    void OnDespawned()
    {
        // Every node not already being deleted is returned to the buffer. Walking from the end
        // keeps the remaining indices valid if a node removes itself from the list during
        // AddToBuffer. The lists are then cleared and iNum reset to 0.
        int i = 0;
        i = listMoney.Count-1;
        for (; i >= 0; i--)
        {
            if (listMoney[i].enumDeleteState == Enum_DeleteState.None)
            {
                listMoney[i].AddToBuffer(true);
            }
        }
        i = listEnery.Count - 1;
        for (; i >= 0; i--)
        {
            if (listEnery[i].enumDeleteState == Enum_DeleteState.None)
            {
                listEnery[i].AddToBuffer(true);
            }
        }
        i = listScore.Count - 1;
        for (; i >= 0; i--)
        {
            if (listScore[i].enumDeleteState == Enum_DeleteState.None)
            {
                listScore[i].AddToBuffer(true);
            }
        }
        listScore.Clear();
        listMoney.Clear();
        listEnery.Clear();
        iNum = 0;
    }

    void CreateNode(bool addNum)
    {
        GameObject origObj = null;
        GameObject objParent = null;
        List<ItemNode> listToAdd = null;
        Transform objItemPrefab =null;
        switch (type)
        {
            case Type.Money:
                // In the Enum_StageMode.欢乐无尽 stage mode, a money row uses the score prefab. Money
                // and energy nodes add to GodBLL's per-stage counters; score nodes do not.
                if (ConstValue.attrStageMode == Enum_StageMode.欢乐无尽)
                {
                    objItemPrefab = ObjectManager.LoadPrefab("Item", "Item_Score");
                }
                else
                {
                    objItemPrefab = ObjectManager.LoadPrefab("Item", "Item_Money");
                }
                objParent = objMoneyParent;
                listToAdd = listMoney;
                GodBLL.iJinBi_InStage += 1;
                break;
            case Type.Energy:
                objItemPrefab = ObjectManager.LoadPrefab("Item", "Item_Energy");
                objParent = objEnergyParent;
                listToAdd = listEnery;
                GodBLL.iNengLiang_InStage += 1;
                break;
            case Type.Score:
                objItemPrefab = ObjectManager.LoadPrefab("Item", "Item_Score");
                objParent = objScoreParent;
                listToAdd = listScore;
                break;
        }

        if (objItemPrefab != null)
        {
            origObj = objItemPrefab.gameObject;
        }
        if (origObj != null)
        {
            GameObject obj = null;
            obj = origObj;
            obj.SetActive(true);
            obj.transform.parent = objParent.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            // The name is the node's index before it is added, padded to three digits, so the
            // fourth node is named "003".
            obj.name= listToAdd.Count.ToString("000");
            ItemNode itemScript = obj.GetComponent<ItemNode>();
            if (itemScript != null)
            {
                listToAdd.Add(itemScript);
                // When the node is deleted, DestroyListNode takes it out of the list.
                itemScript.OnDeleItemHuXing = this.DestroyListNode;
            }
            // ShowHideListObject passes true here, but it sets iNum to showNum itself afterwards.
            if (addNum)
            {
                iNum++;
            }
        }
    }

    void DestroyListNode(ItemNode node)
    {
        // Uses the list for the current type; Remove does nothing if the node is not in it.
        List<ItemNode> list = GetList();
        if (list != null)
        {
            list.Remove(node);
        }
    }

    List<ItemNode> GetList()
    {
        List<ItemNode> list = null;
        switch (type)
        {
            case Type.Energy:
                list = listEnery;
                break;
            case Type.Money:
                list = listMoney;
                break;
            case Type.Score:
                list = listScore;
                break;
        }
        return list;
    }

    void ShowHideListObject(int showNum)
    {
        // Example: with 5 nodes and showNum 3, nodes 3 and 4 are hidden; with showNum 8, all 5 are
        // shown and 3 more are created.
        List<ItemNode> list = GetList();

        //显示要显示数量
        for (int i = 0; i < list.Count; i++)
        {
            if (i < showNum)
            {
                list[i].gameObject.SetActive(true);
            }
            else
            {
                list[i].gameObject.SetActive(false);
            }
        }

        //列表不足，额外创建
        if (list.Count < showNum)
        {
            int addNum = showNum - list.Count;
            for (int i = 0; i < addNum; i++)
            {
                CreateNode(true);
            }
        }
        iNum = showNum;
    }
    // Update is called once per frame
    void Update()
    {
        if (ConstValue.isEditorModel)
        {
            // Clamped each frame, so the editor row always has 1 to 30 nodes.
            iNum = Mathf.Clamp(iNum, 1, 30);
            if (iPrevNum != iNum)
            {
                ShowHideListObject(iNum);
                iPrevNum = iNum;
            }
            if (prevType != type)
            {
                // The parents are switched first so the new list appears under its active parent;
                // its count is then matched to iNum.
                ChangeList();
                ShowHideListObject(iNum);
                prevType = type;
            }
            UpdateListPosition();
        }
    }

    void ChangeList()
    {
        switch (type)
        {
            case Type.Energy:
                objScoreParent.SetActive(false);
                objMoneyParent.SetActive(false);
                objEnergyParent.SetActive(true);
                break;
            case Type.Money:
                objScoreParent.SetActive(false);
                objMoneyParent.SetActive(true);
                objEnergyParent.SetActive(false);
                break;
            case Type.Score:
                objScoreParent.SetActive(true);
                objMoneyParent.SetActive(false);
                objEnergyParent.SetActive(false);
                break;
        }
    }

    void UpdateListPosition()
    {
        List<ItemNode> list = null;
        switch (type)
        {
            case Type.Energy:
                list = listEnery;
                break;
            case Type.Money:
                list = listMoney;
                break;
            case Type.Score:
                list = listScore;
                break;
        }
        // The list must hold at least iNum nodes. With fewer than two nodes the method returns,
        // because spacing divides by num - 1.
        int num = iNum;
        if (num <= 1)
        {
            return ;
        }
        Vector3 posStart = Vector3.zero;
        Vector3 dirUp = Vector3.up;
        Vector3 dirFoward = Vector3.forward * fScaleOfLength;
        int i;
        switch (eListType)
        {
            case Enum_ListType.StrightLine:
                for (i = 0; i < num; i++)
                {
                    // Example: num 5, fBaseLength 8, scale 1 gives z = 0, 2, 4, 6, 8.
                    list[i].transform.localPosition = posStart + dirFoward * fBaseLength * i / (num - 1);
                }
                break;
            case Enum_ListType.Bridge:
                for (i = 0; i < num; i++)
                {
                    // With 5 nodes, t = 0, 0.25 and 0.5 map to 0, 0.5 and 1 on the rising half. t
                    // = 0.75 and 1 map to 0.5 and 0 on the falling half, which is traced back from
                    // the far end.
                    float t = (float)i / (float)(num - 1);
                    if (t <= 0.5f)
                    {
                        list[i].transform.localPosition = GetPosAtT(t * 2, posStart, dirUp, dirFoward / 2);
                    }
                    else
                    {
                        list[i].transform.localPosition = GetPosAtT((1 - t) * 2, posStart + dirFoward * fBaseLength, dirUp, -dirFoward / 2);
                    }
                }
                break;
            case Enum_ListType.HalfBridge:
                for (i = 0; i < num; i++)
                {
                    float t = (float)i / (float)(num - 1);
                    list[i].transform.localPosition = GetPosAtT(t, posStart, dirUp, dirFoward);
                }
                break;
            case Enum_ListType.InversehalfBridge:
                for (i = 0; i < num; i++)
                {
                    float t = (float)i / (float)(num - 1);
                    list[i].transform.localPosition = GetPosAtT(t, posStart + dirFoward * fBaseLength, dirUp, -dirFoward);
                }
                break;
        }
        //偏移
        Vector3 dirHor = Vector3.right;
        for (i = 0; i < num; i++)
        {
            float distanceForward = Vector3.Dot(list[i].transform.localPosition - posStart, Vector3.forward);
            // Example: fHorizonMove 2 and a node at z 4 of a length of 8 give ratio 0.5, so the
            // node moves 1 unit to the right.
            float ratio = (distanceForward / (fBaseLength * fScaleOfLength));
            float tempMove = fHorizonMove * ratio;
            list[i].transform.localPosition += dirHor * tempMove;
        }
    }

    public string GetListNodePrefabName()
    {
        List<ItemNode> list = null;
        switch (type)
        {
            case Type.Energy:
                list = listEnery;
                break;
            case Type.Money:
                list = listMoney;
                break;
            case Type.Score:
                list = listScore;
                break;
        }
        // Returns the prefab name of the first node in the current list, or an empty string when
        // the list is empty.
        if (list.Count == 0)
        {
            return string.Empty;
        }
        return list[0].strPrefabName;
    }

    Vector3 GetPosAtT(float fT,Vector3 posStart, Vector3 dirUp, Vector3 dirFoward)
    {
        Vector3 cur_point, C_1, C_2, C_3;
        // The cubic Bezier runs from posStart to C_3, which is fHeight up and fBaseLength along
        // dirFoward. C_1 sits straight above the start at fHeight * fPtControl2, for example 1.75
        // with 3.5 and 0.5. C_2 is at full height, fPtControl3 of the length back from the end. fT
        // 0 gives posStart and fT 1 gives C_3.
        C_1 = posStart + dirUp * fHeight * fPtControl2;
        C_2 = posStart + dirUp * fHeight + dirFoward * fBaseLength - dirFoward * fBaseLength * fPtControl3;
        C_3 = posStart + dirUp * fHeight + dirFoward * fBaseLength;
        cur_point = (1 - fT) * (1 - fT) * (1 - fT) * posStart;
        cur_point += 3 * (1 - fT) * (1 - fT) * fT * C_1;
        cur_point += 3 * (1 - fT) * fT * fT * C_2;
        cur_point += fT * fT * fT * C_3;
        return cur_point;
    }

    public void Serialize(XmlDocument doc, XmlElement root)
    {       
        // Writes one Node element tagged Type="ME_MoneyList", with the layout as attributes.
        // Floats use the current culture's format, which Deserialize's float.Parse also expects.
        XmlElement nodeLevel = doc.CreateElement("Node");  //创建关卡

        XmlAttribute attrNodeType = doc.CreateAttribute("Type");
        attrNodeType.Value = "ME_MoneyList";
        nodeLevel.Attributes.Append(attrNodeType);

        XmlAttribute attrListType = doc.CreateAttribute("ListType");
        attrListType.Value = type.ToString();
        nodeLevel.Attributes.Append(attrListType);

        XmlAttribute attrEdtiorNum = doc.CreateAttribute("Num");
        attrEdtiorNum.Value = iNum.ToString();
        nodeLevel.Attributes.Append(attrEdtiorNum);
        XmlAttribute attrEdtiorBaseLength = doc.CreateAttribute("fBaseLength");
        attrEdtiorBaseLength.Value = fBaseLength.ToString();
        nodeLevel.Attributes.Append(attrEdtiorBaseLength);
        XmlAttribute attrEdtiorHeight = doc.CreateAttribute("fHeight");
        attrEdtiorHeight.Value = fHeight.ToString();
        nodeLevel.Attributes.Append(attrEdtiorHeight);

        XmlAttribute attrEnum_ListType = doc.CreateAttribute("Enum_ListType");
        attrEnum_ListType.Value = eListType.ToString();
        nodeLevel.Attributes.Append(attrEnum_ListType);
        XmlAttribute attrfScaleOfLength = doc.CreateAttribute("fScaleOfLength");
        attrfScaleOfLength.Value = fScaleOfLength.ToString();
        nodeLevel.Attributes.Append(attrfScaleOfLength);
        XmlAttribute attrfPtControl2 = doc.CreateAttribute("fPtControl2");
        attrfPtControl2.Value = fPtControl2.ToString();
        nodeLevel.Attributes.Append(attrfPtControl2);
        XmlAttribute attrfPtControl3 = doc.CreateAttribute("fPtControl3");
        attrfPtControl3.Value = fPtControl3.ToString();
        nodeLevel.Attributes.Append(attrfPtControl3);
        XmlAttribute attrfHorizonMove = doc.CreateAttribute("fHorizonMove");
        attrfHorizonMove.Value = fHorizonMove.ToString();
        nodeLevel.Attributes.Append(attrfHorizonMove);
        root.AppendChild(nodeLevel);
    }

    public void Deserialize(XmlElement root, float version)
    {
        string str;
        // All attributes except fHorizonMove are required: a missing one makes Parse throw. A
        // missing fHorizonMove keeps the current value.
        str = root.GetAttribute("ListType");
        type = (Type)System.Enum.Parse(typeof(Type), str);
        
        str = root.GetAttribute("Num");
        iNum = int.Parse(str);

        str = root.GetAttribute("fBaseLength");
        fBaseLength = float.Parse(str);

        str = root.GetAttribute("fHeight");
        fHeight = float.Parse(str);

        str = root.GetAttribute("Enum_ListType");
        eListType = (Enum_ListType)System.Enum.Parse(typeof(Enum_ListType), str);

        str = root.GetAttribute("fScaleOfLength");
        fScaleOfLength = float.Parse(str);
        // A negative stored scale is read as scale 1 with the InversehalfBridge curve.
        if (fScaleOfLength < 0)
        {
            fScaleOfLength = 1;
            eListType = Enum_ListType.InversehalfBridge;
        }

        str = root.GetAttribute("fPtControl2");
        fPtControl2 = float.Parse(str);

        str = root.GetAttribute("fPtControl3");
        fPtControl3 = float.Parse(str);

        if (root.HasAttribute("fHorizonMove"))
        {
            str = root.GetAttribute("fHorizonMove");
            fHorizonMove = float.Parse(str);
        }
        // Shows the right parent and node count, then enables the component. Positions are set
        // later by editor-mode Update or by UpdateInGame.
        ChangeList();
        ShowHideListObject(iNum);
        enabled = true;
    }

    public void SerializeStream(System.IO.BinaryWriter writer)
    {
        byte by;
        by = (byte)type;
        // Byte order is type, iNum, fBaseLength, fHeight, eListType, fPtControl2, fPtControl3,
        // fHorizonMove, and any reader must match it. iNum is cast to a byte, so only its low 8
        // bits are kept (300 becomes 44).
        writer.Write(by);

        writer.Write((byte)iNum);
        writer.Write(fBaseLength);
        writer.Write(fHeight);

        by = (byte)eListType;
        writer.Write(by);
        writer.Write(fPtControl2);
        writer.Write(fPtControl3);
        writer.Write(fHorizonMove);
    }

    public void UpdateInGame()
    {       
        // Full refresh in the required order: activate the parent, match the count, then place the
        // nodes.
        ChangeList();
        ShowHideListObject(iNum);
        UpdateListPosition();
    }
}
