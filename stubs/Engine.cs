// A stand-in for the Unity engine, not the engine: the player loop, scenes, messages by name,
// coroutines and Invokes. The members marked host are for the program that drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal const string KeptScene = "DontDestroyOnLoad";

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(Object obj, double due)> timedDestroys = new List<(Object, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<GameObject> held = new List<GameObject>();
        static int holdCount;
        static string pendingScene;
        static GameObject lastOver, pressedOn;

        static bool inFrame;
        internal static string activeScene = string.Empty;
        internal static double time;
        internal static int frameCount;

        /// <summary>What the host does between frames counts as the end of the last one.</summary>
        internal static int NextFrame => inFrame ? frameCount + 1 : frameCount;

        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal int frame;
        }

        /// <summary>host: every live object, in the order it was made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>host: exceptions thrown by the scripts' messages, coroutines and Invokes (logged as Unity does).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>host: the object the mouse is over.</summary>
        public static GameObject MouseOver { get; set; }

        /// <summary>host: the builder that makes a scene's objects, as a scene file would.</summary>
        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>host: drops every object and pending work, for a new run.</summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToArray())
                if (gameObject.transform.parent == null)
                    DestroyNow(gameObject);
            objects.Clear();
            destroyQueue.Clear();
            timedDestroys.Clear();
            coroutines.Clear();
            invokes.Clear();
            Exceptions.Clear();
            held.Clear();
            holdCount = 0;
            pendingScene = null;
            activeScene = string.Empty;
            lastOver = pressedOn = null;
            inFrame = false;
            MouseOver = null;
            time = 0;
            frameCount = 0;
            SceneManager.ClearHandlers();
            Resources.Clear();
            Input.Clear();
            Application.quitRequested = false;
            Screen.fullScreen = true;
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }

        /// <summary>host: runs one frame in Unity's order.</summary>
        public static void Frame()
        {
            inFrame = true;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }

            foreach (MonoBehaviour behaviour in Live())
                if (!behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }

            SendToAll("FixedUpdate", true);
            MouseMessages();
            // No LateUpdate is sent in this frame, while Unity calls LateUpdate after Update every
            // frame.
            SendToAll("Update", true);

            foreach (Coroutine coroutine in coroutines.ToArray())
                if (!coroutine.done && frameCount >= coroutine.wakeFrame && time >= coroutine.wakeAt - 1e-6)
                    Step(coroutine);
            coroutines.RemoveAll(c => c.done);

            foreach (Invocation invocation in invokes.ToArray())
                if (invocation.frame <= frameCount && time >= invocation.due - 1e-6 && invokes.Remove(invocation) && invocation.owner)
                    Call(invocation.owner, invocation.method, 0, null);

            SendToAll("OnGUI", true);

            foreach ((Object obj, double due) in timedDestroys.ToArray())
                if (time >= due - 1e-6 && timedDestroys.Remove((obj, due)))
                    Object.Destroy(obj);

            while (destroyQueue.Count > 0)
            {
                Object[] queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object obj in queue)
                    DestroyNow(obj);
            }

            frameCount++;
            // The clock advances by a fixed Time.deltaTime per frame; Unity's time follows how
            // long each frame really took.
            time = frameCount * Time.deltaTime;
            Input.EndFrame();
            inFrame = false;
        }

        /// <summary>host: the application gains or loses focus.</summary>
        public static void Focus(bool value)
        {
            foreach (MonoBehaviour behaviour in Live())
                if (behaviour.isActiveAndEnabled)
                    Call(behaviour, "OnApplicationFocus", 1, new object[] { value });
        }

        static void LoadNow(string name)
        {
            if (!builders.TryGetValue(name, out Action builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject gameObject in objects.ToArray())
                if (gameObject.transform.parent == null && gameObject.scene != KeptScene)
                    DestroyNow(gameObject);
            activeScene = name;
            Hold();
            try
            {
                builder();
            }
            finally
            {
                Release();
            }
            SceneManager.RaiseSceneLoaded(name);
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject gameObject in objects.ToArray())
                foreach (Component component in gameObject.components.ToArray())
                    if (component is MonoBehaviour behaviour && !behaviour.destroyed)
                        yield return behaviour;
        }

        static void SendToAll(string message, bool startedOnly)
        {
            foreach (MonoBehaviour behaviour in Live())
                if (behaviour.isActiveAndEnabled && (!startedOnly || behaviour.started))
                    Send(behaviour, message);
        }

        /// <summary>
        /// Only a Collider2D makes an object receive mouse messages here, while Unity also sends
        /// them to objects with a 3D Collider.
        /// </summary>
        static bool Hoverable(GameObject gameObject) =>
            gameObject && gameObject.activeInHierarchy && gameObject.GetComponent<Collider2D>() is Collider2D collider && collider.enabled;

        static void SendToObject(GameObject gameObject, string message)
        {
            foreach (Component component in gameObject.components.ToArray())
                if (component is MonoBehaviour behaviour && behaviour.isActiveAndEnabled)
                    Send(behaviour, message);
        }

        /// <summary>
        /// Only enter, over, exit, down and up are sent; Unity also sends OnMouseDrag and
        /// OnMouseUpAsButton, which never arrive here.
        /// </summary>
        static void MouseMessages()
        {
            GameObject over = Hoverable(MouseOver) ? MouseOver : null;
            if (over != lastOver)
            {
                if (lastOver && lastOver.activeInHierarchy)
                    SendToObject(lastOver, "OnMouseExit");
                lastOver = over;
                if (over)
                    SendToObject(over, "OnMouseEnter");
            }
            if (over)
                SendToObject(over, "OnMouseOver");
            if (over && Input.GetMouseButtonDown(0))
            {
                pressedOn = over;
                SendToObject(over, "OnMouseDown");
            }
            if (pressedOn && Input.GetMouseButtonUp(0))
            {
                GameObject target = pressedOn;
                pressedOn = null;
                SendToObject(target, "OnMouseUp");
            }
        }

        /// <summary>While held, Awake and OnEnable wait, so a builder or a copy can set references first.</summary>
        internal static void Hold() => holdCount++;

        internal static void Release()
        {
            if (--holdCount > 0)
                return;
            while (held.Count > 0)
            {
                GameObject[] waiting = held.ToArray();
                held.Clear();
                foreach (GameObject gameObject in waiting)
                    Refresh(gameObject, false);
            }
        }

        /// <summary>Runs Awake, OnEnable and OnDisable for what changed in the object's activation.</summary>
        internal static void Refresh(GameObject gameObject, bool children = true)
        {
            if (!gameObject || gameObject.components.Count == 0)
                return;
            if (holdCount > 0)
            {
                if (!held.Contains(gameObject))
                    held.Add(gameObject);
            }
            else
                foreach (Component component in gameObject.components.ToArray())
                    if (component is MonoBehaviour behaviour)
                        UpdateState(behaviour);
            if (children)
                foreach (Transform child in gameObject.transform)
                    Refresh(child.gameObject);
        }

        static void UpdateState(MonoBehaviour behaviour)
        {
            if (behaviour.destroyed)
                return;
            if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            bool active = behaviour.gameObject.activeInHierarchy;
            bool enable = behaviour.awoken && active && behaviour.enabled && !behaviour.destroyed;
            if (enable != behaviour.onEnableCalled)
            {
                behaviour.onEnableCalled = enable;
                Send(behaviour, enable ? "OnEnable" : "OnDisable");
            }
            if (!active)
                behaviour.StopAllCoroutines();
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
                return;
            if (obj is Component component)
            {
                // Destroying a Transform removes its whole object here, whereas Unity refuses to
                // destroy a Transform and logs an error.
                if (component is Transform)
                {
                    DestroyNow(component.gameObject);
                    return;
                }
                if (component is MonoBehaviour behaviour)
                    Finish(behaviour);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject gameObject = (GameObject)obj;
            List<GameObject> tree = new List<GameObject>();
            Collect(gameObject, tree);
            foreach (GameObject member in tree)
                foreach (Component part in member.components.ToArray())
                    if (part is MonoBehaviour behaviour)
                        Finish(behaviour);
            if (gameObject.transform.parent != null)
                gameObject.transform.SetParent(null);
            foreach (GameObject member in tree)
            {
                member.destroyed = true;
                foreach (Component part in member.components)
                    part.destroyed = true;
                objects.Remove(member);
            }
        }

        static void Collect(GameObject gameObject, List<GameObject> tree)
        {
            tree.Add(gameObject);
            foreach (Transform child in gameObject.transform)
                Collect(child.gameObject, tree);
        }

        static void Finish(MonoBehaviour behaviour)
        {
            if (behaviour.destroyed)
                return;
            if (behaviour.onEnableCalled)
            {
                behaviour.onEnableCalled = false;
                Send(behaviour, "OnDisable");
            }
            if (behaviour.awoken)
                Send(behaviour, "OnDestroy");
            behaviour.StopAllCoroutines();
            invokes.RemoveAll(i => i.owner == (object)behaviour);
            behaviour.destroyed = true;
        }

        internal static void Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.done = true;
                    return;
                }
            }
            catch (Exception exception)
            {
                coroutine.done = true;
                Log(exception);
                return;
            }
            object yielded = coroutine.routine.Current;
            coroutine.wakeFrame = NextFrame;
            // Any yielded value other than a wait, including a nested coroutine or IEnumerator,
            // resumes next frame. Unity instead waits for a yielded coroutine to finish.
            coroutine.wakeAt = time + (yielded is WaitForSeconds wait ? wait.seconds : yielded is WaitForSecondsRealtime real ? real.seconds : 0);
        }

        static void Send(MonoBehaviour behaviour, string message) => Call(behaviour, message, 0, null);

        /// <summary>Finds a method by name, private ones included, the most derived declaration winning.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (messages.TryGetValue((type, name, parameters), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null && t != typeof(object); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            messages[(type, name, parameters)] = found;
            return found;
        }

        static void Call(MonoBehaviour behaviour, string name, int parameters, object[] arguments)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), name, parameters);
            if (method == null || behaviour.destroyed)
                return;
            try
            {
                method.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException exception)
            {
                Log(exception.InnerException);
            }
        }

        internal static void Log(Exception exception)
        {
            Exceptions.Add(exception);
            string where = exception.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message + " " + where);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// This Scene carries only a name, unlike Unity's, which also offers a build index, path and
    /// load state.
    /// </summary>
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Takes effect at the next frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        /// <summary>
        /// Returns nothing and loads at the next frame exactly like LoadScene, whereas Unity
        /// returns an AsyncOperation and can spread the load over several frames.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => Engine.RequestScene(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        internal static void RaiseSceneLoaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);

        internal static void ClearHandlers() => sceneLoaded = null;
    }
}
