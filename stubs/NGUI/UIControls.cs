// Stand-in for NGUI: the input controls (UIInput, UIToggle), UIPlayTween and UISpriteAnimation.
// UIInput keeps its value and shows it on its label, and on Submit (Enter) sends it to the method its prefab names
// (eventReceiver, functionName); a toggle keeps its state, flips when clicked and, in a group,
// switches off the others of its group; UIPlayTween plays the tweens of its object (and children) forward or back.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public GameObject eventReceiver;
    public string functionName = "OnSubmit";
    string mValue = "";

    public void Submit()
    {
        if (eventReceiver != null) eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
    }

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }
}

public class UIToggle : UIWidgetContainer
{
    static readonly List<UIToggle> list = new List<UIToggle>();

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool mValue;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mValue : startsActive; }
        set
        {
            mStarted = true;
            if (mValue == value) return;
            mValue = value;
            if (value && group != 0)
                foreach (UIToggle t in list.ToArray())
                    if (t != this && t != null && t.group == group) t.value = false;
            EventDelegate.Execute(onChange);
        }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (!mStarted) value = startsActive;
    }

    // a click flips the toggle; in a group a checked toggle stays checked
    void OnClick()
    {
        if (group == 0 || !value) value = !value;
    }
}

public class UIPlayTween : MonoBehaviour
{
    public bool includeChildren;
    public int tweenGroup;
    public bool resetOnPlay;

    // each tween of the group restarts from its beginning if asked or if it had stopped, and plays in that direction
    public void Play(bool forward)
    {
        UITweener[] tweens = includeChildren ? GetComponentsInChildren<UITweener>(true) : GetComponents<UITweener>();
        foreach (UITweener tw in tweens)
        {
            if (tw.tweenGroup != tweenGroup) continue;
            bool stopped = !tw.enabled;
            tw.Play(forward);
            if (resetOnPlay || stopped) tw.ResetToBeginning();
        }
    }
}

// plays the frames of a sprite; the atlas (and so the frame list) is art that the stand-in doesn't have
public class UISpriteAnimation : MonoBehaviour
{
    public bool pixelPerfect = true;
}
