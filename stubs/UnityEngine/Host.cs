// Stand-in engine loop: the host's side of the Unity stand-in. It keeps the live objects, runs the
// lifecycle (Awake/OnEnable at once, Start before the first Update, Update, coroutines, Invoke,
// OnGUI, OnDisable, OnDestroy, Destroy at the end of the frame), loads scenes by build index from
// builders the host registers, and holds prefabs, input and Java classes that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<double, Action>> invokes = new List<KeyValuePair<double, Action>>();
        static readonly List<KeyValuePair<double, Object>> destroys = new List<KeyValuePair<double, Object>>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, object> javaClasses = new Dictionary<string, object>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly List<GameObject> deferred = new List<GameObject>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static int deferDepth, assetDepth;
        internal static int pendingScene = -1;
        internal static int activeScene;
        internal static double time, realTime;
        internal static float deltaTime, timeScale = 1;
        internal static int frameCount;

        /// <summary>Exceptions thrown by scripts; the engine logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Input for the next frames, set by the host.</summary>
        public static readonly List<Touch> Touches = new List<Touch>();
        public static Vector3 MousePosition;
        public static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
        public static bool PointerOverUI;

        // ---- the host's calls ----

        /// <summary>Registers what scene buildIndex holds: the builder creates its objects.</summary>
        public static void SetScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

        /// <summary>Loads a scene now, as the player does at launch.</summary>
        public static void LoadScene(int buildIndex) { DoLoad(buildIndex); }

        /// <summary>Builds objects as a scene holds them: Awake and OnEnable run once all exist.</summary>
        static void Build(Action build)
        {
            deferDepth++;
            try { build(); }
            finally { EndDefer(); }
        }

        /// <summary>Registers a prefab under a Resources path; its objects are assets that never wake.</summary>
        public static GameObject RegisterPrefab(string path, Func<GameObject> build)
        {
            GameObject root = Asset(build);
            prefabs[path] = root;
            return root;
        }

        /// <summary>Builds an asset (a prefab that a field may point at) that never wakes.</summary>
        public static GameObject Asset(Func<GameObject> build)
        {
            assetDepth++;
            try { return build(); }
            finally { assetDepth--; }
        }

        /// <summary>Registers the Java side of an Android class by name (null removes it).</summary>
        public static void RegisterJavaClass(string className, object javaSide)
        {
            if (javaSide == null) javaClasses.Remove(className);
            else javaClasses[className] = javaSide;
        }

        public static void Frames(int count, float dt = 1 / 60f)
        {
            for (int i = 0; i < count; i++) Frame(dt);
        }

        public static void Seconds(float seconds, float dt = 1 / 60f)
        {
            Frames((int)Math.Ceiling(seconds / dt - 1e-4), dt);
        }

        public static void Frame(float dt = 1 / 60f)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realTime += dt;

            RunStarts();
            // Scripts get only Update here. FixedUpdate and LateUpdate, which Unity also sends,
            // are never called.
            foreach (Component c in components.ToArray())
            {
                if (c.destroyed) continue;
                if (c is MonoBehaviour mb)
                {
                    if (mb.enableCalled && mb.started) Call(mb, "Update", null);
                }
                else if ((!(c is Behaviour b) || b.enabledFlag) && c.gameObject.activeInHierarchy) c.EngineUpdate(deltaTime);
            }
            foreach (KeyValuePair<double, Action> inv in invokes.ToArray())
                if (time >= inv.Key - 1e-5) { invokes.Remove(inv); inv.Value(); }
            foreach (Coroutine co in coroutines.ToArray()) Resume(co);
            coroutines.RemoveAll(co => co.done);
            // OnGUI is called once per frame here, where Unity may call it several times, once per
            // GUI event.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.enableCalled) Call(mb, "OnGUI", null);
            EndOfFrame();
        }

        /// <summary>Sends the pointer events that the event system sends to a tapped UI object.</summary>
        public static void Click(GameObject go)
        {
            // The pointer events go straight to go with no raycast, so an object covered by other
            // UI still receives them, unlike through Unity's EventSystem.
            PointerDown(go);
            PointerUp(go);
            Send<IPointerClickHandler>(go, (h, e) => h.OnPointerClick(e), new PointerEventData());
        }
        public static void PointerDown(GameObject go) { Send<IPointerDownHandler>(go, (h, e) => h.OnPointerDown(e), new PointerEventData()); }
        public static void PointerUp(GameObject go) { Send<IPointerUpHandler>(go, (h, e) => h.OnPointerUp(e), new PointerEventData()); }
        public static void Drag(GameObject go, Vector2 screenPosition, Camera camera)
        {
            // Only OnDrag is sent. Unity's EventSystem adds OnBeginDrag, OnEndDrag and a drag
            // threshold around it.
            PointerEventData data = new PointerEventData() { position = screenPosition, enterEventCamera = camera };
            Send<IDragHandler>(go, (h, e) => h.OnDrag(e), data);
        }
        static void Send<T>(GameObject go, Action<T, PointerEventData> call, PointerEventData data)
        {
            // Like ExecuteEvents, the event goes to the nearest object up the tree that handles it.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) return;
                bool handled = false;
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is T h && (!(c is Behaviour b) || b.enableCalled)) { handled = true; Guard(() => call(h, data)); }
                if (handled) return;
            }
        }

        // ---- the engine's side ----

        internal static IEnumerable<GameObject> LiveObjects() { return objects.ToArray(); }
        internal static IEnumerable<Component> LiveComponents() { return components.ToArray(); }

        internal static void Register(GameObject go)
        {
            if (assetDepth > 0) go.isAsset = true;
            else objects.Add(go);
        }

        internal static bool NeedsRect(Type t) { return t == typeof(RectTransform) || typeof(IRectComponent).IsAssignableFrom(t); }

        internal static void MakeRect(GameObject go)
        {
            Transform old = go.transform;
            if (old is RectTransform) return;
            RectTransform rt = new RectTransform
            {
                owner = go, localPosition = old.localPosition, localRotation = old.localRotation,
                localScale = old.localScale, parentT = old.parentT, children = old.children
            };
            foreach (Transform child in rt.children) child.parentT = rt;
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            go.components[0] = rt;
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.isAsset) return;
            components.Add(c);
            if (c.gameObject.activeInHierarchy)
            {
                if (deferDepth > 0) deferred.Add(c.gameObject);
                else Wake(c);
            }
        }

        static void EndDefer()
        {
            if (--deferDepth > 0) return;
            while (deferred.Count > 0)
            {
                GameObject go = deferred[0];
                deferred.RemoveAt(0);
                ActivateNow(go);
            }
        }

        static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b.enabledFlag && !b.enableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enableCalled = true;
                Call(b, "OnEnable", null);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (go.isAsset) return;
            if (deferDepth > 0) deferred.Add(go);
            else ActivateNow(go);
        }

        static void ActivateNow(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag) ActivateNow(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            if (go.isAsset) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.enableCalled)
                {
                    b.enableCalled = false;
                    Call(b, "OnDisable", null);
                }
                if (c is MonoBehaviour mb) StopCoroutines(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag) Deactivate(child.gameObject);
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (obj == null) return;
            destroys.Add(new KeyValuePair<double, Object>(time + t, obj));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable", null); }
                if (c is Behaviour ab && ab.awoken) Call(ab, "OnDestroy", null);
                if (c is MonoBehaviour mb) StopCoroutines(mb);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && b.awoken && !b.destroyed) Call(b, "OnDestroy", null);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                components.Remove(c);
                if (c is MonoBehaviour mb) StopCoroutines(mb);
            }
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
        }

        static void EndOfFrame()
        {
            foreach (KeyValuePair<double, Object> d in destroys.ToArray())
                if (time >= d.Key - 1e-5) { destroys.Remove(d); DestroyNow(d.Value); }
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.progress < 0.9f) op.progress = 0.9f;
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    DoLoad(op.sceneIndex);
                    op.progress = 1;
                    op.isDone = true;
                }
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                DoLoad(index);
            }
            KeysUp.Clear();
        }

        static void DoLoad(int index)
        {
            SceneManagement.Scene old = SceneManagement.SceneManager.GetActiveScene();
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
            activeScene = index;
            Action build;
            if (scenes.TryGetValue(index, out build)) Build(build);
            SceneManagement.SceneManager.ActiveSceneChanged(old, SceneManagement.SceneManager.GetActiveScene());
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.enableCalled && !mb.started)
                    {
                        mb.started = true;
                        any = true;
                        Call(mb, "Start", null);
                    }
            }
        }

        // ---- messages ----

        internal static bool Call(Behaviour target, string name, object arg)
        {
            if (!(target is MonoBehaviour)) return false;
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            object result = null;
            Guard(() => result = m.Invoke(target, args));
            // A Start or other message written as an IEnumerator runs as a coroutine, as in Unity.
            if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)target, routine);
            return true;
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            methods[key] = found;
            return found;
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (co.owner == (object)owner) co.done = true;
        }

        static void Resume(Coroutine co)
        {
            if (co.done) return;
            if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
            if (frameCount < co.resumeFrame || time < co.resumeTime - 1e-5) return;
            if (co.waitFor is Coroutine other && !other.done) return;
            if (co.waitFor is AsyncOperation op && !op.isDone) return;
            Step(co);
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved = false;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Report(e); co.done = true; return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                co.resumeFrame = frameCount + 1;
                co.resumeTime = 0;
                co.waitFor = null;
                if (y is WaitForSeconds w) co.resumeTime = time + w.seconds;
                else if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                else if (y is Coroutine || y is AsyncOperation) co.waitFor = y;
                return;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay)
        {
            invokes.Add(new KeyValuePair<double, Action>(time + delay, () => { if (!owner.destroyed) Call(owner, name, null); }));
        }

        // ---- Instantiate ----

        internal static T Clone<T>(T original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            deferDepth++;
            try
            {
                GameObject copy = CopyTree(source, map, pairs);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
                copy.activeSelfFlag = source.activeSelfFlag;
                if (position.HasValue)
                {
                    copy.transform.SetParent(parent, false);
                    copy.transform.position = position.Value;
                    copy.transform.rotation = rotation.Value;
                }
                else copy.transform.SetParent(parent, worldStays);
                foreach (KeyValuePair<Component, Component> p in pairs) if (!(p.Value is Transform)) Added(p.Value);
                if (copy.activeInHierarchy) deferred.Add(copy);
                return (T)map[original];
            }
            finally { EndDefer(); }
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeSelfFlag = false;
            if (src.transform is RectTransform) MakeRect(go);
            map[src] = go;
            foreach (Component c in src.components)
            {
                Component copy = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform)) { copy.owner = go; go.components.Add(copy); }
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map, pairs);
                cc.activeSelfFlag = child.gameObject.activeSelfFlag;
                cc.transform.parentT = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        // Unity copies the serialized fields: public ones, not delegates; private
        // fields keep their initial values. The engine's own components copy all their state.
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            bool engine = src.GetType().Assembly == typeof(Host).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    bool own = t.Assembly == typeof(Host).Assembly;
                    // For script components only public fields are copied, so a private field
                    // marked [SerializeField] keeps its initial value in the clone, whereas
                    // Unity's Instantiate copies it.
                    if (!engine && !own && !f.IsPublic) continue;
                    object value;
                    if (Map(f.GetValue(src), f.FieldType, map, out value)) f.SetValue(dst, value);
                }
        }

        static bool Map(object value, Type type, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            // Every struct is copied whole here, including ones without [Serializable], which
            // Unity's Instantiate leaves at their initial values.
            if (value == null || type.IsPrimitive || type.IsEnum || value is string || type.IsValueType) return true;
            if (value is Object o) { Object m; if (map.TryGetValue(o, out m)) result = m; return true; }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) { object e; Map(array.GetValue(i), type.GetElementType(), map, out e); copy.SetValue(e, i); }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) { object e; Map(item, type.GetGenericArguments()[0], map, out e); copy.Add(e); }
                result = copy;
                return true;
            }
            // Any other reference, such as an instance of a [Serializable] class, is not set on
            // the clone, which keeps its own initial value. Unity's Instantiate copies the fields
            // of such instances.
            return false;
        }
    }

    /// <summary>Marks the UI components that turn their object's Transform into a RectTransform.</summary>
    public interface IRectComponent { }
}
