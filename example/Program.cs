// The host's part of the game: what Unity does before and around the scripts. It builds the first scene,
// serves the prefabs the code loads (Prefabs.cs), starts the game server stand-in, runs frames and passes the
// player's input on. Commands on standard input, one a line: run N, click Type.Method, click path/of/object,
// click path/of/object Type.Method, input path/of/object text, key NAME, swipe left|right|up|down, draw x,y x,y ..., tree, quit.
// `dotnet run --project example -- editor` builds the map editor's scene instead of the first one.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Example
{
    public static class Host
    {
        static string serverUrl;

        /// Starts the server stand-in once and points the game's network client at it.
        public static void StartServer()
        {
            if (serverUrl == null) serverUrl = new GameServerStandIn().Start(0);
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", serverUrl);
        }

        /// One command of the player; returns what it prints.
        public static string Execute(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "run": EngineHost.Run(int.Parse(arg)); return "";
                case "click": return Click(arg);
                case "input": return Type(arg);
                case "key": Input.SetKeyDown((KeyCode)System.Enum.Parse(typeof(KeyCode), arg, true)); EngineHost.Step(); return "";
                case "swipe": Swipe(arg); return "";
                case "draw": Draw(arg); return "";
                case "tree": return Tree();
                default: return "unknown command: " + parts[0];
            }
        }

        // click Type.Method: the public method of the live component, as its button's EventDelegate calls it;
        // click path/of/object Type.Method: that of the object's own component (or its parent's), given the object if it
        // takes a GameObject, as NGUI passes the pressed one; click path/of/object: OnClick to that object, as NGUI sends it.
        // An exception in the clicked method is logged and counted, and the game goes on, as in Unity.
        static string Click(string what)
        {
            int space = what.LastIndexOf(' ');
            string path = space > 0 ? what.Substring(0, space) : null, call = what.Substring(space + 1);
            int dot = call.LastIndexOf('.');
            if (dot > 0 && call.IndexOf('/') < 0)
            {
                string type = call.Substring(0, dot), method = call.Substring(dot + 1);
                GameObject pressed = path != null ? GameObject.Find(path) : null;
                if (path != null && pressed == null) return "no object " + path;
                MonoBehaviour mb = (pressed != null ? Up(pressed.transform).SelectMany(t => t.GetComponents<MonoBehaviour>()) : EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()))
                    .FirstOrDefault(c => c.GetType().Name == type);
                if (mb == null) return "no live " + type;
                MethodInfo m = mb.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().All(p => p.HasDefaultValue || pressed != null && p.ParameterType == typeof(GameObject)));
                if (m == null) return "no method " + what;
                try { m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : pressed).ToArray(), null); }
                catch (Exception e) { EngineHost.Exceptions.Add(e); UnityEngine.Debug.LogException(e); }
            }
            else
            {
                GameObject go = GameObject.Find(what);
                if (go == null) return "no object " + what;
                go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            }
            EngineHost.Step();
            return "";
        }

        static System.Collections.Generic.IEnumerable<Transform> Up(Transform t)
        {
            for (; t != null; t = t.parent) yield return t;
        }

        // input path/of/object text: the text typed into that UIInput, then submitted (Enter), as NGUI does; no text: the empty box.
        static string Type(string what)
        {
            int space = what.IndexOf(' ');
            GameObject go = GameObject.Find(space > 0 ? what.Substring(0, space) : what);
            UIInput input = go != null ? go.GetComponent<UIInput>() : null;
            if (input == null) return "no input " + what;
            input.value = space > 0 ? what.Substring(space + 1) : "";
            input.Submit();
            EngineHost.Step();
            return "";
        }

        // A touch swipe over four frames, from the middle of the screen.
        static void Swipe(string dir)
        {
            Vector2 d = dir == "left" ? new Vector2(-1, 0) : dir == "right" ? new Vector2(1, 0) : dir == "up" ? new Vector2(0, 1) : new Vector2(0, -1);
            Vector2 start = new Vector2(Screen.width / 2f, Screen.height / 2f), step = d * (Screen.height / 8f);
            for (int i = 0; i < 4; i++)
                Finger(start + step * i, i == 0 ? Vector2.zero : step, i == 0 ? TouchPhase.Began : i == 3 ? TouchPhase.Ended : TouchPhase.Moved);
        }

        // One touch stroke through the screen points given ("x,y x,y ..."), one point a frame, then the finger lifts.
        static void Draw(string points)
        {
            Vector2[] p = points.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(xy => xy.Split(',')).Select(xy => new Vector2(float.Parse(xy[0]), float.Parse(xy[1]))).ToArray();
            for (int i = 0; i <= p.Length; i++)
            {
                Vector2 at = p[Math.Min(i, p.Length - 1)];
                Finger(at, at - p[Math.Max(i - 1, 0)], i == 0 ? TouchPhase.Began : i == p.Length ? TouchPhase.Ended : TouchPhase.Moved);
            }
        }

        // One frame of one finger on the screen (and the mouse, held down until the finger lifts).
        static void Finger(Vector2 at, Vector2 delta, TouchPhase phase)
        {
            Input.SetTouches(new Touch { fingerId = 0, position = at, deltaPosition = delta, phase = phase });
            Input.mousePosition = at;
            Input.SetMouseButton(0, phase != TouchPhase.Ended);
            EngineHost.Step();
        }

        // The live hierarchy: active objects, their scripts, and the text of every active UILabel.
        public static string Tree()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject root in EngineHost.Roots) Tree(root.transform, 0, sb);
            return sb.ToString();
        }

        static void Tree(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf) return;
            sb.Append(new string(' ', depth * 2)).Append(t.name);
            string scripts = string.Join(",", t.GetComponents<MonoBehaviour>().Select(c => c.GetType().Name).Where(n => n != "UILabel"));
            if (scripts.Length > 0) sb.Append(" [").Append(scripts).Append(']');
            UILabel label = t.GetComponent<UILabel>();
            if (label != null && label.enabled) sb.Append(" \"").Append(label.text).Append('"');
            sb.AppendLine();
            for (int i = 0; i < t.childCount; i++) Tree(t.GetChild(i), depth + 1, sb);
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            Host.StartServer();
            if (args.Contains("editor")) Scene.BuildEditor();
            else Scene.Build();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                string output = Host.Execute(line);
                if (output.Length > 0) Console.WriteLine(output);
                if (EngineHost.QuitRequested) { Console.WriteLine("the game quit"); break; }
            }
            Console.WriteLine("errors logged: " + UnityEngine.Debug.ErrorCount + ", exceptions: " + EngineHost.Exceptions.Count);
        }
    }
}
