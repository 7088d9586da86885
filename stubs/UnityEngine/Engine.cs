// Stand-in for the Unity engine: the player loop (frames, lifecycle, coroutines, Invoke, destroys, level loads) that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Application.LoadLevel(name) calls this to build the scene named name.
        public static Action<string> SceneBuilder;

        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();
        private static string pendingLevel;
        private static string resourcesPath;
        private static bool inFrame;
        private static bool inEndOfFrame;

        internal static double time;
        internal static float deltaTime;
        internal static int frameCount;

        private sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public double rate;
            public bool cancelled;
        }

        // The Resources folder: by default the first folder with a Resources/Prefabs subfolder, walking up from the
        // current directory, then from the program's directory.
        public static string ResourcesPath
        {
            get
            {
                if (resourcesPath == null)
                {
                    resourcesPath = FindResources(Directory.GetCurrentDirectory()) ?? FindResources(AppContext.BaseDirectory)
                        ?? Path.Combine(Directory.GetCurrentDirectory(), "Resources");
                }
                return resourcesPath;
            }
            set { resourcesPath = value; }
        }

        private static string FindResources(string start)
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                if (Directory.Exists(Path.Combine(d.FullName, "Resources", "Prefabs")))
                {
                    return Path.Combine(d.FullName, "Resources");
                }
            }
            return null;
        }

        // The scene's root GameObjects in creation order.
        public static List<GameObject> Roots()
        {
            List<GameObject> list = new List<GameObject>();
            for (int i = 0; i < roots.Count; i++)
            {
                if (!roots[i].destroyed)
                {
                    list.Add(roots[i]);
                }
            }
            return list;
        }

        // Makes Input.GetKeyDown(key) true during the next frame.
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static bool IsKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        // Runs one frame: Start, Update, coroutines, Invoke, LateUpdate, end-of-frame coroutines, destroys, level load.
        public static void Step(float deltaSeconds)
        {
            if (inFrame)
            {
                throw new InvalidOperationException("Engine.Step called from inside a frame");
            }
            time += deltaSeconds;
            // The step is taken as given, however large, where Unity clamps Time.deltaTime to
            // Time.maximumDeltaTime, a third of a second by default.
            deltaTime = deltaSeconds;
            frameCount++;
            inFrame = true;
            try
            {
                behaviours.RemoveAll(b => b.destroyed);
                List<MonoBehaviour> list = new List<MonoBehaviour>(behaviours);
                for (int i = 0; i < list.Count; i++)
                {
                    MonoBehaviour mb = list[i];
                    if (!mb.started && Runnable(mb))
                    {
                        CallStart(mb);
                    }
                }
                list = new List<MonoBehaviour>(behaviours);
                for (int i = 0; i < list.Count; i++)
                {
                    MonoBehaviour mb = list[i];
                    if (!Runnable(mb))
                    {
                        continue;
                    }
                    if (!mb.started)
                    {
                        CallStart(mb);
                        if (!Runnable(mb))
                        {
                            continue;
                        }
                    }
                    Messages.Call(mb, "Update");
                }
                RunCoroutines(false);
                RunInvokes();
                list = new List<MonoBehaviour>(behaviours);
                for (int i = 0; i < list.Count; i++)
                {
                    MonoBehaviour mb = list[i];
                    if (mb.started && Runnable(mb))
                    {
                        Messages.Call(mb, "LateUpdate");
                    }
                }
                inEndOfFrame = true;
                RunCoroutines(true);
                inEndOfFrame = false;
                FlushDestroys();
            }
            finally
            {
                inFrame = false;
                inEndOfFrame = false;
                keysDown.Clear();
            }
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                LoadLevelNow(level);
            }
        }

        private static bool Runnable(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.m_Enabled && mb.gameObject.lifeActive;
        }

        private static void CallStart(MonoBehaviour mb)
        {
            mb.started = true;
            object result = Messages.Call(mb, "Start");
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
            {
                mb.StartCoroutine(routine);
            }
        }

        // Destroys every object at once and sets time, timers, coroutines and caches back to the start.
        public static void Reset()
        {
            inFrame = false;
            inEndOfFrame = false;
            List<GameObject> all = new List<GameObject>(roots);
            for (int i = 0; i < all.Count; i++)
            {
                DestroyNow(all[i]);
            }
            roots.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            keysDown.Clear();
            pendingLevel = null;
            time = 0;
            deltaTime = 0f;
            frameCount = 0;
            Resources.ClearCache();
            Application.ResetState();
            PlayerPrefs.ResetState();
            SystemInfo.ResetState();
        }

        // ---- scene roots ----

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go))
            {
                roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            RemoveSame(roots, go);
        }

        // Removes this very object from a list; a destroyed object equals every other destroyed one
        // (as null does in Unity), so List.Remove could take the wrong one.
        internal static void RemoveSame<T>(List<T> list, T item) where T : class
        {
            int at = list.FindIndex(x => ReferenceEquals(x, item));
            if (at >= 0)
            {
                list.RemoveAt(at);
            }
        }

        // ---- activation ----

        // Brings the lifecycle of go and its subtree in line with activeInHierarchy.
        internal static void Refresh(GameObject go)
        {
            bool want = go.activeInHierarchy;
            if (want == go.lifeActive)
            {
                return;
            }
            if (want)
            {
                Activate(go);
            }
            else
            {
                Deactivate(go);
            }
        }

        private static void Activate(GameObject go)
        {
            go.lifeActive = true;
            List<Component> comps = new List<Component>(go.components);
            for (int i = 0; i < comps.Count; i++)
            {
                if (!go.lifeActive)
                {
                    return;
                }
                ActivateComponent(comps[i]);
            }
            List<Transform> kids = new List<Transform>(go.transform.children);
            for (int i = 0; i < kids.Count; i++)
            {
                if (!go.lifeActive)
                {
                    return;
                }
                Refresh(kids[i].gameObject);
            }
        }

        // Awake (once) then OnEnable, for a component of an object that is active in the scene.
        internal static void ActivateComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb == null || mb.destroyed)
            {
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Messages.Call(mb, "Awake");
            }
            if (mb.gameObject.lifeActive && mb.m_Enabled && !mb.enabledCalled && !mb.destroyed)
            {
                mb.enabledCalled = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        private static void Deactivate(GameObject go)
        {
            go.lifeActive = false;
            List<Component> comps = new List<Component>(go.components);
            for (int i = 0; i < comps.Count; i++)
            {
                if (go.lifeActive)
                {
                    return;
                }
                MonoBehaviour mb = comps[i] as MonoBehaviour;
                if ((object)mb == null)
                {
                    continue;
                }
                StopAllCoroutines(mb);
                if (mb.enabledCalled)
                {
                    mb.enabledCalled = false;
                    Messages.Call(mb, "OnDisable");
                }
            }
            List<Transform> kids = new List<Transform>(go.transform.children);
            for (int i = 0; i < kids.Count; i++)
            {
                if (go.lifeActive)
                {
                    return;
                }
                Refresh(kids[i].gameObject);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if ((object)mb == null || mb.destroyed || !mb.awoken || !mb.gameObject.lifeActive)
            {
                return;
            }
            if (mb.m_Enabled && !mb.enabledCalled)
            {
                mb.enabledCalled = true;
                Messages.Call(mb, "OnEnable");
            }
            else if (!mb.m_Enabled && mb.enabledCalled)
            {
                mb.enabledCalled = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj)
        {
            if (!pendingDestroy.Contains(obj))
            {
                pendingDestroy.Add(obj);
            }
        }

        private static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                List<Object> list = new List<Object>(pendingDestroy);
                pendingDestroy.Clear();
                for (int i = 0; i < list.Count; i++)
                {
                    if (!list[i].destroyed)
                    {
                        DestroyNow(list[i]);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if ((object)c != null)
            {
                DestroyComponent(c);
                return;
            }
            obj.destroyed = true;
            Resources.Forget(obj);
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            // OnDisable down the tree first, then OnDestroy, then unlink.
            go.destroying = true;
            Refresh(go);
            MarkDestroyed(go);
            Transform t = go.transform;
            if ((object)t.parentInternal != null)
            {
                RemoveSame(t.parentInternal.children, t);
            }
            RemoveSame(roots, go);
            Resources.Forget(go);
        }

        private static void MarkDestroyed(GameObject go)
        {
            List<Component> comps = new List<Component>(go.components);
            for (int i = 0; i < comps.Count; i++)
            {
                MonoBehaviour mb = comps[i] as MonoBehaviour;
                if ((object)mb != null && mb.awoken && !mb.destroyed)
                {
                    Messages.Call(mb, "OnDestroy");
                }
            }
            go.destroyed = true;
            for (int i = 0; i < comps.Count; i++)
            {
                comps[i].destroyed = true;
                MonoBehaviour mb = comps[i] as MonoBehaviour;
                if ((object)mb != null)
                {
                    ForgetBehaviour(mb);
                }
            }
            List<Transform> kids = new List<Transform>(go.transform.children);
            for (int i = 0; i < kids.Count; i++)
            {
                if (!kids[i].gameObject.destroyed)
                {
                    MarkDestroyed(kids[i].gameObject);
                }
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c is Transform)
            {
                // Unity also refuses with a logged error, though its message names the object.
                Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null)
            {
                if (mb.enabledCalled)
                {
                    mb.enabledCalled = false;
                    Messages.Call(mb, "OnDisable");
                }
                if (mb.awoken)
                {
                    Messages.Call(mb, "OnDestroy");
                }
                ForgetBehaviour(mb);
            }
            c.destroyed = true;
            RemoveSame(c.gameObject.components, c);
        }

        private static void ForgetBehaviour(MonoBehaviour mb)
        {
            StopAllCoroutines(mb);
            CancelInvoke(mb, null);
        }

        // ---- level loading ----

        internal static void LoadLevel(string name)
        {
            if (inFrame)
            {
                pendingLevel = name;
            }
            else
            {
                LoadLevelNow(name);
            }
        }

        private static void LoadLevelNow(string name)
        {
            List<GameObject> all = new List<GameObject>(roots);
            for (int i = 0; i < all.Count; i++)
            {
                if (!all[i].dontDestroyOnLoad)
                {
                    DestroyNow(all[i]);
                }
            }
            Application.loadedLevelName = name;
            if (SceneBuilder != null)
            {
                try
                {
                    SceneBuilder(name);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the routine to its next yield and records what it waits for.
        private static void Advance(Coroutine c)
        {
            c.waitChild = null;
            c.waitWww = null;
            c.waitUntil = -1;
            c.endOfFrame = false;
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || c.done)
            {
                c.done = true;
                return;
            }
            object y = c.routine.Current;
            c.yieldFrame = frameCount;
            if (y is WaitForSeconds)
            {
                c.waitUntil = time + ((WaitForSeconds)y).seconds;
            }
            else if (y is WaitForEndOfFrame)
            {
                c.endOfFrame = true;
                c.endFrame = inFrame && !inEndOfFrame ? frameCount : frameCount + 1;
            }
            else if (y is Coroutine)
            {
                c.waitChild = (Coroutine)y;
            }
            else if (y is IEnumerator)
            {
                Coroutine child = new Coroutine(c.owner, (IEnumerator)y);
                coroutines.Add(child);
                Advance(child);
                c.waitChild = child;
            }
            else if (y is WWW)
            {
                c.waitWww = (WWW)y;
            }
        }

        // Each waiting coroutine resumes at most once a frame; the pass repeats so that a parent resumes in the frame
        // its child ends.
        private static void RunCoroutines(bool endPhase)
        {
            bool progress = true;
            while (progress)
            {
                progress = false;
                List<Coroutine> list = new List<Coroutine>(coroutines);
                for (int i = 0; i < list.Count; i++)
                {
                    Coroutine c = list[i];
                    if (c.done || c.lastRunFrame == frameCount && !endPhase)
                    {
                        continue;
                    }
                    if (c.owner == null)
                    {
                        c.done = true;
                        continue;
                    }
                    if (Ready(c, endPhase))
                    {
                        c.lastRunFrame = frameCount;
                        Advance(c);
                        progress = !endPhase;
                    }
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        private static bool Ready(Coroutine c, bool endPhase)
        {
            if (endPhase)
            {
                return c.endOfFrame && c.endFrame <= frameCount;
            }
            if (c.endOfFrame || frameCount <= c.yieldFrame)
            {
                return false;
            }
            if (c.waitChild != null)
            {
                return c.waitChild.done;
            }
            if (c.waitWww != null)
            {
                return c.waitWww.isDone;
            }
            if (c.waitUntil >= 0)
            {
                return time >= c.waitUntil;
            }
            return true;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine, Coroutine coroutine)
        {
            for (int i = 0; i < coroutines.Count; i++)
            {
                Coroutine c = coroutines[i];
                if ((object)c.owner == owner && ((object)c == coroutine || (routine != null && c.routine == routine)))
                {
                    c.done = true;
                }
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            for (int i = 0; i < coroutines.Count; i++)
            {
                if ((object)coroutines[i].owner == owner)
                {
                    coroutines[i].done = true;
                }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            if (Messages.Find(owner.GetType(), method, 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            Invocation inv = new Invocation();
            inv.owner = owner;
            inv.method = method;
            inv.due = time + delay;
            inv.rate = rate;
            invokes.Add(inv);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                Invocation inv = invokes[i];
                if ((object)inv.owner == owner && (method == null || inv.method == method))
                {
                    inv.cancelled = true;
                }
            }
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                Invocation inv = invokes[i];
                if (!inv.cancelled && (object)inv.owner == owner && (method == null || inv.method == method))
                {
                    return true;
                }
            }
            return false;
        }

        private static void RunInvokes()
        {
            List<Invocation> list = new List<Invocation>(invokes);
            for (int i = 0; i < list.Count; i++)
            {
                Invocation inv = list[i];
                if (inv.cancelled)
                {
                    continue;
                }
                if (inv.owner == null)
                {
                    inv.cancelled = true;
                    continue;
                }
                if (time < inv.due)
                {
                    continue;
                }
                if (inv.rate > 0)
                {
                    inv.due += inv.rate;
                    if (inv.due < time)
                    {
                        inv.due = time + inv.rate;
                    }
                }
                else
                {
                    inv.cancelled = true;
                }
                Messages.Call(inv.owner, inv.method);
            }
            invokes.RemoveAll(inv => inv.cancelled);
        }

        // ---- component types named in view files ----

        // A Component type by simple name, in the global namespace or UnityEngine, from any loaded assembly.
        internal static Type FindComponentType(string simpleName)
        {
            Type found;
            if (componentTypes.TryGetValue(simpleName, out found))
            {
                return found;
            }
            found = SearchType(simpleName);
            if (found == null)
            {
                LoadReferencedAssemblies();
                found = SearchType(simpleName);
            }
            if (found != null)
            {
                componentTypes[simpleName] = found;
            }
            return found;
        }

        private static Type SearchType(string simpleName)
        {
            Type inEngine = null;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = asm.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t == null || t.Name != simpleName || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract)
                    {
                        continue;
                    }
                    if (string.IsNullOrEmpty(t.Namespace))
                    {
                        return t;
                    }
                    if (t.Namespace == "UnityEngine")
                    {
                        inEngine = t;
                    }
                }
            }
            return inEngine;
        }

        private static void LoadReferencedAssemblies()
        {
            HashSet<string> seen = new HashSet<string>();
            Queue<Assembly> queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                Assembly asm = queue.Dequeue();
                if (!seen.Add(asm.FullName))
                {
                    continue;
                }
                foreach (AssemblyName an in asm.GetReferencedAssemblies())
                {
                    if (seen.Contains(an.FullName) || an.Name.StartsWith("System") || an.Name.StartsWith("Microsoft"))
                    {
                        continue;
                    }
                    try
                    {
                        queue.Enqueue(Assembly.Load(an));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
