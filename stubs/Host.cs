// Stand-in for the Unity player's side (not Unity's code): the scene builders by name, prefabs,
// input for the next frame, and the frame loop that runs the scripts at a fixed 1/30 s.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 30;

        /// <summary>The builder of each scene that Application.LoadLevel may name.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>Every line printed: Debug.Log, messages with no receiver, errors, loads, URLs, ads, sounds.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool Echo;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;
        const double Early = 1e-6;

        internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public double due; public int frame; }

        public static void Print(string line)
        {
            Log.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        internal static void Report(Exception e)
        {
            Print(e.GetType().Name + ": " + e.Message + (e.TargetSite == null ? "" : " (in " + e.TargetSite.DeclaringType + "." + e.TargetSite.Name + ")"));
        }

        /// <summary>Empties the scene, clock, input and log, and reseeds Random; PlayerPrefs stay.</summary>
        public static void Reset()
        {
            Clear();
            Log.Clear();
            Time.now = 0;
            Time.timeScale = 1;
            Random.generator = new System.Random(1);
            ClearInput();
        }

        /// <summary>The active scene objects, in the order they were made.</summary>
        public static GameObject[] SceneObjects() { return objects.FindAll(o => o.live).ToArray(); }

        /// <summary>An object outside the scene, to be cloned with Instantiate.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, false); }

        /// <summary>Destroys every scene object (all marked first, then OnDisable on the active ones and OnDestroy) and runs the scene's builder.</summary>
        public static void LoadLevel(string name)
        {
            Clear();
            Application.loadedLevelName = name;
            Print("scene: " + name);
            Scenes[name]();
        }

        static void Clear()
        {
            List<GameObject> old = new List<GameObject>(objects);
            HashSet<GameObject> live = new HashSet<GameObject>(old.FindAll(o => o.live));
            foreach (GameObject o in old) MarkDestroyed(o);
            objects.Clear();
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            Application.pending = null;
            foreach (GameObject o in old)
            {
                if (live.Contains(o)) SendAll(o, "OnDisable");
                SendAll(o, "OnDestroy");
            }
        }

        static void MarkDestroyed(GameObject o)
        {
            o.destroyed = o.dying = true;
            foreach (Component c in o.components) c.destroyed = true;
        }

        static void SendAll(GameObject o, string message, params object[] args)
        {
            foreach (Component c in o.components.ToArray())
                if (c is MonoBehaviour) ((MonoBehaviour)c).Call(message, args);
        }

        public static void Touch(float x, float y, float dx, float dy, TouchPhase phase)
        {
            Input.touches.Add(new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase });
        }

        public static void Mouse(float x, float y, bool down, bool up)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.mouseDown = down;
            Input.mouseUp = up;
        }

        public static void Escape() { Input.escape = true; }

        static void ClearInput()
        {
            Input.touches.Clear();
            Input.escape = Input.mouseDown = Input.mouseUp = false;
        }

        static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject o in objects)
                if (o.live)
                    foreach (Component c in o.components)
                        if (c is MonoBehaviour && !c.destroyed) scripts.Add((MonoBehaviour)c);
            return scripts;
        }

        /// <summary>One frame: Start for new scripts, Update, physics, coroutines and invokes due,
        /// destroys, then a scene load that was asked for.</summary>
        public static void Frame()
        {
            frame++;
            // deltaTime is always 1/30 s times timeScale, where Unity measures the real length of
            // each frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.now += Time.deltaTime;
            List<MonoBehaviour> pending;
            while ((pending = Scripts().FindAll(m => !m.started)).Count > 0)
                foreach (MonoBehaviour m in pending)
                    if (!m.started && m.gameObject.live)
                    {
                        m.started = true;
                        m.Call("Start");
                    }
            foreach (MonoBehaviour m in Scripts())
                if (m.started && m.gameObject.live) m.Call("Update");
            // Physics runs here once per frame, after Update; Unity steps physics on its own fixed
            // timestep, before Update.
            PhysicsStep();
            foreach (Routine r in routines.ToArray())
            {
                if (!r.owner.gameObject.live) routines.Remove(r);
                else if (r.due < 0 ? r.frame < frame : Time.now >= r.due - Early)
                    if (!Step(r)) routines.Remove(r);
            }
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner.destroyed) invokes.Remove(i);
                else if (Time.now >= i.due - Early)
                {
                    if (i.rate < 0) invokes.Remove(i);
                    else i.due += i.rate;
                    i.owner.Call(i.method);
                }
            }
            foreach (KeyValuePair<Object, double> d in destroys.ToArray())
                if (Time.now >= d.Value - Early)
                {
                    destroys.Remove(d);
                    Kill(d.Key);
                }
            ClearInput();
            if (Application.pending != null) LoadLevel(Application.pending);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        static void Kill(Object target)
        {
            if (target.destroyed) return;
            GameObject o = target as GameObject;
            if (o != null)
            {
                bool live = o.live;
                MarkDestroyed(o);
                objects.Remove(o);
                if (live) SendAll(o, "OnDisable");
                SendAll(o, "OnDestroy");
                return;
            }
            Component c = (Component)target;
            c.destroyed = true;
            c.go.components.Remove(c);
            if (c is MonoBehaviour) ((MonoBehaviour)c).Call("OnDestroy");
        }

        /// <summary>Runs the routine to its first yield now.</summary>
        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
        }

        /// <summary>null waits a frame; WaitForSeconds waits scaled time.</summary>
        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.due = wait == null ? -1 : Time.now + wait.seconds;
            r.frame = frame;
            return true;
        }

        /// <summary>Moves each body by its velocity; where the step from its last position enters the box
        /// of a collider on an object with no Rigidbody, both get OnCollisionEnter.</summary>
        static void PhysicsStep()
        {
            foreach (GameObject o in objects.ToArray())
            {
                Rigidbody body = o.GetComponent<Rigidbody>();
                if (body == null || !o.live || o.dying) continue;
                Vector3 from = body.stepped ? body.last : o.transform.position;
                o.transform.position = o.transform.position + body.velocity * Time.deltaTime;
                body.last = o.transform.position;
                body.stepped = true;
                GameObject hit = null;
                float best = float.MaxValue, t;
                foreach (GameObject other in objects)
                {
                    Collider c = other.GetComponent<Collider>();
                    // Only a collider on an object without a Rigidbody can be hit, and the moving
                    // body needs no Collider of its own; in Unity two rigidbodies with colliders
                    // also collide, and a body without a collider hits nothing.
                    if (c != null && other != o && other.live && !other.dying && other.GetComponent<Rigidbody>() == null
                        && Physics.Enters(from, body.last - from, c, out t) && t <= 1 && t < best)
                    {
                        best = t;
                        hit = other;
                    }
                }
                if (hit == null) continue;
                SendAll(o, "OnCollisionEnter", new Collision { gameObject = hit });
                SendAll(hit, "OnCollisionEnter", new Collision { gameObject = o });
            }
        }
    }
}
