// Stand-in for the Unity engine: Animator. Nothing is animated: it keeps the parameters the game sets (read back with
// GetInteger), the speed, and the name of the state last asked for with Play (stateName, a stand-in extra).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string stateName { get; private set; }
        Dictionary<string, int> _ints = new Dictionary<string, int>();

        public void Play(string stateName) { this.stateName = stateName; }
        public void SetInteger(string name, int value) { _ints[name] = value; }
        public int GetInteger(string name) { int v; return _ints.TryGetValue(name, out v) ? v : 0; }
    }
}
