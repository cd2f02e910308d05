/*
 * Manages one gesture slot owned by an ItemGestureManager. AttachGesture takes a prefab name from
 * the recognizer template for eGestureType and the panel size, spawns that prefab as a child,
 * tints it and plays an effect. OnGestureOK destroys the children and detaches the panel from
 * GameMainBLL's gesture pool. It plays an extra effect when the parent reports the final rank,
 * then notifies the parent.
 */
using UnityEngine;

namespace dradevan.Item {
	public class GesturePanel : MonoBehaviour {

		[HideInInspector]
		public ItemGestureManager theParent = null;
		[HideInInspector]
		public Enum_GestureType2015 eGestureType = Enum_GestureType2015.None;
		public bool bBigPanel = true;

		public GesturePanel()
		{
		}
	

		public static string GetPrefabsName(Enum_GestureType2015 eType, bool bBig)
		{
			// The enum's numeric value is used directly as the index into newTemplates.
			string sFeatureItemName = GameMainBLL.ins.theRecognizer.newTemplates[(int)eType].GetGesturePanel(bBig);
			return sFeatureItemName;
		}

		public void RemoveGesture()
		{
			for(int no=this.transform.childCount-1; no>=0; no--) 
			{   
				GameObject.Destroy(this.transform.GetChild(no).gameObject); 
			}  
			GameMainBLL.ins.DetachGestureFromPool(this);



		}

		public void AttachGesture(int iColorType)
		{
			string fileName = GetPrefabsName(eGestureType, bBigPanel);
			Transform trans = ItemManager.GetItem(fileName, this.transform);
			trans.localPosition = Vector3.zero;
			trans.localRotation = Quaternion.identity;
			Color colorItem = GetColor(iColorType);
			trans.GetComponent<starChangeColor>().setColor(colorItem);

			EffectManager.LoadEffect("Eff_DaoJu_xuanwo", this.transform, new Vector3(0f, 0f, 0f), Quaternion.identity);
		}

		public void OnGestureOK()
		{
			RemoveGesture();
			if(theParent.IsFinalRank())
			{
				EffectManager.LoadEffect("Eff_DaoJu_ChuShou",this.transform,new Vector3(0,0,0),Quaternion.identity);
			}
			theParent.OnGestureOK(this);
		}


	 
		Color GetColor(int iColorType)
		{
			// Code 1 gives white and 2 gives red; any other value, including 0, falls through to
			// green.
			if(iColorType == 1)
			{
				return new Color(1.0f, 1.0f, 1.0f);
			}
			else if(iColorType == 2)
			{
				return new Color(1.0f, 0.0f, 0.0f);
			}
			return new Color(0.0f, 1.0f, 0.0f);

		}
	}
}
