// Stand-in for the Unity engine: calling script methods by name (lifecycle messages, SendMessage, Invoke).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The method name with paramCount parameters, public or not, declared on type or a base script class.
        internal static MethodInfo Find(Type type, string name, int paramCount)
        {
            (Type, string, int) key = (type, name, paramCount);
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            cache[key] = found;
            return found;
        }

        // Calls a no-argument method by name if the script has one; an exception is logged, as Unity does.
        internal static object Call(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            if (m == null)
            {
                return null;
            }
            return Invoke(m, target, null);
        }

        private static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static void Send(GameObject go, string name, object value, bool hasArg, SendMessageOptions options, bool broadcast)
        {
            int received = 0;
            if (go.activeInHierarchy)
            {
                received = broadcast ? SendTree(go, name, value, hasArg) : SendOne(go, name, value, hasArg);
            }
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        // The object and every ancestor, as SendMessageUpwards does.
        internal static void SendUpwards(GameObject go, string name, object value, SendMessageOptions options)
        {
            int received = 0;
            if (go.activeInHierarchy)
            {
                for (Transform t = go.transform; t != null; t = t.parent)
                {
                    received += SendOne(t.gameObject, name, value, true);
                }
            }
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        private static int SendTree(GameObject go, string name, object value, bool hasArg)
        {
            if (!go.activeInHierarchy)
            {
                return 0;
            }
            int n = SendOne(go, name, value, hasArg);
            List<Transform> kids = new List<Transform>(go.transform.children);
            for (int i = 0; i < kids.Count; i++)
            {
                n += SendTree(kids[i].gameObject, name, value, hasArg);
            }
            return n;
        }

        private static int SendOne(GameObject go, string name, object value, bool hasArg)
        {
            int n = 0;
            List<Component> comps = new List<Component>(go.components);
            for (int i = 0; i < comps.Count; i++)
            {
                MonoBehaviour mb = comps[i] as MonoBehaviour;
                if ((object)mb == null || mb.destroyed)
                {
                    continue;
                }
                MethodInfo one = Find(mb.GetType(), name, 1);
                MethodInfo none = Find(mb.GetType(), name, 0);
                if (one != null && (hasArg || none == null))
                {
                    Type p = one.GetParameters()[0].ParameterType;
                    bool fits = value == null ? !p.IsValueType || Nullable.GetUnderlyingType(p) != null : p.IsInstanceOfType(value);
                    if (fits || !hasArg)
                    {
                        object arg = value == null && p.IsValueType ? Activator.CreateInstance(p) : value;
                        Invoke(one, mb, new object[] { arg });
                        n++;
                        continue;
                    }
                }
                if (none != null)
                {
                    Invoke(none, mb, null);
                    n++;
                }
            }
            return n;
        }
    }
}
