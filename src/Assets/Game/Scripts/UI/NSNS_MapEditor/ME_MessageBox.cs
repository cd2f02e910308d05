/*
 * A message box: Show chooses YesNo or OK buttons, sets the text and callback, and activates it;
 * ClickConfirm hides it and runs the callback once, while ClickCancel drops the callback without
 * calling it.
 */
using UnityEngine;

public class ME_MessageBox : MonoBehaviour 
{
	public enum ButtonType
	{
		YesNo,
		OK,
	}
	
	public delegate void Confirm();
	
	public UILabel labelInfo;
	public GameObject objButtonYesNo;
	public GameObject objButtonOK;
	public Confirm OnConfirm;
	
	void Start () 
	{
	
	}
	
	public void Show(ButtonType type, string info, Confirm OnConfirm)
	{
		switch(type)
		{
		case ButtonType.OK:
			objButtonYesNo.SetActive(false);
			objButtonOK.SetActive(true);
			break;
		case ButtonType.YesNo:
			objButtonYesNo.SetActive(true);
			objButtonOK.SetActive(false);
			break;
		}
		if(labelInfo) labelInfo.text = info;
		this.OnConfirm = OnConfirm;
		this.gameObject.SetActive(true);
	}
	
	public void ClickConfirm()
	{
		this.gameObject.SetActive(false);
		if(OnConfirm != null)
		{
			OnConfirm();
			// Cleared so a later click cannot run it again.
			OnConfirm = null;
		}
	}
	
	public void ClickCancel()
	{
		OnConfirm = null;
		this.gameObject.SetActive(false);
	}
}
