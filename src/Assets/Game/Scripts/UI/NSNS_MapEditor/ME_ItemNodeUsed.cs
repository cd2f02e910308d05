/*
 * Represents one placed item in an edited map and converts it to and from save data. Awake gives
 * each new instance an id and name from a static counter; Start and Deserialize copy the item type
 * from an ItemNode, and Update keeps the item on its lane and refreshes two inspector-only text
 * fields. Serialize writes XML attributes plus child Collider elements, SerializeStream writes a
 * compact binary record, and the static Deserialize rebuilds an instance from XML using prefabs
 * found through ME_ItemListManager.GetPrefab. Event targets are saved as ids, so after loading,
 * FindEventTarget must be called with all loaded nodes to turn those ids back into references.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Linq;
using System.Text;
using dradevan.Item;
using dradevan.Tools;
using UnityEngine;
using dradevan.Common;
using System;

/*
 * 已被使用的物体(实例)
 */
public class ME_ItemNodeUsed : MonoBehaviour 
{
	/// <summary>
	/// Lane of the item; Update pins the local x to -2.6667, 0 or 2.6667 for Left, Middle or Right,
	/// and None leaves x untouched.
	/// </summary>
	public enum Enum_Road
	{
		None = 0,
		Left,
		Middle,
		Right,
	}
	
	/// <summary>
	/// Counter shared by every instance; each Awake takes the current value and then advances it by
	/// one.
	/// </summary>
	public static int iIndex = 0;
	/// <summary>
	/// Indexed by the integer value of triggerEffectType in Update, so entry n labels effect type
	/// n; this array and arrTriggerIndexType each hold 27 entries and must stay parallel.
	/// </summary>
	public static string[] arrTriggerType = { 
		"无", 
		"摄像机停止", 
		"显示胜利界面", 
		"触发BOSS模式", 
		"条件触发器", 
		"退出幻境", 
		"教学基础操作", 
		"教学结束开启操作", 
		"增加怒气", 
		"显示对话", 
		"完成教学", 
		"设置TimeScale", 
		"暂停游戏", 
		"显示弹幕", 
		"显示QTE", 
		"QTE吃箭头(无用)" , 
		"屏蔽接力" , 
		"允许接力" , 
		"不可用,否则出错" , 
		"教学-暂停游戏" , 
		"QTE胜利后显示",
		"教学-记录仪",
		"开启手势模式",
		"关闭手势模式",
		"强制进入结算界面",
		"QTE结束",
		"禁用该类型"
	};
	/// <summary>
	/// For the effect type at the same index, describes what iTriggerEffectIndex holds; read only
	/// to fill strTriggerIndexType.
	/// </summary>
	private static string[] arrTriggerIndexType = { 
		"无", 
		"无", 
		"无", 
		"Boss ID", 
		"触发器ID", 
		"无", 
		"动作ID", 
		"无", 
		"怒气增加量",
		"对话ID", 
		"无",
		"TimeScale值(100倍)",
		"无",
		"弹幕ID",
		"QTE难度",
		"无",
		"无",
		"无",
		"无",
		"无",
		"无",
		"无",
		"无",
		"无",
		"无",
		"无",
		"无"
	};
	
	public string strName;
	public GameObject objTrigger;
	public dradevan.Item.Enum_ItemTriggerEffectType triggerEffectType; //触发效果
	public int iTriggerEffectIndex; //触发效果索引
	public string strTriggerType = string.Empty; //方便在Inspector面板查看用的……
	public string strTriggerIndexType = string.Empty; //方便在Inspector面板查看用的……
	public Enum_Road road;
	public int id;
	/// <summary>
	/// Set through SetPrefabName, which also derives isMoveableItem; saved as PrefabName so
	/// Deserialize can find the prefab again.
	/// </summary>
	private string strPrefabName; //Prefab名字
	public string prefabName
	{
		get
		{
			return strPrefabName;
		}
	}
	[HideInInspector]
	public Enum_ItemType type;
	public bool isAbleMove; //是否可以移动
	public float fMoveSpeed; //移动速度
	[HideInInspector]
	public int iGroupIndex; //是哪一个组的(3-15)
	[HideInInspector]
	public bool isMoveableItem; //是否有Move效果
	
