// A plain stand-in for the Unity engine: only the members that src/ and the host call.
global using LayerMask = int;
// The game is 2D: a position is a Vector2
global using Vector3 = UnityEngine.Vector2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
        public static Vector2 right => new(1, 0);
        public static Vector2 left => new(-1, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float f) => new(a.x * f, a.y * f);
    }

    public class RangeAttribute(float min, float max) : Attribute { }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Random
    {
        public static float value => (float)System.Random.Shared.NextDouble();
        public static float Range(float min, float max) => min + value * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// This only raises quitting, which is what ends the host loop. Unity's Quit also shuts
        /// down the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Input
    {
        public static string released;

        public static bool GetButtonUp(string buttonName) => buttonName == released;
    }

    public class Object
    {
        internal static List<GameObject> scene = new();
        bool destroyed;

        // A destroyed object counts as null
        static bool Null(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Null(a) ? Null(b) : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Null(o);

        public static void Destroy(Object obj)
        {
            if (obj)
            {
                // The object is destroyed at once here, while Unity defers destruction to the end
                // of the frame.
                obj.destroyed = true;
                (obj as MonoBehaviour)?.Send("OnDestroy");
                (obj as GameObject)?.components.ForEach(Destroy);
                scene.Remove(obj as GameObject);
            }
        }

        public static void DestroyImmediate(Object obj) => Destroy(obj);

        // An active copy of a prefab
        public static GameObject Instantiate(GameObject original)
        {
            var copy = (GameObject)original.MemberwiseClone();
            copy.activeSelf = true;
            copy.transform = (Transform)original.transform.MemberwiseClone();
            copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
            copy.components.ForEach(c => c.gameObject = copy);
            scene.Add(copy);
            return copy;
        }

        public static T[] FindObjectsOfType<T>() => scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new();
        public string name, tag;
        public int layer;
        public bool activeSelf = true;
        public Transform transform = new();

        public GameObject() => scene.Add(this);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public void SetActive(bool value)
        {
            if (value != activeSelf)
            {
                activeSelf = value;
                components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Toggle(value));
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Object
    {
        public Transform parent;
        public Vector2 localScale = new(1, 1);
        Vector2 localPosition;

        public Vector2 position
        {
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value + parent.position * -1 : value;
        }
    }

    public class MonoBehaviour : Component
    {
        // Invoke's pending calls
        internal static List<(MonoBehaviour behaviour, string method, float time)> calls = new();
        internal bool awake;
        public bool enabled = true;

        internal void Toggle(bool on)
        {
            if (awake && enabled)
            {
                Send(on ? "OnEnable" : "OnDisable");
            }
        }

        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(this, args);

        public void Invoke(string methodName, float time) => calls.Add((this, methodName, Time.time + time));
        public void CancelInvoke() => calls.RemoveAll(c => c.behaviour == this);
    }

    public class ScriptableObject : Object { }

    public class Texture2D : Object { }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class MeshRenderer : Component
    {
        public Material material = new();
    }

    public class Collider : Component { }

    // The box of its transform
    public class Collider2D : Component
    {
        public bool isTrigger;

        internal Vector2 min => transform.position + transform.localScale * -.5f;
        internal Vector2 max => transform.position + transform.localScale * .5f;

        internal bool Overlaps(Collider2D o) => min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public static class Physics2D
    {
        static (Collider2D, Collider2D)[] touching = { };

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => (layerMask >> c.gameObject.layer & 1) == 1
                && Math.Pow(point.x - Math.Clamp(point.x, c.min.x, c.max.x), 2) + Math.Pow(point.y - Math.Clamp(point.y, c.min.y, c.max.y), 2) <= radius * radius);

        internal static void Step()
        {
            var colliders = Object.FindObjectsOfType<Collider2D>();
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                var own = body.GetComponent<Collider2D>();
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
                // A body is only lifted onto a collider's top while falling or still; there is no
                // sideways blocking, unlike Unity's physics.
                foreach (var c in colliders.Where(c => c != own && !c.isTrigger && c.Overlaps(own) && body.velocity.y <= 0))
                {
                    body.transform.position += new Vector2(0, c.max.y - own.min.y);
                    body.velocity.y = 0;
                }
            }
            var now = colliders.SelectMany(a => colliders.Where(b => b != a && (a.isTrigger || b.isTrigger) && b.Overlaps(a)).Select(b => (a, b))).ToArray();
            foreach (var (a, b) in now.Except(touching))
            {
                a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => m.Send("OnTriggerEnter2D", b));
            }
            touching = now;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public Action onClick;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host's scene builder, by build index
        public static Action<int> build;

        /// <summary>
        /// The new scene is built synchronously within this call, while Unity loads it over later
        /// frames.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            Object.scene.ToList().ForEach(Object.Destroy);
            build(sceneBuildIndex);
        }

        // One frame, run by the host
        public static void Frame(float deltaTime)
        {
            // Awake, OnEnable and Start all run for new behaviours in the same frame, just before
            // physics and Update.
            Time.time += Time.deltaTime = deltaTime;
            var fresh = Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.awake).ToList();
            fresh.ForEach(b => b.Send("Awake"));
            fresh.ForEach(b => b.Toggle(b.awake = true));
            fresh.ForEach(b => b.Send("Start"));
            Physics2D.Step();
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && b))
            {
                b.Send("Update");
            }
            // Calls made now wait a frame
            var due = MonoBehaviour.calls.Where(c => c.time <= Time.time).ToList();
            MonoBehaviour.calls.RemoveAll(due.Contains);
            due.Where(c => c.behaviour).ToList().ForEach(c => c.behaviour.Send(c.method));
        }
    }
}
