// A stand-in for the Unity engine: audio, animator, camera, gizmos and the two UI components.
// Nothing is played or rendered; each keeps a record for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Each clip played, in order.</summary>
        public List<AudioClip> Played { get; } = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => Played.Add(clip);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>Each trigger set, in order.</summary>
        public List<string> Triggers { get; } = new List<string>();
        public string State { get; private set; }

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        /// <summary>
        /// Unlike Unity, where a trigger is an animator parameter that a transition resets, here
        /// each call only appends the name to Triggers, which nothing clears.
        /// </summary>
        public void SetTrigger(string name) => Triggers.Add(name);
        public void Play(string stateName) => State = stateName;
    }

    public class Camera : Behaviour
    {
    }

    public static class Gizmos
    {
        public record Drawing(Color color, string shape, Vector3 origin, Vector3 ray, float radius);

        public static Color color { get; set; }

        /// <summary>Each drawing, in order.</summary>
        public static List<Drawing> Drawings { get; } = new List<Drawing>();

        public static void DrawRay(Vector3 from, Vector3 direction) =>
            Drawings.Add(new Drawing(color, "ray", from, direction, 0));

        public static void DrawWireSphere(Vector3 center, float radius) =>
            Drawings.Add(new Drawing(color, "wire sphere", center, default, radius));
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float max = 1, current;

        /// <summary>
        /// Fixed at 0 with no setter, unlike Unity's Slider, whose minValue can be set.
        /// </summary>
        public float minValue => 0;

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = current;
            }
        }

        /// <summary>Clamped between minValue and maxValue.</summary>
        public float value
        {
            get => current;
            set => current = System.Math.Clamp(value, minValue, max);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text { get; set; }
    }
}