	//一以下是触发所用的相关值需要修改的
	public List<ME_ItemNodeUsed> listEventTarget = new List<ME_ItemNodeUsed>(); //触发后会设置hide/enable的Item处理
	//二以下是一加载，load时使用的临时值
	List<int> listTempEventTargetID = new List<int>();
	
	/// <summary>
	/// Names the object with the id padded to six digits, e.g. counter 42 gives id 42 and name
	/// "000042". Deserialize may later replace id and strName from saved attributes.
	/// </summary>
	void Awake()
	{
		id = iIndex;
		name = iIndex.ToString("000000");
		strName = name;
		iIndex++;
	}
	
	// Use this for initialization
	void Start () 
	{
		// The item type comes from an ItemNode on this object or, failing that, from one on its
		// first child.
		ItemNode itemNode = GetComponent<ItemNode>();
		if(itemNode)
		{
			string strType = itemNode.type.ToString();
			type = itemNode.type;
			switch(itemNode.type)
			{
			// Only colliders cache the Triggers child here, because Serialize and SerializeStream
			// read its children.
			case Enum_ItemType.Collider:
				SetTriggerObject();
				break;
			}
		}
		else
		{
			Transform tran = this.transform.GetChild(0);
			if(tran)
			{
				itemNode = tran.GetComponent<dradevan.Item.ItemNode>();
				if(itemNode)
				{
					string strType = itemNode.type.ToString();
					type = itemNode.type;
				}
			}
		}
	}
	
	void Update()
	{
		// Runs every frame, so a lane overrides any x set by moving the object in the editor.
		switch(road)
		{
		case Enum_Road.Left:
			SetPosition(-2.6667f);
			break;
		case Enum_Road.Middle:
			SetPosition(0);
			break;
		case Enum_Road.Right:
			SetPosition(2.6667f);
			break;
		}
		
		strTriggerType = arrTriggerType[(int)triggerEffectType];
		strTriggerIndexType = arrTriggerIndexType[(int)triggerEffectType];
	}
	
	void SetTriggerObject()
	{
		// Caches the direct child named Triggers, whose children carry the BoxColliders that are
		// saved and loaded.
		objTrigger = transform.FindChild("Triggers").gameObject;
	}
	
	void SetPosition(float x)
	{
		Vector3 pos = this.transform.localPosition;
		pos.x = x;
		this.transform.localPosition = pos;
	}
	
	public void SetPrefabName(string prefabName)
	{
		this.strPrefabName = prefabName;
		// True when the prefab name contains "_Move" anywhere, e.g. "Stone_Move" gives true and
		// "Stone" gives false.
		this.isMoveableItem = !(this.strPrefabName.IndexOf("_Move") == -1);
	}

	private void SaveCollider(XmlDocument doc, XmlElement root, GameObject obj)
	{
		// Writes the box collider's center and size as six attributes on the given element; obj
		// must carry a BoxCollider.
		BoxCollider collider = (BoxCollider)obj.collider;
		XmlAttribute attr = doc.CreateAttribute("ColliderX");
		attr.Value = collider.center.x.ToString();
		root.Attributes.Append(attr);
		attr = doc.CreateAttribute("ColliderY");
		attr.Value = collider.center.y.ToString();
		root.Attributes.Append(attr);
		attr = doc.CreateAttribute("ColliderZ");
		attr.Value = collider.center.z.ToString();
		root.Attributes.Append(attr);
		attr = doc.CreateAttribute("ColliderSizeX");
		attr.Value = collider.size.x.ToString();
		root.Attributes.Append(attr);
		attr = doc.CreateAttribute("ColliderSizeY");
		attr.Value = collider.size.y.ToString();
		root.Attributes.Append(attr);
		attr = doc.CreateAttribute("ColliderSizeZ");
		attr.Value = collider.size.z.ToString();
		root.Attributes.Append(attr);
	}

