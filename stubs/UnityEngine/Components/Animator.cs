// Stand-in for the Unity engine: Animator, and the controller asset it plays (RuntimeAnimatorController, AnimationEvent).
// Nothing is animated. It keeps the parameters the game sets (read back with GetInteger), the speed, and the state that
// plays (stateName, a stand-in extra): Play(name) starts the state of that name; setting an integer parameter starts the
// state its controller enters on that value (named "parameter=value") and leaves one entered through that parameter.
// While a state plays, its clip's events are sent at their times (SendMessage to the animator's object), on scaled time
// times speed, after Update (EngineHost.Step). Which state carries which events is the controller's data (the prefab's).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        public string stateName { get; private set; }
        float stateTime;
        int nextEvent;
        Dictionary<string, int> _ints = new Dictionary<string, int>();

        public void Play(string stateName) { Enter(stateName); }
        public void SetInteger(string name, int value)
        {
            _ints[name] = value;
            if (runtimeAnimatorController != null && runtimeAnimatorController.states.ContainsKey(name + "=" + value)
                || stateName != null && stateName.StartsWith(name + "=")) Enter(name + "=" + value);
        }
        public int GetInteger(string name) { int v; return _ints.TryGetValue(name, out v) ? v : 0; }

        void Enter(string state)
        {
            if (state == stateName) return;   // a state that plays goes on
            stateName = state; stateTime = 0f; nextEvent = 0;
        }

        internal void Advance(float deltaTime)
        {
            AnimationEvent[] events;
            if (stateName == null || runtimeAnimatorController == null || !runtimeAnimatorController.states.TryGetValue(stateName, out events)) return;
            string playing = stateName;
            stateTime += deltaTime * speed;
            while (nextEvent < events.Length && events[nextEvent].time <= stateTime && playing == stateName && !destroyed)
                gameObject.SendMessage(events[nextEvent++].functionName);
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public readonly Dictionary<string, AnimationEvent[]> states = new Dictionary<string, AnimationEvent[]>();   // events in time order
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }
}
