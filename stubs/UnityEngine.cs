// A plain stand-in for the Unity engine: the members the scripts call, and the host's frame loop,
// scenes, key input and a small 2D box physics step. No renderer, no real physics engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class Object
{
    /// <summary>
    /// Removes the object at once, unlike Unity, which destroys it only after the current Update
    /// loop.
    /// </summary>
    public static void Destroy(GameObject obj) => GameObject.scene.Remove(obj);

    /// <summary>
    /// Unlike Unity, the clone keeps the original's name without "(Clone)" and is always active.
    /// Its components are shallow copies, so fields that point at the original's objects are not
    /// remapped to the clone's, and the started flag is copied too.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var clone = new GameObject(original.name) { tag = original.tag };
        clone.transform.position = position;
        clone.components.AddRange(original.components.Skip(1).Select(c => (Component)c.MemberwiseClone()));
        clone.components.ForEach(c => c.gameObject = clone);
        return clone;
    }
}

public class GameObject : Object
{
    // The loaded scene's objects, less destroyed ones and prefabs.
    public static readonly List<GameObject> scene = new();
    public string name, tag = "Untagged";
    public bool activeSelf = true;
    internal readonly List<Component> components = new();
    public readonly Transform transform;

    public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); scene.Add(this); }

    public bool activeInHierarchy => activeSelf && scene.Contains(this);
    /// <summary>
    /// Only sets the flag; Unity would also send OnEnable or OnDisable to the scripts.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string value) => tag == value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

    /// <summary>
    /// Unlike Unity, no Awake or OnEnable runs when a component is added.
    /// </summary>
    public T AddComponent<T>() where T : Component, new() { components.Add(new T { gameObject = this }); return (T)components[^1]; }
}

public class Component : Object { public GameObject gameObject; public Transform transform => gameObject.transform; }

public class Transform : Component { public Vector3 position; }

public class MonoBehaviour : Component
{
    internal bool started;

    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Rigidbody2D : Component { public Vector2 velocity; public float gravityScale = 1; }

public class Collider2D : Component
{
    public Vector2 size = new(1, 1), offset;
    public bool isTrigger;
    Vector3 center => transform.position + offset;
    internal float top => center.y + size.y / 2;

    internal bool Overlaps(Collider2D other) =>
        Math.Abs(center.x - other.center.x) * 2 < size.x + other.size.x &&
        Math.Abs(center.y - other.center.y) * 2 < size.y + other.size.y;
}

public record struct Vector2(float x, float y) { public static implicit operator Vector3(Vector2 v) => new(v.x, v.y); }

public record struct Vector3(float x, float y)
{
    public static Vector3 left => new(-1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d);
}

public struct Quaternion { public static Quaternion identity => default; }

public static class Random
{
    static readonly System.Random random = new();
    // The float form includes both ends; the int form leaves the upper bound out.
    public static float Range(float min, float max) => min + (max - min) * random.Next(0x1000001) / 0x1000000;
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time { public static float deltaTime; }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public enum KeyCode { Space, W }

public static class Input
{
    public static readonly HashSet<KeyCode> down = new(), up = new();
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetKeyUp(KeyCode key) => up.Contains(key);
}

// The host: a frame runs the scripts, then the physics step.
public static class Engine
{
    static HashSet<(Collider2D, Collider2D)> touching = new();

    static List<T> Live<T>() => GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToList();

    public static void Frame(float deltaTime)
    {
        if (SceneManager.pending is string name) SceneManager.LoadScene(name);
        SceneManager.pending = null;
        Time.deltaTime = deltaTime;
        foreach (var script in Live<MonoBehaviour>().Where(s => s.gameObject.activeInHierarchy))
        {
            if (!script.started) script.Send("Start");
            script.started = true;
            script.Send("Update");
        }
        Input.down.Clear();
        Input.up.Clear();

        var colliders = Live<Collider2D>();
        foreach (var body in Live<Rigidbody2D>())
        {
            var before = body.transform.position.y;
            body.velocity.y -= 9.81f * body.gravityScale * deltaTime;
            body.transform.position += (Vector3)body.velocity * deltaTime;
            // A solid box coming down onto a solid box lands on it (the margin is for rounding).
            foreach (var own in colliders.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
                foreach (var floor in colliders.Where(c => c.gameObject != body.gameObject && !c.isTrigger))
                    if (body.velocity.y <= 0 && own.Overlaps(floor) && before + own.offset.y - own.size.y / 2 >= floor.top - 0.01f)
                    {
                        body.transform.position.y = floor.top - own.offset.y + own.size.y / 2;
                        body.velocity.y = 0;
                    }
        }

        // Overlapping boxes of two objects, one with a body, either a trigger.
        var now = colliders.SelectMany((a, i) => colliders.Skip(i + 1).Where(b => a.gameObject != b.gameObject &&
            (a.isTrigger || b.isTrigger) && a.Overlaps(b) &&
            (a.gameObject.GetComponent<Rigidbody2D>() ?? b.gameObject.GetComponent<Rigidbody2D>()) != null).Select(b => (a, b))).ToHashSet();
        foreach (var (a, b) in touching.Except(now)) Tell(a, b, false);
        foreach (var (a, b) in now.Except(touching)) Tell(a, b, true);
        touching = now;
    }

    // Each live side's scripts get the other's collider; an enter needs both sides live.
    static void Tell(Collider2D a, Collider2D b, bool enter)
    {
        foreach (var (self, other) in new[] { (a, b), (b, a) })
            foreach (var script in self.gameObject.components.OfType<MonoBehaviour>())
                if (self.gameObject.activeInHierarchy && (!enter || other.gameObject.activeInHierarchy))
                    script.Send(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", other);
    }
}
