// Stand-in for the Unity engine: base of game scripts. Messages (Awake, Update...) are found by name.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableSent;

        public void Invoke(string methodName, float time) { EngineHost.invokes.Add(new EngineHost.PendingInvoke { target = this, method = methodName, due = Time.now + time }); }
        public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => i.target == this); }
        public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => i.target == this && i.method == methodName); }
        public bool IsInvoking(string methodName) { return !destroyed && EngineHost.invokes.Exists(i => i.target == this && i.method == methodName); }
    }
}
