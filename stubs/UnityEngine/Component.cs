// Stand-in for Unity's engine (Component, Behaviour, MonoBehaviour, ScriptableObject): a plain
// stand-in, not a rebuild. The player loop (Engine) calls the scripts' message methods by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject == null ? string.Empty : gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) =>
            gameObject.GetComponentInChildren<T>(includeInactive);

        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);

        public bool CompareTag(string value) => gameObject.CompareTag(value);
    }

    public class Behaviour : Component
    {
        internal bool EnabledValue = true;

        public bool enabled
        {
            get => EnabledValue;
            set
            {
                if (EnabledValue == value)
                    return;
                EnabledValue = value;
                if (this is MonoBehaviour behaviour && behaviour.IsAwake && gameObject.activeInHierarchy)
                    behaviour.Send(value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => EnabledValue && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new();

        internal bool IsAwake;
        internal bool IsStarted;

        public static void print(object message) => Debug.Log(message);

        internal void Wake()
        {
            if (!IsAwake)
            {
                IsAwake = true;
                Send("Awake");
            }
            if (EnabledValue && gameObject.activeInHierarchy)
                Send("OnEnable");
        }

        internal void Sleep()
        {
            if (IsAwake && EnabledValue)
                Send("OnDisable");
        }

        internal void Send(string message, object argument = null)
        {
            var method = Find(GetType(), message, argument != null);
            try
            {
                method?.Invoke(this, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException exception)
            {
                // As in Unity: the exception is printed, and the frame goes on.
                Debug.LogError(exception.InnerException);
            }
        }

        private static MethodInfo Find(Type type, string message, bool hasArgument)
        {
            if (Methods.TryGetValue((type, message), out var found))
                return found;
            for (var current = type; found == null && current != typeof(MonoBehaviour); current = current.BaseType)
                foreach (var method in current.GetMethods(BindingFlags.Instance | BindingFlags.Public |
                                                          BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (method.Name == message && method.GetParameters().Length == (hasArgument ? 1 : 0))
                        found = method;
            return Methods[(type, message)] = found;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unity's CreateInstance calls Awake and OnEnable on the new object, and this stub sends
        /// neither. Its new() constraint also demands a parameterless constructor, which Unity's
        /// CreateInstance does not.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T { name = typeof(T).Name };
            Serialization.Fill(instance);
            return instance;
        }
    }
}
