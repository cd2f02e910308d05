/*
 * Destroys its GameObject on request, first invoking the OnDestroy delegate if one is assigned.
 */
using UnityEngine;

public class EndlessMessageBLL : MonoBehaviour 
{
    public FuncVoid OnDestroy;
    public delegate void FuncVoid();

	// Use this for initialization
	void Start () 
    {
	
	}
	
    public void DestroySelf()
    {
        if (OnDestroy != null)
        {
            OnDestroy();
        }

        DestroyImmediate(gameObject);
    }
}
