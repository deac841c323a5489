// Plain engine stand-in (not Unity's code): the host's side of the engine. The host (the example
// player or a test) resets it, says what a scene holds, places assets, steps frames and quits.
// Inside, it keeps the objects, runs the script messages, coroutines and Invoke calls, and
// destroys objects at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// Seconds a frame lasts.
        /// </summary>
        public static float frameDelta = 0.02f;

        internal static double time;
        internal static int frameCount;

        private static readonly List<GameObject> gameObjects = new List<GameObject>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<double, KeyValuePair<MonoBehaviour, string>>> invokes =
            new List<KeyValuePair<double, KeyValuePair<MonoBehaviour, string>>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static readonly Dictionary<string, Action> sceneContents = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

        /// <summary>
        /// Starts the engine anew: no objects, time zero, an empty first scene that the host fills,
        /// and the saved preferences of the given folder.
        /// </summary>
        public static void Reset(string persistentDataPath, string firstScene = "01_Init")
        {
            foreach (var go in gameObjects.ToList())
            {
                Release(go);
            }
            gameObjects.Clear();
            destroyQueue.Clear();
            ResetInput();
            AudioListener.volume = 1f;
            coroutines.Clear();
            invokes.Clear();
            sceneContents.Clear();
            resources.Clear();
            time = 0;
            frameCount = 0;
            Application.Reset(persistentDataPath);
            PlayerPrefs.Load();
            SceneManager.Reset(firstScene);
        }

        /// <summary>
        /// What loading the named scene creates; a scene with no content loads empty.
        /// </summary>
        public static void SetSceneContent(string sceneName, Action createObjects)
        {
            sceneContents[sceneName] = createObjects;
        }

        /// <summary>
        /// Places an engine asset (a prefab, a sprite, ...) where Resources.Load finds it. A
        /// GameObject leaves its scene and becomes a prefab: it gets no more messages.
        /// </summary>
        public static void AddResource(string path, Object asset)
        {
            resources[path] = asset;
            if (asset is GameObject prefab)
            {
                foreach (var go in Subtree(prefab, false))
                {
                    gameObjects.Remove(go);
                }
            }
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
            }
        }

        public static void Run(float seconds)
        {
            Step((int)Math.Ceiling(seconds / frameDelta - 1e-6));
        }

        /// <summary>
        /// What the application does when it ends: the preferences are written.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
        }

        // ------------------------------------------------------------------
        // Frame
        // ------------------------------------------------------------------
        private static void RunFrame()
        {
            frameCount++;
            // Each frame lasts exactly frameDelta seconds (0.02 by default), so after n frames
            // time is n * frameDelta, e.g. 0.1 after 5 frames; Unity measures the real length of
            // each frame instead.
            time = frameCount * (double)frameDelta;

            SceneManager.Update();
            UpdateInput();

            foreach (var behaviour in Behaviours())
            {
                if (!behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    if (SendMessage(behaviour, "Start") is IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
            }

            // FixedUpdate runs exactly once per frame, just before Update; Unity runs it on its
            // own fixed timestep, which can be zero or several times in one frame.
            SendToStarted("FixedUpdate");
            SendToStarted("Update");
            ResumeCoroutines(false);
            RunInvokes();
            SendToStarted("LateUpdate");
            // Nothing is rendered, so WaitForEndOfFrame resumes right after LateUpdate; in Unity
            // it resumes after the frame has been rendered.
            ResumeCoroutines(true);

            foreach (var obj in destroyQueue.ToList())
            {
                destroyQueue.Remove(obj);
                DestroyNow(obj);
            }
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return gameObjects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList());
        }

        private static void SendToStarted(string message)
        {
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.started && !behaviour.isDestroyed && behaviour.isActiveAndEnabled)
                {
                    SendMessage(behaviour, message);
                }
            }
        }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            return gameObjects.ToList();
        }

        internal static void Register(GameObject go)
        {
            gameObjects.Add(go);
        }

        // ------------------------------------------------------------------
        // Messages
        // ------------------------------------------------------------------
        private static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                methods[key] = method;
            }
            return method;
        }

        /// <summary>
        /// Calls a message the script declares; an exception is logged and the frame goes on, as
        /// in Unity.
        /// </summary>
        private static object SendMessage(MonoBehaviour behaviour, string message)
        {
            var method = FindMethod(behaviour.GetType(), message, 0);
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
                return null;
            }
        }

        internal static object CallMethod(MonoBehaviour behaviour, string name, params object[] args)
        {
            var method = FindMethod(behaviour.GetType(), name, args.Length);
            if (method == null)
            {
                Debug.LogErrorFormat("Method {0} not found on {1}", name, behaviour.GetType().Name);
                return null;
            }
            try
            {
                return method.Invoke(behaviour, args);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException);
                return null;
            }
        }

        // ------------------------------------------------------------------
        // Life cycle
        // ------------------------------------------------------------------
        internal static void OnComponentAdded(Component component)
        {
            InitSerializedFields(component);
            if (component.gameObject.activeInHierarchy)
            {
                Activate(component);
            }
        }

        /// <summary>
        /// Unity's serializer never leaves a script's public list, array, string or serializable
        /// class field null.
        /// </summary>
        private static void InitSerializedFields(Component component)
        {
            if (!(component is MonoBehaviour))
            {
                return;
            }
            // Only public fields are filled; Unity's serializer also fills private fields marked
            // SerializeField.
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var type = field.FieldType;
                if (field.GetValue(component) != null || field.IsInitOnly || field.IsNotSerialized || typeof(Object).IsAssignableFrom(type))
                {
                    continue;
                }
                if (type == typeof(string))
                {
                    field.SetValue(component, string.Empty);
                }
                else if (type.IsArray)
                {
                    field.SetValue(component, Array.CreateInstance(type.GetElementType(), 0));
                }
                else if ((type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) || (type.IsSerializable && type.IsClass && type.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null))
                {
                    field.SetValue(component, Activator.CreateInstance(type));
                }
            }
        }

        private static void Activate(Component component)
        {
            if (!(component is MonoBehaviour behaviour) || behaviour.isDestroyed)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                SendMessage(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.onEnableCalled && !behaviour.isDestroyed)
            {
                behaviour.onEnableCalled = true;
                SendMessage(behaviour, "OnEnable");
            }
        }

        private static void Deactivate(Component component)
        {
            if (component is MonoBehaviour behaviour && behaviour.onEnableCalled)
            {
                behaviour.onEnableCalled = false;
                SendMessage(behaviour, "OnDisable");
            }
        }

        internal static void OnActiveChanged(GameObject go, bool active)
        {
            foreach (var obj in Subtree(go, true))
            {
                foreach (var component in obj.components.ToList())
                {
                    if (active)
                    {
                        Activate(component);
                    }
                    else
                    {
                        Deactivate(component);
                        // Unity stops the coroutines of an object that is switched off.
                        coroutines.RemoveAll(c => c.owner == component);
                    }
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour script) || !script.awoken || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            if (behaviour.enabled)
            {
                Activate(behaviour);
            }
            else
            {
                Deactivate(behaviour);
            }
        }

        /// <summary>
        /// The object and its descendants, parents first; onlyActiveSelf skips switched-off
        /// branches below the object.
        /// </summary>
        private static List<GameObject> Subtree(GameObject go, bool onlyActiveSelf)
        {
            var result = new List<GameObject> { go };
            for (int i = 0; i < result.Count; i++)
            {
                foreach (var child in result[i].transform.children)
                {
                    if (!onlyActiveSelf || child.gameObject.activeSelf)
                    {
                        result.Add(child.gameObject);
                    }
                }
            }
            return result;
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (!destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.isDestroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                var subtree = Subtree(go, false);
                foreach (var each in subtree)
                {
                    foreach (var component in each.components.ToList())
                    {
                        DestroyComponent(component);
                    }
                }
                go.transform.SetParent(null, false);
                foreach (var each in subtree)
                {
                    each.isDestroyed = true;
                    gameObjects.Remove(each);
                }
            }
            else if (obj is Component component && !(component is Transform))
            {
                DestroyComponent(component);
                component.gameObject.components.Remove(component);
            }
            else
            {
                // Reached by a Transform as well as by assets: a Transform is only marked
                // destroyed while its GameObject and components stay, whereas Unity refuses to
                // destroy a Transform and logs an error.
                obj.isDestroyed = true;
            }
        }

        private static void DestroyComponent(Component component)
        {
            Deactivate(component);
            if (component is MonoBehaviour behaviour && behaviour.awoken)
            {
                SendMessage(behaviour, "OnDestroy");
            }
            component.isDestroyed = true;
            coroutines.RemoveAll(c => c.owner == component);
            invokes.RemoveAll(i => i.Value.Key == component);
        }

        private static void Release(GameObject go)
        {
            go.isDestroyed = true;
            foreach (var component in go.components)
            {
                component.isDestroyed = true;
            }
        }

        // ------------------------------------------------------------------
        // Coroutines and Invoke
        // ------------------------------------------------------------------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogErrorFormat("Coroutine couldn't be started because the game object '{0}' is inactive!", owner.name);
                return null;
            }
            var coroutine = new Coroutine(owner, routine, methodName);
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (var coroutine in coroutines.Where(c => c.owner == owner && (methodName == null || c.methodName == methodName)).ToList())
            {
                coroutine.done = true;
                coroutines.Remove(coroutine);
            }
        }

        /// <summary>
        /// Runs the coroutine until it yields something to wait for; a yielded IEnumerator runs
        /// inside it at once.
        /// </summary>
        private static void Advance(Coroutine coroutine)
        {
            while (!coroutine.done && coroutine.stack.Count > 0)
            {
                var routine = coroutine.stack.Peek();
                bool more;
                try
                {
                    more = routine.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    more = false;
                    coroutine.stack.Clear();
                }
                if (!more)
                {
                    if (coroutine.stack.Count > 0)
                    {
                        coroutine.stack.Pop();
                    }
                    continue;
                }
                var current = routine.Current;
                if (current is IEnumerator nested)
                {
                    coroutine.stack.Push(nested);
                    continue;
                }
                coroutine.waitingFor = current;
                coroutine.yieldFrame = frameCount;
                if (current is WaitForSeconds wait)
                {
                    coroutine.resumeAt = time + wait.seconds;
                }
                return;
            }
            coroutine.done = true;
            coroutines.Remove(coroutine);
        }

        private static bool IsReady(Coroutine coroutine, bool endOfFrame)
        {
            switch (coroutine.waitingFor)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case WaitForSeconds _:
                    return !endOfFrame && time + 1e-6 >= coroutine.resumeAt;
                case Coroutine other:
                    return !endOfFrame && other.done;
                case AsyncOperation operation:
                    return !endOfFrame && operation.isDone;
                default:
                    return !endOfFrame && coroutine.yieldFrame < frameCount;
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var coroutine in coroutines.ToList())
            {
                if (!coroutine.done && coroutines.Contains(coroutine) && IsReady(coroutine, endOfFrame))
                {
                    Advance(coroutine);
                }
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float delay)
        {
            invokes.Add(new KeyValuePair<double, KeyValuePair<MonoBehaviour, string>>(
                time + delay, new KeyValuePair<MonoBehaviour, string>(owner, methodName)));
        }

        internal static void CancelInvokes(MonoBehaviour owner)
        {
            invokes.RemoveAll(i => i.Value.Key == owner);
        }

        private static void RunInvokes()
        {
            foreach (var entry in invokes.Where(i => time + 1e-6 >= i.Key).ToList())
            {
                if (invokes.Remove(entry))
                {
                    CallMethod(entry.Value.Key, entry.Value.Value);
                }
            }
        }

        // ------------------------------------------------------------------
        // Instantiate
        // ------------------------------------------------------------------
        internal static Object Clone(Object original, Transform parent)
        {
            // Only a GameObject or a component can be copied here, as anything else fails this
            // cast; Unity's Instantiate also copies other objects, such as a ScriptableObject.
            var sourceRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(sourceRoot, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component source)
                {
                    CopyFields(source, pair.Value, map, source.GetType().Assembly == typeof(Object).Assembly);
                }
            }
            clone.name = sourceRoot.name + "(Clone)";
            clone.sceneHandle = parent != null ? parent.gameObject.scene.handle : SceneManager.handleForNewObjects;
            clone.transform.SetParent(parent, false);
            if (clone.activeInHierarchy)
            {
                OnActiveChanged(clone, true);
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType(), source.activeSelf);
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components.Skip(1))
            {
                var added = (Component)Activator.CreateInstance(component.GetType(), true);
                added.attachedTo = copy;
                copy.components.Add(added);
                map[component] = added;
                if (component is Behaviour behaviour && !behaviour.enabled)
                {
                    ((Behaviour)added).enabledValue = false;
                }
            }
            foreach (var child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>
        /// Copies what Unity serializes: the public fields of scripts (all
        /// fields of engine types, also those a script inherits from one), re-pointing references
        /// to objects inside the copied tree.
        /// </summary>
        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, bool engineType)
        {
            for (var type = source.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour)
                && type != typeof(Component) && type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only public fields of scripts are copied, so a private SerializeField field
                    // keeps its initializer value, which Unity would copy; a public field of a
                    // type Unity does not serialize, such as a Dictionary, is copied here (the
                    // same object, as CopyValue returns it unchanged), where Unity leaves the
                    // clone its initializer value.
                    bool serialized = engineType || field.IsPublic || type.Assembly == typeof(Object).Assembly;
                    if (serialized && !field.IsInitOnly && !field.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        field.SetValue(target, CopyValue(field.GetValue(source), map, engineType, 0));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, bool engineType, int depth)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || depth > 8)
            {
                return value;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out var mapped) ? mapped : obj;
            }
            var type = value.GetType();
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, engineType, depth + 1), i);
                }
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list)
                {
                    copy.Add(CopyValue(item, map, engineType, depth + 1));
                }
                return copy;
            }
            if (type.IsSerializable && !(value is Delegate) && type.Assembly != typeof(object).Assembly)
            {
                var copy = type.IsValueType ? value : Activator.CreateInstance(type, true);
                CopyFields(value, copy, map, engineType || type.Assembly == typeof(Object).Assembly);
                return copy;
            }
            return value;
        }
    }
}
