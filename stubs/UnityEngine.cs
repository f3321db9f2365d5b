// Stand-in for the Unity engine, with the frames it runs.
global using Vector3 = System.Numerics.Vector3;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static List<GameObject> objects = new();
    static List<(float at, System.Action go)> waiting = new();
    static HashSet<Component> started = new();
    static float now;

    public static void Step(float dt)
    {
        Time.deltaTime = dt;
        now += dt;
        var live = objects.Where(o => o && o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        live.Where(started.Add).ToList().ForEach(b => Call(b, "Start"));
        // Unlike Unity, Update runs here even on behaviours whose enabled is false; only inactive
        // or destroyed objects are skipped.
        live.Where(b => b.gameObject && b.gameObject.activeSelf).ToList().ForEach(b => Call(b, "Update"));
        waiting.Where(w => w.at <= now).ToList().ForEach(w => { waiting.Remove(w); w.go(); });
        objects.RemoveAll(o => !o);
        Input.last = new(Input.held);
    }

    internal static void After(float t, System.Action go) => waiting.Add((now + t, go));
    internal static void Call(Component c, string method, params object[] args) =>
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
}

public class Object
{
    public string name;
    bool destroyed;

    public static implicit operator bool(Object o) => o is not null && !o.destroyed;

    public static void Destroy(Object obj, float t = 0)
    {
        Engine.After(t, () => obj.destroyed = true);
        // A zero delay marks the object destroyed at once, so it tests false immediately; Unity
        // waits until the end of the frame.
        obj.destroyed |= t == 0;
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy keeps the original's name and is always active, unlike Unity, which appends
        // "(Clone)" and keeps the active state; components are shallow copies.
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.components.AddRange(original.components.Skip(1).Select(c => (Component)c.MemberwiseClone()));
        copy.components.ForEach(c => c.gameObject = copy);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }
}

public class GameObject : Object
{
    internal List<Component> components = new();
    public string tag = "Untagged";
    public bool activeSelf = true;

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public Transform transform => GetComponent<Transform>();
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string value) => tag == value;
    public void SendMessage(string method, object value) => components.ToList().ForEach(c => Engine.Call(c, method, value));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(System.Collections.IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Engine.After(((WaitForSeconds)routine.Current).seconds, () => StartCoroutine(routine));
        }
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public List<Transform> children = new();

    public Vector3 forward => rotation.forward;
    public Transform GetChild(int index) => children[index];
    public void LookAt(Transform target) => rotation.forward = Vector3.Normalize(target.position - position);
}

public static class Vector3Extensions
{
    extension(Vector3)
    {
        public static Vector3 one => Vector3.One;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) =>
            Vector3.Distance(current, target) <= maxDistanceDelta ? target : current + Vector3.Normalize(target - current) * maxDistanceDelta;
    }
}

public record struct Quaternion(Vector3 forward) { public static Quaternion identity => new(Vector3.UnitZ); }

public static class Time { public static float deltaTime; }

public static class Debug { public static void LogError(object message) => System.Console.WriteLine(message); }

public enum KeyCode { R }

public static class Input
{
    public static HashSet<KeyCode> held = new(), last = new();
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
}

public class Collider : Component { }
public class AudioClip : Object { }
public class Canvas : Behaviour { }
public class HideInInspector : System.Attribute { }

public class Collision { public GameObject gameObject; }

public class Rigidbody : Component
{
    public Vector3 velocity;
    /// <summary>
    /// Adds the force straight to velocity; Unity's default force mode scales it by mass and the
    /// physics step.
    /// </summary>
    public void AddForce(Vector3 force) => velocity += force;
}

public class Animator : Component
{
    public Dictionary<string, bool> bools = new();
    public string state;
    public void SetBool(string name, bool value) => bools[name] = value;
    public void Play(string stateName) => state = stateName;
}

public class AudioSource : Component
{
    public AudioClip played;
    public void PlayOneShot(AudioClip clip, float volumeScale) => played = clip;
}

public record WaitForSeconds(float seconds);
