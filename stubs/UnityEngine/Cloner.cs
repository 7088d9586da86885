// Stand-in for the Unity engine: Object.Instantiate, a deep copy of a GameObject tree with references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        /// <summary>
        /// Nested class values past this depth become null in this stub, whereas Unity's serializer
        /// goes ten levels deep.
        /// </summary>
        private const int MaxDepth = 8;

        internal static Object Instantiate(Object original, Transform parent)
        {
            if ((object)original == null || original.destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            Component component = original as Component;
            if ((object)go == null && (object)component == null)
            {
                return original.ShallowCopy();
            }
            GameObject source = (object)go != null ? go : component.gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            // The copy is built as a template so nothing wakes up before every field is in place.
            GameObject copy = CopyTree(source, null, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, map);
            }
            copy.templateRoot = false;
            if ((object)parent != null)
            {
                copy.transform.Attach(parent);
            }
            else
            {
                Engine.AddRoot(copy);
            }
            Engine.Refresh(copy);
            return (object)go != null ? copy : (Object)map[component];
        }

        private static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            bool isRoot = (object)parent == null;
            GameObject copy = new GameObject(isRoot ? source.name + "(Clone)" : source.name, isRoot);
            copy.SetActiveSelfRaw(source.activeSelf);
            copy.layer = source.layer;
            if (!isRoot)
            {
                copy.transform.Attach(parent.transform);
            }
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Transform t = c as Transform;
                if ((object)t != null)
                {
                    map[t] = copy.transform;
                    copy.transform.localPosition = t.localPosition;
                    copy.transform.localRotation = t.localRotation;
                    copy.transform.localScale = t.localScale;
                    continue;
                }
                Component n = copy.AddComponentRaw(c.GetType());
                Behaviour b = c as Behaviour;
                if ((object)b != null)
                {
                    ((Behaviour)n).m_Enabled = b.m_Enabled;
                }
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy, map, pairs);
            }
            return copy;
        }

        // Public and [SerializeField] fields, as Unity serializes them; engine bookkeeping is not copied.
        private static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            CopyFields(source, target, map, 0);
        }

        private static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (!IsSerialized(f))
                    {
                        continue;
                    }
                    f.SetValue(target, CloneValue(f.GetValue(source), map, depth));
                }
            }
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
            {
                return false;
            }
            return IsSerializableType(f.FieldType);
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return true;
            }
            // Delegate fields are copied and rebound here, unlike Unity, which does not serialize
            // delegates, so a Unity clone keeps whatever the new component's constructor set.
            if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0]);
            }
            if (t.IsValueType && t.Namespace == "UnityEngine")
            {
                return true;
            }
            if (t.IsAbstract || t.IsInterface || (t.Namespace ?? string.Empty).StartsWith("System"))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CloneValue(object value, Dictionary<object, object> map, int depth)
        {
            // A null field stays null in this stub, whereas Unity's serializer gives a null field
            // of a serializable class a fresh instance.
            if (value == null)
            {
                return null;
            }
            Object o = value as Object;
            if ((object)o != null)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType)
            {
                return value;
            }
            Delegate d = value as Delegate;
            if (d != null)
            {
                return Rebind(d, map);
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    list.Add(CloneValue(item, map, depth));
                }
                return list;
            }
            if (depth >= MaxDepth || !IsSerializableType(t))
            {
                return null;
            }
            object instance;
            try
            {
                instance = Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                instance = RuntimeHelpers.GetUninitializedObject(t);
            }
            CopyFields(value, instance, map, depth + 1);
            return instance;
        }

        // A delegate whose target is inside the copied tree is pointed at the copy of that target.
        private static Delegate Rebind(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                object mapped;
                Delegate p = part;
                if (part.Target is Object && map.TryGetValue(part.Target, out mapped))
                {
                    p = Delegate.CreateDelegate(d.GetType(), mapped, part.Method);
                }
                result = Delegate.Combine(result, p);
            }
            return result;
        }
    }
}
