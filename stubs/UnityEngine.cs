// Stand-in for the Unity engine: what the scripts call, and the host's Engine.
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Reflection.BindingFlags;

namespace UnityEngine;

public class Object
{
    public static GameObject Instantiate(GameObject original, Transform parent = null)
    {
        var copies = new Dictionary<object, object>();
        var copy = Copy(original, copies);
        foreach (var component in copies.Values.OfType<Component>())
            foreach (var field in component.GetType().GetFields(Instance | Public | NonPublic))
                if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var inCopy))
                    field.SetValue(component, inCopy);
        (copy.transform.parent = parent)?.children.Add(copy.transform);
        return copy;
    }
    static GameObject Copy(GameObject original, Dictionary<object, object> copies)
    {
        var copy = (GameObject)(copies[original] = original.MemberwiseClone());
        copy.components = original.components.Select(c => (Component)(copies[c] = c.MemberwiseClone())).ToList();
        copy.transform.children = original.transform.children.Select(c => Copy(c.gameObject, copies).transform).ToList();
        Engine.All.Add(copy);
        return copy;
    }
    public static void Destroy(GameObject obj) => Engine.Destroyed.Add(obj);
}

public class GameObject : Object
{
    public string name, tag, scene = SceneManagement.SceneManager.loaded.LastOrDefault();
    public int layer;
    public bool activeSelf = true;
    public List<Component> components = new();
    public Transform transform => (Transform)components[0];
    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.All.Add(this);
    }
    public bool activeInHierarchy => activeSelf && transform.parent?.gameObject.activeInHierarchy != false;
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Includes inactive children, unlike Unity, whose GetComponentInChildren skips inactive
    /// objects by default.
    /// </summary>
    public T GetComponentInChildren<T>() => Engine.Tree(transform).Select(t => t.GetComponent<T>()).FirstOrDefault(c => c != null);
    public bool CompareTag(string tag) => this.tag == tag;
    public void SetActive(bool value) => activeSelf = value;
    public static GameObject Find(string name) => Engine.All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class Behaviour : Component { public bool enabled = true; }
public class ScriptableObject : Object { }

public class MonoBehaviour : Behaviour
{
    internal int stage;
    /// <summary>
    /// Sends the method to every MonoBehaviour on the object, unlike Unity, whose Invoke calls it
    /// only on this script.
    /// </summary>
    public void Invoke(string methodName, float time) => Engine.Schedule(gameObject, methodName, time);
}

public class Transform : Component
{
    public Transform parent;
    public List<Transform> children = new();
    public Vector3 localPosition;
    float _localAngle;
    float angle => _localAngle + (parent?.angle ?? 0);
    static Vector3 Turn(Vector3 v, float degrees)
    {
        float radians = degrees * Mathf.PI / 180, cos = MathF.Cos(radians), sin = MathF.Sin(radians);
        return new(v.x * cos - v.y * sin, v.x * sin + v.y * cos, 0);
    }
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.angle);
        set => localPosition = parent == null ? value : Turn(value - parent.position, -parent.angle);
    }
    public Quaternion rotation { set => _localAngle = value.angle - (parent?.angle ?? 0); }
    public Vector3 eulerAngles => new(0, 0, angle);
    public Vector3 up => Turn(new(0, 1, 0), angle);
    public Vector3 right => Turn(new(1, 0, 0), angle);
    public Vector3 InverseTransformDirection(Vector3 direction) => Turn(direction, -angle);
    public void SetParent(Transform newParent)
    {
        var at = position;
        parent?.children.Remove(this);
        (parent = newParent)?.children.Add(this);
        position = at;
    }
    public void DetachChildren() => children.ToList().ForEach(c => c.SetParent(null));
}

public record struct Vector2(float x, float y)
{
    /// <summary>
    /// A zero vector gives NaN components here, unlike Unity, which returns a zero vector.
    /// </summary>
    public Vector3 normalized => (Vector3)this / ((Vector3)this).magnitude;
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
}

