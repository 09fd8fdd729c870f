// A stand-in for the Unity engine: only what the scripts and the example call; no physics solver, renderer or sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public struct Quaternion { }

    /// <summary>
    /// This stub has no members, unlike Unity's Random, which offers Range and value.
    /// </summary>
    public static class Random { }

    public static class Mathf
    {
        public static float Max(float a, float b) => MathF.Max(a, b);
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Application
    {
        public static bool isQuitting;
        /// <summary>
        /// This only sets a flag that the example loop reads; Unity instead closes the player.
        /// </summary>
        public static void Quit() => isQuitting = true;
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new(1, 0, 0, 1);
        public static Color white => new(1, 1, 1, 1);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Vector2(float x, float y)
    {
        public static Vector2 zero => default;
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

#pragma warning disable CS0660, CS0661
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Alive => !destroyed;
        static bool Live(Object o) => o is not null && o.Alive;
        public static implicit operator bool(Object o) => Live(o);
        public static bool operator ==(Object a, Object b) => !Live(a) && !Live(b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// The rotation is ignored, and the clone is active even when the original is not, whereas
        /// Unity applies the rotation and copies the active state.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name) { tag = original.tag };
            clone.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
            clone.components.ForEach(c => c.gameObject = clone);
            clone.transform.position = position;
            clone.Begin();
            return clone;
        }

        /// <summary>
        /// This takes effect at once, while Unity delays destruction until the end of the frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            SceneManager.objects.Remove(o as GameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components;
        bool started;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            components = types.Prepend(typeof(Transform)).Select(t => (Component)Activator.CreateInstance(t)).ToList();
            components.ForEach(c => c.gameObject = this);
            SceneManager.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform => GetComponent<Transform>();
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string value) => tag == value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// An unmatched tag gives null here; Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            SceneManager.objects.FirstOrDefault(g => g.activeSelf && g.tag == tag);

        internal void Begin()
        {
            if (!started && activeSelf)
            {
                started = true;
                SendMessage("Awake");
                SendMessage("Start");
            }
        }

        public void SendMessage(string method, object argument = null)
        {
            if (destroyed || !activeSelf)
            {
                return;
            }
            Begin();
            components.ToList().ForEach(c => Call(c, method, argument));
        }

        internal static void Call(Component target, string method, object argument = null)
        {
            var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            info?.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { argument });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool Alive => gameObject.Alive;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string method, float seconds) => SceneManager.invokes.Add((SceneManager.time + seconds, this, method));
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, drag, gravityScale;
        public Vector2 position { get => transform.position; set => transform.position = value; }
        /// <summary>
        /// This moves the body at once, while Unity moves it in the next physics step.
        /// </summary>
        public void MovePosition(Vector2 value) => position = value;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"sound {gameObject.name}");
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Canvas : Component { }

    public class Camera : Component
    {
        public static Camera main => SceneManager.objects.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
        /// <summary>
        /// Screen coordinates are used unchanged as world coordinates, with no camera projection as
        /// in Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) => new(p.x, p.y, transform.position.z + p.z);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> builders = new();
        public static readonly List<GameObject> objects = new();
        internal static readonly List<(double at, Component target, string method)> invokes = new();
        internal static double time;

        public static void LoadScene(string name)
        {
            objects.ToList().ForEach(Object.Destroy);
            invokes.Clear();
            builders[name]();
            objects.ToList().ForEach(g => g.Begin());
        }

        public static void SendToAll(string method) => objects.ToList().ForEach(g => g.SendMessage(method));

        public static void Step(float dt)
        {
            SendToAll("FixedUpdate");
            foreach (var body in objects.Where(g => g.activeSelf).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b).ToList())
            {
                body.position += body.velocity * dt;
            }
            SendToAll("Update");
            time += dt;
            var due = invokes.Where(i => i.at <= time + 1e-6).ToList();
            invokes.RemoveAll(due.Contains);
            due.ForEach(i => GameObject.Call(i.target, i.method));
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
