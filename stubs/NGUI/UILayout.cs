// Stand-in for NGUI: the containers that place their children (UIGrid, UITable), the scrolling parts (UIScrollView,
// SpringPanel, UICenterOnChild, UIProgressBar, UIScrollBar) and UIAnchor, UIDragCamera. A grid or table lays out its
// active children by setting their localPosition when it starts, when Reposition() is called, and on the next frame
// after repositionNow = true or enabled = true; then it runs onReposition.
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIGrid : UIWidgetContainer
{
    public delegate void OnReposition();
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public OnReposition onReposition;
    public System.Comparison<Transform> onCustomSort;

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

    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        switch (sorting)
        {
            case Sorting.Alphabetic: list.Sort((a, b) => string.CompareOrdinal(a.name, b.name)); break;
            case Sorting.Horizontal: list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x)); break;
            case Sorting.Vertical: list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y)); break;
            case Sorting.Custom: if (onCustomSort != null) list.Sort(onCustomSort); break;
        }
        return list;
    }

    // 排列: row by row (Horizontal) or column by column (Vertical), maxPerLine a line (0 = one line), from the top left
    public virtual void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in GetChildList())
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
        if (onReposition != null) onReposition();
    }
}

public class UITable : UIWidgetContainer
{
    public delegate void OnReposition();
    public enum Direction { Down, Up }

    public int columns;
    public Direction direction = Direction.Down;
    public bool sorting;
    public bool hideInactive = true;
    public Vector2 padding = Vector2.zero;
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

    // cells take the size of the widget on each child; a column is as wide as its widest cell, a row as high as its highest
    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int cols = columns > 0 ? columns : list.Count;
        int rows = cols > 0 ? (list.Count + cols - 1) / cols : 0;
        float[] colW = new float[cols], rowH = new float[rows];
        for (int i = 0; i < list.Count; i++)
        {
            UIWidget w = list[i].GetComponent<UIWidget>();
            if (w == null) continue;
            colW[i % cols] = Mathf.Max(colW[i % cols], w.width);
            rowH[i / cols] = Mathf.Max(rowH[i / cols], w.height);
        }
        float sign = direction == Direction.Down ? -1f : 1f;
        for (int i = 0; i < list.Count; i++)
        {
            float px = padding.x, py = padding.y;
            for (int c = 0; c < i % cols; c++) px += colW[c] + padding.x * 2f;
            for (int r = 0; r < i / cols; r++) py += rowH[r] + padding.y * 2f;
            list[i].localPosition = new Vector3(px, sign * py, list[i].localPosition.z);
        }
        if (onReposition != null) onReposition();
    }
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
