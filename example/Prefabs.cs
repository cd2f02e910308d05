// The prefab table: for each prefab path the code loads, the scripts its root carries (and a child by name only where
// the code looks one up). Prefabs are engine assets; this table is how the stand-in engine serves them.
// Scripts are named by string and found by reflection (src classes may still be held out of the build: a missing one
// is skipped with a note on stderr). P(path, "Script1,Script2", parts...) registers a prefab; C(name, scripts, parts...)
// is a child ("!name" = inactive). A part "field=value" sets a serialized field of the object's scripts: "/" the prefab
// root, "/A/B" an object of the prefab by path, "/A,/B" an array or list of them, ">Prefabs/X" another prefab, "null"
// leaves it empty, else a literal (enum, number, text). A still-empty serialized reference takes the direct child of
// the same name if there is one, else a blank placeholder child, as the engine does for a root.
#pragma warning disable SYSLIB0050 // IsNotSerialized, Serializable: Unity's own serialization rules
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
    public static class Prefabs
    {
        public sealed class N
        {
            public string Name;
            public bool Active = true, Missing;
            public Type[] Scripts;
            public readonly List<N> Kids = new List<N>();
            public readonly List<string[]> Sets = new List<string[]>();
        }

        public static void Register()
        {
            StartChain();
            MainMenu();
            SelectStage();
            Run();
            Settlement();
            Others();
            Art();
        }

        // ---------------- 1. 启动: GodBLL → StartLoadingRoot → InitStart → 选关资源 → 主菜单/首次选角 ----------------
        static void StartChain()
        {
            P("Prefabs/UI/StartLoadingRoot", "StartLoadingBLL");
            P("AdjustData", "AdjustData");                                      // 池 God
            P("Pool_Sound", "SpawnPool,SoundManager");                          // 池 God → 池 Sound
            P("Back_Music", "AudioSource", "loop=true");                        // 池 Sound
            foreach (string s in Names("Enum_SoundEffect")) P(s, "AudioSource"); // 池 Sound / SoundGesture
            P("Prefabs/Other/Res_SelectStage_0", "PreloadRes", "objGameMainRoot=>Prefabs/Other/GameMainRoot");
            // 主菜单: 脚本在子物体 MainMenuRoot 上 (GodBLL.LoadMainMenu FindChild), objRoot_Parent 是整个界面
            P("Prefabs/UI_V2/V2_UIRoot_MainMenuView", "",
                C("MainMenuRoot", "V2_UIRoot_MainMenuView_CS,Manager_PopupView_MainMenu", "objRoot_Parent=/",
                    C("theRole", "Role3D", "eType3D=E_FORM"), C("!objStartGameHand", ""), C("!objForbidOther", ""),
                    C("!objGuideChongke", ""), C("!objViewAbout", "")));
            P("Prefabs/UI_V2/V2_UIRoot_MainMenuBack", "");
            // 首次选角: FirstSelectRole 在子物体上 (ClickNext 销毁 transform.parent)
            P("Prefabs/UI_V2/V2_UIRoot_FirstSelectRole_View", "",
                C("FirstSelectRoot", "FirstSelectRole", "objRoot=/", C("the3D_Root", "Role3D", "eType3D=E_ROLE"),
                    C("!objCover3D", ""), C("Drag", "FirstSelectButton", "objFirstSelectRole=/FirstSelectRoot")));
            // 右上角金币钻石条
            P("Prefabs/UI_V2/V2_UIRoot_Anchor_RT_OverALL", "V2_UIRoot_Anchor_RT_OverALL_CS",
                C("anchorRT", "AnchorRT2", "anchorRT2=/anchorRT", "objAnchorRT2=/anchorRT", C("!objIos", ""),
                    C("!objAndroid_add_2_zs", ""), C("!objAndroid_add_2_jb", "")));
            // 角色模型 (Role3D 展示, 关卡里 LoadHero): 轻甲 qingjia / 重甲 zhongjia / PlayerView 由代码 FindChild
            foreach (string r in new[] { "Wanglele", "Yusheng", "Nvchongke", "Dama", "Lgn", "Dabai", "Xihanan", "Newgirl" })
                P("Prefabs/Hero/Role_" + r, "Rigidbody,PlayerCamera,PlayerManager,PlayerMaterial,PlayerBuff",
                    "playerAnimator=/qingjia", "currentRoadNode=null",
                    C("qingjia", "Animator,ThePlayerAnimator"), C("zhongjia", "Animator,ThePlayerAnimator"), C("PlayerView", "PlayerView"));
        }

        static void MainMenu() { }
        static void SelectStage() { }
        static void Run() { }
        static void Settlement() { }
        static void Others() { }
        static void Art() { }

        // ---------------- the table's machinery ----------------
        static Dictionary<string, Type> types;
        static readonly HashSet<string> noted = new HashSet<string>();
        static readonly Assembly engine = typeof(Object).Assembly;

        /// A script type by class name (or full name), from the game's assembly or the stand-ins; null if held out.
        public static Type T(string name)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>();
                foreach (Assembly a in new[] { SafeLoad("Program"), engine }.Where(a => a != null))
                    foreach (Type t in Loadable(a).Where(t => typeof(Component).IsAssignableFrom(t) || t.IsEnum))
                    {
                        types[t.FullName] = t;
                        if (!types.TryGetValue(t.Name, out Type had) || had.Namespace != null && t.Namespace == null && !t.IsNested) types[t.Name] = t;
                    }
            }
            if (types.TryGetValue(name, out Type found)) return found;
            if (noted.Add(name)) Console.Error.WriteLine("prefabs: no class " + name + " in the build, left off its prefabs");
            return null;
        }

        static Assembly SafeLoad(string name) { try { return Assembly.Load(name); } catch { return null; } }
        static IEnumerable<Type> Loadable(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        /// The names of an enum of the game (its None/EnumLength excluded); empty if the enum is held out.
        static IEnumerable<string> Names(string enumName)
        {
            Type t = T(enumName);
            return t == null ? new string[0] : Enum.GetNames(t).Where(n => n != "None" && n != "EnumLength");
        }

        public static N C(string name, string scripts, params object[] parts)
        {
            N n = new N { Name = name.TrimStart('!'), Active = !name.StartsWith("!") };
            n.Scripts = scripts.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => T(s.Trim())).ToArray();
            n.Missing = n.Scripts.Contains(null);
            n.Scripts = n.Scripts.Where(t => t != null).ToArray();
            foreach (object p in parts)
            {
                if (p is N kid) n.Kids.Add(kid);
                else if (p is string s && s.IndexOf('=') > 0) n.Sets.Add(new[] { s.Substring(0, s.IndexOf('=')), s.Substring(s.IndexOf('=') + 1) });
                else throw new ArgumentException("prefab part " + p);
            }
            return n;
        }

        public static void P(string path, string scripts, params object[] parts)
        {
            N root = C(path.Substring(path.LastIndexOf('/') + 1), scripts, parts);
            Resources.Register(path, () => Make(root));
        }

        /// Builds the prefab's hierarchy, then wires each object's serialized references.
        public static GameObject Make(N root)
        {
            var built = new List<(N spec, GameObject go)>();
            GameObject top = Build(root, null, built);
            foreach (var (spec, go) in built) Wire(spec, go, top);
            foreach (var (spec, go) in built) if (!spec.Active) go.SetActive(false);
            return top;
        }

        static GameObject Build(N spec, Transform parent, List<(N, GameObject)> built)
        {
            GameObject go = new GameObject(spec.Name, spec.Scripts);
            if (parent != null) go.transform.SetParent(parent, false);
            built.Add((spec, go));
            foreach (N kid in spec.Kids) Build(kid, go.transform, built);
            return go;
        }

        static IEnumerable<FieldInfo> Fields(Component c)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != engine; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.GetCustomAttributes().Any(a => a.GetType().Name == "SerializeField")))
                        yield return f;
        }

        static void Wire(N spec, GameObject go, GameObject top)
        {
            var kept = new HashSet<FieldInfo>();
            foreach (string[] set in spec.Sets)
            {
                var hit = go.GetComponents<Component>().SelectMany(c => Fields(c).Where(f => f.Name == set[0]).Select(f => (c, f))).FirstOrDefault();
                if (hit.f == null) { if (!spec.Missing) Console.Error.WriteLine("prefabs: " + go.name + " has no field " + set[0]); continue; }
                kept.Add(hit.f);
                if (set[1] != "null") hit.f.SetValue(hit.c, Value(hit.f.FieldType, set[1], go, top));
            }
            foreach (Component c in go.GetComponents<Component>())
                foreach (FieldInfo f in Fields(c))
                {
                    Type ft = f.FieldType;
                    if (kept.Contains(f)) continue;
                    if (!typeof(Object).IsAssignableFrom(ft))
                    {
                        // Unity's serializer never leaves a text, an array, a list or a [Serializable] class empty
                        if (f.GetValue(c) != null) continue;
                        if (ft == typeof(string)) f.SetValue(c, "");
                        else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) || (ft.Attributes & TypeAttributes.Serializable) != 0 && ft.IsClass && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                            f.SetValue(c, Activator.CreateInstance(ft));
                        continue;
                    }
                    if (f.GetValue(c) as Object) continue;
                    Transform kid = go.transform.Find(f.Name);
                    f.SetValue(c, kid != null ? As(kid.gameObject, ft) : Placeholder(go, f.Name, ft));
                }
        }

        static object Value(Type type, string v, GameObject go, GameObject top)
        {
            if (v.StartsWith(">")) return As(Resources.Load(v.Substring(1)) as GameObject, type);
            if (v.StartsWith("[") && type.IsArray)   // "[7]": seven blank objects, for an array the code fills by index
            {
                Array a = Array.CreateInstance(type.GetElementType(), int.Parse(v.Trim('[', ']')));
                for (int i = 0; i < a.Length; i++) a.SetValue(Placeholder(go, "item " + i, type.GetElementType()), i);
                return a;
            }
            if (!v.StartsWith("/"))
                return type.IsEnum ? Enum.Parse(type, v) : type == typeof(string) ? v : Convert.ChangeType(v, type, System.Globalization.CultureInfo.InvariantCulture);
            Type elem = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
            if (elem == null) return As(Find(top, v), type);
            var objs = v.Split(',').Select(p => As(Find(top, p.Trim()), elem)).ToArray();
            if (type.IsArray) { Array a = Array.CreateInstance(elem, objs.Length); Array.Copy(objs, a, objs.Length); return a; }
            IList list = (IList)Activator.CreateInstance(type);
            foreach (object o in objs) list.Add(o);
            return list;
        }

        static GameObject Find(GameObject top, string path)
        {
            Transform t = path == "/" ? top.transform : top.transform.Find(path.Substring(1));
            if (t == null) Console.Error.WriteLine("prefabs: " + top.name + " has no object " + path);
            return t != null ? t.gameObject : null;
        }

        // a GameObject seen as the field's type: itself, its transform, or its component of that type (added if missing)
        static object As(GameObject go, Type type)
        {
            if (go == null) return null;
            if (type.IsAssignableFrom(typeof(GameObject))) return go;
            if (type == typeof(Transform)) return go.transform;
            if (!typeof(Component).IsAssignableFrom(type)) return null;
            return go.GetComponent(type) ?? (type.IsAbstract ? null : go.AddComponent(type));
        }

        static object Placeholder(GameObject owner, string name, Type type)
        {
            if (type.IsAbstract) return null;
            if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
            {
                Object o = (Object)Activator.CreateInstance(type, true);
                o.name = name;
                return o;
            }
            GameObject kid = new GameObject(name);
            kid.transform.SetParent(owner.transform, false);
            return As(kid, type);
        }
    }
}
