/*
 * Shows a failure result panel for a role form. ShowView creates the prefab under the given
 * parent, resets its position and scale, then calls Set. Set looks up the form's first skill and
 * fills in the role icon, name and rating sprite, and the skill icon, name and description.
 */
using UnityEngine;
using dradevan.Tools;

public class V2_UIRoot_JieSuan_Failed : MonoBehaviour 
{
	public UISprite spriteRoleIcon; //新开角色图标
	public UILabel labelRoleName; //新开角色名称
	public UISprite spriteRolePingJia; //新开角色评价图标
	public UISprite spriteSkillIcon; //技能图标
	public UILabel labelSkillName; //技能名称
	public UILabel labelSkillInfo; //技能说明

	void Start()
	{

	}

	private void Set (RoleData.NSNS_FormType eForm)
	{
		// The form's enum value is the row index into PublicData.arrRoleAttr. Column 2 supplies
		// the icon sprite name and column 1 the displayed name.
		int index = (int)eForm;
		string skill_id = GodBLL.publicData.GetRoleAttr (eForm, PublicData.Enum_RoleAttrIndex.Skill_ID_1);
		// int.Parse throws on a non-numeric skill id. The parsed id indexes List_Skill_Data, and
		// entries 7, 1 and 3 of strStageStarData become the skill icon, name and info.
		string[] strHua = GodBLL.publicData.List_Skill_Data [int.Parse (skill_id)].strStageStarData;

		spriteRoleIcon.spriteName = PublicData.arrRoleAttr [index, 2];
		spriteSkillIcon.spriteName = strHua [7];

		// The sprite is looked up by the speed-limit value's string form.
		spriteRolePingJia.spriteName = GodBLL.publicData.GetSpeedLimit (eForm).ToString ();
		labelRoleName.text = PublicData.arrRoleAttr [index, 1];
		labelSkillName.text = strHua [1];
		labelSkillInfo.text = strHua [3];
	}

	public static void ShowView (RoleData.NSNS_FormType eForm, Transform parent)
	{
		Transform prefabTrans = ChangeView.ShowView (Enum_PrefabName.V2_UIRoot_JieSuan_Failed.ToString (), Enum_PrefabType.UI_V2, parent, null);
		if (prefabTrans != null) 
		{
			prefabTrans.localPosition = Vector3.zero;
			prefabTrans.localScale = Vector3.one;
			
			// Set runs only when the created prefab carries this component. A null result from
			// ShowView leaves nothing set.
			V2_UIRoot_JieSuan_Failed prefabScript = prefabTrans.GetComponent<V2_UIRoot_JieSuan_Failed> ();
			if (prefabScript != null) 
			{
				prefabScript.Set (eForm);
			}
		}
	}
}
