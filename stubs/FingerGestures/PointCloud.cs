// Stand-in for FingerGestures' point-cloud gesture recognition: a recognizer that records one drawn stroke from the
// touch (or mouse) input, reports it while drawn, and on release matches it against templates with the $P point-cloud
// method (resample, scale, translate, greedy cloud match). The game's recognizer derives from it (src: PointCloudRegognizer).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GestureRecognitionState { Ready, InProgress, Failed, Recognized }

public class Gesture
{
    public struct Point
    {
        public int StrokeId;
        public Vector2 Position;
        public Point(int strokeId, Vector2 position) { StrokeId = strokeId; Position = position; }
    }

    public GestureRecognitionState State = GestureRecognitionState.Ready;
    public List<Point> RawPoints = new List<Point>();
    public PointCloudGestureTemplate RecognizedTemplate;
    public float MatchDistance, MatchScore;
}

public class PointCloudGestureTemplate
{
    public string name = "";
    public readonly List<Gesture.Point> Points = new List<Gesture.Point>();
    Vector2[] cloud;

    public void AddPoint(int strokeId, float x, float y)
    {
        Points.Add(new Gesture.Point(strokeId, new Vector2(x, y)));
        cloud = null;
    }

    internal Vector2[] Cloud { get { return cloud ?? (cloud = PointCloudMatcher.Normalize(Points)); } }
}

public static class PointCloudMatcher
{
    public const int SampleCount = 32;

    // 重采样到 SampleCount 个点, 按包围盒最大边缩放到单位大小, 平移到重心
    public static Vector2[] Normalize(List<Gesture.Point> points)
    {
        float length = 0f;
        for (int i = 1; i < points.Count; i++)
            if (points[i].StrokeId == points[i - 1].StrokeId) length += Vector2.Distance(points[i - 1].Position, points[i].Position);
        float step = length / (SampleCount - 1);
        List<Vector2> res = new List<Vector2>();
        res.Add(points[0].Position);
        float acc = 0f;
        Vector2 prev = points[0].Position;
        for (int i = 1; i < points.Count; i++)
        {
            if (points[i].StrokeId != points[i - 1].StrokeId) { prev = points[i].Position; continue; }
            Vector2 cur = points[i].Position;
            float d = Vector2.Distance(prev, cur);
            while (step > 0f && acc + d >= step && res.Count < SampleCount)
            {
                Vector2 q = prev + (cur - prev) * ((step - acc) / d);
                res.Add(q);
                d -= step - acc;
                prev = q;
                acc = 0f;
            }
            acc += d;
            prev = cur;
        }
        while (res.Count < SampleCount) res.Add(points[points.Count - 1].Position);

        float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
        Vector2 c = Vector2.zero;
        foreach (Vector2 p in res)
        {
            minX = Mathf.Min(minX, p.x); maxX = Mathf.Max(maxX, p.x);
            minY = Mathf.Min(minY, p.y); maxY = Mathf.Max(maxY, p.y);
            c += p;
        }
        c /= SampleCount;
        float size = Mathf.Max(Mathf.Max(maxX - minX, maxY - minY), 1e-5f);
        Vector2[] cloud = new Vector2[SampleCount];
        for (int i = 0; i < SampleCount; i++) cloud[i] = (res[i] - c) / size;
        return cloud;
    }

    public static float GreedyCloudMatch(Vector2[] a, Vector2[] b)
    {
        int n = a.Length, step = Mathf.FloorToInt(Mathf.Pow(n, 0.5f));
        float min = float.MaxValue;
        for (int i = 0; i < n; i += step) min = Mathf.Min(min, Mathf.Min(CloudDistance(a, b, i), CloudDistance(b, a, i)));
        return min;
    }

    static float CloudDistance(Vector2[] a, Vector2[] b, int start)
    {
        int n = a.Length, i = start;
        bool[] matched = new bool[n];
        float sum = 0f;
        do
        {
            int index = -1;
            float min = float.MaxValue;
            for (int j = 0; j < n; j++)
            {
                if (matched[j]) continue;
                float d = Vector2.Distance(a[i], b[j]);
                if (d < min) { min = d; index = j; }
            }
            matched[index] = true;
            sum += (1f - (float)((i - start + n) % n) / n) * min;
            i = (i + 1) % n;
        } while (i != start);
        return sum;
    }
}

public abstract class PointCloudGestureRecognizer<T> : MonoBehaviour where T : Gesture, new()
{
    public float MinMatchScore = 0.7f;
    public float MinDistanceBetweenSamples = 5f;   // 像素
    public event Action<T> OnGesture;

    T current;

    // 本次可以匹配的模板
    protected abstract IEnumerable<PointCloudGestureTemplate> Candidates();

    protected virtual void Update()
    {
        bool down;
        Vector2 pos;
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            down = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
            pos = touch.position;
        }
        else
        {
            down = Input.GetMouseButton(0);
            pos = Input.mousePosition;
        }
        if (down)
        {
            if (current == null) current = new T { State = GestureRecognitionState.InProgress };
            List<Gesture.Point> pts = current.RawPoints;
            if (pts.Count == 0 || Vector2.Distance(pts[pts.Count - 1].Position, pos) >= MinDistanceBetweenSamples)
            {
                pts.Add(new Gesture.Point(0, pos));
                Raise(current);
            }
        }
        else if (current != null)
        {
            T done = current;
            current = null;
            Recognize(done);
            Raise(done);
        }
    }

    protected virtual void OnDisable() { current = null; }

    void Raise(T gesture) { if (OnGesture != null) OnGesture(gesture); }

    // 与候选模板做点云匹配, 得分够高则 Recognized, 否则 Failed
    protected void Recognize(T gesture)
    {
        gesture.State = GestureRecognitionState.Failed;
        gesture.RecognizedTemplate = null;
        gesture.MatchScore = 0f;
        gesture.MatchDistance = float.MaxValue;
        if (gesture.RawPoints.Count < 2) return;
        Vector2[] cloud = PointCloudMatcher.Normalize(gesture.RawPoints);
        foreach (PointCloudGestureTemplate t in Candidates())
        {
            if (t.Points.Count < 2) continue;
            float d = PointCloudMatcher.GreedyCloudMatch(cloud, t.Cloud);
            if (d < gesture.MatchDistance) { gesture.MatchDistance = d; gesture.RecognizedTemplate = t; }
        }
        if (gesture.RecognizedTemplate == null) return;
        gesture.MatchScore = Mathf.Max((2f - gesture.MatchDistance) / 2f, 0f);
        if (gesture.MatchScore >= MinMatchScore) gesture.State = GestureRecognitionState.Recognized;
        else gesture.RecognizedTemplate = null;
    }
}
