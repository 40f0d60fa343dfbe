// A plain stand-in for the Unity engine, which is not on these machines and is not rebuilt: only the members that
// the game's scripts call, and the little frame, contact and gravity work that lets them run. Engine is the stand-in's
// own: it holds the running scene and plays frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector3(float x, float y, float z) {
    public static readonly Vector3 one = new(1, 1, 1), down = new(0, -1, 0), forward = new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
}
public struct Quaternion { public static Quaternion identity; }
public record struct Color(float r, float g, float b) {
    public static readonly Color white = new(1, 1, 1), red = new(1, 0, 0), green = new(0, 1, 0), blue = new(0, 0, 1), yellow = new(1, 1, 0);
}
public enum KeyCode { A, D, I, O, P, S, U, W, Space }

public class Object {
    public string name;
    /// <summary>
    /// Unlike Unity, this ignores the rotation and works only when the original is a GameObject;
    /// components are copied shallowly, so reference fields of the clone still point at the
    /// original's objects.
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
        var o = original as GameObject;
        var g = new GameObject(o.name + "(Clone)") { tag = o.tag };
        g.components = o.components.Select(c => c.Copy(g)).ToList();
        g.transform = g.GetComponent<Transform>();
        g.transform.position = position;
        g.transform.parent = parent;
        return g as T;
    }
    public static void Destroy(Object o) => Engine.gone.Add(o as GameObject);
}
public class Sprite : Object { }
public class Material : Object { }

public class GameObject : Object {
    public string tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new();
    // A prefab is kept out of the running scene.
    public GameObject(string name, bool prefab = false) {
        this.name = name;
        transform = AddComponent<Transform>();
        if (!prefab) Engine.objects.Add(this);
    }
    public T AddComponent<T>() where T : Component, new() {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string t) => tag == t;
    public void SendMessage(string method, object value = null) {
        if (!components.Any(c => c.Find(method) != null)) Console.Error.WriteLine($"SendMessage {method} has no receiver!");
        Broadcast(method, value);
    }
    internal void Broadcast(string method, object value = null) { foreach (var c in components.ToList()) c.Call(method, value); }
    /// <summary>
    /// Null when no object has the tag, as in Unity, but an undefined tag also gives null here,
    /// where Unity throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string t) => Engine.objects.FirstOrDefault(o => o.CompareTag(t));
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal MethodInfo Find(string m) => GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    internal object Call(string m, object value = null) {
        var f = Find(m);
        return f?.Invoke(this, f.GetParameters().Length == 0 ? null : new[] { value });
    }
    internal Component Copy(GameObject g) {
        var c = (Component)MemberwiseClone();
        c.gameObject = g;
        return c;
    }
}
public class Transform : Component {
    public Vector3 position, localScale = Vector3.one;
    /// <summary>
    /// Setting parent here only records it: the child never moves with the parent, unlike in Unity.
    /// </summary>
    public Transform parent;
    public void Translate(Vector3 v) => position += v;
    public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
}
public class MonoBehaviour : Component {
    internal bool started;
    public static void print(object message) => Console.WriteLine(message);
    public void StartCoroutine(string method, object value) {
        var e = (IEnumerator)Call(method, value);
        // Every routine is resumed once a frame whatever it yields, so a WaitForSeconds would not
        // delay it as it does in Unity.
        if (e.MoveNext()) Engine.routines.Add((this, e));
    }
}
public class SpriteRenderer : Component { public Sprite sprite; }
public class MeshRenderer : Component { public Material material; }
// Every collider is taken as the box that its scale spans around its position.
public class Collider : Component { public bool enabled = true, isTrigger; }
public class SphereCollider : Collider { }
public class Rigidbody : Component { public Vector3 velocity; }
public class Collision { public GameObject gameObject; }

