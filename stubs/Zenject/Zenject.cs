// Stand-in for Zenject (dependency injection): a small container of its own. Bindings give
// instances from an object, from the scene, or by construction; [Inject] fills constructors,
// fields and methods; a List<T> gets every binding of T.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Imitates Zenject with a container that holds a list of bindings. Each binding builds or
    /// finds its instances on first resolve and then caches them. SceneContext runs its installers,
    /// injects every MonoBehaviour it finds, and then forces the NonLazy bindings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method |
                    AttributeTargets.Constructor | AttributeTargets.Parameter)]
    public sealed class InjectAttribute : Attribute
    {
    }

    public sealed class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message)
        {
        }
    }

    public abstract class MonoInstaller : MonoBehaviour
    {
        public DiContainer Container { get; internal set; }

        public abstract void InstallBindings();
    }

    /// <summary>Runs its installers, injects the scene and creates the NonLazy bindings on Awake.</summary>
    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();

        public DiContainer Container { get; private set; }

        private void Awake()
        {
            Container = new DiContainer();
            foreach (var installer in Installers)
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
            foreach (var behaviour in Resources.FindObjectsOfTypeAll<MonoBehaviour>())
                Container.Inject(behaviour);
            Container.ResolveNonLazy();
        }
    }

    public sealed class DiContainer
    {
        private const BindingFlags Members =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private readonly List<Binding> _bindings = new List<Binding>();
        private readonly HashSet<object> _injected = new HashSet<object>(ReferenceEqualityComparer.Instance);

        public DiContainer()
        {
            Bind<DiContainer>().FromInstance(this);
        }

        public BindingBuilder Bind<T>() => Add(typeof(T), new[] { typeof(T) });

        public BindingBuilder BindInterfacesTo<T>() => Add(typeof(T), typeof(T).GetInterfaces());

        public BindingBuilder BindInterfacesAndSelfTo<T>() =>
            Add(typeof(T), typeof(T).GetInterfaces().Append(typeof(T)).ToArray());

        private BindingBuilder Add(Type concrete, Type[] contracts)
        {
            var binding = new Binding(this, concrete, contracts);
            _bindings.Add(binding);
            return new BindingBuilder(binding);
        }

        public T Resolve<T>() => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var instance in ResolveAll(type.GetGenericArguments()[0]))
                    list.Add(instance);
                return list;
            }
            var found = ResolveAll(type);
            if (found.Count == 0)
                throw new ZenjectException($"Unable to resolve '{type.Name}': no binding");
            if (found.Count > 1)
                throw new ZenjectException($"Unable to resolve '{type.Name}': found {found.Count} matches");
            return found[0];
        }

        private List<object> ResolveAll(Type type) =>
            _bindings.Where(b => b.Contracts.Contains(type)).SelectMany(b => b.Instances()).ToList();

        internal void ResolveNonLazy()
        {
            foreach (var binding in _bindings.Where(b => b.IsNonLazy).ToList())
                binding.Instances();
        }

        internal object Instantiate(Type type)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.IsDefined(typeof(InjectAttribute)))
                .ThenByDescending(c => c.GetParameters().Length).First();
            var instance = constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            _injected.Add(instance);
            InjectMembers(instance);
            return instance;
        }

        /// <summary>Fills the [Inject] members of an object once, base classes first.</summary>
        public void Inject(object instance)
        {
            if (_injected.Add(instance))
                InjectMembers(instance);
        }

        private void InjectMembers(object instance)
        {
            var types = new Stack<Type>();
            for (var type = instance.GetType(); type != null && type != typeof(object); type = type.BaseType)
                types.Push(type);
            foreach (var type in types)
            {
                foreach (var field in type.GetFields(Members).Where(f => f.IsDefined(typeof(InjectAttribute))))
                    field.SetValue(instance, Resolve(field.FieldType));
                foreach (var method in type.GetMethods(Members).Where(m => m.IsDefined(typeof(InjectAttribute))))
                    method.Invoke(instance, method.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
            }
        }
    }

    internal sealed class Binding
    {
        private readonly DiContainer _container;
        private List<object> _cache;

        public Binding(DiContainer container, Type concrete, Type[] contracts)
        {
            _container = container;
            Concrete = concrete;
            Contracts = contracts;
            Provide = () => new List<object> { _container.Instantiate(Concrete) };
        }

        public Type Concrete { get; }
        public Type[] Contracts { get; }
        public Func<List<object>> Provide { get; set; }
        public bool IsNonLazy { get; set; }

        public List<object> Instances()
        {
            if (_cache == null)
            {
                _cache = new List<object>();
                var provided = Provide();
                _cache = provided;
                foreach (var instance in provided)
                    _container.Inject(instance);
            }
            return _cache;
        }

        public List<object> FromScene(bool includeInactive) =>
            Resources.FindObjectsOfTypeAll<Component>()
                .Where(c => Concrete.IsInstanceOfType(c) && (includeInactive || c.gameObject.activeInHierarchy))
                .Cast<object>().ToList();
    }

    public sealed class BindingBuilder
    {
        private readonly Binding _binding;

        internal BindingBuilder(Binding binding) => _binding = binding;

        public BindingBuilder FromInstance(object instance)
        {
            _binding.Provide = () => new List<object> { instance };
            return this;
        }

        /// <summary>Exactly one component of the type in the scene.</summary>
        public BindingBuilder FromComponentInHierarchy(bool includeInactive = true)
        {
            _binding.Provide = () =>
            {
                var found = _binding.FromScene(includeInactive);
                if (found.Count != 1)
                    throw new ZenjectException(
                        $"Unable to resolve '{_binding.Concrete.Name}': found {found.Count} in the scene, expected one");
                return found;
            };
            return this;
        }

        /// <summary>Every component of the type in the scene, none allowed.</summary>
        public BindingBuilder FromComponentsInHierarchy(bool includeInactive = true)
        {
            _binding.Provide = () => _binding.FromScene(includeInactive);
            return this;
        }

        /// <summary>
        /// AsSingle and AsCached change nothing in this stub, because every binding here caches its
        /// own instances anyway. In Zenject, AsSingle shares one instance of the concrete type
        /// across the container, and AsCached keeps one instance per binding.
        /// </summary>
        public BindingBuilder AsSingle() => this;

        public BindingBuilder AsCached() => this;

        public BindingBuilder NonLazy()
        {
            _binding.IsNonLazy = true;
            return this;
        }
    }
}
