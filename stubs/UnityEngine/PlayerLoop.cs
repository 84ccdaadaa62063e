// Stand-in for Unity's player loop, which the engine runs and a host here steps frame by frame:
// Awake and OnEnable as components become active, Start, Update, coroutines, LateUpdate, the
// animators, the render step, then pending destroys and a pending scene switch. The message
// methods are found by name, private ones included, as Unity finds them.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> toDestroy = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        /// <summary>While above 0 (a scene or a clone being built), Awake waits.</summary>
        internal static int building;
        internal static int frame;

        private static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        internal static string NewObjectScene
        {
            get { return SceneManager.activeScene; }
        }

        /// <summary>
        /// Destroys every object and forgets the scenes, assets, read prefs and input: a fresh
        /// start for a host.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                DestroyNow(go);
            }
            toDestroy.Clear();
            coroutines.Clear();
            building = 0;
            SceneManager.Reset();
            Resources.Reset();
            PlayerPrefs.Path = PlayerPrefs.Path;
            Input.SetPointer(false, Vector3.zero);
            Input.NextFrame();
            Time.time = 0;
            Application.QuitRequested = false;
        }

        /// <summary>
        /// The root objects of the loaded scenes, kept ones included, in the order they were made.
        /// </summary>
        public static List<GameObject> Roots()
        {
            return objects.FindAll(go => go.transform.parent == null && go.inScene);
        }

        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame();

            List<Component> scripts = Live();
            foreach (Component c in scripts)
            {
                if (!c.started && !c.dying && !c.gameObject.dying && IsLive(c))
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            Send("Update");
            // What a routine yields is never read, so WaitForSeconds, a nested routine or any
            // other value waits exactly one frame, while Unity honours each yield instruction.
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                }
                else if (c.startFrame < frame && !c.routine.MoveNext())
                {
                    coroutines.Remove(c);
                }
            }
            Send("LateUpdate");
            foreach (Component c in Live())
            {
                Animator animator = c as Animator;
                if (animator != null && IsLive(animator))
                {
                    animator.Update(deltaTime);
                }
            }
            Render();
            FlushDestroy();
            SceneManager.SwitchIfAllowed();
        }

        /// <summary>
        /// For each enabled camera, OnWillRenderObject and then OnRenderObject on the objects that
        /// show an enabled renderer.
        /// </summary>
        private static void Render()
        {
            foreach (Component c in Live())
            {
                Camera camera = c as Camera;
                if (camera == null || !IsLive(camera))
                {
                    continue;
                }
                Camera.current = camera;
                // There is no culling: each shown sprite gets both messages for every camera,
                // while Unity sends OnWillRenderObject only for objects a camera can see.
                List<GameObject> shown = objects.FindAll(go => go.inScene && go.activeInHierarchy && go.GetComponent<SpriteRenderer>() != null && go.GetComponent<SpriteRenderer>().enabled);
                foreach (GameObject go in shown)
                {
                    go.SendMessage("OnWillRenderObject");
                }
                foreach (GameObject go in shown)
                {
                    go.SendMessage("OnRenderObject");
                }
                Camera.current = null;
            }
        }

        private static List<Component> Live()
        {
            List<Component> live = new List<Component>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.inScene && go.activeInHierarchy)
                {
                    live.AddRange(go.components);
                }
            }
            return live;
        }

        private static bool IsLive(Component c)
        {
            Behaviour b = c as Behaviour;
            return !c.destroyed && c.gameObject.activeInHierarchy && (b == null || b.enabled);
        }

        private static void Send(string message)
        {
            foreach (Component c in Live())
            {
                if (c.started && IsLive(c))
                {
                    Call(c, message);
                }
            }
        }

        /// <summary>
        /// Awake (once) then OnEnable for the components of an object and its children that are
        /// active in a scene, unless a build is under way.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Wake(c);
            }
            foreach (Transform child in go.transform)
            {
                Wake(child.gameObject);
            }
        }

        internal static void Wake(Component c)
        {
            if (building > 0 || c.live || c.destroyed || !c.gameObject.inScene || !c.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            c.live = true;
            Behaviour b = c as Behaviour;
            if (b == null || b.enabled)
            {
                Call(c, "OnEnable");
            }
        }

        /// <summary>
        /// This only clears live; OnDisable, which Unity sends on deactivation, is never called.
        /// </summary>
        internal static void Sleep(GameObject go)
        {
            foreach (Component c in go.components)
            {
                c.live = false;
            }
            foreach (Transform child in go.transform)
            {
                Sleep(child.gameObject);
            }
        }

        internal static void Call(Component c, string name)
        {
            Tuple<Type, string> key = Tuple.Create(c.GetType(), name);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                // The exception leaves Step and ends the frame there, while Unity logs it and goes
                // on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void FlushDestroy()
        {
            while (toDestroy.Count > 0)
            {
                Object[] pending = toDestroy.ToArray();
                toDestroy.Clear();
                foreach (Object o in pending)
                {
                    DestroyNow(o);
                }
            }
        }

        /// <summary>
        /// Neither OnDisable nor OnDestroy is sent, though Unity calls both on a live script that
        /// is destroyed.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform)
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            go.destroyed = true;
            go.transform.Detach();
            objects.Remove(go);
        }
    }
}