public static class Input {
    static KeyCode[] held = { };
    static bool pressed;
    internal static void Hold(KeyCode[] keys, bool first) { held = keys; pressed = first; }
    public static bool GetKey(KeyCode k) => held.Contains(k);
    public static bool GetKeyDown(KeyCode k) => pressed && GetKey(k);
    /// <summary>
    /// The axis name is ignored: W gives 1, S gives -1, both or neither give 0, with none of the
    /// smoothing Unity applies to its named axes.
    /// </summary>
    public static float GetAxis(string axis) => (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
}
/// <summary>
/// A fixed sixtieth of a second, where Unity measures each frame's real time.
/// </summary>
public static class Time { public static float deltaTime = 1f / 60; }
public static class Physics { public static Vector3 gravity = new(0, -9.81f, 0); }
public static class Random {
    static readonly System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Engine {
    public static List<GameObject> objects = new();
    public static int frame;
    internal static HashSet<GameObject> gone = new();
    internal static List<(MonoBehaviour, IEnumerator)> routines = new();
    internal static bool reload;
    static HashSet<(Collider, Collider)> touching = new();
    static Action layout;

    public static void Load(Action scene) {
        layout = scene;
        reload = false;
        objects.Clear(); gone.Clear(); routines.Clear(); touching.Clear();
        scene();
    }
    // Plays frames with the keys held, pressed in the first of them.
    public static void Run(int frames, params KeyCode[] keys) {
        for (int i = 0; i < frames; i++) {
            Input.Hold(keys, i == 0);
            Frame();
        }
    }
    static void Frame() {
        frame++;
        Bodies();
        var all = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (var b in all.Where(b => !b.started)) { b.started = true; b.Call("Start"); }
        foreach (var b in all) b.Call("Update");
        foreach (var r in routines.ToList()) if (!r.Item2.MoveNext()) routines.Remove(r);
        objects.RemoveAll(gone.Contains);
        gone.Clear();
        if (reload) Load(layout);
    }
    static bool Touch(Transform a, Transform b) {
        Vector3 d = a.position - b.position, s = (a.localScale + b.localScale) * .5f;
        return Math.Abs(d.x) <= s.x && Math.Abs(d.y) <= s.y && Math.Abs(d.z) <= s.z;
    }
    // Gravity pulls each rigidbody, and a solid collider beneath it stops it; then the contacts of the frame.
    static void Bodies() {
        var all = objects.SelectMany(o => o.components).ToList();
        var cs = all.OfType<Collider>().Where(c => c.enabled).ToList();
        foreach (var rb in all.OfType<Rigidbody>()) {
            var t = rb.transform;
            rb.velocity += Physics.gravity * Time.deltaTime;
            t.position += rb.velocity * Time.deltaTime;
            foreach (var c in cs.Where(c => !c.isTrigger && c.gameObject != rb.gameObject && Touch(t, c.transform) && t.position.y > c.transform.position.y)) {
                t.position = t.position with { y = c.transform.position.y + (c.transform.localScale.y + t.localScale.y) / 2 };
                rb.velocity = default;
            }
        }
        var moving = cs.Where(c => c.isTrigger || c.GetComponent<Rigidbody>() != null).ToHashSet();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < cs.Count; i++)
            for (int j = i + 1; j < cs.Count; j++) {
                Collider a = cs[i], b = cs[j];
                if (!moving.Contains(a) && !moving.Contains(b) || !Touch(a.transform, b.transform)) continue;
                now.Add((a, b));
                bool enter = !touching.Contains((a, b));
                if (a.isTrigger || b.isTrigger) {
                    if (enter) { a.gameObject.Broadcast("OnTriggerEnter", b); b.gameObject.Broadcast("OnTriggerEnter", a); }
                    continue;
                }
                foreach (var m in enter ? new[] { "OnCollisionEnter", "OnCollisionStay" } : new[] { "OnCollisionStay" }) Contact(m, a, b);
            }
        foreach (var (a, b) in touching.Except(now)) if (!a.isTrigger && !b.isTrigger) Contact("OnCollisionExit", a, b);
        touching = now;
    }
    static void Contact(string m, Collider a, Collider b) {
        a.gameObject.Broadcast(m, new Collision { gameObject = b.gameObject });
        b.gameObject.Broadcast(m, new Collision { gameObject = a.gameObject });
    }
}
