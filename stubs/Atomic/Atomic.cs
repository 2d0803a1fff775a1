// Stand-in for the Atomic framework: an entity whose [Get(key)] members are found by key, and
// variables and events that call their subscribers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Atomic.Elements;
using Atomic.Objects;
using UnityEngine;

namespace Atomic.Objects
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class GetAttribute : Attribute
    {
        public GetAttribute(string key) => Key = key;

        public string Key { get; }
    }

    public class AtomicEntity : MonoBehaviour
    {
        public T Get<T>(string key)
        {
            foreach (var member in GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (member.GetCustomAttribute<GetAttribute>()?.Key == key)
                    return (T)(member is FieldInfo field ? field.GetValue(this) : ((PropertyInfo)member).GetValue(this));
            throw new KeyNotFoundException($"{name} has no value under {key}");
        }
    }
}

namespace Atomic.Elements
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class ContractAttribute : Attribute
    {
        public ContractAttribute(Type type)
        {
        }
    }

    public interface IAtomicEvent<T>
    {
        void Subscribe(Action<T> action);
        void Unsubscribe(Action<T> action);
    }

    /// <summary>Calls its subscribers when its value changes.</summary>
    [Serializable]
    public class AtomicVariable<T>
    {
        [SerializeField] private T _value;
        private readonly List<Action<T>> _subscribers = new List<Action<T>>();

        public T Value
        {
            get => _value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                    return;
                _value = value;
                foreach (var subscriber in _subscribers.ToList())
                    subscriber(value);
            }
        }

        public void Subscribe(Action<T> action) => _subscribers.Add(action);

        public void Unsubscribe(Action<T> action) => _subscribers.Remove(action);
    }

    /// <summary>
    /// Unlike the library's AtomicEvent, which has an Invoke that calls its subscribers, this
    /// stub's parameterless event has no Invoke, so its subscribers are never called.
    /// </summary>
    [Serializable]
    public class AtomicEvent
    {
        private readonly List<Action> _subscribers = new List<Action>();

        public void Subscribe(Action action) => _subscribers.Add(action);

        public void Unsubscribe(Action action) => _subscribers.Remove(action);
    }

    [Serializable]
    public class AtomicEvent<T> : IAtomicEvent<T>
    {
        private readonly List<Action<T>> _subscribers = new List<Action<T>>();

        public void Invoke(T value)
        {
            foreach (var subscriber in _subscribers.ToList())
                subscriber(value);
        }

        public void Subscribe(Action<T> action) => _subscribers.Add(action);

        public void Unsubscribe(Action<T> action) => _subscribers.Remove(action);
    }
}

namespace Atomic.Extensions
{
    public static class AtomicEntityExtensions
    {
        public static void SubscribeOnEvent<T>(this AtomicEntity entity, string key, Action<T> action) =>
            entity.Get<IAtomicEvent<T>>(key).Subscribe(action);

        public static void UnsubscribeOnEvent<T>(this AtomicEntity entity, string key, Action<T> action) =>
            entity.Get<IAtomicEvent<T>>(key).Unsubscribe(action);
    }
}
