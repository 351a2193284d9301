// A plain stand-in for the Unity engine's runtime: the frame loop that sends Awake/Start/Update,
// runs coroutines, Invoke, animation events and delayed Destroy, reports 2D trigger contacts and loads
// scenes. Not Unity's code: only the behaviour the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal float waitUntil;
        internal int yieldFrame;
        internal Coroutine waitFor;
    }

    /// <summary>The engine's part: the frame loop and the scene's objects.</summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly this step, unlike Unity, whose Time.deltaTime
        /// varies from frame to frame.
        /// </summary>
        public const float deltaTime = 1f / 30f;
        const float Epsilon = 1e-4f;

        public static float time;
        public static int frameCount;
        public static Action<string> log = Console.WriteLine;
        public static readonly List<string> loggedExceptions = new List<string>();
        public static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        public static string loadedScene;
        public static bool quitRequested;
        public static event Action frameUpdate;

        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<DelayedDestroy> destroys = new List<DelayedDestroy>();
        static readonly List<AnimatorEvent> animatorEvents = new List<AnimatorEvent>();
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly List<(Collider2D, Collider2D)> contactOrder = new List<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int awakeSuspended;
        static string pendingScene;

        class InvokeCall { public MonoBehaviour target; public string method; public float at; public int frame; }
        class DelayedDestroy { public Object target; public float at; }
        class AnimatorEvent { public Animator animator; public int generation; public float at; public string method; }

        #region Scenes

        /// <summary>Destroys every object of the current scene and builds the named one, then sends Awake.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (Transform root in roots.ToArray()) DestroyNow(root.gameObject);
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            animatorEvents.Clear();
            contacts.Clear();
            contactOrder.Clear();
            pendingScene = null;
            loadedScene = sceneName;

            awakeSuspended++;
            try
            {
                sceneBuilders[sceneName]();
            }
            finally
            {
                awakeSuspended--;
            }

            foreach (Transform root in roots.ToArray()) AwakeTree(root.gameObject);
        }

        internal static void RequestScene(string sceneName) { pendingScene = sceneName; }

        #endregion

        #region Objects

        internal static void Register(GameObject go) { roots.Add(go.transform); }

        internal static void ComponentAdded(Component c)
        {
            // A script added to an object that has not had Awake gets none here; an object made
            // with new GameObject outside a scene build or a clone is not marked awoken, so its
            // scripts get no Awake and, because Frame checks awoken, no Start or Update either,
            // whereas Unity sends them.
            if (awakeSuspended == 0 && c is MonoBehaviour && c.gameObject.awoken && c.gameObject.activeInHierarchy)
            {
                CallMethod(c, "Awake");
            }
        }

        internal static void SuspendAwake(bool suspend) { awakeSuspended += suspend ? 1 : -1; }

        /// <summary>Awake for every active object under go that has not had it yet.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (awakeSuspended > 0 || go.destroyed || !go.activeSelf) return;
            if (!go.awoken)
            {
                go.awoken = true;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour && !c.destroyed) CallMethod(c, "Awake");
                }
            }
            foreach (Component c in go.components.ToArray())
            {
                Animator a = c as Animator;
                if (a != null && !a.destroyed) a.PlayDefault();
            }
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            // Activation changes here only send Awake to objects that have not had it and stop
            // coroutines and animation events; no OnEnable or OnDisable is sent, unlike Unity.
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) AwakeTree(go);
            else Deactivated(go);
        }

        static void Deactivated(GameObject go)
        {
            foreach (Coroutine c in coroutines)
            {
                if (!c.done && IsUnder(c.owner.gameObject, go)) c.done = true;
            }
            foreach (AnimatorEvent e in animatorEvents)
            {
                if (IsUnder(e.animator.gameObject, go)) e.generation = -1;
            }
        }

        static bool IsUnder(GameObject go, GameObject ancestor)
        {
            for (Transform t = go.transform; t != null; t = t.parentValue)
            {
                if (t.gameObjectValue == ancestor) return true;
            }
            return false;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new DelayedDestroy { target = obj, at = time + delay });
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                c.destroyed = true;
                c.gameObjectValue.components.Remove(c);
                return;
            }
            if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
            else roots.Remove(go.transform);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        /// <summary>Every active object, parents before children, in creation order.</summary>
        public static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform root in roots.ToArray()) CollectActive(root, list);
            return list;
        }

        static void CollectActive(Transform t, List<GameObject> list)
        {
            if (!t.gameObjectValue.activeSelfValue || t.destroyed) return;
            list.Add(t.gameObjectValue);
            foreach (Transform child in t.children) CollectActive(child, list);
        }

        public static List<Transform> Roots() { return new List<Transform>(roots); }

        #endregion

        #region Messages

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            MethodInfo found;
            if (methodCache.TryGetValue((type, name, argCount), out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount) { found = m; break; }
                }
            }
            methodCache[(type, name, argCount)] = found;
            return found;
        }

        internal static bool HasMethod(object target, string name, int argCount)
        {
            return FindMethod(target.GetType(), name, argCount) != null;
        }

        /// <summary>Calls a method by name at any access level; an exception is logged, as the engine does.</summary>
        public static object CallMethod(object target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m == null && args.Length > 0) { m = FindMethod(target.GetType(), name, 0); args = new object[0]; }
            if (m == null) return null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
                return null;
            }
        }

        public static void LogException(Exception e)
        {
            string trace = e.StackTrace ?? "";
            int cut = trace.IndexOf("\n   at InvokeStub_");
            string text = "Exception: " + e.GetType().Name + ": " + e.Message + "\n" + (cut > 0 ? trace.Substring(0, cut) : trace);
            loggedExceptions.Add(text);
            log(text);
        }

        #endregion

        #region Coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    LogException(e);
                    c.done = true;
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object current = top.Current;
                c.yieldFrame = frameCount;
                c.waitUntil = time;
                c.waitFor = null;
                if (current is WaitForSeconds) c.waitUntil = time + ((WaitForSeconds)current).seconds;
                else if (current is Coroutine) c.waitFor = (Coroutine)current;
                else if (current is IEnumerator) { c.stack.Push((IEnumerator)current); continue; }
                return;
            }
            c.done = true;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.yieldFrame >= frameCount || time + Epsilon < c.waitUntil) continue;
                if (c.waitFor != null && !c.waitFor.done) continue;
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            invokes.Add(new InvokeCall { target = target, method = method, at = time + delay, frame = frameCount });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => ReferenceEquals(i.target, target) && i.method == method);
        }

        static void RunInvokes()
        {
            List<InvokeCall> due = invokes.FindAll(i => i.frame < frameCount && i.at <= time + Epsilon);
            invokes.RemoveAll(i => i.frame < frameCount && i.at <= time + Epsilon);
            foreach (InvokeCall i in due)
            {
                if (!i.target.destroyed) CallMethod(i.target, i.method);
            }
        }

        internal static void ScheduleAnimationEvent(Animator animator, float delay, string method)
        {
            animatorEvents.Add(new AnimatorEvent { animator = animator, generation = animator.generation, at = time + delay, method = method });
        }

        static void RunAnimationEvents()
        {
            List<AnimatorEvent> due = animatorEvents.FindAll(e => e.at <= time + Epsilon);
            animatorEvents.RemoveAll(e => e.at <= time + Epsilon);
            foreach (AnimatorEvent e in due)
            {
                if (!e.animator.destroyed && e.generation == e.animator.generation && e.animator.gameObject.activeInHierarchy)
                {
                    e.animator.gameObject.SendMessage(e.method);
                }
            }
        }

        #endregion

        #region Physics

        /// <summary>Sends trigger enter/stay/exit for every pair of overlapping enabled box colliders on active objects.</summary>
        static void RunTriggers(List<GameObject> active)
        {
            List<BoxCollider2D> boxes = new List<BoxCollider2D>();
            foreach (GameObject go in active)
            {
                foreach (Component c in go.components)
                {
                    BoxCollider2D box = c as BoxCollider2D;
                    if (box != null && box.enabled && !box.destroyed) boxes.Add(box);
                }
            }

            int n = boxes.Count;
            float[] x = new float[n], y = new float[n], w = new float[n], h = new float[n];
            for (int i = 0; i < n; i++)
            {
                Vector3 p = boxes[i].transform.position;
                x[i] = p.x + boxes[i].offset.x;
                y[i] = p.y + boxes[i].offset.y;
                w[i] = boxes[i].size.x / 2f;
                h[i] = boxes[i].size.y / 2f;
            }

            List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
            HashSet<(Collider2D, Collider2D)> nowSet = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    // Any two enabled boxes whose centres are closer than their summed half sizes
                    // on both axes count as touching: no isTrigger flag or Rigidbody2D is needed,
                    // and the object's scale and rotation do not change the box, unlike Unity.
                    if (Math.Abs(x[i] - x[j]) < w[i] + w[j] && Math.Abs(y[i] - y[j]) < h[i] + h[j])
                    {
                        (Collider2D, Collider2D) pair = (boxes[i], boxes[j]);
                        if (contacts.Contains((boxes[j], boxes[i]))) pair = (boxes[j], boxes[i]);
                        now.Add(pair);
                        nowSet.Add(pair);
                    }
                }
            }

            foreach ((Collider2D, Collider2D) pair in contactOrder.ToArray())
            {
                if (!nowSet.Contains(pair)) SendTrigger(pair, "OnTriggerExit2D");
            }
            foreach ((Collider2D, Collider2D) pair in now)
            {
                if (!contacts.Contains(pair)) SendTrigger(pair, "OnTriggerEnter2D");
                SendTrigger(pair, "OnTriggerStay2D");
            }

            contacts.Clear();
            contactOrder.Clear();
            foreach ((Collider2D, Collider2D) pair in now) { contacts.Add(pair); contactOrder.Add(pair); }
        }

        static void SendTrigger((Collider2D, Collider2D) pair, string message)
        {
            SendToScripts(pair.Item1, pair.Item2, message);
            SendToScripts(pair.Item2, pair.Item1, message);
        }

        static void SendToScripts(Collider2D self, Collider2D other, string message)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            foreach (Component c in self.gameObject.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                // Trigger messages go only to enabled scripts here, unlike Unity, which also sends
                // trigger events to disabled MonoBehaviours.
                if (b != null && b.enabled && !b.destroyed && HasMethod(b, message, 1)) CallMethod(b, message, other);
            }
        }

        #endregion

        #region Frame

        /// <summary>One frame: Start, triggers, Update, coroutines, Invoke, tweens, animation events, Destroy, scene load.</summary>
        public static void Frame()
        {
            frameCount++;
            time += deltaTime;

            List<GameObject> active = ActiveObjects();
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in active)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && b.enabled && !b.destroyed && b.gameObject.awoken && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    CallMethod(b, "Start");
                }
            }
            RunTriggers(ActiveObjects());
            // This loop sends no FixedUpdate or LateUpdate, unlike Unity.
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) CallMethod(b, "Update");
            }

            RunCoroutines();
            RunInvokes();
            try
            {
                if (frameUpdate != null) frameUpdate();
            }
            catch (Exception e)
            {
                LogException(e);
            }
            RunAnimationEvents();

            List<DelayedDestroy> due = destroys.FindAll(d => d.at <= time + Epsilon);
            destroys.RemoveAll(d => d.at <= time + Epsilon);
            foreach (DelayedDestroy d in due) DestroyNow(d.target);

            Input.EndFrame();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        #endregion
    }
}
