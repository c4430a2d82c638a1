// Stand-in for the Unity engine: serialization attribute (no effect headless).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
