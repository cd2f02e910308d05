// Stand-in for NGUI: the containers (UIGrid; UITable, only named by the game), the scrolling parts (UIScrollView,
// SpringPanel, UICenterOnChild, UIProgressBar, UIScrollBar) and UIAnchor, UIDragCamera. A grid lays out its active
// children by setting their localPosition when it starts, when Reposition() is called, and on the next frame after
// repositionNow = true or enabled = true; then it runs onReposition.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIGrid : UIWidgetContainer
{
    public delegate void OnReposition();

    public float cellWidth = 200f;
    public OnReposition onReposition;

    public bool repositionNow { set { if (value) enabled = true; } }

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        Reposition();
        enabled = false;
    }

    // 排列: the active children in one row from the left, cellWidth apart
    public virtual void Reposition()
    {
        int x = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf) t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
        }
        if (onReposition != null) onReposition();
    }
}

public class UITable : UIWidgetContainer
{
}

public class UIScrollView : MonoBehaviour
{
    UIPanel mPanel;

    public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

    // moves the content: the view (this object) goes by `relative`, and the panel's clip goes the other way
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        if (panel != null)
        {
            Vector2 co = panel.clipOffset;
            panel.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
        }
    }

    // the scroll bars would follow the content here; none is bound in the stand-in
    public void UpdatePosition()
    {
    }
}

// drives a panel towards a target position, a step each frame, then runs onFinished
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    protected virtual void Update()
    {
        Vector3 before = transform.localPosition;
        float k = Mathf.Clamp01(strength * Time.deltaTime);
        Vector3 after = before + (target - before) * k;
        bool done = (target - after).magnitude < 0.01f;
        if (done) after = target;
        transform.localPosition = after;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null)
        {
            Vector3 d = after - before;
            p.clipOffset = new Vector2(p.clipOffset.x - d.x, p.clipOffset.y - d.y);
        }
        if (done)
        {
            enabled = false;
            if (onFinished != null) onFinished();
        }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

// when enabled, springs the panel above so that the child nearest to the panel's centre comes to the centre
public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;

    protected virtual void OnEnable()
    {
        Recenter();
    }

    public void Recenter()
    {
        UIPanel panel = null;
        for (Transform t = transform; t != null && panel == null; t = t.parent) panel = t.GetComponent<UIPanel>();
        if (panel == null) return;
        Transform pt = panel.transform;
        Vector4 r = panel.baseClipRegion;
        Vector3 center = pt.position + new Vector3(r.x + panel.clipOffset.x, r.y + panel.clipOffset.y, 0f);
        Transform best = null;
        float min = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float d = (t.position - center).sqrMagnitude;
            if (d < min) { min = d; best = t; }
        }
        if (best == null) return;
        Vector3 offset = best.position - center;
        offset.z = 0f;
        SpringPanel.Begin(panel.gameObject, pt.localPosition - offset, springStrength).onFinished = onFinished;
    }
}

public class UIProgressBar : UIWidgetContainer
{
    protected float mValue = 1f;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIScrollBar : UIProgressBar
{
    float mSize = 1f;
    public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}

public class UIAnchor : MonoBehaviour
{
    public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

    public Side side = Side.Center;
    public Vector2 relativeOffset = Vector2.zero;
}

// lets a drag on its object move the camera; there is no dragging in the stand-in
public class UIDragCamera : MonoBehaviour
{
}