public record struct Vector3(float x, float y, float z)
{
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public record struct Quaternion(float angle) { public static Quaternion Euler(float x, float y, float z) => new(z); }
public record struct Color(float r, float g, float b, float a = 1) { public static Color green => new(0, 1, 0); }
public class Sprite : Object { }

public static class Mathf
{
    public const float PI = MathF.PI;
    public static float Sin(float f) => MathF.Sin(f);
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public enum KeyCode { Space, Escape, UpArrow, DownArrow }

public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<string> pressed = new();
    /// <summary>
    /// An axis never set reads 0, unlike Unity, which throws for an undefined axis. There is no
    /// smoothing either, so GetAxis equals GetAxisRaw.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static float GetAxisRaw(string axisName) => GetAxis(axisName);
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
}

public static class Time { public static float time, timeScale = 1; }

public static class Random
{
    static System.Random _random = new();
    public static int Range(int minInclusive, int maxExclusive) => _random.Next(minInclusive, maxExclusive);
    public static float value => (float)_random.NextDouble();
}

public static class Cursor { public static bool visible = true; }
public static class Application { public static bool quit; public static void Quit() => quit = true; }
public static class Debug { public static void DrawLine(Vector3 start, Vector3 end, Color color) { } }

public class Animator : Behaviour
{
    public readonly Dictionary<string, object> parameters = new();
    public readonly Dictionary<string, (string method, float seconds)> clipEvents = new();
    public string state;
    public void SetBool(string name, bool value) => parameters[name] = value;
    public void SetFloat(string name, float value) => parameters[name] = value;
    public void Play(string stateName)
    {
        state = stateName;
        if (clipEvents.TryGetValue(stateName, out var clipEvent))
            Engine.Schedule(gameObject, clipEvent.method, clipEvent.seconds);
    }
}

public enum RigidbodyType2D { Dynamic, Static }

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    /// <summary>
    /// Gravity is never applied here, and the default is 0 rather than Unity's 1.
    /// </summary>
    public float gravityScale;
    public RigidbodyType2D bodyType;
    /// <summary>
    /// Moves the body at once, unlike Unity, which moves it during the next physics step.
    /// </summary>
    public void MovePosition(Vector2 position) => transform.position = position;
    /// <summary>
    /// Treats mass as 1 and changes the velocity at once, rather than in the next physics step as
    /// Unity does.
    /// </summary>
    public void AddForce(Vector2 force) => velocity = (Vector3)velocity + force * Engine.Step;
}

public class HingeJoint2D : Behaviour { }
public class Collider2D : Behaviour { public float radius; public bool isTrigger; }
public struct RaycastHit2D { public Transform transform; }

public static class Physics2D
{
    public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
    {
        var d = direction.normalized;
        return (from collider in Engine.Live<Collider2D>()
                let to = collider.transform.position - (Vector3)origin
                let along = to.x * d.x + to.y * d.y
                let half = MathF.Sqrt(collider.radius * collider.radius - to.magnitude * to.magnitude + along * along)
                where along + half >= 0 && along - half <= distance
                orderby along - half
                select new RaycastHit2D { transform = collider.transform }).ToArray();
    }
}

public class ParticleSystem : Component { public bool isPlaying; public void Play() => isPlaying = true; }
public class SpriteRenderer : Component { public Sprite sprite; public Color color = new(1, 1, 1); }

public static class Engine
{
    public const float Step = 0.02f;
    public static readonly List<GameObject> All = new();
    internal static readonly List<GameObject> Destroyed = new();
    static readonly List<(GameObject target, string method, float time)> _due = new();
    static HashSet<(Collider2D, Collider2D)> _touching = new();
    public static IEnumerable<Transform> Tree(Transform root) => root.children.SelectMany(Tree).Prepend(root);
    internal static List<T> Live<T>() => All.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
    internal static void Schedule(GameObject target, string method, float seconds) => _due.Add((target, method, Time.time + seconds));
    static void Send(GameObject target, string method, params object[] args) => target.components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, method, args));
    static void Call(MonoBehaviour script, string method, params object[] args) => script.GetType().GetMethod(method, Instance | Public | NonPublic)?.Invoke(script, args);
    static void Each(string method) => Live<MonoBehaviour>().Where(s => s.stage == 2 && s.enabled).ToList().ForEach(s => Call(s, method));
    public static void Frame()
    {
        var fresh = Live<MonoBehaviour>().Where(s => s.stage < 2).ToList();
        foreach (var script in fresh.Where(s => s.stage == 0))
        {
            script.stage = 1;
            Call(script, "Awake");
            // OnEnable runs here even when enabled is false, and Start ignores enabled too. Unity
            // calls neither on a disabled script.
            Call(script, "OnEnable");
        }
        foreach (var script in fresh.Where(s => s.gameObject.activeInHierarchy))
        {
            script.stage = 2;
            Call(script, "Start");
        }
        Each("Update");
        foreach (var due in _due.Where(d => d.time <= Time.time).ToList())
        {
            _due.Remove(due);
            if (All.Contains(due.target))
                Send(due.target, due.method);
        }
        if (Time.timeScale > 0)
        {
            // FixedUpdate runs exactly once per frame here, while Unity may run it zero or several
            // times per frame.
            Each("FixedUpdate");
            foreach (var body in Live<Rigidbody2D>().Where(b => b.bodyType != RigidbodyType2D.Static))
                if (body.GetComponent<HingeJoint2D>()?.enabled == true)
                    body.velocity = default;
                else
                    body.transform.position += (Vector3)(body.velocity * Step);
            var colliders = Live<Collider2D>();
            // Only pairs with a trigger are found. Solid colliders never push each other, and no
            // exit or stay messages are sent, unlike Unity.
            var touching = (from a in colliders from b in colliders where a != b && (a.isTrigger || b.isTrigger)
                && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius select (a, b)).ToHashSet();
            foreach (var (a, b) in touching.Except(_touching))
                Send(a.gameObject, "OnTriggerEnter2D", b);
            _touching = touching;
        }
        foreach (var gone in Destroyed.SelectMany(g => Tree(g.transform)).ToList())
            All.Remove(gone.gameObject);
        Destroyed.Clear();
        Input.pressed.Clear();
        Time.time += Step * Time.timeScale;
    }
}
