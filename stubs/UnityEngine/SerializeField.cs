// Stand-in for the Unity engine: SerializeField attribute, a non-public field that Instantiate copies and view files set.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
