// Stand-in for the Unity engine's 2D physics and tile maps: bodies of mass 1 under gravity and
// forces, solid boxes that don't enter each other, trigger enter and exit messages, unit cells.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Tilemaps;

namespace UnityEngine;

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    Vector2 force;

    public void AddForce(Vector2 force) => this.force += force;

    internal void Step(float dt)
    {
        velocity += (Physics2D.gravity * gravityScale + force) * dt;
        force = default;
        velocity.x = Move(new Vector3(velocity.x * dt, 0, 0)) ? velocity.x : 0;
        velocity.y = Move(new Vector3(0, velocity.y * dt, 0)) ? velocity.y : 0;
    }

    /// <summary>Undoes the move and answers false where a solid collider would enter another.</summary>
    bool Move(Vector3 step)
    {
        transform.position += step;
        var self = GetComponent<Collider2D>();
        if (self == null || self.isTrigger || !Physics2D.Colliders().Any(c => c != self && !c.isTrigger && c.Touches(self)))
            return true;
        // A blocked move is undone whole, unlike Unity, which stops the body at the contact
        // surface.
        transform.position -= step;
        return false;
    }
}

/// <summary>A box of the given size centred on its object.</summary>
public class Collider2D : Component
{
    /// <summary>
    /// This is a concrete box, whereas Unity's Collider2D is abstract and boxes come from
    /// BoxCollider2D.
    /// </summary>
    public Vector2 size = new Vector2(1, 1);
    public bool isTrigger;

    internal virtual bool Touches(Collider2D other)
    {
        if (other is TilemapCollider2D)
            return other.Touches(this);
        Vector3 a = transform.position, b = other.transform.position;
        return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
    }
}

public static class Physics2D
{
    public static Vector2 gravity = new Vector2(0, -9.81f);
    internal static HashSet<(Collider2D, Collider2D)> contacts = new();

    internal static List<Collider2D> Colliders() =>
        Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider2D>()).ToList();

    internal static void Step(float dt)
    {
        foreach (var body in Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody2D>()).ToList())
            body?.Step(dt);
        var colliders = Colliders();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                bool body = a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null;
                if ((a.isTrigger || b.isTrigger) && body && a.Touches(b))
                    now.Add((a, b));
            }
        var entered = now.Except(contacts).ToList();
        var exited = contacts.Except(now).ToList();
        contacts = now;
        Send(entered, "OnTriggerEnter2D");
        Send(exited, "OnTriggerExit2D");
    }

    static void Send(List<(Collider2D, Collider2D)> pairs, string message)
    {
        foreach (var (a, b) in pairs)
            foreach (var (to, other) in new[] { (a, b), (b, a) })
                foreach (var script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Engine.Send(script, message, other);
    }
}