	private void LoadCollider(XmlElement root)
	{
		// Finds the Triggers child if Start has not cached it yet.
		if(!objTrigger)
		{
			SetTriggerObject();
		}
		Transform child = objTrigger.transform.GetChild(0);
		if(!child) return;
		// Only the first Collider element is read and it is applied to the first child of
		// Triggers; all six attributes must be present and parse as floats.
		XmlNodeList nodelist = root.SelectNodes("Collider");
		if(nodelist.Count >= 1)
		{
			XmlElement element = nodelist[0] as XmlElement;
			Vector3 vec;
			vec = new Vector3();
			Vector3 vec2;
			vec2 = new Vector3();
			vec.x = float.Parse(element.GetAttribute("ColliderX"));
			vec.y = float.Parse(element.GetAttribute("ColliderY"));
			vec.z = float.Parse(element.GetAttribute("ColliderZ"));
			vec2.x = float.Parse(element.GetAttribute("ColliderSizeX"));
			vec2.y = float.Parse(element.GetAttribute("ColliderSizeY"));
			vec2.z = float.Parse(element.GetAttribute("ColliderSizeZ"));

			BoxCollider collider = (BoxCollider)child.collider;
			if(collider != null)
			{
				collider.center = vec;
				collider.size = vec2;
			}
		}
	}

	/// <summary>
	/// Gets the list target data.
	/// 多个ItemNodeUsed用"|"分隔开.
	/// </summary>
	/// <returns>The list target data.</returns>
	string GetListTargetData()
	{
		// An empty list gives an empty string; null entries are skipped without leaving a
		// separator, e.g. targets with ids 5, null, 12 give "5|12".
		if(listEventTarget.Count == 0)
			return string.Empty;
		StringBuilder sb = new StringBuilder();
		for(int i = 0; i < listEventTarget.Count; i++)
		{
			if(listEventTarget[i] == null) continue;
			if(sb.Length > 0)
			{
				sb.Append('|');
			}
			sb.Append(listEventTarget[i].id);
		}
		return sb.ToString();
	}
	
	void SetDataToListTarget(string data)
	{
		// Stores ids only; FindEventTarget later turns them into references. Null or empty data
		// leaves the list empty, and each piece must parse as an int.
		listTempEventTargetID.Clear();
		if(string.IsNullOrEmpty(data))
			return;
		string[] arr = data.Split('|');
		for(int i = 0; i < arr.Length; i++)
		{
			listTempEventTargetID.Add(int.Parse(arr[i]));
		}
	}

	public void FindEventTarget(List<ME_ItemNodeUsed> list)
	{
		// Must run after every node is loaded, since a target may come later in the file than its
		// trigger. Clearing first means effect types other than ShowAfterQteWin end with an empty
		// list, and ids with no matching node are dropped.
		listEventTarget.Clear();
		ME_ItemNodeUsed node;
		switch(triggerEffectType)
		{
		case Enum_ItemTriggerEffectType.ShowAfterQteWin:
			for(int i = 0; i < listTempEventTargetID.Count; i++)
			{
				node = list.FirstOrDefault(n => n.id == listTempEventTargetID[i]);
				if(node != null)
				{
					listEventTarget.Add(node);
				}
			}
			break;
		}
	}

