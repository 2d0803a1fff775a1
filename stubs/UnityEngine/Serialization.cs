// Stand-in for Unity's serialization: a loaded component or asset never holds a null serialized
// List, array, string or [Serializable] class, since Unity creates them when it loads the object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        private const BindingFlags Declared =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (; type != null && type != typeof(object); type = type.BaseType)
                foreach (var field in type.GetFields(Declared))
                    if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false) &&
                        (field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                        yield return field;
        }

        public static void Fill(object target, int depth = 0)
        {
            // This stub stops filling below eight levels of nesting; Unity's serialization depth
            // limit is 10.
            if (depth > 7)
                return;
            foreach (var field in Fields(target.GetType()).Where(field => field.GetValue(target) == null))
            {
                var value = Create(field.FieldType, depth);
                if (value != null)
                    field.SetValue(target, value);
            }
        }

        private static object Create(Type type, int depth)
        {
            if (type == typeof(string))
                return string.Empty;
            if (type.IsArray)
                return Array.CreateInstance(type.GetElementType()!, 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(type);
            if (!type.IsClass || type.IsAbstract || typeof(Object).IsAssignableFrom(type) ||
                typeof(Delegate).IsAssignableFrom(type) || !type.IsDefined(typeof(SerializableAttribute), false))
                return null;
            var value = type.GetConstructor(Type.EmptyTypes) != null
                ? Activator.CreateInstance(type)
                : RuntimeHelpers.GetUninitializedObject(type);
            Fill(value, depth + 1);
            return value;
        }
    }
}
