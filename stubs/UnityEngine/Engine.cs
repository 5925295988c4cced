// Stand-in for the Unity engine's player loop and scene loading (not Unity itself): the host and the tests
// call Engine.Step to run one frame on the objects of the loaded scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Presses the key for the next frame.</summary>
        public static void Press(KeyCode key) => Input.keysDown.Add(key);

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Awaken();
            foreach (var b in Live<Behaviour>().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Triggers();
            foreach (var b in Live<Behaviour>().Where(b => b.enabled && b.started)) Send(b, "Update");
            foreach (var c in coroutines.ToList())
                if (c.owner == null || !c.owner.gameObject.activeSelf || !c.routine.MoveNext()) coroutines.Remove(c);
            foreach (var agent in Live<NavMeshAgent>()) agent.Move(deltaTime);
            foreach (var o in pendingDestroys.ToList()) Kill(o);
            pendingDestroys.Clear();
            Input.keysDown.Clear();
            SceneManager.LoadRequested();
        }

        /// <summary>Awake then OnEnable, a component at a time, for the new components of active objects.</summary>
        internal static void Awaken()
        {
            foreach (var b in Live<Behaviour>().Where(b => !b.awoken)) b.Awaken();
        }

        internal static IEnumerable<T> Live<T>() =>
            objects.ToList().Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>().ToList());

        /// <summary>Calls the message by name, private ones included; an exception is logged, as the engine does.</summary>
        internal static void Send(Behaviour target, string message, object argument = null)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>Enter on the first overlap of a pair with a trigger, Stay while they overlap, Exit when they part.</summary>
        static void Triggers()
        {
            var colliders = Live<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Meets(colliders[j].transform.position, colliders[j].radius))
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in now) Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 != null && p.Item2 != null)) Touch(pair, "OnTriggerExit");
            touching = now;
        }

        /// <summary>Sent to the behaviours on both objects, disabled ones too.</summary>
        static void Touch((Collider a, Collider b) pair, string message)
        {
            foreach (var m in pair.a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, message, pair.b);
            foreach (var m in pair.b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, message, pair.a);
        }

        /// <summary>OnDisable where the behaviour is enabled, then OnDestroy.</summary>
        static void Kill(Object target)
        {
            if (target.destroyed) return;
            var parts = target is GameObject o ? o.components.ToList() : new List<Component> { (Component)target };
            foreach (var b in parts.OfType<Behaviour>()) b.Disable();
            foreach (var b in parts.OfType<Behaviour>().Where(b => b.awoken)) Send(b, "OnDestroy");
            foreach (var part in parts)
            {
                part.destroyed = true;
                part.gameObject.components.Remove(part);
            }
            if (target is GameObject gameObject)
            {
                gameObject.destroyed = true;
                objects.Remove(gameObject);
            }
        }

        internal static void Unload()
        {
            foreach (var o in objects.ToList()) Kill(o);
            coroutines.Clear();
            touching.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The build's scene list: each name with the method that creates its objects.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        static string active, requested;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName)) requested = sceneName;
            else Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it is not in the build's scene list.");
        }

        internal static void LoadRequested()
        {
            if (requested == null) return;
            Engine.Unload();
            active = requested;
            requested = null;
            scenes[active]();
            Engine.Awaken();
        }
    }
}
