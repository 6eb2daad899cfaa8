// Stand-in for the Unity player: the part of the engine that loads a scene, calls the scripts'
// Awake, Start, FixedUpdate, Update and LateUpdate, runs coroutines and Invoke calls, destroys
// objects, copies them for Instantiate and reports trigger overlaps. A host (the example) registers
// a builder for each scene, loads one and runs frames, handing in the player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Every frame, and every fixed step, is this many seconds.</summary>
        public const float FrameTime = 0.02f;

        internal static int frameCount;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<(float due, MonoBehaviour owner, Action action)> timers = new List<(float, MonoBehaviour, Action)>();
        static readonly List<GameObject> pendingDestroy = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building, inFrame;
        static string sceneToLoad;

        /// <summary>The loaded scene's objects, active or not, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> SceneObjects => objects;

        public static void AddScene(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>Takes an object and its children out of the scene, to serve as a prefab template.</summary>
        public static void Prefab(GameObject template)
        {
            template.inScene = false;
            objects.Remove(template);
            foreach (Transform child in template.transform)
            {
                Prefab(child.gameObject);
            }
        }

        internal static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Console.WriteLine($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (inFrame)
            {
                sceneToLoad = sceneName;
                return;
            }
            objects.ForEach(o => o.destroyed = true);
            objects = new List<GameObject>();
            pendingStart.Clear();
            timers.Clear();
            pendingDestroy.Clear();
            overlapping.Clear();
            building = true;
            try
            {
                builders[sceneName]();
            }
            finally
            {
                building = false;
            }
            // Awake runs here for every script in the scene, even on inactive objects. Unity puts
            // off Awake for an inactive object until it is activated.
            Wake(objects.SelectMany(o => o.components).ToList());
            RunStarts();
        }

        /// <summary>One frame: Start for new scripts, FixedUpdate, triggers, Update (with the input),
        /// due coroutines and Invoke calls, Destroys, LateUpdate, its Destroys, then a scene load.</summary>
        public static void RunFrame(Action input = null)
        {
            frameCount++;
            inFrame = true;
            RunStarts();
            // FixedUpdate runs exactly once per frame here. In Unity it can run zero or several
            // times in a frame.
            ForEachScript("FixedUpdate");
            // No Rigidbody2D is needed here, and only the trigger's own scripts get
            // OnTriggerEnter2D, with no stay or exit calls. Unity needs a Rigidbody2D on one of
            // the two colliders and also messages the other object.
            Triggers();
            if (input != null)
            {
                Guard(input);
            }
            ForEachScript("Update");
            RunTimers();
            FlushDestroys();
            ForEachScript("LateUpdate");
            FlushDestroys();
            inFrame = false;
            if (sceneToLoad != null)
            {
                string next = sceneToLoad;
                sceneToLoad = null;
                LoadScene(next);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            {
                RunFrame();
            }
        }

        internal static void Created(GameObject created) => objects.Add(created);

        /// <summary>A script added to a scene object after its load wakes at once and starts before the next Update.</summary>
        internal static void Added(Component component)
        {
            if (!building && component.gameObject.inScene)
            {
                Wake(new List<Component> { component });
            }
        }

        static void Wake(List<Component> components)
        {
            List<MonoBehaviour> scripts = components.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts)
            {
                Call(script, "Awake");
            }
            pendingStart.AddRange(scripts);
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour script = pendingStart[0];
                pendingStart.RemoveAt(0);
                if (!script.gameObject.destroyed)
                {
                    script.started = true;
                    // Start is called whatever the script's enabled flag or its object's active
                    // state. Unity calls Start only on an enabled script on an active object.
                    Call(script, "Start");
                }
            }
        }

        static void ForEachScript(string methodName)
        {
            foreach (GameObject o in objects.ToArray())
            {
                if (o.destroyed || !o.activeInHierarchy)
                {
                    continue;
                }
                foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (script.enabled && script.started)
                    {
                        Call(script, methodName);
                    }
                }
            }
        }

        internal static void Schedule(MonoBehaviour owner, float delay, Action action) =>
            timers.Add((Time.time + delay, owner, action));

        /// <summary>Runs a coroutine to its next yield; a WaitForSeconds resumes it that much later,
        /// anything else on the next frame.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            bool more = false;
            Guard(() => more = routine.MoveNext());
            if (more)
            {
                // Any yield other than WaitForSeconds, including a nested coroutine, waits just
                // one frame. Unity waits for a nested coroutine to finish.
                float wait = routine.Current is WaitForSeconds w ? w.seconds : FrameTime / 2;
                Schedule(owner, wait, () => Step(owner, routine));
            }
        }

        static void RunTimers()
        {
            var due = timers.Where(t => t.due <= Time.time + 1e-4f).OrderBy(t => t.due).ToList();
            foreach (var timer in due)
            {
                timers.Remove(timer);
                // Coroutines and Invoke calls stop here only when the owner is destroyed. Unity
                // also stops coroutines when their object is deactivated.
                if (!timer.owner.gameObject.destroyed)
                {
                    timer.action();
                }
            }
        }

        internal static void Destroy(GameObject target)
        {
            if (target != null)
            {
                pendingDestroy.Add(target);
            }
        }

        static void FlushDestroys()
        {
            if (pendingDestroy.Count == 0)
            {
                return;
            }
            foreach (GameObject target in pendingDestroy.Where(o => !o.destroyed).ToList())
            {
                target.transform.parent?.children.Remove(target.transform);
                // Destroyed objects get no OnDisable or OnDestroy call here, unlike in Unity.
                MarkDestroyed(target);
            }
            pendingDestroy.Clear();
            objects.RemoveAll(o => o.destroyed);
        }

        static void MarkDestroyed(GameObject target)
        {
            target.destroyed = true;
            foreach (Transform child in target.transform)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>Calls OnTriggerEnter2D on a trigger's scripts when a non-trigger collider starts to overlap it.</summary>
        static void Triggers()
        {
            List<Collider2D> colliders = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            foreach (Collider2D trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider2D other in colliders.Where(c => !c.isTrigger && c.gameObject != trigger.gameObject))
                {
                    if (Overlap(trigger, other) && now.Add((trigger, other)) && !overlapping.Contains((trigger, other)))
                    {
                        entered.Add((trigger, other));
                    }
                }
            }
            overlapping = now;
            foreach ((Collider2D trigger, Collider2D other) in entered)
            {
                foreach (MonoBehaviour script in trigger.gameObject.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (script.enabled)
                    {
                        Call(script, "OnTriggerEnter2D", other);
                    }
                }
            }
        }

        /// <summary>Boxes around the world positions, sized by the collider and the scales up the parent chain.</summary>
        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 sizeA = Vector3.Scale(a.Size, a.transform.lossyScale), sizeB = Vector3.Scale(b.Size, b.transform.lossyScale);
            Vector3 distance = a.transform.position - b.transform.position;
            return Math.Abs(distance.x) * 2 < Math.Abs(sizeA.x) + Math.Abs(sizeB.x)
                && Math.Abs(distance.y) * 2 < Math.Abs(sizeA.y) + Math.Abs(sizeB.y);
        }

        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CloneTree(source, map, pairs);
            building = wasBuilding;
            copy.name = source.name + "(Clone)";
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, map);
            }
            if (!building)
            {
                Wake(pairs.Select(p => p.Item2).ToList());
            }
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(source.name) { active = source.active, tag = source.tag };
            map[source] = copy;
            foreach (Component from in source.components)
            {
                Component to = from is Transform ? copy.transform : (Component)Activator.CreateInstance(from.GetType());
                if (!(from is Transform))
                {
                    to.gameObject = copy;
                    copy.components.Add(to);
                }
                map[from] = to;
                pairs.Add((from, to));
            }
            foreach (Transform child in source.transform)
            {
                CloneTree(child.gameObject, map, pairs).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>Copies the serialized fields; references inside the copied tree point into the copy,
        /// and events get their own listener lists.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        continue;
                    }
                    object value = field.GetValue(from);
                    if (value is Object reference && map.TryGetValue(reference, out Object copied))
                    {
                        value = copied;
                    }
                    else if (value is UnityEventBase unityEvent)
                    {
                        value = unityEvent.Copy();
                    }
                    field.SetValue(to, value);
                }
            }
        }

        /// <summary>Calls a script's method by name, if it has one, reporting what it throws as Unity's console does.</summary>
        internal static void Call(MonoBehaviour script, string methodName, params object[] args)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
                methods[(type, methodName)] = method;
            }
            if (method != null)
            {
                Guard(() => method.Invoke(script, args));
            }
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                string where = cause.StackTrace?.Split('\n')[0].Trim();
                Console.WriteLine($"{cause.GetType().Name}: {cause.Message} {where}");
            }
        }
    }
}
