// Stands in for Unity's engine: scene objects and components, their frames, logging and the clipboard.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public class TextAsset
    {
        public string text;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.Error.WriteLine(message);
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// In this stub this is a plain static field, so nothing reaches the system clipboard,
        /// unlike Unity.
        /// </summary>
        public static string systemCopyBuffer;
    }

    public class TextEditor
    {
        public string text;
        string selection;

        public void SelectAll()
        {
            selection = text;
        }

        public void Copy()
        {
            GUIUtility.systemCopyBuffer = selection;
        }
    }

    public class GameObject
    {
        public string name;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            // Every object starts with a RectTransform here, where Unity gives a plain Transform.
            transform = AddComponent<RectTransform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public List<T> GetComponentsInChildren<T>()
        {
            List<T> found = components.OfType<T>().ToList();
            foreach (Transform child in transform.children)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found;
        }

        // Runs one frame of the scene under this object: Awake, then Start, on behaviours new to it, then Update on all.
        public void RunFrame()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = GetComponentsInChildren<MonoBehaviour>().FindAll(b => !b.started)).Count > 0)
            {
                fresh.ForEach(b => b.Call("Awake"));
                fresh.ForEach(b => { b.started = true; b.Call("Start"); });
            }
            GetComponentsInChildren<MonoBehaviour>().ForEach(b => b.Call("Update"));
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public string name { get { return gameObject.name; } }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Here a method that no component has is skipped silently, where Unity logs an error by
        /// default.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent)
        {
            // The old parent keeps this transform in its children here, unlike Unity, which moves
            // it.
            parent.children.Add(this);
        }

        public Transform Find(string name)
        {
            // Only direct children are matched, by exact name; Unity also accepts paths with
            // slashes.
            return children.Find(child => child.name == name);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string methodName, params object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }

        // Clones the object with its children; each component gets a copy of its public fields, as Unity's serializer keeps them.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.transform.SetParent(parent);
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component copy = clone.Add((Component)System.Activator.CreateInstance(component.GetType()));
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    field.SetValue(copy, field.GetValue(component));
                }
            }
            foreach (Transform child in original.transform.children)
            {
                Instantiate(child.gameObject, clone.transform);
            }
            return clone;
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        System.Action<T0> listeners;

        public void AddListener(System.Action<T0> call)
        {
            listeners += call;
        }

        public void Invoke(T0 arg)
        {
            listeners?.Invoke(arg);
        }
    }
}
