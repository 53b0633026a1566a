// Stand-in for Unity's legacy Animation: keeps a state per clip name, whose time the game sets; Sample poses nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        // A clip the stand-in has not been given is a placeholder state one second long.
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, length = 1f };
                return s;
            }
        }

        public void Sample() { }
    }

    public class AnimationState
    {
        public string name { get; set; }
        public float length { get; set; }
        public float time { get; set; }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
    }
}
