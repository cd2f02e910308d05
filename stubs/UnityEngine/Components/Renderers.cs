// Stand-in for the Unity engine: Renderer, MeshRenderer, LineRenderer, ParticleSystem and Graphics. Nothing is drawn:
// renderers keep their materials (material makes the renderer its own copy, as in Unity) and line points; a particle
// system plays for its duration (unless it loops) from Play, or from when it is first looked at if it plays on awake;
// Blit has no pixels to copy.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material _shared = new Material();
        [System.NonSerialized] Material _own;

        public Material sharedMaterial { get { return _shared; } set { _shared = value; _own = null; } }
        public Material material
        {
            get { if (_own == null) _shared = _own = _shared != null ? new Material(_shared) : new Material(); return _own; }
            set { _shared = _own = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] _points = new Vector3[0];

        public void SetVertexCount(int count) { System.Array.Resize(ref _points, Mathf.Max(0, count)); }
        public void SetPosition(int index, Vector3 position) { _points[index] = position; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool loop;
        public bool playOnAwake = true;
        bool _playing, _played;
        float _start;

        public void Play() { _playing = _played = true; _start = Time.time; }
        public void Stop() { _playing = false; _played = true; }
        public bool isPlaying { get { if (!_played && playOnAwake) Play(); return _playing && (loop || Time.time - _start < duration); } }
        public bool isStopped => !isPlaying;
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest) { }
        /// <summary>
        /// mat is ignored as well; Unity draws source into dest through the material's shader.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }
}
