// Stand-in for the Unity engine: a plain library that lets the project's scripts run outside Unity.
// It is not Unity. This file: the host side — scene table, frame loop, lifecycle, Destroy, Instantiate and
// scene wiring (what scene and prefab files would hold).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();          // live, templates included
        static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<int> startQueuedAt = new List<int>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), GameObject> templates = new Dictionary<(Type, string), GameObject>();
        static List<Component> deferredJoins;   // non-null while a scene is being built
        static string pendingScene;
        static int frame;
        static double now, lastActivity;
        internal static readonly HashSet<WWW> pendingWWW = new HashSet<WWW>();

        // Wiring registry: field name -> tag of the template made for that field (panelMessagePrefab -> "ErrorMessage").
        public static readonly Dictionary<string, string> TemplateTags = new Dictionary<string, string>();
        // Wiring registry: field names (not ending in Prefab) that get templates, with the script the template holds;
        // null means: look up <Field>Script / <Field>PrefabScript. A key "<DeclaringClass>.<field>" names the script for that class's field only.
        public static readonly Dictionary<string, Type> TemplateFields = new Dictionary<string, Type>();
        // Prefab contents the wiring cannot guess (e.g. a child that starts inactive, a listener): run on a template's
        // script once it is wired, and on that script in every copy.
        public static readonly Dictionary<Type, Action<Component>> TemplateSetup = new Dictionary<Type, Action<Component>>();
        // Where template scripts are looked up by name (the host sets typeof(AppManager).Assembly).
        public static Assembly ScriptAssembly;

        public static string ActiveScene { get; private set; }
        internal static double Now { get { return now; } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // Root objects of the current scene plus the kept ones (not templates, not destroyed).
        public static IEnumerable<GameObject> Roots { get { return SceneObjects().Where(g => g.Parent == null).ToList(); } }

        // Builds the named scene at once, after destroying all but the kept objects.
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the scene table");
                return;
            }
            foreach (GameObject g in SceneObjects().Where(g => g.Parent == null && !g.kept).ToList()) DestroyNow(g);
            ActiveScene = name;
            lastActivity = now;
            // As in a scene file, every object exists before any script is wired or woken.
            var joins = deferredJoins = new List<Component>();
            try { build(); }
            catch (Exception ex) { Debug.LogException(ex, null); }
            finally { deferredJoins = null; }
            foreach (Component c in joins) if (!c.destroyed) Wire(c, 0);
            foreach (Component c in joins) if (c is MonoBehaviour mb) Enable(mb);
        }

        internal static void RequestSceneLoad(string name) { pendingScene = name; }

        static void FrameTo(double time)
        {
            frame++;
            Time.deltaTime = (float)(time - now);
            now = time;
            for (int i = 0; i < startQueue.Count; i++)
            {
                if (startQueuedAt[i] >= frame) continue;
                MonoBehaviour mb = startQueue[i];
                startQueue.RemoveAt(i); startQueuedAt.RemoveAt(i); i--;
                mb.startQueued = false;
                if (mb.destroyed || !Live(mb) || !mb.enabledState || mb.started) continue;
                mb.started = true;
                lastActivity = now;
                Messages.Send(mb, "Start");
            }
            foreach (MonoBehaviour mb in Behaviours().ToList())
                if (mb.started && mb.enabledState && !mb.destroyed && Live(mb)) Messages.Send(mb, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.Ready(frame, now)) continue;
                if (c.www != null) lastActivity = now;
                c.Step(frame);
            }
            coroutines.RemoveAll(c => c.done);
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        // One frame, then frames until nothing is pending: no WWW, no Start, no destroy or scene load, no coroutine ready, and no
        // WaitForSeconds wake before `horizon` game seconds after the call began or after the last activity
        // (a Start, a WWW reply, a scene load); game time jumps to the next wake instead of waiting for it.
        public static void RunUntilIdle(float horizon = 3f, double realTimeoutSeconds = 30)
        {
            FrameTo(now + 0.1);
            lastActivity = now;
            Run(() => lastActivity + horizon, false, Stopwatch.StartNew(), realTimeoutSeconds);
        }

        // Runs frames until `seconds` of game time have passed, then RunUntilIdle.
        public static void Wait(float seconds)
        {
            double target = now + seconds;
            var sw = Stopwatch.StartNew();
            Run(() => target, true, sw, 30);
            RunUntilIdle();
        }

        static void Run(Func<double> deadline, bool reachDeadline, Stopwatch sw, double timeout)
        {
            var real = Stopwatch.StartNew();
            while (sw.Elapsed.TotalSeconds < timeout)
            {
                bool busy = startQueue.Count > 0 || destroyQueue.Count > 0 || pendingScene != null
                            || coroutines.Any(c => c.ReadyWithoutTimer);
                bool waiting;
                lock (pendingWWW) waiting = pendingWWW.Count > 0;
                double next = coroutines.Where(c => c.WaitsOnTimer).Select(c => c.wakeTime).DefaultIfEmpty(double.MaxValue).Min();
                double end = deadline();
                if (busy) FrameTo(Math.Min(now + 0.1, Math.Max(now, Math.Min(next, reachDeadline ? end : double.MaxValue))));
                else if (waiting)
                {
                    Thread.Sleep(2);
                    double dt = Math.Min(0.1, real.Elapsed.TotalSeconds);
                    FrameTo(Math.Min(now + dt, Math.Max(now, next)));
                }
                else if (next <= end) FrameTo(Math.Max(now, next));
                else if (reachDeadline && now < end) FrameTo(end);
                else return;
                real.Restart();
            }
        }

        // Clears all objects, templates, coroutines, PlayerPrefs, time and pending loads; keeps the scene table.
        public static void Reset()
        {
            foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            objects.Clear(); startQueue.Clear(); startQueuedAt.Clear(); coroutines.Clear(); destroyQueue.Clear();
            templates.Clear();
            lock (pendingWWW) pendingWWW.Clear();
            PlayerPrefs.Clear();
            pendingScene = null; ActiveScene = null; deferredJoins = null;
            frame = 0; now = lastActivity = 0; Time.deltaTime = 0;
        }

        // ---- objects ----

        internal static void Register(GameObject g) { objects.Add(g); }
        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.InTemplate); }
        static IEnumerable<MonoBehaviour> Behaviours() { return objects.SelectMany(g => g.components).OfType<MonoBehaviour>(); }
        static bool Live(Component c) { return c.go != null && !c.go.destroyed && !c.go.InTemplate && c.go.activeInHierarchy; }

        internal static void QueueDestroy(Object o) { if (o != null && !destroyQueue.Contains(o)) destroyQueue.Add(o); }

        static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the Transform of '" + c.go.name + "' is not allowed"); return; }
                if (c is MonoBehaviour mb) { Disable(mb); if (mb.awoken) Messages.Send(mb, "OnDestroy"); }
                c.go?.components.Remove(c);
                c.destroyed = true;
                return;
            }
            if (!(o is GameObject go)) { o.destroyed = true; return; }
            List<GameObject> all = go.Subtree();
            foreach (GameObject g in all) foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Disable(mb);
            foreach (GameObject g in all)
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) if (mb.awoken) Messages.Send(mb, "OnDestroy");
            go.transform.parentT?.children.Remove(go.transform);
            go.transform.parentT = null;
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component x in g.components) x.destroyed = true;
                objects.Remove(g);
            }
        }

        // ---- lifecycle ----

        // A component joins its object: a script is wired; on a live object Awake and OnEnable run, Start is queued.
        internal static void Join(Component c)
        {
            if (deferredJoins != null) { deferredJoins.Add(c); return; }
            Wire(c, 0);
            if (c is MonoBehaviour mb) Enable(mb);
        }

        static void Enable(MonoBehaviour mb)
        {
            if (mb.destroyed || !Live(mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Send(mb, "Awake");
                if (mb.destroyed || !Live(mb)) return;
            }
            if (!mb.enabledState)
            {
                mb.enabledState = true;
                Messages.Send(mb, "OnEnable");
            }
            if (!mb.started && !mb.startQueued)
            {
                mb.startQueued = true;
                startQueue.Add(mb); startQueuedAt.Add(frame);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            StopCoroutines(mb, c => true);
            if (!mb.enabledState) return;
            mb.enabledState = false;
            Messages.Send(mb, "OnDisable");
        }

        // Runs `change` (SetActive, SetParent) and sends OnEnable/OnDisable where activeInHierarchy changed.
        internal static void ChangeActivation(GameObject go, Action change)
        {
            List<GameObject> all = go.Subtree();
            bool[] before = all.Select(g => g.activeInHierarchy && !g.InTemplate).ToArray();
            change();
            if (deferredJoins != null) return;
            for (int i = 0; i < all.Count; i++)
                if (before[i] && !(all[i].activeInHierarchy && !all[i].InTemplate))
                    foreach (var mb in all[i].components.OfType<MonoBehaviour>().ToList()) Disable(mb);
            for (int i = 0; i < all.Count; i++)
                if (!before[i] && all[i].activeInHierarchy)
                    foreach (var mb in all[i].components.OfType<MonoBehaviour>().ToList()) Enable(mb);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (!Live(mb) || mb.destroyed)
            {
                if (mb.go != null && !mb.go.InTemplate)
                    Debug.LogError("Coroutine couldn't be started because the game object '" + mb.go.name + "' is inactive!");
                return null;
            }
            if (routine == null)
            {
                try { routine = (IEnumerator)Messages.Find(mb.GetType(), methodName).Invoke(mb, null); }
                catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException, mb); return null; }
            }
            if (routine == null) return null;
            var co = new Coroutine { owner = mb, root = routine, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            co.Step(frame);   // the first step runs at once, as in Unity
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines) if (c.owner == mb && which(c)) c.done = true;
        }

        // ---- Instantiate ----

        // A copy of the hierarchy: names ("(Clone)" on the root), tags, active flags and component types (new
        // instances); then wiring of the copy's scripts and their TemplateSetup, then Awake/OnEnable where active.
        // A root of the scene.
        internal static GameObject Clone(GameObject original)
        {
            var added = new List<Component>();
            GameObject copy = CloneNode(original, null, added);
            copy.name = original.name + "(Clone)";
            foreach (Component c in added) Wire(c, 0);
            foreach (Component c in added) if (TemplateSetup.TryGetValue(c.GetType(), out Action<Component> setup)) setup(c);
            if (deferredJoins != null) { deferredJoins.AddRange(added); return copy; }
            foreach (Component c in added) if (c is MonoBehaviour mb) Enable(mb);
            return copy;
        }

        static GameObject CloneNode(GameObject src, Transform parent, List<Component> added)
        {
            var g = new GameObject(src.name) { tag = src.tag };
            if (!src.activeSelf) g.SetActive(false);
            g.transform.localScale = src.transform.localScale;
            if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    added.Add(g.AddComponent(c.GetType(), false));
                    if (c is UI.Text text) ((UI.Text)added[added.Count - 1]).text = text.text;   // a prefab's own label, e.g. "0"
                }
            foreach (Transform child in src.transform.children.ToList()) CloneNode(child.go, g.transform, added);
            return g;
        }

        // ---- scene wiring ----

        static readonly Dictionary<Type, FieldInfo[]> wireFields = new Dictionary<Type, FieldInfo[]>();

        // Public fields without [HideInInspector] and [SerializeField] private ones, of type GameObject or a component.
        static FieldInfo[] WireFields(Type type)
        {
            if (wireFields.TryGetValue(type, out FieldInfo[] f)) return f;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool shown = fi.IsPublic ? !fi.IsDefined(typeof(HideInInspector)) : fi.IsDefined(typeof(SerializeField));
                    if (shown && !fi.IsDefined(typeof(NonSerializedAttribute)) &&
                        (fi.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(fi.FieldType)))
                        list.Add(fi);
                }
            return wireFields[type] = list.ToArray();
        }

        static bool IsScript(Component c) { return c is MonoBehaviour && c.GetType().Assembly != typeof(EngineHost).Assembly; }
        static string Pascal(string s) { return s.Length == 0 ? s : char.ToUpperInvariant(s[0]) + s.Substring(1); }

        static void Wire(Component c, int depth)
        {
            if (!IsScript(c) || depth > 8) return;
            GameObject owner = c.go;
            foreach (FieldInfo f in WireFields(c.GetType()))
            {
                if (f.GetValue(c) is Object current && current != null) continue;
                string name = Pascal(f.Name);
                GameObject target;
                if (f.Name.EndsWith("Prefab") || TemplateFields.ContainsKey(f.Name)) target = Template(f, depth);
                else
                {
                    target = owner.Subtree().Skip(1).FirstOrDefault(g => g.name == name);
                    if (target == null && !owner.InTemplate) target = SceneObjects().FirstOrDefault(g => g.name == name);
                    if (target == null)
                    {
                        target = new GameObject(name);
                        target.transform.parentT = owner.transform;
                        owner.transform.children.Add(target.transform);
                        if (f.FieldType != typeof(GameObject)) AddWired(target, f.FieldType, depth);
                    }
                }
                f.SetValue(c, f.FieldType == typeof(GameObject) ? target : (object)ComponentOf(target, f.FieldType, depth));
            }
        }

        static Component ComponentOf(GameObject g, Type t, int depth)
        {
            Component found = g.components.FirstOrDefault(x => t.IsInstanceOfType(x) && !x.destroyed);
            return found ?? (t.IsAbstract ? null : AddWired(g, t, depth));
        }

        // Adds a component during wiring: wired at once, woken only if the object is live.
        static Component AddWired(GameObject g, Type t, int depth)
        {
            if (t.IsAbstract) return null;
            Component c = g.AddComponent(t, false);
            Wire(c, depth + 1);
            if (deferredJoins != null) deferredJoins.Add(c);
            else if (c is MonoBehaviour mb) Enable(mb);
            return c;
        }

        // One template per (declaring type, field), kept out of the scene: named like the field in PascalCase, holding
        // the script named <Field>Script (or with "Prefab" dropped, or the TemplateFields type); no lifecycle runs on it.
        static GameObject Template(FieldInfo f, int depth)
        {
            var key = (f.DeclaringType, f.Name);
            if (templates.TryGetValue(key, out GameObject t) && !t.destroyed) return t;
            string name = Pascal(f.Name);
            t = new GameObject(name) { template = true };
            if (TemplateTags.TryGetValue(f.Name, out string tag)) t.tag = tag;
            templates[key] = t;
            Assembly asm = ScriptAssembly ?? f.DeclaringType.Assembly;
            Type script = TemplateFields.TryGetValue(f.DeclaringType.Name + "." + f.Name, out Type given) || TemplateFields.TryGetValue(f.Name, out given) ? given : null;
            if (script == null) script = asm.GetType(name + "Script");
            if (script == null && name.EndsWith("Prefab")) script = asm.GetType(name.Substring(0, name.Length - 6) + "Script");
            if (script != null && typeof(MonoBehaviour).IsAssignableFrom(script) && !script.IsAbstract) AddWired(t, script, depth);
            if (script != null && TemplateSetup.TryGetValue(script, out Action<Component> setup)) setup(ComponentOf(t, script, depth));
            if (f.FieldType != typeof(GameObject)) ComponentOf(t, f.FieldType, depth);
            return t;
        }
    }
}
