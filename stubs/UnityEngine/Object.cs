// Stand-in for Unity's engine (UnityEngine.Object): a plain stand-in, not a rebuild. Objects that
// Destroy removed compare equal to null, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool IsDestroyed;

        public virtual string name { get; set; } = string.Empty;

        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.IsDestroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = a, bAlive = b;
            if (!aAlive || !bAlive)
                return !aAlive && !bAlive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public override string ToString() => $"{name} ({GetType().Name})";

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Cloner.Clone(original, null, position, rotation);

        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            Cloner.Clone(original, parent, null, null);

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);

        public static void Destroy(Object obj, float delay) => Engine.Destroy(obj, delay);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.SceneObjects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.Components).OfType<T>().ToArray();
    }

    public static class Resources
    {
        /// <summary>Every object of the type in the scene, inactive ones too.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            Engine.SceneObjects.SelectMany(go => go.Components).OfType<T>().ToArray();
    }

    /// <summary>Clones a GameObject with its components, as Instantiate does.</summary>
    internal static class Cloner
    {
        public static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            var source = original is Component component ? component.gameObject : original as GameObject;
            // This stub throws for anything that is not a GameObject or a component. Unity can
            // also instantiate other objects, such as a ScriptableObject.
            if (source == null)
                throw new ArgumentException("Only GameObjects and components can be instantiated");

            var map = new Dictionary<Object, Object>();
            var clone = CopyObject(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from)
                    CopyFields(from, pair.Value, map);

            if (parent != null)
                clone.transform.SetParent(parent, false);
            if (position.HasValue)
                clone.transform.position = position.Value;
            if (rotation.HasValue)
                clone.transform.rotation = rotation.Value;
            Engine.AddToScene(clone);
            return (T)map[original];
        }

        private static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.ActiveSelfValue = source.activeSelf;
            map[source] = copy;
            foreach (var component in source.Components)
            {
                var target = component is Transform
                    ? copy.ReplaceTransform(component.GetType())
                    : copy.CreateComponent(component.GetType());
                map[component] = target;
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            return copy;
        }

        private static void CopyFields(Component from, Object to, Dictionary<Object, Object> map)
        {
            if (from is Transform)
                return;
            if (from is Behaviour behaviour)
                ((Behaviour)to).EnabledValue = behaviour.enabled;
            // Lists, arrays and [Serializable] class instances are copied by reference, so the
            // clone shares them with the original. Unity serializes the object when it
            // instantiates it, so the clone gets its own copies. Only references to objects inside
            // the cloned hierarchy are remapped to the new copies.
            foreach (var field in Serialization.Fields(from.GetType()))
                field.SetValue(to, Remap(field.GetValue(from), map));
        }

        private static object Remap(object value, Dictionary<Object, Object> map) =>
            value is Object obj && map.TryGetValue(obj, out var mapped) ? mapped : value;
    }
}
