// Stand-in for the Unity engine's player loop: objects, lifecycle calls, SendMessage, coroutines,
// Invoke, Destroy, Instantiate and scene loads, on a simulated clock that the host advances.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int deferDepth, sceneHandle = 1;
        static bool launched;
        internal static int frame;
        internal static Scene ActiveScene = new Scene("Untitled", -1, 1);
        internal static readonly Scene DontDestroyScene = new Scene("DontDestroyOnLoad", -1, -1);
        internal static (int index, string name)? pendingLoad;

        internal static void Register(GameObject go) => objects.Add(go);
        internal static List<GameObject> AllObjects() => objects.Where(g => !g.destroyed).ToList();

        internal static void MoveToScene(Transform t, Scene scene)
        {
            t.gameObject.sceneRef = scene;
            foreach (Transform c in t.children) MoveToScene(c, scene);
        }

        // ---- lifecycle ----
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (methodCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition);
                if (found != null) break;
            }
            methodCache[key] = found;
            return found;
        }

        // Calls a script method as the engine does: an exception is logged, not thrown;
        // a method returning IEnumerator is started as a coroutine.
        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            object result;
            try { result = m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return; }
            if (result is IEnumerator routine && mb.gameObject.activeInHierarchy) StartCoroutine(mb, routine);
        }

        static void CallLifecycle(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m != null) Call(mb, m, null);
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (deferDepth > 0) pendingAwake.Add(mb);
            else if (mb.gameObject.activeInHierarchy) Awake(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken || mb.destroyed) return;
            mb.awoken = true;
            CallLifecycle(mb, "Awake");
            if (mb.isEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy && !mb.enabledCalled)
            {
                mb.enabledCalled = true;
                CallLifecycle(mb, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            var affected = new List<MonoBehaviour>();
            Collect(go.transform, affected, true);
            foreach (MonoBehaviour mb in affected)
            {
                if (mb.destroyed) continue;
                if (nowActive)
                {
                    if (!mb.awoken) { if (deferDepth == 0) Awake(mb); }
                    else if (mb.isEnabled && !mb.enabledCalled) { mb.enabledCalled = true; CallLifecycle(mb, "OnEnable"); }
                }
                else
                {
                    StopAllCoroutines(mb);
                    if (mb.enabledCalled) { mb.enabledCalled = false; CallLifecycle(mb, "OnDisable"); }
                }
            }
        }

        static void Collect(Transform t, List<MonoBehaviour> into, bool top)
        {
            if (!top && !t.gameObject.selfActive) return;
            into.AddRange(t.gameObject.components.OfType<MonoBehaviour>());
            foreach (Transform c in t.children.ToList()) Collect(c, into, false);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            if (mb.isEnabled && !mb.enabledCalled) { mb.enabledCalled = true; CallLifecycle(mb, "OnEnable"); }
            else if (!mb.isEnabled && mb.enabledCalled) { mb.enabledCalled = false; CallLifecycle(mb, "OnDisable"); }
        }

        internal static void BeginDefer() => deferDepth++;
        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            while (pendingAwake.Count > 0)
            {
                var list = pendingAwake.ToList();
                pendingAwake.Clear();
                foreach (MonoBehaviour mb in list) if (!mb.destroyed && mb.gameObject.activeInHierarchy) Awake(mb);
            }
        }

        // ---- SendMessage ----
        internal static void SendMessage(GameObject go, string method, object value, SendMessageOptions options, bool hasValue)
        {
            bool received = false;
            if (go.activeInHierarchy)
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed) continue;
                    Type type = mb.GetType();
                    MethodInfo m = hasValue ? FindMethod(type, method, 1) : null;
                    if (m != null)
                    {
                        received = true;
                        Type p = m.GetParameters()[0].ParameterType;
                        if (p.IsInstanceOfType(value)) Call(mb, m, new[] { value });
                        else Debug.LogError("Failed to call function " + method + " of class " + type.Name + ": the argument of type " + value.GetType().Name + " is not a " + p.Name);
                        continue;
                    }
                    m = FindMethod(type, method, 0);
                    if (m != null) { received = true; Call(mb, m, null); continue; }
                    if (!hasValue && FindMethod(type, method, 1) != null)
                    {
                        received = true;
                        Debug.LogError("Failed to call function " + method + " of class " + type.Name + "\nCalling function " + method + " with no parameters but the function requires 1.");
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.waitingFor = null; c.resumeAt = -1; c.frameReady = 0;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                switch (y)
                {
                    case WaitForSeconds w: c.resumeAt = Time.time + w.seconds; return;
                    case Coroutine other when !other.done: c.waitingFor = other; return;
                    case Coroutine _: continue;
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    // A yielded value that matches none of the cases above resumes one frame
                    // later. Unity does not treat every yield instruction this way: for example,
                    // WaitForEndOfFrame resumes at the end of the same frame, and
                    // WaitForFixedUpdate resumes after the next fixed-timestep update.
                    default: c.frameReady = frame + 1; return;
                }
            }
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        static bool Ready(Coroutine c) =>
            c.waitingFor is Coroutine w ? w.done : c.resumeAt >= 0 ? Time.time >= c.resumeAt - 1e-4f : frame >= c.frameReady;

        internal static void StopCoroutine(MonoBehaviour owner, object routine)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && (c == routine || c.routine == routine || (routine is string s && c.methodName == s))).ToList())
                Finish(c);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToList()) Finish(c);
        }

        // ---- Invoke ----
        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat) =>
            invokes.Add((owner, method, Time.time + time, repeat));
        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Any(i => ReferenceEquals(i.owner, owner) && i.method == method);

        // ---- Destroy ----
        internal static void QueueDestroy(Object obj, float at) => destroyQueue.Add((obj, at));

        /// <summary>
        /// Passing a Transform here destroys its whole GameObject. Unity refuses to destroy a
        /// Transform component and logs an error telling the caller to destroy the GameObject
        /// instead.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToList()) DestroyComponent(c, active);
                go.destroyed = true;
                go.transform.parentLink?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (active && mb.enabledCalled) { mb.enabledCalled = false; CallLifecycle(mb, "OnDisable"); }
                if (mb.awoken) CallLifecycle(mb, "OnDestroy");
                StopAllCoroutines(mb);
                CancelInvoke(mb, null);
            }
            c.destroyed = true;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList()) if (pair.Key is Component comp) Remap((Component)pair.Value, comp, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map) if (pair.Value is MonoBehaviour mb) ComponentAdded(mb);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, true) { tag = source.tag, layer = source.layer };
            go.selfActive = source.selfActive;
            map[source] = go;
            foreach (Component c in source.components)
            {
                Component copy;
                if (c is Transform t)
                {
                    var nt = t is RectTransform rt ? new RectTransform { anchoredPosition = rt.anchoredPosition, sizeDelta = rt.sizeDelta } : new Transform();
                    nt.localPosition = t.localPosition; nt.localRotation = t.localRotation; nt.localScale = t.localScale;
                    copy = nt;
                }
                else if (c.GetType().Assembly == typeof(Object).Assembly)
                {
                    copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                    copy.CopiedFrom(c);
                }
                else copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (copy is MonoBehaviour mb) { mb.awoken = mb.started = mb.enabledCalled = false; }
                if (copy is Behaviour b) b.isEnabled = ((Behaviour)c).isEnabled;
                go.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentLink = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void Remap(Component copy, Component source, Dictionary<Object, Object> map)
        {
            if (source is Transform || source.GetType().Assembly == typeof(Object).Assembly) return;
            for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), false);
                    if (!serialized || f.IsInitOnly) continue;
                    f.SetValue(copy, RemapValue(f.GetValue(source), map));
                }
            }
        }

        static object RemapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(RemapValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(RemapValue(item, map));
                return copy;
            }
            return value;
        }

        // ---- Find ----
        internal static GameObject Find(string name)
        {
            if (name == null) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in objects.ToList())
            {
                if (go.destroyed || go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                Transform t = go.transform.parent;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    ok = t != null && t.name == parts[i];
                    t = t?.parent;
                }
                if (ok && (!rooted || t == null)) return go;
            }
            return null;
        }

        // ---- scenes ----
        internal static void LoadScene(int index, string name)
        {
            // Objects not kept with DontDestroyOnLoad go, the new scene becomes the active one.
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && g.sceneRef != DontDestroyScene).ToList())
                DestroyNow(go);
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            ActiveScene = new Scene(name, index, ++sceneHandle);
            UnityHost.loadedScenes.Add(name);
            UnityHost.Print("[scene] loaded " + name + " (" + index + ")");
            BeginDefer();
            try { if (UnityHost.SceneBuilders.TryGetValue(name, out Action build)) build(); }
            finally { EndDefer(); }
            SceneManager.RaiseSceneLoaded(ActiveScene);
            // As in Unity, OnLevelWasLoaded follows a load, not the first scene at launch.
            if (launched)
                foreach (GameObject go in AllObjects())
                    if (go.activeInHierarchy) SendMessage(go, "OnLevelWasLoaded", index, SendMessageOptions.DontRequireReceiver, true);
            launched = true;
        }

        // ---- the frame ----
        internal static void Step()
        {
            if (pendingLoad.HasValue)
            {
                var load = pendingLoad.Value;
                pendingLoad = null;
                LoadScene(load.index, load.name);
            }
            frame++;
            Time.Advance();

            // What was destroyed before this frame (e.g. a duplicate in its Awake) gets no Start or Update.
            var dying = new HashSet<Object>(destroyQueue.Where(d => d.at <= Time.time - Time.deltaTime + 1e-4f).Select(d => d.obj));
            List<MonoBehaviour> behaviours = AllObjects().Where(g => !dying.Contains(g))
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(mb => !dying.Contains(mb)).ToList();
            // This stub's frame calls only Start, Update and LateUpdate on scripts. It never calls
            // FixedUpdate, unlike Unity, which calls FixedUpdate on its fixed timestep before
            // Update.
            foreach (MonoBehaviour mb in behaviours)
                if (mb.awoken && !mb.started && !mb.destroyed && mb.isActiveAndEnabled) { mb.started = true; CallLifecycle(mb, "Start"); }
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) CallLifecycle(mb, "Update");
            foreach (Component c in AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
                if (!(c is MonoBehaviour) && !c.destroyed) c.Tick(Time.deltaTime);

            foreach (var inv in invokes.Where(i => Time.time >= i.at - 1e-4f).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner.destroyed) continue;
                if (inv.repeat > 0) invokes.Add((inv.owner, inv.method, inv.at + inv.repeat, inv.repeat));
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.method, 0);
                if (m != null) Call(inv.owner, m, null);
                else Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
            }

            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && !c.owner.destroyed && Ready(c)) Advance(c);

            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) CallLifecycle(mb, "LateUpdate");

            foreach (var d in destroyQueue.Where(d => Time.time >= d.at - 1e-4f).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            Input.EndFrame();
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList())
            {
                try { DestroyNow(go); } catch (Exception) { }
            }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); pendingAwake.Clear();
            deferDepth = 0; frame = 0; pendingLoad = null; launched = false;
            ActiveScene = new Scene("Untitled", -1, sceneHandle = 1);
        }
    }
}
