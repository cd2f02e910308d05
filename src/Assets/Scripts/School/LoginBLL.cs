/*
 * Login screen. Awake shows the login panel and hides the other one, and Start tries auto-login.
 * Login or YouKe lead to Callback_LoginSuccess, which starts the game and removes the screen
 * through a TimeCounter entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginBLL : MonoBehaviour
{
    public GameObject objLogin;
    public GameObject objTencent;

    void Awake()
    {
        objTencent.SetActive(false);
        objLogin.SetActive(true);
    }

    void Start()
    {
        AndroidNetSDK.Step00_AutoLogin(Callback_LoginSuccess);
    }

    public void Login()
    {
        
        AndroidNetSDK.Step01_Login(Callback_LoginSuccess, true);
    }

    public void Login_QQ()
    {

    }

    public void Login_WeiXin()
    {

    }

    public void YouKe()
    {
        // Goes straight to the success path without any SDK call.
        Callback_LoginSuccess();
    }

    private void Callback_LoginSuccess()
    {
        if (GodBLL.ins != null)
        {
            GodBLL.ins.StartGame();
            // DestroySelf is scheduled through TimeCounter instead of being called at once. If
            // GodBLL.ins is null, nothing happens and the screen stays.
            TimeCounter.AddTimeData(1, DestroySelf, null, false);
        }
    }


    private void DestroySelf(List<System.Object> list)
    {
        DestroyImmediate(this.gameObject);
    }
}
