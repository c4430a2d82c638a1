// Stand-in for the Unity engine: editor attribute (no effect headless).
using System;

namespace UnityEngine
{
    public sealed class ExecuteInEditMode : Attribute { }
}
