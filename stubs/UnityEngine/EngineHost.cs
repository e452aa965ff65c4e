// Stand-in for the Unity player loop (UnityEngine): the world of live objects, the messages
// Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy and OnLevelWasLoaded, the
// coroutines, the scenes and the frames. The host (player/ or a test) registers scenes, loads
// one, feeds the pointer and keys and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class EngineHost
    {
        private sealed class Scene
        {
            public string name;
            public int buildIndex;
            public Action build;
        }

        internal static bool makingAsset;
        private static bool building;
        private static readonly List<GameObject> world = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Scene> scenes = new List<Scene>();
        private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        private static Scene pendingScene;
        private static Scene activeScene;
        internal static int frameCount;

        public static bool QuitRequested { get; internal set; }

        public static string SceneName
        {
            get { return activeScene != null ? activeScene.name : string.Empty; }
        }

        /// <summary>The live objects at the root of the hierarchy, in the order they were made.</summary>
        public static List<GameObject> Roots
        {
            get { return world.FindAll(go => go.transform.parent == null); }
        }

        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes.Add(new Scene { name = name, buildIndex = buildIndex, build = build });
        }

        /// <summary>Makes an asset, such as a prefab: its objects never run, and it outlives scenes.</summary>
        public static T Asset<T>(Func<T> make)
        {
            makingAsset = true;
            try
            {
                return make();
            }
            finally
            {
                makingAsset = false;
            }
        }

        /// <summary>Loads a registered scene at once, as the player does with the first scene.</summary>
        public static void LoadScene(string name)
        {
            Load(scenes.Find(s => s.name == name), false);
        }

        /// <summary>
        /// Destroys every object, kept ones too, clears the clock, input and quit flag, and has
        /// PlayerPrefs read their file again.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots)
            {
                Destroy(go);
            }
            coroutines.Clear();
            pendingScene = null;
            activeScene = null;
            QuitRequested = false;
            Time.time = 0f;
            Time.realtimeSinceStartup = 0f;
            Time.timeScale = 1f;
            Input.EndFrame();
            Input.held = false;
            PlayerPrefs.Reload();
        }

        public static void Press(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.held = true;
            Input.down = true;
        }

        public static void Move(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
        }

        public static void Release(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
            Input.held = false;
            Input.up = true;
        }

        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        /// <summary>Runs frames of frameLength seconds of unscaled time until the given time has passed.</summary>
        public static void RunFor(float seconds, float frameLength = 0.02f)
        {
            for (float run = 0f; run < seconds - 0.0001f; run += frameLength)
            {
                RunFrame(frameLength);
            }
        }

        public static void RunFrame(float frameLength)
        {
            frameCount++;
            Time.deltaTime = frameLength * Time.timeScale;
            Time.time += Time.deltaTime;
            // Real time advances by exactly frameLength each frame in this stub, not by wall-clock
            // time as in Unity, so WaitForSecondsRealtime waits are counted in host frames.
            Time.realtimeSinceStartup += frameLength;
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (!mb.started && mb.onEnableCalled)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            RunMessage("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                bool ready = co.realtime ? Time.realtimeSinceStartup >= co.resumeAt : Time.time >= co.resumeAt;
                if (!co.done && ready && frameCount >= co.resumeFrame)
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
            foreach (GameObject go in world.ToArray())
            {
                Animator animator = go.GetComponent<Animator>();
                if (animator != null && animator.isActiveAndEnabled)
                {
                    animator.Tick(Time.deltaTime);
                }
            }
            RunMessage("LateUpdate");
            Input.EndFrame();
            if (pendingScene != null)
            {
                Scene next = pendingScene;
                pendingScene = null;
                Load(next, true);
            }
        }

        internal static void RequestLoad(string name, int buildIndex)
        {
            Scene scene = scenes.Find(s => s.name == name || (name == null && s.buildIndex == buildIndex));
            if (scene == null)
            {
                Debug.LogError("Scene '" + (name ?? buildIndex.ToString()) + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = scene;
        }

        private static void Load(Scene scene, bool notify)
        {
            foreach (GameObject go in Roots)
            {
                if (!go.keepOnLoad)
                {
                    Destroy(go);
                }
            }
            activeScene = scene;
            building = true;
            try
            {
                scene.build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in Roots)
            {
                SyncHierarchy(go);
            }
            if (notify)
            {
                foreach (MonoBehaviour mb in LiveBehaviours())
                {
                    Send(mb, "OnLevelWasLoaded", scene.buildIndex);
                }
            }
        }

        private static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.started && mb.onEnableCalled && !mb.destroyed)
                {
                    Send(mb, message);
                }
            }
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in world)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.enabled)
                        {
                            list.Add(mb);
                        }
                    }
                }
            }
            return list;
        }

        internal static void Register(GameObject go)
        {
            if (!go.isAsset)
            {
                world.Add(go);
            }
        }

        /// <summary>Brings one component's messages in line with its state, unless a scene is being built.</summary>
        internal static void Sync(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (building || mb == null || mb.destroyed)
            {
                return;
            }
            if (mb.gameObject.activeInHierarchy && !mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            bool shouldRun = mb.gameObject.activeInHierarchy && mb.enabled;
            if (shouldRun && !mb.onEnableCalled)
            {
                mb.onEnableCalled = true;
                Send(mb, "OnEnable");
            }
            else if (!shouldRun && mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Send(mb, "OnDisable");
            }
            if (!mb.gameObject.activeInHierarchy)
            {
                coroutines.ForEach(co => co.done |= co.owner == mb);
            }
        }

        internal static void SyncHierarchy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Sync(c);
            }
            for (int i = 0; i < go.transform.childCount; i++)
            {
                SyncHierarchy(go.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Destroy acts at once in this stub, where Unity delays it until after the current Update
        /// loop; a component destroyed on its own is just marked and removed, getting no OnDisable
        /// or OnDestroy, which Unity would send.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (!obj || (go != null && go.isAsset))
            {
                return;
            }
            if (go == null)
            {
                Component c = (Component)obj;
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            go.transform.SetParent(null);
            DestroyTree(go);
        }

        private static void DestroyTree(GameObject go)
        {
            for (int i = 0; i < go.transform.childCount; i++)
            {
                DestroyTree(go.transform.GetChild(i).gameObject);
            }
            foreach (Component c in go.components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.onEnableCalled)
                {
                    mb.onEnableCalled = false;
                    Send(mb, "OnDisable");
                }
                if (mb != null && mb.awoken)
                {
                    Send(mb, "OnDestroy");
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            world.Remove(go);
            coroutines.ForEach(co => co.done |= co.owner.gameObject == go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            if (!co.routine.MoveNext())
            {
                co.done = true;
                return;
            }
            WaitForSeconds scaled = co.routine.Current as WaitForSeconds;
            WaitForSecondsRealtime real = co.routine.Current as WaitForSecondsRealtime;
            co.realtime = real != null;
            // Only WaitForSeconds and WaitForSecondsRealtime are waited on here; any other yielded
            // value, such as an AsyncOperation, a nested IEnumerator or another coroutine, resumes
            // on the next frame, whereas Unity waits for the operation or the inner coroutine to
            // finish.
            co.resumeAt = scaled != null ? Time.time + scaled.seconds : real != null ? Time.realtimeSinceStartup + real.seconds : 0f;
            co.resumeFrame = frameCount + 1;
        }

        /// <summary>Calls a message by name on a behaviour; false when it has no such method.</summary>
        internal static bool Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo method = FindMessage(mb.GetType(), message, args.Length);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        private static MethodInfo FindMessage(Type type, string message, int argCount)
        {
            string key = type.FullName + ":" + message + ":" + argCount;
            MethodInfo found;
            if (messages.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == message && m.GetParameters().Length == argCount)
                    {
                        found = m;
                    }
                }
            }
            messages[key] = found;
            return found;
        }
    }

    /// <summary>
    /// Copies a hierarchy as Instantiate does: every object and component, with references that
    /// point inside the original pointing at the copies; events are not copied.
    /// </summary>
    internal static class Cloner
    {
        public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasMaking = EngineHost.makingAsset;
            EngineHost.makingAsset = false;
            GameObject copy = CopyTree(source, null, map);
            EngineHost.makingAsset = wasMaking;
            copy.name = source.name + "(Clone)";
            foreach (Component c in source.GetComponentsInTree())
            {
                CopyFields(c, map[c], map, typeof(Behaviour));
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            EngineHost.SyncHierarchy(copy);
            return (Object)map[original];
        }

        private static List<Component> GetComponentsInTree(this GameObject go)
        {
            List<Component> list = new List<Component>(go.components);
            for (int i = 0; i < go.transform.childCount; i++)
            {
                list.AddRange(go.transform.GetChild(i).gameObject.GetComponentsInTree());
            }
            return list;
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    Component cc = (Component)Activator.CreateInstance(c.GetType());
                    cc.gameObject = copy;
                    copy.components.Add(cc);
                    map[c] = cc;
                }
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CopyTree(source.transform.GetChild(i).gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void CopyFields(object source, object copy, Dictionary<object, object> map, Type stopAt)
        {
            if (source is Transform)
            {
                return;
            }
            if (source is Behaviour)
            {
                ((Behaviour)copy).enabledValue = ((Behaviour)source).enabledValue;
            }
            // Every instance field is copied, private and non-serialized ones included, unlike
            // Unity's Instantiate, which carries over only serialized fields.
            for (Type t = source.GetType(); t != stopAt && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(copy, CopyValue(f.GetValue(source), map));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            object mapped;
            if (map.TryGetValue(value, out mapped) || value is Object)
            {
                return mapped ?? value;
            }
            Type type = value.GetType();
            if (value is Array)
            {
                Array source = (Array)value;
                Array array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    array.SetValue(CopyValue(source.GetValue(i), map), i);
                }
                return array;
            }
            if (value is IList && type.IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            // An object of a class without [Serializable] ends up shared by reference between
            // original and copy in this stub; Unity does not carry such an object over to the
            // clone.
            if (!type.IsDefined(typeof(SerializableAttribute), false))
            {
                return value;
            }
            object copy = RuntimeHelpers.GetUninitializedObject(type);
            map[value] = copy;
            CopyFields(value, copy, map, typeof(object));
            return copy;
        }
    }
}