	public void Serialize(XmlDocument doc, XmlElement root)
	{
		// Writes this item onto root; gesture data goes out only for ZhangAi_Gesture items with an
		// ItemGestureManager, and trigger data only for Collider items.
		XmlAttribute attr = doc.CreateAttribute("ClassType");
		attr.Value = "ME_ItemNodeUsed"; //因为反序列化在根下面都用同一个处理函数, 因此需要区分, 不然MapEditorScene存储的反序列化不来
		root.Attributes.Append(attr);
		attr = doc.CreateAttribute("id");
		attr.Value = this.id.ToString();
		root.Attributes.Append(attr);
		attr = doc.CreateAttribute("Name");
		attr.Value = strName;
		root.Attributes.Append(attr);
		attr = doc.CreateAttribute("Road");
		attr.Value = road.ToString();
		root.Attributes.Append(attr);
		attr = doc.CreateAttribute("PrefabName");
		attr.Value = this.strPrefabName;
		root.Attributes.Append(attr);
		attr = doc.CreateAttribute("AbleMove");
		attr.Value = this.isAbleMove.ToString();
		root.Attributes.Append(attr);
		attr = doc.CreateAttribute("MoveSpeed");
		attr.Value = this.fMoveSpeed.ToString();
		root.Attributes.Append(attr);
		
		ItemNode itemNode = this.GetComponent<ItemNode>();
		if(itemNode != null && itemNode.type == Enum_ItemType.ZhangAi_Gesture)
		{
			var gestureManager = this.GetComponent<ItemGestureManager>();
			if(gestureManager != null)
			{
				attr = doc.CreateAttribute("gestureData");
				attr.Value = gestureManager.GetData_lstRank();
				root.Attributes.Append(attr);
			}
		}

		// Position is saved in world space and rotation in local space, which is how Deserialize
		// applies them.
		ME_ItemCopyTools.SavePosition(doc, root, this.transform.position);
		ME_ItemCopyTools.SaveRotation(doc, root, this.transform.localRotation);
		
		if(type == Enum_ItemType.Collider)
		{
			attr = doc.CreateAttribute("TriggerEffectIndex");
			attr.Value = iTriggerEffectIndex.ToString();
			root.Attributes.Append(attr);
			attr = doc.CreateAttribute("TriggerEffectType");
			attr.Value = triggerEffectType.ToString();
			root.Attributes.Append(attr);
			
			switch(triggerEffectType)
			{
			case Enum_ItemTriggerEffectType.ShowAfterQteWin:
				attr = doc.CreateAttribute("EventTargetID");
				attr.Value = GetListTargetData();
				root.Attributes.Append(attr);
				break;
			}

			// One Collider element per trigger child, each tagged with its Index; LoadCollider
			// reads back only the first.
			int iChildCount = objTrigger.transform.childCount;
			for(int i = 0; i < iChildCount; i++)
			{
				XmlElement root2 = doc.CreateElement("Collider");
				attr = doc.CreateAttribute("Index");
				attr.Value = i.ToString();
				root2.Attributes.Append(attr);
				Transform child = objTrigger.transform.GetChild(i);
				SaveCollider(doc, root2, child.gameObject);
				root.AppendChild(root2);
			}
		}
		
		// ME_EventUsed writes onto the same element, so Deserialize reads its data from root.
		ME_EventUsed eventUsed = this.transform.GetComponent<ME_EventUsed>();
		if(eventUsed)
		{
			eventUsed.Serialize(doc, root);
		}
	}

