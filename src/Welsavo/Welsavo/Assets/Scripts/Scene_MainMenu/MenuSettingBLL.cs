/*
 * Settings panel that mirrors SoundManager's music and effect flags on two indicators. ClickBack
 * reactivates the object passed to Init and destroys this panel; without one, it does nothing.
 */
using UnityEngine;
using Debug = dradevan.Tools.Debug;

public class MenuSettingBLL : MonoBehaviour
{
    private GameObject obj;

    public GameObject obj_music;
    public GameObject obj_effect;

    void Start ()
    {
        obj_music.SetActive(SoundManager.soundOn);
        obj_effect.SetActive(SoundManager.soundEffect);
    }

    public void Init(GameObject obj)
    {
        Debug.Log("不同界面传递不同的obj: " + obj);
        this.obj = obj;
    }

    public void ClickBack()
    {
        if(obj)
        {
            obj.SetActive(true);
            DestroyImmediate(this.gameObject);
        }
    }

    public void ClickMusic()
    {
        // Flips from the indicator's state, which Start synced with SoundManager.
        bool b = obj_music.activeSelf;
        b = !b;
        obj_music.SetActive(b);
        SoundManager.soundOn = b;
        SoundManager.PlaySoundBack(Enum_SoundBack.Back_Menu);
    }
    public void ClickEffect()
    {
        bool b = obj_effect.activeSelf;
        b = !b;
        obj_effect.SetActive(b);
        SoundManager.soundEffect = b;
    }
}
