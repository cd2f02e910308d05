// Stand-in for iTween: MoveTo adds an iTween component to the target that moves it over the frames (eased, after an
// optional delay) and then sends the "oncomplete" message to "oncompletetarget" (default: the target itself).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Six curves only, while iTween defines many more, among them spring, punch and the cubic and
    /// elastic families.
    /// </summary>
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutExpo, easeOutBounce }

    Vector3 from, to;
    bool started, isLocal, ignoreTimeScale;
    float time = 1f, delay, elapsed;
    EaseType easeType = EaseType.easeOutExpo;
    string onComplete;
    GameObject onCompleteTarget;
    object onCompleteParams;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    /// <summary>
    /// Only these keys are read: position, x, y, z, time, speed, delay, easetype, islocal,
    /// ignoretimescale and the three oncomplete keys. iTween arguments such as looptype, onstart,
    /// onupdate and orienttopath have no effect here.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in args) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        Stop(target);
        iTween tween = target.AddComponent<iTween>();
        tween.isLocal = a["islocal"] is bool && (bool)a["islocal"];
        Vector3 now = tween.isLocal ? target.transform.localPosition : target.transform.position;
        if (a["position"] is Transform) tween.to = tween.isLocal ? ((Transform)a["position"]).localPosition : ((Transform)a["position"]).position;
        else tween.to = a["position"] is Vector3 ? (Vector3)a["position"] : now;
        if (a.ContainsKey("x")) tween.to.x = Convert.ToSingle(a["x"]);
        if (a.ContainsKey("y")) tween.to.y = Convert.ToSingle(a["y"]);
        if (a.ContainsKey("z")) tween.to.z = Convert.ToSingle(a["z"]);
        if (a.ContainsKey("time")) tween.time = Convert.ToSingle(a["time"]);
        else if (a.ContainsKey("speed")) tween.time = Vector3.Distance(now, tween.to) / Convert.ToSingle(a["speed"]);
        if (a.ContainsKey("delay")) tween.delay = Convert.ToSingle(a["delay"]);
        if (a["easetype"] is EaseType) tween.easeType = (EaseType)a["easetype"];
        else if (a["easetype"] is string) Enum.TryParse((string)a["easetype"], out tween.easeType);
        tween.ignoreTimeScale = a["ignoretimescale"] is bool && (bool)a["ignoretimescale"];
        tween.onComplete = a["oncomplete"] as string;
        tween.onCompleteTarget = a["oncompletetarget"] as GameObject;
        tween.onCompleteParams = a["oncompleteparams"];
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0f)
        {
            delay -= dt;
            return;
        }
        if (!started)
        {
            from = isLocal ? transform.localPosition : transform.position;
            started = true;
        }
        elapsed += dt;
        float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        Vector3 p = from + (to - from) * Ease(easeType, t);
        if (isLocal) transform.localPosition = p;
        else transform.position = p;
        if (t < 1f) return;
        enabled = false;
        Destroy(this);
        if (string.IsNullOrEmpty(onComplete)) return;
        GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
        if (onCompleteParams != null) receiver.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
        else receiver.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeOutBounce:
                if (t < 1f / 2.75f) return 7.5625f * t * t;
                if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
            default: return t;
        }
    }
}
