// Stand-in for the Unity engine: a plain library that lets the project's scripts run outside Unity.
// It is not Unity. This file: MonoBehaviour, its messages (found by reflection) and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, startQueued, enabledState;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }

        // Runs the parameterless IEnumerator method of that name (private ones and base classes' too).
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, typeof(IEnumerator));
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
                return null;
            }
            return EngineHost.StartCoroutine(this, null, methodName);
        }

        public void StopCoroutine(IEnumerator routine) { EngineHost.StopCoroutines(this, c => c.root == routine); }
        public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, c => c.methodName == methodName); }
        public void StopAllCoroutines() { EngineHost.StopCoroutines(this, c => true); }
    }

    // A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int yieldFrame;
        internal double wakeTime = -1;   // WaitForSeconds
        internal WWW www;                // WWW
        internal Coroutine inner;        // a Coroutine yielded
        internal Coroutine() { }

        internal bool WaitsOnTimer { get { return !done && wakeTime >= 0; } }
        // Ready to step now, not counting timers (those are ready once game time reaches wakeTime).
        internal bool ReadyWithoutTimer
        {
            get { return !done && wakeTime < 0 && (www == null || www.isDone) && (inner == null || inner.done); }
        }
        internal bool Ready(int frame, double now)
        {
            return !done && yieldFrame < frame && (wakeTime < 0 ? ReadyWithoutTimer : now >= wakeTime);
        }

        // Runs until the next yield; an exception ends the coroutine and is logged.
        internal void Step(int frame)
        {
            wakeTime = -1; www = null; inner = null;
            while (!done)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex, owner); done = true; return; }
                if (done) return;   // stopped from inside its own step
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = e.Current;
                yieldFrame = frame;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) wakeTime = EngineHost.Now + w.seconds;
                else if (y is WWW r) www = r;
                else if (y is Coroutine c) inner = c;
                return;   // null or anything else: next frame
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Message and coroutine methods by name: parameterless instance methods of any access, walking base types.
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, Type returns = null)
        {
            lock (cache)
            {
                if (cache.TryGetValue((type, name), out MethodInfo m)) return returns == null || m?.ReturnType == returns ? m : null;
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                cache[(type, name)] = m;
                return returns == null || m?.ReturnType == returns ? m : null;
            }
        }

        // Calls a message if the script has it; an exception is logged and does not stop the caller.
        internal static void Send(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return;
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex, mb); }
        }
    }
}
