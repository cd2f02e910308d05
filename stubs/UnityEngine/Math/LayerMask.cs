// Stand-in for the Unity engine: UnityEngine.LayerMask and the project's layer table (Unity's built-in layers 0-5; a
// name seen for the first time gets the next free user layer from 8 on, as if set in the project's Tags and Layers).

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
        }

        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (names)
            {
                for (int i = 0; i < 32; i++) if (names[i] == layerName) return i;
                for (int i = 8; i < 32; i++) if (names[i] == null) { names[i] = layerName; return i; }
            }
            return -1;
        }
    }
}
