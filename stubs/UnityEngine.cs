// Stand-in for the Unity engine, which is not on these machines: only the members that src/ and
// example/ call, run by the rules of shared/design.md. What a player would see or hear is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Example")]

namespace UnityEngine
{
#pragma warning disable 660, 661
    /// <summary>
    /// Base of everything the engine holds; a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool alive(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b) => alive(a) ? ReferenceEquals(a, b) : !alive(b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Copies the object with its components and children; references among them point into the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Engine.copy(original, null, map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.ContainsKey(o))
                        {
                            f.SetValue(c, map[o]);
                        }
                        else if (v is Object[] a)
                        {
                            Array n = (Array)a.Clone();
                            for (int i = 0; i < a.Length; i++)
                            {
                                if (a[i] is Object e && map.ContainsKey(e)) n.SetValue(map[e], i);
                            }
                            f.SetValue(c, n);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.wake(copy);
            return copy;
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject g && obj != null)
            {
                g.parent?.children.Remove(g);
                Engine.destroy(g);
            }
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
        }

        internal Object clone() => (Object)MemberwiseClone();
    }
#pragma warning restore 660, 661

    /// <summary>
    /// An object of a scene, or a prefab asset when made before the first scene loads.
    /// </summary>
    public sealed class GameObject : Object
    {
        bool active = true;
        internal bool asset, persistent;
        internal GameObject parent;
        internal List<GameObject> children = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            parent?.children.Add(this);
            components.Add(new Transform { gameObject = this });
            if (Engine.loaded)
            {
                Engine.objects.Add(this);
            }
            else
            {
                asset = true;
            }
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf => active;

        public bool activeInHierarchy => active && !destroyed && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (!value)
            {
                Engine.visit(this, b => { if (b.awake && b.enabled) b.call("OnDisable"); });
            }
            active = value;
            Engine.wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Engine.wake(this);
            return c;
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    }

    /// <summary>
    /// Position and rotation; every GameObject has one.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    /// <summary>
    /// A component that can be enabled and that the engine calls (Awake, Start, Update, OnDisable).
    /// </summary>
    public class Behaviour : Component
    {
        bool on = true;
        internal bool awake, started;

        public bool enabled
        {
            get => on;
            set
            {
                if (on && !value && awake && gameObject.activeInHierarchy) call("OnDisable");
                on = value;
            }
        }

        internal void call(string method)
        {
            try
            {
                GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("exception " + e.InnerException.Message);
            }
        }
    }

    /// <summary>
    /// Base of the game's scripts.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
            Engine.routines.Add(r);
            Engine.step(r);
        }
    }

    /// <summary>
    /// The engine's loop: scenes, frames, coroutines.
    /// </summary>
    internal static class Engine
    {
        internal class Routine
        {
            public Behaviour owner;
            public IEnumerator steps;
            public double until;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Action> scenes = new List<Action>();
        internal static List<Routine> routines = new List<Routine>();
        internal static bool loaded, building;
        internal static int pending = -1;
        internal static double scaledTime;

        internal static void visit(GameObject g, Action<Behaviour> act)
        {
            if (!g.activeInHierarchy) return;
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray()) act(b);
            foreach (GameObject c in g.children.ToArray()) visit(c, act);
        }

        internal static void wake(GameObject g)
        {
            if (building || g.asset) return;
            visit(g, b => { if (!b.awake) { b.awake = true; b.call("Awake"); } });
        }

        static void begin(Behaviour b)
        {
            if (!b.started)
            {
                b.started = true;
                b.call("Start");
            }
        }

        internal static GameObject copy(GameObject o, GameObject parent, Dictionary<Object, Object> map)
        {
            GameObject c = new GameObject(o.name, parent);
            map[o] = c;
            c.components.Clear();
            foreach (Component k in o.components)
            {
                Component n = (Component)k.clone();
                map[k] = n;
                c.components.Add(n);
            }
            foreach (GameObject child in o.children) copy(child, c, map);
            if (!o.activeSelf) c.SetActive(false);
            return c;
        }

        internal static void destroy(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (GameObject c in g.children) destroy(c);
        }

        internal static void step(Routine r)
        {
            if (r.steps.MoveNext())
            {
                r.until = scaledTime + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
            }
            else
            {
                routines.Remove(r);
            }
        }

        /// <summary>
        /// Runs one frame: Start and Update, then coroutines whose wait is over, then a pending scene load.
        /// </summary>
        internal static void frame()
        {
            foreach (GameObject g in objects.ToArray())
            {
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
                {
                    if (!b.enabled || !g.activeInHierarchy) continue;
                    begin(b);
                    if (b.enabled && g.activeInHierarchy) b.call("Update");
                }
            }
            scaledTime += Time.deltaTime;
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (scaledTime + 1e-6 >= r.until) step(r);
            }
            Input.pressed = KeyCode.None;
            load();
        }

        /// <summary>
        /// Destroys what is not kept across loads, builds the pending scene, wakes it and starts it.
        /// </summary>
        internal static void load()
        {
            if (pending < 0) return;
            int index = pending;
            pending = -1;
            foreach (GameObject g in objects.Where(g => g.parent == null && !g.persistent).ToArray()) destroy(g);
            loaded = building = true;
            scenes[index]();
            building = false;
            foreach (GameObject g in objects.ToArray()) wake(g);
            foreach (GameObject g in objects.ToArray()) visit(g, b => { if (b.enabled) begin(b); });
        }
    }

    /// <summary>
    /// A point or direction in space.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    /// <summary>
    /// A rotation; only the identity is used.
    /// </summary>
    public struct Quaternion
    {
        public static Quaternion identity;
    }

    /// <summary>
    /// A camera; only its orthographic size matters here.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize;
    }

    /// <summary>
    /// Plays its one clip, which lasts clipLength seconds of scaled time.
    /// </summary>
    public class Animation : Component
    {
        public float clipLength;
        double end;

        public bool isPlaying => Engine.scaledTime + 1e-6 < end;

        public void Play()
        {
            end = Engine.scaledTime + clipLength;
            Console.WriteLine("animation " + gameObject.name);
        }
    }

    /// <summary>
    /// Plays clips: each one is printed as it starts.
    /// </summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound " + clip.name);
        }

        public void Stop()
        {
        }
    }

    /// <summary>
    /// A sound, known by its name.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// A material asset.
    /// </summary>
    public class Material : Object
    {
    }

    /// <summary>
    /// A colour.
    /// </summary>
    public struct Color
    {
    }

    /// <summary>
    /// Frame time: each frame is 0.02 s times the time scale.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime => 0.02f * timeScale;
    }

    /// <summary>
    /// Keys that the game reads.
    /// </summary>
    public enum KeyCode
    {
        None,
        Escape
    }

    /// <summary>
    /// The key pressed for the current frame.
    /// </summary>
    public static class Input
    {
        internal static KeyCode pressed;

        public static bool GetKeyDown(KeyCode key) => key == pressed;
    }

    /// <summary>
    /// The phone: store links and quitting.
    /// </summary>
    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("url " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            Environment.Exit(0);
        }
    }

    /// <summary>
    /// Saved values, kept in PlayerPrefs.txt in the working folder.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> saved => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => saved.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            saved[key] = value;
            File.WriteAllLines(file, saved.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>
    /// A coroutine's wait, in scaled time.
    /// </summary>
    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A label.
    /// </summary>
    public class Text : Component
    {
        public string text;
    }

    /// <summary>
    /// An image that fills from 0 to 1.
    /// </summary>
    public class Image : Component
    {
        float fill;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0, 1);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Loads a scene at the end of the current frame.
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pending = sceneBuildIndex;
        }
    }
}
