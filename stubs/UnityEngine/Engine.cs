// Not Unity's API: the host's side of this stand-in for the Unity engine. The host registers scenes,
// builds prefabs, loads scenes, feeds input, runs frames and resets between tests; the rest of the
// class is the engine loop that the Unity types of this stand-in run on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags AllFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float time)> doomed = new List<(Object, float)>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static HashSet<string> pressed = new HashSet<string>();
        internal static bool buildingPrefab;
        internal static string activeScene, nextScene;
        internal static int frame;
        static bool building;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<(MonoBehaviour owner, IEnumerator routine, float time)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Fed by the host: the connected controllers' names and the mouse position.
        public static List<string> Joysticks = new List<string>();
        public static Vector3 Mouse;
        // Set by Application.Quit: the host stops.
        public static bool QuitRequested;
        // The material that the last Graphics.Blit drew through.
        public static Material LastBlit;

        public static void Scene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Objects made by build are a prefab: outside every scene, never found, updated or destroyed.
        public static GameObject Prefab(Func<GameObject> build)
        {
            buildingPrefab = true;
            GameObject prefab = build();
            buildingPrefab = false;
            return prefab;
        }

        // Loads a scene at once, as at the start of the game.
        public static void Load(string scene)
        {
            SceneManagement.SceneManager.LoadScene(scene);
            LoadNext();
        }

        // An axis holds its value until changed; a button or key is pressed for the next frame.
        public static void Axis(string name, float value)
        {
            axes[name] = value;
        }

        public static void Button(string name)
        {
            pressed.Add(name);
        }

        public static void Key(KeyCode key)
        {
            pressed.Add("key " + key);
        }

        public static void Click(UI.Button button)
        {
            if (button.enabled && button.gameObject.activeInHierarchy)
            {
                button.onClick.Invoke();
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !QuitRequested; i++)
            {
                Frame();
            }
        }

        // Clears every object, scene, timer and input, and sets the time back to 0.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                Kill(go);
            }
            doomed.Clear();
            routines.Clear();
            axes.Clear();
            pressed.Clear();
            Joysticks.Clear();
            scenes.Clear();
            Physics.touching.Clear();
            frame = 0;
            Mouse = Vector3.zero;
            QuitRequested = false;
            activeScene = nextScene = null;
            LastBlit = null;
        }

        static void Frame()
        {
            frame++;
            Phase("Start");
            // FixedUpdate runs exactly once in every frame here, before the physics step, where
            // Unity runs it zero or more times a frame by its fixed time step.
            Phase("FixedUpdate");
            Physics.Step();
            Flush();
            Phase("Update");
            foreach (var r in routines.Where(r => Time.time >= r.time).ToArray())
            {
                routines.Remove(r);
                Resume(r.owner, r.routine);
            }
            Flush();
            Phase("LateUpdate");
            foreach (var b in Live().Where(go => go.GetComponent<Camera>() != null).SelectMany(go => go.components).ToArray())
            {
                // OnRenderImage gets null for both source and destination here, where Unity passes
                // render textures.
                Send(b, "OnRenderImage", null, null);
            }
            Flush();
            pressed.Clear();
            if (nextScene != null)
            {
                LoadNext();
            }
        }

        static void Phase(string method)
        {
            foreach (var b in Live().SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray())
            {
                if (!b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy && b.started != (method == "Start"))
                {
                    b.started = true;
                    Send(b, method);
                }
            }
            Flush();
        }

        static void LoadNext()
        {
            activeScene = nextScene;
            nextScene = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.transform.root.gameObject.kept)
                {
                    Kill(go);
                }
            }
            building = true;
            scenes[activeScene]();
            building = false;
            foreach (GameObject go in objects.ToArray())
            {
                Activate(go);
            }
        }

        // Awake and OnEnable for the parts of an active object that have not had them.
        internal static void Activate(GameObject go)
        {
            if (building || go.prefab || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in Tree(go).Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToArray())
            {
                if (!c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                    if (c is Behaviour b && b.enabled)
                    {
                        Send(c, "OnEnable");
                    }
                }
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.destroyed && owner.gameObject.activeInHierarchy && routine.MoveNext())
            {
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
            }
        }

        // Calls a script's method by name, private ones included; what it throws is printed.
        internal static void Send(Component target, string method, params object[] args)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = key.Item1; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethod(method, AllFields);
                }
                methods[key] = m;
            }
            try
            {
                m?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void SendAll(GameObject go, string method, object arg)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
            {
                Send(b, method, arg);
            }
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(go => go.activeInHierarchy);
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToArray().SelectMany(t => Tree(t.gameObject)));
        }

        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                map[c] = c.Copy();
                clone.Attach((Component)map[c]);
            }
            foreach (Transform child in source.transform.children)
            {
                Transform t = Clone(child.gameObject, map).transform;
                t.parent = clone.transform;
                t.localPosition = child.localPosition;
                t.localRotation = child.localRotation;
                t.localScale = child.localScale;
            }
            clone.transform.localScale = source.transform.localScale;
            return clone;
        }

        static void Flush()
        {
            var due = doomed.Where(d => d.time <= Time.time).ToArray();
            doomed.RemoveAll(d => due.Contains(d));
            foreach (var d in due)
            {
                Kill(d.obj);
            }
        }

        static void Kill(Object o)
        {
            if (o is GameObject go)
            {
                foreach (GameObject g in Tree(go).ToArray())
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    objects.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }
    }
}
