// Stand-in for Unity's runtime services (Time, Random, Debug, Gizmos, Input, LayerMask, KeyCode and
// the attributes): a plain stand-in. Debug prints to the console; Gizmos, editor drawing, does nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>The upper bound is exclusive.</summary>
        public static int Range(int minInclusive, int maxExclusive) => _random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        /// <summary>
        /// The body is empty in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    /// <summary>Reads the input that the host, or a test, sets for the coming frame.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> Pending = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

        public static void PressKey(KeyCode key) => Pending.Add(key);

        public static void SetAxis(string axisName, float value) => Axes[axisName] = value;

        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);

        /// <summary>
        /// An axis that was never set gives 0 here, and a set value is returned unchanged. Unity
        /// throws for an axis that is not set up, and GetAxis smooths keyboard input.
        /// </summary>
        public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out var value) ? value : 0f;

        public static float GetAxisRaw(string axisName) => Math.Sign(GetAxis(axisName));

        internal static void BeginFrame()
        {
            Down.Clear();
            Down.UnionWith(Pending);
            Pending.Clear();
        }

        internal static void Clear()
        {
            Pending.Clear();
            Down.Clear();
            Axes.Clear();
        }
    }

    [Serializable]
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height = 8f)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type Type { get; }

        public RequireComponent(Type type) => Type = type;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
