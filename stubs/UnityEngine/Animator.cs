// Stand-in for Unity's Animator: the current state's name, speed, and clip events the host adds per state.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>
        /// Clip events by state; clones share them, as instances share their controller's clips.
        /// </summary>
        private Dictionary<string, List<(float time, string function, object argument)>> _events = new Dictionary<string, List<(float, string, object)>>();
        private string _state = "";

        public float speed { get; set; } = 1f;

        /// <summary>
        /// The controller's default state, entered whenever the animator becomes active and enabled
        /// (none when null).
        /// </summary>
        public string entryState;

        /// <summary>
        /// Registers a clip event: `time` seconds (divided by speed) after `state` is entered, the
        /// animator sends `function` with `argument` to its GameObject.
        /// </summary>
        public void AddEvent(string state, float time, string function, object argument = null)
        {
            if (!_events.TryGetValue(state, out var list))
                _events[state] = list = new List<(float, string, object)>();
            list.Add((time, function, argument));
        }

        public void SetTrigger(string name)
        {
            Play(name);
        }

        /// <summary>
        /// Setting a bool true enters the state of that name.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            if (value)
                Play(name);
        }

        /// <summary>
        /// Enters the state and (re)starts its clip events; an inactive or disabled animator plays nothing.
        /// </summary>
        public void Play(string stateName)
        {
            _state = stateName;
            PlayerLoop.Stop(this);
            if (_on && _events.TryGetValue(stateName, out var list))
            {
                foreach (var e in list)
                    PlayerLoop.Start(this, Fire(e.time / speed, e.function, e.argument));
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(_state);
        }

        internal override void Switch(bool on)
        {
            if (!on)
                PlayerLoop.Stop(this);
            else if (entryState != null)
                Play(entryState);
        }

        private IEnumerator Fire(float delay, string function, object argument)
        {
            yield return new WaitForSeconds(delay);
            gameObject.SendMessage(function, argument);
        }
    }

    public struct AnimatorStateInfo
    {
        private string _name;

        internal AnimatorStateInfo(string name)
        {
            _name = name;
        }

        public bool IsName(string name)
        {
            return _name == name;
        }
    }
}
