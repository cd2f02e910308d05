/*
 * Builds the map editor's palette of placeable items. On Start it loads every prefab under
 * Resources/Prefabs/NSNS_Item, keeps the ones marked for the editor in a static list, and creates
 * one button per kept prefab under one of four category lists chosen by the prefab's item type.
 * Each button remembers its position in that list, so a click passed to AddItem hands the matching
 * prefab to the MapEditorManager. The static GetPrefab lookup lets loading code find prefabs by
 * name, and the OnShow handlers switch which category list is visible.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using dradevan.Item;
using dradevan.Tools;
using dradevan.UI;

public class ME_ItemListManager : MonoBehaviour 
{
	/// <summary>
	/// Shared by all instances and by static GetPrefab, and filled only by LoadItemPrefab, so a
	/// lookup before Start has run finds nothing. The indexes stored in the buttons point into this
	/// list.
	/// </summary>
	private static List<GameObject> listPrefabs = new List<GameObject>();

	public MapEditorManager mapEditor;
	public GameObject objCamera;
	public GameObject objListDiWu;
	public GameObject objListDaoJu;
	public GameObject objListEnemy;
	public GameObject objListCollider;
	public GameObject objItem;

	void Start () 
	{
		LoadItemPrefab();
	}

	void LoadItemPrefab()
	{
		UnityEngine.Object[] objPrefabs = null;
		objPrefabs = Resources.LoadAll("Prefabs/NSNS_Item");

		listPrefabs.Clear();

		dradevan.Tools.Debug.Log("Item prefabs num: " + objPrefabs.Length);

		for(int i = 0; i < objPrefabs.Length; i++)
		{
			dradevan.Tools.Debug.Log(i + " / " + objPrefabs[i]);
		}

		for(int i = 0; i < objPrefabs.Length; i++)
		{
			Transform parentTransform = null;
			GameObject objWork = null;
			// Loaded objects that are not GameObjects make the cast throw and are skipped.
			try{
				objWork = (GameObject)objPrefabs[i];
			}
			catch{ continue; }
			dradevan.Item.ItemNode itemNode = objWork.GetComponent<dradevan.Item.ItemNode>();
			// Picks the category list that will hold the button; items of type Other never get a
			// button.
			switch(itemNode.type)
			{
			case dradevan.Item.Enum_ItemType.ZhangAi:
				parentTransform = objListDiWu.transform;
				break;
			case dradevan.Item.Enum_ItemType.DaoJu:
			case dradevan.Item.Enum_ItemType.JinBi:
			case dradevan.Item.Enum_ItemType.ItemGroup:
				parentTransform = objListDaoJu.transform;
				break;
			case dradevan.Item.Enum_ItemType.ZhangAi_Gesture:
				parentTransform = objListEnemy.transform;
				break;
			case dradevan.Item.Enum_ItemType.Enemy:
			case dradevan.Item.Enum_ItemType.Collider:
			case dradevan.Item.Enum_ItemType.RefreshPoint:
			case dradevan.Item.Enum_ItemType.RefreshPointZS:
			case dradevan.Item.Enum_ItemType.CameraPath:
				parentTransform = objListCollider.transform;
				break;
			case dradevan.Item.Enum_ItemType.Other:
				continue;
			}
			// Prefabs not flagged for the editor get neither a button nor a list entry, so list
			// indexes count only the shown prefabs.
			if(!itemNode.isShowInEditor)
			{
				continue;
			}
			listPrefabs.Add(objPrefabs[i] as GameObject);
			GameObject objItemNode = Instantiate(objItem) as GameObject;
			objItemNode.transform.parent = parentTransform;
			objItemNode.transform.localPosition = Vector3.zero;
			objItemNode.transform.localScale = Vector3.one;
			objItemNode.SetActive(true);
			ME_ItemNode node = objItemNode.GetComponent<ME_ItemNode>();
			// The index is that of the entry just added, e.g. the third shown prefab gets index 2
			// even if it was the fifth one loaded.
			if(node) node.Set(listPrefabs.Count - 1, objPrefabs[i].name);
		}
		// Only the DiWu grid is asked to lay out its buttons again.
		UIGrid grid = objListDiWu.GetComponent<UIGrid>();
		if(grid) grid.repositionNow = true;
	}

	public void AddItem(GameObject itemNode)
	{
		ME_ItemNode node = itemNode.GetComponent<ME_ItemNode>();
		if(node && mapEditor)
		{
			// Uses the index the button received in LoadItemPrefab to pick the prefab.
			mapEditor.AddItem(listPrefabs[node.iIndex]);
		}
	}

	public static GameObject GetPrefab(string name)
	{
		// Returns the first prefab whose name matches exactly, or null when none does.
		return listPrefabs.FirstOrDefault(node => node.name.Equals(name));
	}
	
	public void OnShowDiWu(GameObject obj)
	{
		UIToggle toggle = obj.GetComponent<UIToggle>();
		if(toggle == null) return;
		// Only a toggle being switched on acts; switching one off changes nothing.
		if(toggle.value)
		{
			objListDiWu.SetActive(true);
			objListDaoJu.SetActive(false);
			objListEnemy.SetActive(false);
			objListCollider.SetActive(false);
		}
	}
	
	public void OnShowDaoJu(GameObject obj)
	{
		UIToggle toggle = obj.GetComponent<UIToggle>();
		if(toggle == null) return;
		if(toggle.value)
		{
			objListDiWu.SetActive(false);
			objListDaoJu.SetActive(true);
			objListEnemy.SetActive(false);
			objListCollider.SetActive(false);
		}
	}

	public void OnShowEnemy(GameObject obj)
	{
		UIToggle toggle = obj.GetComponent<UIToggle>();
		if(toggle == null) return;
		if(toggle.value)
		{
			objListDiWu.SetActive(false);
			objListDaoJu.SetActive(false);
			objListEnemy.SetActive(true);
			objListCollider.SetActive(false);
		}
	}

	public void OnShowCollider(GameObject obj)
	{
		UIToggle toggle = obj.GetComponent<UIToggle>();
		if(toggle == null) return;
		if(toggle.value)
		{
			objListDiWu.SetActive(false);
			objListDaoJu.SetActive(false);
			objListEnemy.SetActive(false);
			objListCollider.SetActive(true);
		}
	}
}
