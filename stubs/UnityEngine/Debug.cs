// Stand-in for the Unity engine: log output goes to EngineHost.log (and the console when echoLog is set).
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { write("", message); }
        public static void LogWarning(object message) { write("Warning: ", message); }
        public static void LogError(object message) { write("Error: ", message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f) { }

        static void write(string prefix, object message)
        {
            string s = prefix + (message == null ? "Null" : message.ToString());
            EngineHost.log.Add(s);
            if (EngineHost.echoLog) System.Console.WriteLine(s);
        }
    }
}
