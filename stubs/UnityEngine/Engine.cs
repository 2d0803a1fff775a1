// Stand-in for Unity's player loop: what the engine does between the scene and the scripts. The
// host builds the world, calls Load once, then Run for each stretch of frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame here advances time by this fixed step, while in Unity a frame's time follows
        /// how long that frame really took.
        /// </summary>
        public const float FrameTime = 0.05f;

        private static readonly List<GameObject> Scene = new List<GameObject>();
        private static readonly List<(Object target, float time)> Doomed = new List<(Object, float)>();

        public static bool IsLoaded { get; private set; }
        public static float Time { get; private set; }

        internal static IEnumerable<GameObject> SceneObjects => Scene.ToList();

        internal static IEnumerable<MonoBehaviour> Behaviours =>
            Scene.ToList().SelectMany(go => go.Components.OfType<MonoBehaviour>().ToList());

        /// <summary>Empties the scene, as when a new scene is loaded.</summary>
        public static void Reset()
        {
            Scene.Clear();
            Doomed.Clear();
            Physics.Clear();
            Input.Clear();
            IsLoaded = false;
            Time = 0f;
        }

        /// <summary>Takes an object and its children out of the scene: it is an asset (a prefab).</summary>
        public static T Prefab<T>(T asset) where T : Object
        {
            var root = asset is Component component ? component.gameObject : asset as GameObject;
            foreach (var go in Subtree(root))
                Scene.Remove(go);
            return asset;
        }

        /// <summary>Awake and OnEnable for every active script, the scene context's first.</summary>
        public static void Load()
        {
            IsLoaded = true;
            var behaviours = Behaviours.Where(b => b.gameObject.activeInHierarchy).ToList();
            foreach (var behaviour in behaviours.Where(b => b.GetType().Name == "SceneContext")
                         .Concat(behaviours.Where(b => b.GetType().Name != "SceneContext")))
                behaviour.Wake();
        }

        public static void Run(int frames)
        {
            for (var i = 0; i < frames; i++)
                Frame();
        }

        private static void Frame()
        {
            Input.BeginFrame();
            foreach (var behaviour in Behaviours.Where(b => b.IsAwake && !b.IsStarted && b.isActiveAndEnabled))
            {
                behaviour.IsStarted = true;
                behaviour.Send("Start");
            }
            foreach (var behaviour in Behaviours.Where(b => b.IsStarted && b.isActiveAndEnabled))
                behaviour.Send("Update");
            // Physics.Step is called once per frame, after every Update, with the frame's fixed
            // step. Unity runs physics in its fixed-update stage before Update, as many times as
            // its fixed timestep needs, and this loop sends no FixedUpdate or LateUpdate.
            Physics.Step(FrameTime);
            Time += FrameTime;
            foreach (var entry in Doomed.Where(entry => entry.time <= Time).ToList())
            {
                Doomed.Remove(entry);
                Remove(entry.target);
            }
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target)
                Doomed.Add((target, Time + delay));
        }

        private static void Remove(Object target)
        {
            if (!target)
                return;
            if (target is GameObject go)
            {
                foreach (var child in Subtree(go).Reverse())
                    foreach (var component in child.Components.ToList())
                        RemoveComponent(component);
                go.transform.SetParent(null, false);
                foreach (var child in Subtree(go).ToList())
                {
                    child.IsDestroyed = true;
                    Scene.Remove(child);
                }
                return;
            }
            if (target is Component part && !(target is Transform))
            {
                RemoveComponent(part);
                part.gameObject.Components.Remove(part);
            }
            else
                target.IsDestroyed = true;
        }

        private static void RemoveComponent(Component component)
        {
            if (component is MonoBehaviour behaviour && behaviour.IsAwake)
            {
                if (behaviour.isActiveAndEnabled)
                    behaviour.Send("OnDisable");
                behaviour.Send("OnDestroy");
            }
            component.IsDestroyed = true;
        }

        internal static void AddToScene(GameObject root)
        {
            foreach (var go in Subtree(root).Where(go => !Scene.Contains(go)))
                Scene.Add(go);
            if (!IsLoaded)
                return;
            foreach (var behaviour in Subtree(root).Where(go => go.activeInHierarchy)
                         .SelectMany(go => go.Components.OfType<MonoBehaviour>()).ToList())
                behaviour.Wake();
        }

        internal static bool InScene(GameObject go) => Scene.Contains(go);

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.Children.ToList())
                foreach (var go in Subtree(child.gameObject))
                    yield return go;
        }
    }
}
