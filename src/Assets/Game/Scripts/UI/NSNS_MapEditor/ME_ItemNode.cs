/*
 * Holds a palette button's prefab index and shows the prefab name as label and sprite.
 */
using UnityEngine;

public class ME_ItemNode : MonoBehaviour 
{
	public int iIndex;

	public UILabel labelName;
	public UISprite sprite;

	void Start () 
	{
	
	}

	public void Set(int index, string name)
	{
		this.iIndex = index;
		if(labelName) labelName.text = name;
		if(sprite) sprite.spriteName = name;
	}
}
