/*
 * HideObj deactivates obj, tints its UISprite black and disables the Animator on this object, so
 * obj must carry a UISprite.
 */
using UnityEngine;

public class EffectAnim1 : MonoBehaviour
{
    public GameObject obj;
    void Start()
    {
    }
    public void HideObj()
    {
        if (obj != null)
        {
            obj.SetActive(false); obj.GetComponent<UISprite>().color = Color.black;
            transform.GetComponent<Animator>().enabled = false;
        }
    }
}
