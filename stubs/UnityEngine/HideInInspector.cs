// Stand-in for the Unity engine: HideInInspector attribute (editor-only; no effect on copying).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
