// Stand-in for the Unity engine (the engine itself is not rebuilt): animation, sound, particles,
// light and physics. Sounds and entered animation states are shown on the console; particles draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Component
    {
        /// <summary>The states the host gives, by the name of the bool that enters them.</summary>
        public Dictionary<string, StateMachineBehaviour> states = new Dictionary<string, StateMachineBehaviour>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);

        /// <summary>Enters each state whose bool is true.</summary>
        internal void Enter()
        {
            foreach (var state in states)
                if (GetBool(state.Key))
                {
                    Engine.Show(this, "animation " + state.Key);
                    state.Value.OnStateEnter(this, new AnimatorStateInfo(), 0);
                }
        }

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }
    }

    public abstract class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Engine.Show(this, "sound " + clip.name);
        public void Stop() { }
    }

    public class ParticleSystem : Component
    {
        public Color startColor;

        public void Play() { }
        public void Stop() { }
    }

    public class Light : Component
    {
        public Color color;
    }

    /// <summary>A sphere of radius about the object's position.</summary>
    public class Collider : Component
    {
        public float radius;
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Rigidbody : Component
    {
        public Vector3 position => transform.position;
        public void MovePosition(Vector3 position) => transform.position = position;
    }
}
