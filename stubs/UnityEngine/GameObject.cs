// Stand-in for the Unity engine: GameObject, a node of the scene hierarchy holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private Transform m_Transform;
        private bool m_ActiveSelf = true;
        // True on the root of a prefab template (and on a copy while Instantiate builds it): no lifecycle below it.
        internal bool templateRoot;
        // What the lifecycle has been told: Awake/OnEnable ran for the current activation.
        internal bool lifeActive;
        internal bool dontDestroyOnLoad;
        // Set while DestroyImmediate takes the object down, so the tree below counts as inactive.
        internal bool destroying;

        public GameObject(string name) : this(name, false)
        {
            Engine.AddRoot(this);
            Engine.Refresh(this);
        }

        // An object that is not (yet) in the scene: a prefab template, or a copy being built.
        internal GameObject(string name, bool template)
        {
            this.name = name;
            templateRoot = template;
            m_Transform = new Transform();
            m_Transform.gameObject = this;
            components.Add(m_Transform);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any int is kept as the layer here, while Unity accepts only layers 0 to 31 and logs an
        /// error for anything else.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && !InTemplate && ActiveChain; }
        }

        // activeSelf here and in every parent, whether or not the tree is a template.
        internal bool ActiveChain
        {
            get
            {
                for (Transform t = m_Transform; (object)t != null; t = t.parentInternal)
                {
                    if (!t.gameObject.m_ActiveSelf || t.gameObject.destroying)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        internal bool InTemplate
        {
            get { return m_Transform.root.gameObject.templateRoot; }
        }

        internal void SetActiveSelfRaw(bool value)
        {
            m_ActiveSelf = value;
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform))
            {
                return m_Transform;
            }
            Component c = AddComponentRaw(componentType);
            if (lifeActive)
            {
                Engine.ActivateComponent(c);
            }
            return c;
        }

        // Creates and attaches a component without any lifecycle call.
        internal Component AddComponentRaw(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is T)
                {
                    return (T)(object)components[i];
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            for (int i = 0; i < components.Count; i++)
            {
                if (type.IsInstanceOfType(components[i]))
                {
                    return components[i];
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            List<T> list = new List<T>();
            Collect(this, false, list, true);
            return list.Count > 0 ? list[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list, false);
            return list.ToArray();
        }

        private static bool Collect<T>(GameObject go, bool includeInactive, List<T> list, bool firstOnly)
        {
            if (!includeInactive && !go.ActiveChain)
            {
                return false;
            }
            for (int i = 0; i < go.components.Count; i++)
            {
                if (go.components[i] is T)
                {
                    list.Add((T)(object)go.components[i]);
                    if (firstOnly)
                    {
                        return true;
                    }
                }
            }
            List<Transform> children = go.m_Transform.children;
            for (int i = 0; i < children.Count; i++)
            {
                if (Collect(children[i].gameObject, includeInactive, list, firstOnly) && firstOnly)
                {
                    return true;
                }
            }
            return false;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; (object)t != null; t = t.parentInternal)
            {
                if (!t.gameObject.ActiveChain)
                {
                    continue;
                }
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, false);
        }

        public void SendMessage(string methodName, object value)
        {
            Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, false);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Messages.Send(this, methodName, null, false, options, false);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Messages.Send(this, methodName, value, true, options, false);
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            Messages.SendUpwards(this, methodName, value, options);
        }

        public void BroadcastMessage(string methodName)
        {
            Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver, true);
        }

        public void BroadcastMessage(string methodName, object value)
        {
            Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver, true);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            Messages.Send(this, methodName, null, false, options, true);
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            Messages.Send(this, methodName, value, true, options, true);
        }

        // An active object by name, or by path "a/b" (a leading '/' anchors the path at a root).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            bool anchored = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            List<GameObject> roots = Engine.Roots();
            for (int i = 0; i < roots.Count; i++)
            {
                GameObject found = FindIn(roots[i].transform, parts, anchored);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static GameObject FindIn(Transform t, string[] parts, bool anchored)
        {
            GameObject go = t.gameObject;
            if (!go.activeInHierarchy)
            {
                return null;
            }
            if (go.name == parts[parts.Length - 1] && PathMatches(t, parts, anchored))
            {
                return go;
            }
            for (int i = 0; i < t.children.Count; i++)
            {
                GameObject found = FindIn(t.children[i], parts, anchored);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static bool PathMatches(Transform t, string[] parts, bool anchored)
        {
            Transform cur = t;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if ((object)cur == null || cur.gameObject.name != parts[i])
                {
                    return false;
                }
                cur = cur.parentInternal;
            }
            return !anchored || (object)cur == null;
        }
    }
}
