// Stand-in for Unity's animation API (Animator, Animation, AnimationClip): parameters and the state asked for are kept; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object { }

    public class Animator : Behaviour
    {
        // Triggers are bool parameters: SetTrigger sets one, GetBool reads it, ResetTrigger clears it.
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public float speed { get; set; } = 1f;

        public void SetTrigger(string name) { bools[name] = true; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
        public void Play(string stateName) { }
    }

    public class Animation : Behaviour
    {
        string playing;

        public AnimationClip clip { get; set; }
        public bool isPlaying { get { return playing != null; } }

        public bool Play() { return clip != null && Play(clip.name); }
        /// <summary>
        /// Always returns true and keeps isPlaying true until Stop, unlike Unity, which returns
        /// false for an unknown name and clears isPlaying when a non-looping clip ends.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public void CrossFade(string animation) { CrossFade(animation, 0.3f); }
        public void CrossFade(string animation, float fadeLength) { playing = animation; }
        public void Stop() { playing = null; }
    }
}