	public void SerializeStream(BinaryWriter writer)
	{
		// Binary layout in order: short id, length-prefixed prefab name, bool, float speed, three
		// position floats, four rotation floats, a byte count of gesture ranks followed by one
		// byte per rank (a single 0 when no gesture data), a bool collider flag, the collider
		// block, then the event block. A reader must follow exactly this order. The short cast
		// keeps only the low 16 bits, so ids above 32767 change.
		writer.Write((short)id);
		writer.Write(strPrefabName);
		writer.Write(isAbleMove);
		writer.Write(fMoveSpeed);
		
		writer.Write(this.transform.position.x);
		writer.Write(this.transform.position.y);
		writer.Write(this.transform.position.z);
		writer.Write(this.transform.localRotation.x);
		writer.Write(this.transform.localRotation.y);
		writer.Write(this.transform.localRotation.z);
		writer.Write(this.transform.localRotation.w);
		
		var itemNode = this.GetComponent<ItemNode>();
		bool bGestureFound = false;
		if(itemNode != null && itemNode.type == Enum_ItemType.ZhangAi_Gesture)
		{
			var gestureManager = this.GetComponent<ItemGestureManager>();
			if(gestureManager != null)
			{
				// Counts and ranks are cast to byte, so values above 255 wrap.
				writer.Write((byte)gestureManager.lstRank.Count);
				for(int i = 0; i < gestureManager.lstRank.Count; i++)
				{
					writer.Write((byte)gestureManager.lstRank[i]);
				}

				bGestureFound = true;
			}
		}

		if(!bGestureFound)
		{
			writer.Write((byte)0);
		}

		// Collider block: short effect index, effect type name, center and size of the first
		// trigger child's BoxCollider, then a flag byte, 1 followed by a short count and short
		// target ids for ShowAfterQteWin, 0 otherwise.
		bool bColliderFound = type == Enum_ItemType.Collider;
		writer.Write(bColliderFound);
		if(bColliderFound)
		{
			writer.Write((short)iTriggerEffectIndex);
			writer.Write(triggerEffectType.ToString());
			
			Transform child = objTrigger.transform.GetChild(0);
			BoxCollider collider = (BoxCollider)child.collider;
			writer.Write(collider.center.x);
			writer.Write(collider.center.y);
			writer.Write(collider.center.z);
			writer.Write(collider.size.x);
			writer.Write(collider.size.y);
			writer.Write(collider.size.z);

			switch(triggerEffectType)
			{
			case Enum_ItemTriggerEffectType.ShowAfterQteWin:
				{
					const byte cFlag = 1;
					writer.Write(cFlag);

					writer.Write((short)listEventTarget.Count);
					for(int i = 0; i < listEventTarget.Count; i++)
					{
						writer.Write((short)listEventTarget[i].id);
					}
				}
				break;
			default:
				{
					const byte cFlag = 0;
					writer.Write(cFlag);
				}
				break;
			}
		}

		// The event block is written only when ME_EventUsed is present and has no leading flag:
		// bool isStartHide, sbyte event count, then a short index per event.
		var eventUsed = this.transform.GetComponent<ME_EventUsed>();
		if(eventUsed)
		{
			writer.Write(eventUsed.isStartHide);
			writer.Write((sbyte)eventUsed.listEvent.Count);
			for(int i = 0; i < eventUsed.listEvent.Count; i++)
			{
				writer.Write((short)eventUsed.listEvent[i].iIndex);
			}
		}
	}

