// Stand-in for the NGUI widget kit: EventDelegate, a serializable call of a method on a MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    /// <summary>The text passed to a method that takes one string, as set on the prefab; null for none.</summary>
    [SerializeField] string mArg;

    /// <summary>Removed from its list after its first call.</summary>
    public bool oneShot;

    Callback mCallback;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public EventDelegate(MonoBehaviour target, string methodName, string arg)
    {
        mTarget = target;
        mMethodName = methodName;
        mArg = arg;
    }

    public EventDelegate(Callback call)
    {
        MonoBehaviour mb = call != null ? call.Target as MonoBehaviour : null;
        if (mb != null)
        {
            // A method of a component is kept by name, so a copied prefab calls its own copy.
            mTarget = mb;
            mMethodName = call.Method.Name;
        }
        else
        {
            mCallback = call;
        }
    }

    /// <summary>Calls the method; false when there is nothing (left) to call.</summary>
    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName))
        {
            return false;
        }
        MethodInfo method = FindMethod(mTarget.GetType(), mMethodName);
        if (method == null)
        {
            Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName);
            return false;
        }
        ParameterInfo[] ps = method.GetParameters();
        object[] args = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue
                : (ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null);
        }
        if (mArg != null && ps.Length == 1 && ps[0].ParameterType == typeof(string))
        {
            args[0] = mArg;
        }
        method.Invoke(mTarget, args);
        return true;
    }

    /// <summary>Calls each delegate of <paramref name="list"/> in order, dropping one-shot ones after their call.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del == null)
            {
                list.RemoveAt(i);
                continue;
            }
            del.Execute();
            if (i >= list.Count || list[i] != del)
            {
                continue;
            }
            if (del.oneShot)
            {
                list.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
    }

    /// <summary>Adds <paramref name="callback"/> to <paramref name="list"/> unless it is there already.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
        {
            return null;
        }
        EventDelegate del = new EventDelegate(callback);
        foreach (EventDelegate existing in list)
        {
            if (del.Equals(existing))
            {
                return existing;
            }
        }
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    /// <summary>Makes <paramref name="del"/> the only delegate of <paramref name="list"/>.</summary>
    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list != null)
        {
            list.Clear();
            if (del != null)
            {
                list.Add(del);
            }
        }
    }

    /// <summary>Two delegates are equal when they call the same method on the same object.</summary>
    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        if (other == null)
        {
            return false;
        }
        if (mCallback != null || other.mCallback != null)
        {
            return mCallback == other.mCallback;
        }
        return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
    }

    public override int GetHashCode()
    {
        return mCallback != null ? mCallback.GetHashCode() : (mMethodName ?? "").GetHashCode();
    }

    static MethodInfo FindMethod(Type type, string name)
    {
        MethodInfo found = null;
        for (Type t = type; t != null && found == null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name == name && (found == null || m.GetParameters().Length < found.GetParameters().Length))
                {
                    found = m;
                }
            }
        }
        return found;
    }
}
