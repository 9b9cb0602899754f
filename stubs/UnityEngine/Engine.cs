// Stand-in for the Unity engine: the host's side. Scenes are registered by name and built by the
// host; frames run the scripts' messages as the engine does, and objects live and die as in Unity.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static string sceneToLoad;
        private static bool building;
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static bool HasQuit { get; internal set; }

        public static string SceneName { get; private set; }

        /// <summary>
        /// As the build settings list a scene: the builder makes its objects.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Marks an object the host made as a prefab: outside every scene.
        /// </summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            gameObject.prefab = true;
            return gameObject;
        }

        /// <summary>
        /// Loads a scene at once: every object is destroyed, the scene is built, then every active
        /// object wakes in the order it was made.
        /// </summary>
        public static void LoadScene(string name)
        {
            sceneToLoad = null;
            HasQuit = false;
            foreach (GameObject gameObject in objects.ToArray())
            {
                DestroyNow(gameObject);
            }
            SceneName = name;
            GUI.drawn.Clear();
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.transform.parent == null)
                {
                    Wake(gameObject);
                }
            }
        }

        /// <summary>
        /// One frame: Start where due, then Update, FixedUpdate and the rigidbody step, OnGUI; then the
        /// destroys and the scene load of the frame take effect, and the frame is paced to its step.
        /// </summary>
        public static void Frame()
        {
            StartDue();
            List<MonoBehaviour> behaviours = Live<MonoBehaviour>().ToList();
            ForEach(behaviours, "Update");
            ForEach(behaviours, "FixedUpdate");
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            GUI.drawn.Clear();
            ForEach(behaviours, "OnGUI");

            foreach (GameObject gameObject in doomed.ToArray())
            {
                DestroyNow(gameObject);
            }
            doomed.Clear();
            if (sceneToLoad != null)
            {
                LoadScene(sceneToLoad);
            }
            Input.EndFrame();

            long due = (long)(Time.deltaTime * 1000);
            if (clock.ElapsedMilliseconds < due)
            {
                Thread.Sleep((int)(due - clock.ElapsedMilliseconds));
            }
            clock.Restart();
        }

        /// <summary>
        /// Start for each active script that hasn't had it. Every frame begins with it, and the
        /// host calls it before it sends an input event, as the engine runs Start before those.
        /// </summary>
        public static void StartDue()
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
        }

        private static void ForEach(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy && behaviour.gameObject.InScene)
                {
                    Send(behaviour, message);
                }
            }
        }

        /// <summary>
        /// The active components of type T in the scene, in the order their objects were made.
        /// </summary>
        public static IEnumerable<T> Live<T>()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.InScene && gameObject.activeInHierarchy)
                {
                    foreach (T component in gameObject.components.OfType<T>().ToArray())
                    {
                        yield return component;
                    }
                }
            }
        }

        /// <summary>
        /// Sends a message to every script on the object, as the engine sends OnMouseUp.
        /// </summary>
        public static void Send(GameObject gameObject, string message)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                Send(behaviour, message);
            }
        }

        /// <summary>
        /// Runs the most derived method of that name, private ones too; an exception is logged and
        /// the frame goes on.
        /// </summary>
        private static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type at = type; method == null && at != typeof(MonoBehaviour); at = at.BaseType)
                {
                    method = at.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        /// <summary>
        /// Awake for each script not yet woken on an active object in the scene and below it;
        /// an object that is inactive wakes when it is activated.
        /// </summary>
        internal static void Wake(GameObject gameObject)
        {
            if (building || !gameObject.InScene || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        private static void DestroyNow(GameObject gameObject)
        {
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            gameObject.transform.SetParent(null);
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(gameObject);
        }

        /// <summary>
        /// Deep-copies the hierarchy and its components; references into it point at the copies,
        /// and the copy wakes at once.
        /// </summary>
        internal static GameObject Instantiate(GameObject original, Transform parent, bool worldPose, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = Copy(original, parent, copies);
            if (worldPose)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type at = pair.Key.GetType(); at != typeof(Component); at = at.BaseType)
                {
                    foreach (FieldInfo field in at.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Like Unity's serialization: public fields, and the engine's own state;
                        // a readonly field belongs to its instance.
                        if ((field.IsPublic || at.Assembly == typeof(Engine).Assembly) && !field.IsInitOnly)
                        {
                            field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), copies));
                        }
                    }
                }
            }
            building = wasBuilding;
            Wake(copy);
            return copy;
        }

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.SetParent(parent);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Skip(1))
            {
                copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        private static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object obj && copies.TryGetValue(obj, out Object copy))
            {
                return copy;
            }
            if (value is Array array)
            {
                Array arrayCopy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), copies), i);
                }
                return arrayCopy;
            }
            return value;
        }
    }
}