	public static GameObject Deserialize(XmlElement root, GameObject objParent, float version)
	{
		// Returns null when a prefab name is given but not found; an empty name gives a bare new
		// GameObject. The caller passes the file version, which gates the Name, ObjName and
		// gestureData attributes.
		string strClassType = root.GetAttribute("ClassType");
		string strPrefabName = root.GetAttribute("PrefabName");
		GameObject objWork = null;
		if(string.IsNullOrEmpty(strPrefabName))
		{
			objWork = new GameObject();
		}
		else
		{
			GameObject obj = ME_ItemListManager.GetPrefab(strPrefabName);
			if(obj)
			{
				objWork = Instantiate(obj) as GameObject;
			}
			else
			{
				dradevan.Tools.Debug.Log("objPrefab is null");
				return null;
			}
		}
		objWork.transform.parent = objParent.transform;
		objWork.transform.localScale = Vector3.one;
		// On an active object AddComponent runs Awake, which takes a counter value; the id
		// attribute, when present, replaces it below.
		ME_ItemNodeUsed node = objWork.AddComponent<ME_ItemNodeUsed>() as ME_ItemNodeUsed;
		// Name is read only from version 1.13 on; older files keep the name Awake generated.
		if(version >= 1.13f)
			node.strName = root.GetAttribute("Name");
		node.SetPrefabName(strPrefabName);
		if(root.HasAttribute("TriggerEffectIndex"))
		{
			node.iTriggerEffectIndex = int.Parse(root.GetAttribute("TriggerEffectIndex"));
		}
		if(root.HasAttribute("TriggerEffectType"))
		{
			string strType = root.GetAttribute("TriggerEffectType");
			node.triggerEffectType = (Enum_ItemTriggerEffectType)Enum.Parse(typeof(Enum_ItemTriggerEffectType), strType);
		}
		// MoveSpeed is read only together with AbleMove, so both must be present.
		if(root.HasAttribute("AbleMove"))
		{
			node.isAbleMove = bool.Parse(root.GetAttribute("AbleMove"));
			node.fMoveSpeed = float.Parse(root.GetAttribute("MoveSpeed"));
		}
		if(root.HasAttribute("id"))
		{
			node.id = int.Parse(root.GetAttribute("id"));
		}
		Vector3 pos = new Vector3();
		// X, Y and Z are required; a missing one makes float.Parse throw.
		pos.x = float.Parse(root.GetAttribute("X"));
		pos.y = float.Parse(root.GetAttribute("Y"));
		pos.z = float.Parse(root.GetAttribute("Z"));
		objWork.transform.position = pos;

		// Rotation is optional; without RotateX the prefab's own rotation stays.
		if(root.HasAttribute("RotateX"))
		{
			Quaternion rotate = new Quaternion();
			rotate.x = float.Parse(root.GetAttribute("RotateX"));
			rotate.y = float.Parse(root.GetAttribute("RotateY"));
			rotate.z = float.Parse(root.GetAttribute("RotateZ"));
			rotate.w = float.Parse(root.GetAttribute("RotateW"));
			objWork.transform.localRotation = rotate;
		}

		string strRoad = root.GetAttribute("Road");
		// Road is required and must name an Enum_Road member.
		node.road = (ME_ItemNodeUsed.Enum_Road)Enum.Parse(typeof(ME_ItemNodeUsed.Enum_Road),strRoad);

		if(version >= 1.13f)
			objWork.name = root.GetAttribute("ObjName");
		ItemNode itemNode = objWork.GetComponent<dradevan.Item.ItemNode>();
		// gestureData is read only from version 1.14 on.
		if(version >= 1.14f && itemNode != null && itemNode.type == Enum_ItemType.ZhangAi_Gesture)
		{
			var gestureManager = objWork.GetComponent<ItemGestureManager>();
			if(gestureManager != null)
			{
				string gestureData = root.GetAttribute("gestureData");
				gestureManager.SetData_LstRank(gestureData);
			}
		}

		if(itemNode != null)
		{
			node.type = itemNode.type;
			// Versions before 1.13 do not read names, so a type suffix is appended to tell items
			// apart.
			if(version < 1.13f)
			{
				switch(itemNode.type)
				{
				case Enum_ItemType.JinBi: //直线物体
					objParent.name += "-[S-直线物体]";
					break;
				case Enum_ItemType.Enemy: //直线物体
					objParent.name += "-[E-敌人]";
					break;
				case Enum_ItemType.Collider:
					objWork.name += "-[C-碰撞]";
					break;
				case Enum_ItemType.RefreshPoint:
					objWork.name += "-[R-刷新点]";
					break;
				case Enum_ItemType.RefreshPointZS:
					objWork.name += "-[R-钻石刷新点]";
					break;
				case Enum_ItemType.ItemGroup: //弧线物体终点
					objWork.name += "-[H-弧线物体]";
					break;
				case Enum_ItemType.DaoJu:
					objWork.name += "-[D-道具]";
					break;
				case Enum_ItemType.ZhangAi_Gesture:
					objWork.name += "-[G-手势障碍]";
					break;
				case Enum_ItemType.CameraPath:
					objWork.name += "-[P-相机路径]";
					break;
				}
			}

			switch(itemNode.type)
			{
			case Enum_ItemType.JinBi: //直线物体
				break;
			case Enum_ItemType.Enemy: //直线物体
				break;
			case Enum_ItemType.Collider:
				// The trigger object is set before LoadCollider needs it; event target ids are
				// only stored here and resolved later by FindEventTarget.
				node.SetTriggerObject();
				node.LoadCollider(root);
				switch(node.triggerEffectType)
				{
				case Enum_ItemTriggerEffectType.ShowAfterQteWin:
					if(root.HasAttribute("EventTargetID"))
					{
						string strData = root.GetAttribute("EventTargetID");
						node.SetDataToListTarget(strData);
					}
					break;
				}
				break;
			case Enum_ItemType.ItemGroup: //弧线物体终点
				break;
			case Enum_ItemType.DaoJu:
				break;
			}
		}

		// ME_EventUsed is always added, whether or not the element holds event data.
		ME_EventUsed me_eventUsed = objWork.AddComponent<ME_EventUsed>();
		me_eventUsed.Deserialize(root);

		return objWork;
	}
}
