// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): not Unity,
// only the members that the game's scripts, the other stand-ins and the host call, with the engine
// behaviour the scripts rest on. The player loop that runs it all is Engine (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed, keep;
        public string name { get; set; }

        /// <summary>
        /// Takes effect at once in this stub, whereas Unity delays destruction until after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                go.Destroy();
            else
                obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            target.keep = true;
        }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }
        public override bool Equals(object other)
        {
            return base.Equals(other);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => !destroyed && self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            self = value;
            Engine.Sync(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            Engine.Sync(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>Calls the method of that name on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
                behaviour.Send(methodName, value);
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            // This stub matches whole names only, whereas Unity also accepts a path with slashes.
            return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        internal void Destroy()
        {
            foreach (Transform child in transform.children.ToList())
                child.gameObject.Destroy();
            destroyed = true;
            Engine.Sync(this);
            foreach (Component component in components)
                component.destroyed = true;
            Engine.invokes.RemoveAll(i => i.owner.gameObject == this);
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set { on = value; Engine.Sync(gameObject); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public bool isActiveAndEnabled => live;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.time + time, repeat = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Engine.time + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine running = new Engine.Routine { owner = this, body = routine };
            Engine.routines.Add(running);
            Engine.Step(running);
        }

        /// <summary>Awake once the object is first active, then OnEnable or OnDisable on each change.</summary>
        internal void Sync()
        {
            bool active = gameObject.activeInHierarchy;
            if (!active)
                Engine.routines.RemoveAll(r => r.owner == this);
            if (active && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            bool now = gameObject.activeInHierarchy && enabled;
            if (now == live)
                return;
            live = now;
            Send(now ? "OnEnable" : "OnDisable");
        }

        internal object Send(string message, params object[] args)
        {
            return Engine.Method(GetType(), message)?.Invoke(this, System.Reflection.BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        /// <summary>
        /// In this stub position and localPosition are separate fields, and a child does not move
        /// with its parent; in Unity, setting one updates the other and children follow their
        /// parent.
        /// </summary>
        public Vector3 position, localPosition, eulerAngles, localScale = new Vector3(1, 1, 1);

        public Quaternion rotation
        {
            get { return new Quaternion { eulerAngles = eulerAngles }; }
            set { eulerAngles = value.eulerAngles; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            eulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }
    }

    public class RectTransform : Transform
    {
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    /// <summary>Held as its Euler angles: the scripts only make rotations and copy them.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force)
        {
            // This stub adds the force straight to velocity, whereas Unity's default mode applies
            // it in the physics step, scaled by mass and time.
            velocity += force;
        }
        public void MoveRotation(Quaternion rot)
        {
            transform.rotation = rot;
        }
    }

    public class Collider : Component
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Sprite : Object
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    /// <summary>Kept in a file outside the project, so that they outlast a run as on a phone.</summary>
    public static class PlayerPrefs
    {
        public static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RampDrive", "PlayerPrefs.txt");
        static Dictionary<string, string> prefs;
        static string loaded;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (loaded != file)
                {
                    loaded = file;
                    prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        static void Set(string key, float value)
        {
            // This stub writes the file on every set, whereas Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static float GetFloat(string key)
        {
            return Prefs.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0;
        }

        public static int GetInt(string key) => (int)GetFloat(key);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.Delete(file);
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void Quit()
        {
            // This stub only sets Engine.quit, so the running command finishes and the loops stop
            // at their next check; Unity ends the player.
            Engine.quit = true;
        }

        public static void LoadLevel(int index)
        {
            Engine.pending = index;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
            return Engine.pendingOperation = new AsyncOperation();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            // In this stub a name missing from Engine.scenes gives -1, which silently cancels any
            // queued load, whereas Unity logs an error that the scene cannot be loaded.
            Engine.pending = Engine.scenes.FindIndex(s => s.name == sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Button : Behaviour
    {
    }
}
