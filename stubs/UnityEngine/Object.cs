// Stand-in for the Unity engine: UnityEngine.Object (names, ids, Instantiate as a deep copy, Destroy, Find, Unity's null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
#pragma warning disable SYSLIB0050 // IsNotSerialized/IsSerializable: Unity's own serialization rules

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        string objName = "";
        internal bool destroyed, dying;
        public HideFlags hideFlags { get; set; }
        public virtual string name { get => objName; set => objName = value; }
        public int GetInstanceID() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // Unity's null: a destroyed object equals null and is false.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o is null && !this;
        public override int GetHashCode() => id;

        public static void Destroy(Object obj, float t = 0f) { if (obj is not null) EngineHost.pendingDestroy.Add((obj, Time.time + t)); }
        public static void DestroyObject(Object obj, float t = 0f) => Destroy(obj, t);
        /// <summary>
        /// The allowDestroyingAssets argument is ignored and the object is destroyed at once. Unity
        /// refuses to destroy an asset unless that argument is true, and logs an error instead.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) => EngineHost.DestroyNow(obj);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            EngineHost.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.OfType<T>()).ToArray();

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, null, null, true);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object => Clone(original, parent, null, null, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, position, rotation, true);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Clone(original, parent, position, rotation, true);

        static T Clone<T>(T original, Transform parent, Vector3? pos, Quaternion? rot, bool worldStays) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // Anything that is neither a GameObject nor a component is copied shallowly here.
                // Its reference fields, lists and arrays stay shared with the original, whereas
                // Unity builds the copy from the object's serialized data.
                var plain = (Object)original.MemberwiseClone();
                plain.id = ++lastId;
                plain.name = original.name + "(Clone)";
                return (T)plain;
            }
            var pairs = new List<(Component, Component)>();
            GameObject copy = CopyTree(src, map, pairs);
            foreach (var (a, b) in pairs) CopyFields(a, b, map);
            copy.name = src.name + "(Clone)";
            Transform st = src.transform, ct = copy.transform;
            copy.inScene = !EngineHost.buildingAsset;
            if (parent == null || worldStays) { ct.localPosition = pos ?? st.position; ct.localRotation = rot ?? st.rotation; }
            if (parent != null) ct.SetParent(parent, worldStays); // Awake and OnEnable run here or below
            else { EngineHost.SyncRoot(copy); EngineHost.Refresh(copy); }
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, activeSelfValue = src.activeSelf };
            map[src] = g;
            Transform st = src.transform, gt = g.transform;
            map[st] = gt;
            gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
            foreach (var c in src.comps.ToArray())
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabledValue;
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform ch in st) CopyTree(ch.gameObject, map, pairs).transform.SetParent(gt, false);
            return g;
        }

        // Fields copied as Unity serializes them: public or [SerializeField] ones of game scripts, every field of the
        // stand-ins (they hold what the engine would); references into the copied hierarchy point at the copy.
        static void CopyFields(object a, object b, Dictionary<object, object> map)
        {
            for (var t = a.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || t.Assembly != typeof(Object).Assembly && !Serialized(f)) continue;
                    object v = CopyValue(f.GetValue(a), map, 0, out bool keep);
                    if (keep) f.SetValue(b, v);
                }
        }

        static bool IsEngineBase(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
        internal static bool Serialized(FieldInfo f) => !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.GetCustomAttributes().Any(x => x.GetType().Name == "SerializeField"));

        static object CopyValue(object v, Dictionary<object, object> map, int depth, out bool keep)
        {
            keep = true;
            Type vt = v?.GetType();   // a game's [Serializable] struct is copied field by field (its references remapped)
            if (v == null || v is string || vt.IsValueType && (vt.IsPrimitive || vt.IsEnum || !vt.IsSerializable || vt.Assembly == typeof(Object).Assembly || (vt.Namespace ?? "").StartsWith("System"))) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (map.TryGetValue(v, out var done)) return done;
            var t = v.GetType();
            if (v is Array arr && arr.Rank == 1)
            {
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                map[v] = na;
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, depth + 1, out _), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (var e in (IList)v) nl.Add(CopyValue(e, map, depth + 1, out _));
                return nl;
            }
            if ((t.IsSerializable || t.Assembly == typeof(Object).Assembly) && !(v is Delegate) && !(t.Namespace ?? "").StartsWith("System") && depth < 8)
            {
                var c = Shallow(v);
                map[v] = c;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsNotSerialized) { var x = CopyValue(f.GetValue(v), map, depth + 1, out bool k); if (k) f.SetValue(c, x); }
                return c;
            }
            // Inside an object that was copied, a value of this kind (such as a dictionary or a
            // delegate) stays the very instance the original holds. Unity does not serialize such
            // a field at all.
            keep = depth > 0; // a field of another kind keeps the copy's own initial value, as Unity leaves it unserialized
            return v;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object Shallow(object v) => memberwise.Invoke(v, null);
    }
}
