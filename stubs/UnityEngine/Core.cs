// Stand-in for the Unity engine (not Unity's code): the object tree, components, behaviour
// messages and the frame loop that a host drives with EngineLoop.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Nothing here holds native memory, so a texture or sprite has nothing to release.</summary>
        public static void Destroy(Object obj)
        {
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            SceneManager.activeScene.roots.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable message is sent here, unlike Unity.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, no Awake or OnEnable runs here when the component is added.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component, new()
        {
            T component;
            // A missing component is added and returned here, where Unity's GetComponent returns
            // null.
            return TryGetComponent(out component) ? component : AddComponent<T>();
        }

        public bool TryGetComponent<T>(out T component) where T : Component
        {
            component = (T)components.Find(c => c is T);
            return component != null;
        }

        /// <summary>
        /// A path with '/' is followed from the root objects; a plain name is searched everywhere.
        /// Only active objects are found.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in SceneManager.activeScene.roots)
            {
                Transform found = name.Contains("/") ? root.transform.Find(name.TrimStart('/'), true) : root.transform.FindDeep(name);
                if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component, new()
        {
            return gameObject.GetComponent<T>();
        }

        public bool TryGetComponent<T>(out T component) where T : Component
        {
            return gameObject.TryGetComponent(out component);
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public int childCount { get { return children.Count; } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform == null) SceneManager.activeScene.roots.Remove(gameObject);
                else parentTransform.children.Remove(this);
                parentTransform = value;
                if (value == null) SceneManager.activeScene.roots.Add(gameObject);
                else value.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }

        /// <summary>Finds a child by name or by a path of names, inactive ones included.</summary>
        public Transform Find(string path)
        {
            return Find(path, false);
        }

        internal Transform Find(string path, bool fromSelf)
        {
            Transform current = this;
            string[] names = path.Split('/');
            for (int i = 0; i < names.Length && current != null; i++)
            {
                if (i == 0 && fromSelf) current = current.name == names[0] ? current : null;
                else current = current.children.Find(c => c.name == names[i]);
            }
            return current;
        }

        internal Transform FindDeep(string name)
        {
            if (this.name == name) return this;
            foreach (Transform child in children)
            {
                Transform found = child.FindDeep(name);
                if (found != null) return found;
            }
            return null;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Its Start, Update, FixedUpdate and OnDestroy are called by name, as Unity calls them.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            // Unlike Unity, nothing runs now: the end of each frame steps the routine once,
            // whatever it yields, so yielded wait instructions do not delay it, and deactivating
            // its behaviour does not stop it.
            EngineLoop.coroutines.Add(routine);
        }

        internal void SendMessage(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == 0) method.Invoke(this, null);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // Any enabled camera counts here, the first in tree order; Unity's main is the
                // first enabled camera tagged MainCamera.
                List<Camera> cameras = EngineLoop.Behaviours<Camera>();
                return cameras.Count > 0 ? cameras[0] : null;
            }
        }
    }

    /// <summary>
    /// The host's side of the stand-in: it calls Frame once for every frame it runs.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        private static float fixedTime;

        /// <summary>
        /// A scene asked for in the last frame, or between frames, is switched to first, so the
        /// host never sees a scene that has not started.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            SceneManager.SwitchPendingScene();
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> behaviours = Behaviours<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.started) continue;
                behaviour.started = true;
                behaviour.SendMessage("Start");
            }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                foreach (MonoBehaviour behaviour in behaviours) behaviour.SendMessage("FixedUpdate");
            }
            foreach (MonoBehaviour behaviour in behaviours) behaviour.SendMessage("Update");
            coroutines.RemoveAll(routine => !routine.MoveNext());
        }

        internal static List<T> Behaviours<T>(bool all = false) where T : Behaviour
        {
            List<T> found = new List<T>();
            foreach (GameObject root in SceneManager.activeScene.roots.ToArray()) Collect(root.transform, found, all);
            return found;
        }

        private static void Collect<T>(Transform transform, List<T> found, bool all) where T : Behaviour
        {
            if (!all && !transform.gameObject.activeSelf) return;
            foreach (Component component in transform.gameObject.components)
            {
                if (component is T && (all || ((T)component).enabled)) found.Add((T)component);
            }
            foreach (Transform child in transform) Collect(child, found, all);
        }
    }
}
