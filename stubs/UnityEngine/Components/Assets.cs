// Stand-in for the Unity engine: the assets Material, Shader, Texture, Texture2D, RenderTexture, and AsyncOperation.
// Blank placeholders that keep what the game sets: a material keeps its shader and the shader properties set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> _found = new Dictionary<string, Shader>();
        public bool isSupported => true;

        /// <summary>
        /// Any name yields a shader, one cached per name, while Unity returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!_found.TryGetValue(name, out s)) _found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, object> _props = new Dictionary<string, object>();

        public Material() : this(Shader.Find("Diffuse")) { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            foreach (var kv in source._props) _props[kv.Key] = kv.Value;
        }

        public void SetFloat(string name, float value) { _props[name] = value; }
        public void SetColor(string name, Color value) { _props[name] = value; }
        public void SetVector(string name, Vector4 value) { _props[name] = value; }
        public Vector4 GetVector(string name) { object v; return _props.TryGetValue(name, out v) && v is Vector4 ? (Vector4)v : Vector4.zero; }
        public void SetTextureOffset(string name, Vector2 value) { _props[name + "_ST.offset"] = value; }
        public void SetTextureScale(string name, Vector2 value) { _props[name + "_ST.scale"] = value; }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Done at once with progress 1, unlike Unity, where the operation runs over frames.
        /// </summary>
        public bool isDone => true;
        public float progress => 1f;
    }
}
