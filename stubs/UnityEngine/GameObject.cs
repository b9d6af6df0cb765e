// Stand-in for the Unity engine: GameObject, a named, tagged holder of components that can be
// switched on and off and receives messages by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy =>
            activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            // Only a switch to active reaches the engine here; switching off calls no OnDisable in
            // this stub, unlike Unity, which calls OnDisable on the enabled behaviours.
            if (!was && activeInHierarchy) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        /// <summary>
        /// Calls the method of that name, public or private, on each behaviour of this object; an
        /// inactive object gets no message.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        x => x.Name == methodName && x.GetParameters().Length == (value == null ? 0 : 1));
                    if (m == null) continue;
                    Engine.Invoke(m, c, value == null ? null : new[] { value });
                    received = true;
                    break;
                }
            }
            // This stub prints a missing receiver as an ordinary log line, where Unity's default
            // RequireReceiver option logs an error.
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }
}
