// Stand-in for the Unity engine (not Unity): the player loop that a host program drives. It loads
// the scene that the host registers, sends the messages by name, runs coroutines frame by frame
// and destroys objects at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool loading;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<(Object obj, float time)> doomed = new List<(Object, float)>();
        private static string pendingScene;
        private static int frame;

        public static string ActiveScene { get; private set; }

        /// <summary>
        /// Tells the engine how a scene is built, as the editor would hold it.
        /// </summary>
        public static void AddScene(string name, Action build) => scenes[name] = build;

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>
        /// Destroys every object, builds the scene, then sends Awake and OnEnable once all its
        /// references are set. Statics stay.
        /// </summary>
        public static void LoadScene(string name)
        {
            foreach (var root in roots.ToList())
                DestroyNow(root);
            routines.Clear();
            doomed.Clear();
            ActiveScene = name;
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (var root in roots.ToList())
                Wake(root);
        }

        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started && IsLive(b)))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in Behaviours().Where(b => b.started && IsLive(b)))
                Call(behaviour, "Update");
            foreach (var routine in routines.ToList())
                if (frame > routine.frame && Time.time >= routine.until) Step(routine);
            foreach (var entry in doomed.Where(d => d.time <= Time.time).ToList())
            {
                doomed.Remove(entry);
                DestroyNow(entry.obj);
            }
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        internal static IEnumerable<GameObject> All() => roots.ToList().SelectMany(root => Tree(root));

        private static IEnumerable<GameObject> Tree(GameObject root, bool activeOnly = false)
        {
            return new[] { root }.Concat(root.transform.children.ToList()
                .Where(child => !activeOnly || child.gameObject.activeSelf)
                .SelectMany(child => Tree(child.gameObject, activeOnly)));
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return All().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        private static bool IsLive(MonoBehaviour behaviour) => behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

        internal static void Wake(GameObject root)
        {
            foreach (var gameObject in Tree(root).ToList())
                foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (gameObject.activeInHierarchy) Enable(behaviour);
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (IsLive(behaviour)) Call(behaviour, "OnEnable");
        }

        internal static void Disable(GameObject root)
        {
            foreach (var behaviour in Tree(root, true).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                if (behaviour.awoken && behaviour.enabled) Call(behaviour, "OnDisable");
        }

        internal static void Send(GameObject gameObject, string message)
        {
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, message);
        }

        private static void Call(MonoBehaviour behaviour, string message)
        {
            var key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            try { method?.Invoke(behaviour, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        private static void Step(Routine routine)
        {
            bool more = false;
            if (!routine.owner.destroyed && routine.owner.gameObject.activeInHierarchy)
            {
                try { more = routine.body.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); }
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            // Here any other yielded value, including a nested IEnumerator or Coroutine, waits
            // only one frame; Unity would wait for the nested routine to finish.
            routine.until = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        internal static void DestroyLater(Object obj, float delay) => doomed.Add((obj, Time.time + delay));

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
                return;
            if (obj is Component component && !(obj is Transform))
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                {
                    if (IsLive(behaviour)) Call(behaviour, "OnDisable");
                    Call(behaviour, "OnDestroy");
                }
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            // Destroying a Transform here only marks it destroyed, whereas Unity refuses to
            // destroy it and logs an error.
            if (!(obj is GameObject root))
            {
                obj.destroyed = true;
                return;
            }
            var tree = Tree(root).ToList();
            if (root.activeInHierarchy)
                Disable(root);
            foreach (var behaviour in tree.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken))
                Call(behaviour, "OnDestroy");
            root.transform.SetParent(null);
            roots.Remove(root);
            foreach (var gameObject in tree)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
            }
        }
    }
}
