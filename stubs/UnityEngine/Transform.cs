// A stand-in for the Unity engine: transforms with parents, time and input.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 localPosition { get; set; }
        internal Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        /// <summary>A child follows its parent's position, rotation and scale.</summary>
        public Transform parent { get; set; }

        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition
                : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value
                : Vector3.Unscale(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Vector3 worldPosition, Vector3 worldUp) =>
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        /// <summary>
        /// deltaTime is the engine's fixed step here, unlike Unity, where it is the measured length
        /// of the last frame.
        /// </summary>
        public static float deltaTime => Engine.StepSeconds;
    }

    /// <summary>The host sets axes and presses or releases keys between frames.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> pressed = new HashSet<string>(), released = new HashSet<string>();

        /// <summary>
        /// An axis name that was never set gives 0 here, unlike Unity, which throws for an axis not
        /// set up in its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(string key) => pressed.Contains(key);
        public static bool GetKeyUp(string key) => released.Contains(key);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void Press(string key) => pressed.Add(key);
        public static void Release(string key) => released.Add(key);

        internal static void ClearEdges()
        {
            pressed.Clear();
            released.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            ClearEdges();
        }
    }
}
