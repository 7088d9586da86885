// Stand-in for the Unity engine: UnityException, the exception engine calls throw.
using System;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
