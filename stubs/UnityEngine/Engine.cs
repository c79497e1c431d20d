// Stands in for the Unity engine: its objects and components, and the player loop that the host's part runs.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, the clone is always active and gets memberwise copies of the components
        /// but none of the children; Unity keeps the original's active state and copies its whole
        /// hierarchy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name) { tag = original.tag };
            foreach (Component component in original.components)
                clone.Add((Component)component.MemberwiseClone());
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>
        /// Destroying a component does nothing here and a GameObject leaves the scene at once,
        /// whereas Unity destroys components too and delays destruction until after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
                PlayerLoop.objects.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            PlayerLoop.objects.Add(this);
        }

        public GameObject gameObject => this;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            PlayerLoop.objects.FindAll(gameObject => gameObject.activeSelf && gameObject.tag == tag).ToArray();

        /// <summary>
        /// A method found on no component is silently skipped here, whereas Unity's default
        /// SendMessage logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                found ??= child.GetComponentInChildren<T>();
            return found;
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent) => parent.children.Add(this);

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Run(routine);
    }

    // The stand-in's own player loop, for the host's part: Unity has no such API.
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(IEnumerator routine, double due)> routines = new List<(IEnumerator, double)>();
        static double time;

        public static void StartScene()
        {
            foreach (GameObject gameObject in objects.ToArray())
                gameObject.SendMessage("Awake");
            foreach (GameObject gameObject in objects.ToArray())
                gameObject.SendMessage("Start");
        }

        public static void Tap() => Input.tapped = true;

        public static void RunFrame(float deltaTime)
        {
            var waiting = routines.ToArray();
            time += deltaTime;
            foreach (GameObject gameObject in objects.ToArray())
                if (gameObject.activeSelf)
                    gameObject.SendMessage("Update");
            foreach (var entry in waiting)
                if (time + 1e-4 >= entry.due && routines.Remove(entry))
                    Run(entry.routine);
            Input.tapped = false;
        }

        public static void Unload()
        {
            objects.Clear();
            routines.Clear();
            Input.tapped = false;
        }

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, routine.Current is WaitForSeconds wait ? time + wait.seconds : time));
        }
    }
}
