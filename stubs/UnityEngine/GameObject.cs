// Stand-in for UnityEngine.GameObject: a named, activatable holder of components in a scene.
// One made while no scene is loaded belongs to none: it is an asset, such as a prefab.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        /// <summary>The scene of a root object; null for an asset.</summary>
        internal string sceneName;

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            sceneName = PlayerLoop.NewObjectScene;
            PlayerLoop.objects.Add(this);
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
        }

        internal bool inScene
        {
            get { return transform.root.gameObject.sceneName != null; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (value)
            {
                PlayerLoop.Wake(this);
            }
            else
            {
                PlayerLoop.Sleep(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the components that [RequireComponent] asks for first; on an active object in a
        /// scene the new component wakes at once.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in require.types)
                {
                    if (GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            PlayerLoop.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        /// <summary>
        /// Calls the named method on every MonoBehaviour of this object that has it.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
            {
                PlayerLoop.Call(c, methodName);
            }
        }
    }
}
