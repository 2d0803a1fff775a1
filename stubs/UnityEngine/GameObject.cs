// Stand-in for Unity's engine (GameObject): a plain stand-in, not a rebuild.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool ActiveSelfValue = true;

        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }
        public bool activeSelf => ActiveSelfValue;
        public bool activeInHierarchy =>
            ActiveSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.AddToScene(this);
        }

        internal Component ReplaceTransform(Type type)
        {
            if (transform.GetType() == type)
                return transform;
            var old = transform;
            var replacement = (Transform)Activator.CreateInstance(type, true);
            replacement.gameObject = this;
            Components[Components.IndexOf(old)] = replacement;
            replacement.localPosition = old.localPosition;
            replacement.localRotation = old.localRotation;
            replacement.localScale = old.localScale;
            transform = replacement;
            if (old.parent != null)
                replacement.SetParent(old.parent, false);
            foreach (var child in old.Children.ToList())
                child.SetParent(replacement, false);
            old.SetParent(null, false);
            return replacement;
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
            Serialization.Fill(component);
            return component;
        }

        internal Component CreateComponent(Type type) => Attach((Component)Activator.CreateInstance(type, true));

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
                return ReplaceTransform(type);
            foreach (var required in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(required.Type) == null)
                    AddComponent(required.Type);
            var component = CreateComponent(type);
            if (component is MonoBehaviour behaviour && Engine.IsLoaded && Engine.InScene(this) && activeInHierarchy)
                behaviour.Wake();
            return component;
        }

        public Component GetComponent(Type type) => Components.FirstOrDefault(type.IsInstanceOfType);

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) =>
            Engine.Subtree(this).Where(go => includeInactive || go.activeInHierarchy)
                .SelectMany(go => go.Components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unity reports an error for a tag that is not defined in its tag list, but this stub only
        /// compares the strings, so a misspelt tag simply gives false.
        /// </summary>
        public bool CompareTag(string value) => tag == value;

        public void SetActive(bool value)
        {
            if (ActiveSelfValue == value)
                return;
            var before = Engine.Subtree(this).ToDictionary(go => go, go => go.activeInHierarchy);
            ActiveSelfValue = value;
            if (!Engine.IsLoaded || !Engine.InScene(this))
                return;
            foreach (var pair in before.Where(pair => pair.Key.activeInHierarchy != pair.Value))
                foreach (var behaviour in pair.Key.Components.OfType<MonoBehaviour>().ToList())
                {
                    if (value)
                        behaviour.Wake();
                    else
                        behaviour.Sleep();
                }
        }
    }
}
