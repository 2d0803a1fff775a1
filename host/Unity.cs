/*
 * Reflection and factory helpers that wire objects the way a loaded scene would. Set writes a
 * field, private ones included, and returns the target so that calls can be chained. Get reads a
 * field back, and both find the field through Field. Make, Asset, Named and Trigger create game
 * objects, ScriptableObject assets, named Unity objects and trigger sphere colliders for World to
 * assemble.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// What the editor does when it loads a scene: creates objects and sets their serialized
    /// fields, private ones too.
    /// </summary>
    public static class Unity
    {
        public static T Set<T>(this T target, string field, object value)
        {
            // Set returns the target with its own static type T, which lets World write
            // x.Set(...).Set(...) and keep the component type.
            Field(target, field).SetValue(target, value);
            return target;
        }

        /// <summary>
        /// The cast throws InvalidCastException when the field holds an unrelated type. A boxed
        /// value type unboxes only to its exact type.
        /// </summary>
        public static T Get<T>(this object target, string field) => (T)Field(target, field).GetValue(target);

        /// <summary>The field of that name on the object's class or a base class, private ones too.</summary>
        private static FieldInfo Field(object target, string field)
        {
            // DeclaredOnly combined with the BaseType walk finds private fields declared on base
            // classes, which a single GetField on the runtime type would not return.
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                                BindingFlags.DeclaredOnly);
                if (info != null)
                    return info;
            }
            // A misspelled field name throws here, naming the runtime type and the field, instead
            // of returning null to the caller.
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static GameObject Make(string name, Vector3 position, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name);
            // With worldPositionStays false and the position then set as localPosition, the
            // position is relative to the parent. With no parent it is a world position.
            go.transform.SetParent(parent, false);
            go.transform.localPosition = position;
            foreach (var type in components)
                go.AddComponent(type);
            return go;
        }

        public static T Asset<T>(string name) where T : ScriptableObject, new()
        {
            // ScriptableObjects are created through CreateInstance, and the name is set so that
            // lookups and printouts see it.
            var asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            return asset;
        }

        public static T Named<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

        public static SphereCollider Trigger(this GameObject go, float radius)
        {
            var collider = go.AddComponent<SphereCollider>();
            collider.isTrigger = true;
            collider.radius = radius;
            return collider;
        }
    }
}
