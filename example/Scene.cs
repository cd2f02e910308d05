// The first scene, as Unity would load it: the object `God`. Tests build the same scene through Scene.Build().
using UnityEngine;

namespace Example
{
    public static class Scene
    {
        public static GameObject Build()
        {
            EngineHost.Reset();
            Prefabs.Register();
            GameObject god = new GameObject("God");
            return god;
        }
    }
}
