// Stand-in for Unity's engine (no registry serves it): an animator of named states, and the UI image and text.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }

    /// <summary>
    /// Plays named states. A state listed in lengths ends after that many seconds and goes back to
    /// entry. Leaving a state calls OnStateExit on the behaviours attached to it.
    /// </summary>
    public class Animator : Component
    {
        public string entry = "Entry";
        public Dictionary<string, float> lengths = new Dictionary<string, float>();
        public Dictionary<string, StateMachineBehaviour[]> behaviours = new Dictionary<string, StateMachineBehaviour[]>();
        private Dictionary<string, object> _parameters = new Dictionary<string, object>();
        private string _state;
        private float _entered;

        public string state
        {
            get { return _state ?? entry; }
        }

        public void Play(string stateName)
        {
            StateMachineBehaviour[] attached;
            if (stateName != state && behaviours.TryGetValue(state, out attached))
            {
                foreach (StateMachineBehaviour b in attached)
                {
                    b.OnStateExit(this, new AnimatorStateInfo(), 0);
                }
            }
            _state = stateName;
            _entered = Time.time;
        }

        public void SetTrigger(string name)
        {
            Play(name);
        }

        public void SetFloat(string name, float value)
        {
            _parameters[name] = value;
        }

        public void SetBool(string name, bool value)
        {
            _parameters[name] = value;
        }

        internal void Tick()
        {
            float length;
            if (lengths.TryGetValue(state, out length) && Time.time - _entered >= length)
            {
                Play(entry);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }
}
