// Stand-in for the Unity engine: vectors, rotations about Z, random points, the orthographic camera and 2D physics.
using System;
using System.Linq;

namespace UnityEngine;

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public Vector2 normalized => ((Vector3) this).normalized;

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

// Every rotation in the game is about Z, so a rotation is kept as that angle in degrees.
public struct Quaternion
{
    private readonly float angle;

    private Quaternion(float angle)
    {
        this.angle = angle;
    }

    public static Quaternion identity => new Quaternion(0);
    public Vector3 eulerAngles => new Vector3(0, 0, (angle % 360 + 360) % 360);

    /// <summary>
    /// Unlike Unity, the x and y angles are dropped and only z is kept.
    /// </summary>
    public static Quaternion Euler(Vector3 euler) => new Quaternion(euler.z);

    public static Quaternion Inverse(Quaternion rotation) => new Quaternion(-rotation.angle);

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.angle + b.angle);

    public static Vector3 operator *(Quaternion rotation, Vector3 v)
    {
        float radians = rotation.angle * MathF.PI / 180;
        float cos = MathF.Cos(radians);
        float sin = MathF.Sin(radians);

        return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
    }
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;

    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public static class Random
{
    private static readonly System.Random random = new System.Random();

    public static Vector2 insideUnitCircle
    {
        get
        {
            float angle = random.NextSingle() * 2 * MathF.PI;

            return new Vector2(MathF.Cos(angle), MathF.Sin(angle)) * MathF.Sqrt(random.NextSingle());
        }
    }
}

// An orthographic camera on a screen of 800 x 600 pixels.
public class Camera : Component
{
    public float orthographicSize { get; set; } = 5;

    public static Camera main => Engine.Components<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        Vector3 offset = position - transform.position;
        float pixelsPerUnit = 300 / orthographicSize;

        return new Vector3(400 + offset.x * pixelsPerUnit, 300 + offset.y * pixelsPerUnit, offset.z);
    }
}

public enum ForceMode2D
{
    Impulse
}

public class Rigidbody2D : Component
{
    public Vector2 velocity { get; set; }

    // An impulse on a body of mass 1.
    public void AddForce(Vector2 force, ForceMode2D mode)
    {
        velocity += force;
    }
}

public class Collider2D : Component
{
}

public class CircleCollider2D : Collider2D
{
    public float radius { get; set; } = 0.5f;
}

public class Collision2D
{
    public Collider2D collider { get; internal set; }
}
