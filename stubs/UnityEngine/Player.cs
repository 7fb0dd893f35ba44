// Stand-in for the Unity engine's player loop: not part of the engine's API. The host (the example
// and the tests) drives the game through this class: it builds and loads scenes, steps frames of
// 1/30 s, gives input, and reads what is on the screen. Each frame: the host's queued actions,
// Start, the contacts of colliders, Update, animation and navigation, coroutines, OnGUI, coroutines
// waiting for the end of the frame, then the objects destroyed in the frame go.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public class WaitForEndOfFrame { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float until;
        internal int yieldFrame;
        internal bool yieldedAtEndOfFrame, stopped, done;
    }

    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static int sceneIndex;
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();
        static List<string> drawing = new List<string>(), screen = new List<string>();
        static int frame;
        static bool loading, atEndOfFrame;
        static string pressed, typed;

        /// <summary>Raised by Reset, so that the other stand-ins drop their static state.</summary>
        public static event Action OnReset;

        /// <summary>True once the game has quit.</summary>
        public static bool Quitting { get; private set; }

        static Player() { Reset(); }

        /// <summary>An empty scene at time 0, scene index 0, 1280x720 landscape, Android, online, no preferences.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Kill(go);
            }
            routines.Clear();
            destroyQueue.Clear();
            nextFrame.Clear();
            contacts.Clear();
            screen = new List<string>();
            frame = 0;
            Time.time = 0;
            Time.realtimeSinceStartup = 0;
            sceneIndex = 0;
            UnityEngine.Screen.width = 1280;
            UnityEngine.Screen.height = 720;
            Application.platform = RuntimePlatform.Android;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.systemLanguage = SystemLanguage.English;
            SystemInfo.processorCount = 4;
            SystemInfo.systemMemorySize = 4096;
            PlayerPrefs.ints.Clear();
            AudioListener.pause = false;
            Handheld.indicatorShown = false;
            Input.pendingDown = Input.pendingUp = Input.held = false;
            Input.pendingTouches = new Touch[0];
            Input.BeginFrame();
            pressed = typed = null;
            Quitting = false;
            Random.InitState(0);
            if (OnReset != null)
            {
                OnReset();
            }
        }

        /// <summary>Destroys what is not kept, builds the scene, wakes it, then OnLevelWasLoaded.</summary>
        public static void LoadLevel(int index, Action buildScene)
        {
            // Destroys, builds and wakes the scene at once, inside this call, where Unity
            // completes a scene load only on the next frame.
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                {
                    Kill(go);
                }
            }
            sceneIndex = index;
            loading = true;
            try
            {
                buildScene();
            }
            finally
            {
                loading = false;
            }
            AwakeAll();
            foreach (MonoBehaviour mb in Behaviours())
            {
                Call(mb, "OnLevelWasLoaded", index);
            }
        }

        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            // Real time advances in step with game time, 1/30 s a frame, instead of following the
            // clock as it does in Unity.
            Time.realtimeSinceStartup += Time.deltaTime;
            Input.BeginFrame();
            Action[] actions = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action action in actions)
            {
                action();
            }
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (IsLive(mb) && !mb.started)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            Physics();
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (IsLive(mb) && mb.started)
                {
                    Call(mb, "Update");
                }
            }
            foreach (Component c in objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.components.ToArray()))
            {
                if (c is Animation)
                {
                    ((Animation)c).Tick();
                }
                if (c is NavMeshAgent)
                {
                    ((NavMeshAgent)c).Tick();
                }
            }
            Resume(false);
            drawing = new List<string>();
            // OnGUI is called once a frame with no events, where Unity calls it at least twice a
            // frame, for layout and repaint, and again for each input event.
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (IsLive(mb) && mb.started)
                {
                    Call(mb, "OnGUI");
                }
            }
            screen = drawing;
            pressed = typed = null;
            Resume(true);
            foreach (Object o in destroyQueue.ToArray())
            {
                Kill(o);
            }
            destroyQueue.Clear();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
            {
                Frame();
            }
        }

        /// <summary>OnApplicationPause(paused) to every behaviour of an active object.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                Call(mb, "OnApplicationPause", paused);
            }
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                Call(mb, "OnApplicationQuit");
            }
            Quitting = true;
        }

        public static void MouseDown(Vector2 position)
        {
            Input.mousePosition = position;
            Input.pendingDown = true;
        }

        public static void MouseUp() { Input.pendingUp = true; }

        /// <summary>The pointer moves, held or not.</summary>
        public static void MouseMove(Vector2 position) { Input.mousePosition = position; }

        /// <summary>The touches of the next frame.</summary>
        public static void Touch(params Touch[] touches) { Input.pendingTouches = touches; }

        /// <summary>The GUI button with this text answers true in the next frame.</summary>
        public static void PressButton(string text) { pressed = text; }

        /// <summary>The next text field drawn gets this text.</summary>
        public static void Type(string text) { typed = text; }

        public static void NextFrame(Action action) { nextFrame.Add(action); }

        /// <summary>What the last frame drew with the GUI, then each enabled renderer of an active object.</summary>
        public static string[] Screen()
        {
            List<string> lines = new List<string>(screen);
            foreach (GameObject go in objects.Where(o => o.activeInHierarchy))
            {
                foreach (Renderer r in go.components.OfType<Renderer>().Where(r => r.enabled && !r.destroyed))
                {
                    Material m = r.sharedMaterial;
                    lines.Add("renderer " + go.name + " at " + go.transform.position + (m != null && m.mainTexture ? " texture " + m.mainTexture.name : ""));
                }
            }
            return lines.ToArray();
        }

        internal static void Draw(string line) { drawing.Add(line); }

        internal static bool Pressed(string text)
        {
            if (text != pressed)
            {
                return false;
            }
            pressed = null;
            return true;
        }

        internal static string Typed()
        {
            string text = typed;
            typed = null;
            return text;
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.ToArray().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
        }

        static bool IsLive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        /// <summary>Awake for each behaviour of an active object that has not had it, unless a scene is being built.</summary>
        internal static void AwakeAll()
        {
            if (loading)
            {
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!mb.awoken && !mb.destroyed && go.activeInHierarchy)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake");
                    }
                }
            }
        }

        /// <summary>Calls the method of that name with 0 or 1 parameter, as the engine does by name; false when there is none.</summary>
        internal static bool Call(MonoBehaviour mb, string methodName, object value = null)
        {
            string key = mb.GetType().FullName + "." + methodName;
            if (!methods.ContainsKey(key))
            {
                MethodInfo found = null;
                for (Type t = mb.GetType(); found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                }
                methods[key] = found;
            }
            MethodInfo method = methods[key];
            if (method == null)
            {
                return false;
            }
            try
            {
                object result = method.Invoke(mb, 0 == method.GetParameters().Length ? null : new object[] { value });
                if (result is IEnumerator)
                {
                    mb.StartCoroutine((IEnumerator)result);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException ? e.InnerException : e);
            }
            return true;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                c.done = !c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                c.done = true;
            }
            if (c.done)
            {
                return;
            }
            c.wait = c.routine.Current;
            c.yieldFrame = frame;
            c.yieldedAtEndOfFrame = atEndOfFrame;
            if (c.wait is WaitForSeconds)
            {
                c.until = Time.time + ((WaitForSeconds)c.wait).seconds;
            }
            if (c.wait is WaitForSecondsRealtime)
            {
                c.until = Time.realtimeSinceStartup + ((WaitForSecondsRealtime)c.wait).seconds;
            }
        }

        static void Resume(bool endOfFrame)
        {
            atEndOfFrame = endOfFrame;
            foreach (Coroutine c in routines.ToArray())
            {
                // A routine ends with its behaviour, or when its object is no longer active.
                if (!c.stopped && !c.done && c.owner && c.owner.gameObject.activeInHierarchy && Ready(c, endOfFrame))
                {
                    Step(c);
                }
                if (c.stopped || c.done || !c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(c);
                }
            }
            atEndOfFrame = false;
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.wait is WaitForEndOfFrame)
            {
                return endOfFrame && (c.yieldFrame < frame || !c.yieldedAtEndOfFrame);
            }
            if (endOfFrame || c.yieldFrame >= frame)
            {
                return false;
            }
            if (c.wait is WaitForSeconds)
            {
                return Time.time >= c.until - 1e-4f;
            }
            if (c.wait is WaitForSecondsRealtime)
            {
                return Time.realtimeSinceStartup >= c.until - 1e-4f;
            }
            // Any other yielded value, a nested Coroutine included, resumes the routine on the
            // next frame, where Unity waits for a yielded Coroutine to end.
            return !(c.wait is WWW) || ((WWW)c.wait).isDone;
        }

        /// <summary>Two enabled colliders, one with a body, whose boxes begin to overlap get OnCollisionEnter on both objects.</summary>
        static void Physics()
        {
            // Each box is the transform's world position and lossyScale, axis-aligned, whatever
            // the collider's shape, size or rotation. Only OnCollisionEnter is ever sent, with no
            // Stay, Exit or trigger messages, unlike Unity's physics.
            Collider[] colliders = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>())
                .Where(c => c.enabled && !c.destroyed).ToArray();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = a.GetComponentInParent<Rigidbody>(), bodyB = b.GetComponentInParent<Rigidbody>();
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB || !Overlap(a.transform, b.transform))
                    {
                        continue;
                    }
                    Tuple<Collider, Collider> pair = Tuple.Create(a, b);
                    now.Add(pair);
                    if (!contacts.Contains(pair))
                    {
                        Contact(a, b, bodyB);
                        Contact(b, a, bodyA);
                    }
                }
            }
            contacts = now;
        }

        static bool Overlap(Transform a, Transform b)
        {
            Vector3 d = a.position - b.position, sa = a.lossyScale, sb = b.lossyScale;
            return Math.Abs(d.x) * 2 < Math.Abs(sa.x) + Math.Abs(sb.x)
                && Math.Abs(d.y) * 2 < Math.Abs(sa.y) + Math.Abs(sb.y)
                && Math.Abs(d.z) * 2 < Math.Abs(sa.z) + Math.Abs(sb.z);
        }

        static void Contact(Collider self, Collider other, Rigidbody otherBody)
        {
            if (!self || !other)
            {
                return;
            }
            Collision collision = new Collision(other, otherBody ? otherBody.gameObject : other.gameObject);
            foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                Call(mb, "OnCollisionEnter", collision);
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy is sent here, where Unity sends OnDestroy to the behaviours it
        /// destroys.
        /// </summary>
        internal static void Kill(Object o)
        {
            if (!o)
            {
                return;
            }
            GameObject go = o as GameObject;
            if (go == null)
            {
                o.destroyed = true;
                ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Kill(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
        }

        /// <summary>The clone of a prefab: its children and components with their fields; fields that
        /// point into the original point into the clone.</summary>
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(original, null, map);
            foreach (KeyValuePair<object, object> pair in map.ToArray())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        // Every instance field is copied, private ones without SerializeField too,
                        // where Unity's Instantiate copies only serialized fields and leaves the
                        // rest at their initial values.
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (t != typeof(MonoBehaviour))
                            {
                                f.SetValue(pair.Value, Copied(f.GetValue(pair.Key), map));
                            }
                        }
                    }
                }
            }
            // The root stays inactive while fields are copied and is then always made active, even
            // when the original was inactive, where Unity's Instantiate keeps the original's
            // active state.
            clone.SetActive(true);
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
            go.active = parent != null && original.activeSelf;
            go.tag = original.tag;
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            map[original] = go;
            map[original.transform] = go.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                map[c] = go.AddComponent(c.GetType());
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        static object Copied(object value, Dictionary<object, object> map)
        {
            if (value != null && map.ContainsKey(value))
            {
                return map[value];
            }
            IList list = value as IList;
            if (list == null)
            {
                // Any other reference, such as an instance of a plain serializable class, is
                // shared with the original, where Unity gives the clone its own copy.
                return value;
            }
            IList copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
            {
                if (value is Array)
                {
                    copy[i] = Copied(list[i], map);
                }
                else
                {
                    copy.Add(Copied(list[i], map));
                }
            }
            return copy;
        }
    }
}
