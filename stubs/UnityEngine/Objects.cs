// Stand-in for the Unity engine's objects, scripts, frame step and scene loading: only what src/
// and the start use. Scripts' messages are called by name, private ones too, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>An active copy of the original's object, its components' fields copied.</summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
    {
        var source = original.gameObject;
        var copy = new GameObject(source.name) { tag = source.tag };
        copy.components.Clear();
        foreach (var component in source.components)
            copy.components.Add(component.CloneTo(copy));
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return (T)copy.components[source.components.IndexOf(original)];
    }

    /// <summary>
    /// Removes the object at once and sends no OnDestroy, unlike Unity, which destroys it after the
    /// current Update loop.
    /// </summary>
    public static void DestroyObject(Object obj) => Engine.objects.Remove((GameObject)obj);
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    /// <summary>
    /// Sets only the flag and sends no OnEnable or OnDisable, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;

    public T GetComponentInParent<T>() =>
        GetComponent<T>() ?? (transform.parent == null ? default : transform.parent.GetComponentInParent<T>());

    /// <summary>The scripts look only for what their own object holds.</summary>
    public T GetComponentInChildren<T>() => GetComponent<T>();

    internal Component CloneTo(GameObject copy)
    {
        var clone = (Component)MemberwiseClone();
        clone.gameObject = copy;
        if (clone is MonoBehaviour script)
            script.started = false;
        return clone;
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent;
    public Vector3 eulerAngles => rotation.eulerAngles;

    public Vector3 up => new Vector3(-MathF.Sin(eulerAngles.z * MathF.PI / 180), MathF.Cos(eulerAngles.z * MathF.PI / 180), 0);

    /// <summary>
    /// The axis is ignored and the turn is always about z, unlike Unity, which turns about the
    /// given axis.
    /// </summary>
    public void RotateAround(Vector3 point, Vector3 axis, float angle)
    {
        float rad = angle * MathF.PI / 180, cos = MathF.Cos(rad), sin = MathF.Sin(rad);
        var d = position - point;
        position = point + new Vector3(d.x * cos - d.y * sin, d.x * sin + d.y * cos, d.z);
        rotation.eulerAngles.z += angle;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class SpriteRenderer : Behaviour { }

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            Engine.coroutines.Add(routine);
    }
}

public class WaitForSecondsRealtime
{
    internal readonly float until;
    public WaitForSecondsRealtime(float time) => until = Time.realtimeSinceStartup + time;
}

/// <summary>The engine's player loop: the start runs one frame per call of Frame.</summary>
public static class Engine
{
    public static readonly List<GameObject> objects = new();
    internal static readonly List<IEnumerator> coroutines = new();

    public static void Frame()
    {
        Time.Tick();
        var scripts = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (var script in scripts.Where(s => !s.started))
        {
            script.started = true;
            Send(script, "Start");
        }
        foreach (var script in scripts.Where(s => objects.Contains(s.gameObject)))
            Send(script, "Update");
        foreach (var routine in coroutines.ToList())
        {
            bool waiting = routine.Current is WaitForSecondsRealtime wait && Time.realtimeSinceStartup < wait.until;
            if (!waiting && !routine.MoveNext())
                coroutines.Remove(routine);
        }
        // Physics steps once per frame after Update and coroutines, while Unity steps it at fixed
        // intervals before Update.
        Physics2D.Step(Time.deltaTime);
    }

    internal static void Clear()
    {
        objects.Clear();
        coroutines.Clear();
        Physics2D.contacts.Clear();
    }

    internal static void Send(MonoBehaviour script, string message, params object[] args) =>
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(script, args);
}
