/*
 * DelayAdd, when run as a coroutine, waits five seconds, unlocks a role through GodBLL, waits one
 * more second and destroys this object if it still exists. Click_GiveUp destroys it at once.
 */
using UnityEngine;
using System.Collections;

public class Good_FiveStars_CS : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
        
        
	}
    IEnumerator DelayAdd()
    {
        Debug.LogError("funck AppStore");

        yield return new WaitForSeconds(5.0f);
        Debug.LogError("funck AppStore 555555");

        GodBLL.ins.UnlockTheRole(RoleData.NSNS_FormType.Lgn);

        yield return new WaitForSeconds(1.0f);
        if (gameObject)
        {
            DestroyImmediate(gameObject);
        }
    }
	
    public void Click_Go()
    {
        
    }

    public void Click_GiveUp()
    {

        if (gameObject)
        {
            DestroyImmediate(gameObject);
        }
    }
}
