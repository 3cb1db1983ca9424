// Stand-in for the Unity engine: the host's loop (scene, frames, messages, coroutines, 2D physics), time, input and application.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    private static readonly List<GameObject> scene = new List<GameObject>();
    private static readonly List<Routine> routines = new List<Routine>();
    private static HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();

    // Loads a scene built in code: every active object is awakened and enabled, then its first frame runs the Starts.
    public static void Load(params GameObject[] roots)
    {
        scene.Clear();
        routines.Clear();
        Input.held.Clear();

        Add(roots);
        Frame(0);
    }

    // One frame of dt seconds: Start and Update, then physics, then the coroutines that wait.
    public static void Frame(float dt)
    {
        Time.deltaTime = dt * Time.timeScale;
        List<Routine> waiting = routines.ToList();
        List<MonoBehaviour> behaviours = Components<MonoBehaviour>().ToList();

        foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
        {
            behaviour.started = true;
            Send(behaviour, "Start");
        }

        foreach (MonoBehaviour behaviour in behaviours.Where(b => IsLive(b.gameObject)))
        {
            Send(behaviour, "Update");
        }

        // Bodies only move by their velocity, and the overlap test below checks every pair of live
        // circle colliders, with or without a Rigidbody2D. Unlike Unity, overlapping bodies are
        // never pushed apart, and only OnCollisionEnter2D is sent, with no stay or exit messages.
        foreach (Rigidbody2D body in Components<Rigidbody2D>())
        {
            body.transform.position += (Vector3) body.velocity * Time.deltaTime;
        }

        List<CircleCollider2D> colliders = Components<CircleCollider2D>().ToList();
        HashSet<(CircleCollider2D, CircleCollider2D)> touching = colliders
            .SelectMany((a, i) => colliders.Skip(i + 1).Where(b => Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                                           .Select(b => (a, b)))
            .ToHashSet();

        foreach ((CircleCollider2D a, CircleCollider2D b) in touching.Except(contacts).ToList())
        {
            Collide(a, b);
            Collide(b, a);
        }

        contacts = touching;

        foreach (Routine routine in waiting.Where(routines.Contains))
        {
            routine.Wait -= routine.Realtime ? dt : Time.deltaTime;

            if (routine.Wait <= 0)
            {
                Step(routine);
            }
        }

        Input.down.Clear();
    }

    internal static IEnumerable<T> Components<T>(IEnumerable<GameObject> objects = null) =>
        (objects ?? scene).Where(IsLive).SelectMany(o => o.components.OfType<T>());

    internal static IEnumerable<MonoBehaviour> Live(GameObject root) => Components<MonoBehaviour>(Tree(root));

    internal static void Add(params GameObject[] roots)
    {
        scene.AddRange(roots.SelectMany(Tree));
        roots.SelectMany(Live).ToList().ForEach(Enable);
    }

    internal static void Remove(GameObject root)
    {
        Live(root).ToList().ForEach(Disable);
        Tree(root).ToList().ForEach(o => scene.Remove(o));
        root.transform.SetParent(null);
    }

    internal static void Enable(MonoBehaviour behaviour)
    {
        if (!behaviour.awoken)
        {
            behaviour.awoken = true;
            Send(behaviour, "Awake");
        }

        Send(behaviour, "OnEnable");
    }

    internal static void Disable(MonoBehaviour behaviour)
    {
        Send(behaviour, "OnDisable");
        StopCoroutines(behaviour);
    }

    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
    {
        Routine routine = new Routine { Owner = owner, Body = body };
        routines.Add(routine);
        Step(routine);
    }

    internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.Owner == owner);

    private static void Step(Routine routine)
    {
        if (!routine.Body.MoveNext())
        {
            routines.Remove(routine);
            return;
        }

        routine.Wait = (routine.Body.Current as WaitForSeconds)?.seconds ?? 0;
        routine.Realtime = routine.Body.Current is WaitForSecondsRealtime;
    }

    private static IEnumerable<GameObject> Tree(GameObject root) =>
        root.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(root);

    private static bool IsLive(GameObject o) => scene.Contains(o) && o.activeInHierarchy;

    private static void Collide(Collider2D self, Collider2D other)
    {
        foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>())
        {
            Send(behaviour, "OnCollisionEnter2D", new Collision2D { collider = other });
        }
    }

    private static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
    {
        behaviour.GetType()
                 .GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                 ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    private class Routine
    {
        public MonoBehaviour Owner;
        public IEnumerator Body;
        public float Wait;
        public bool Realtime;
    }
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public class WaitForSecondsRealtime : WaitForSeconds
{
    public WaitForSecondsRealtime(float seconds) : base(seconds)
    {
    }
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float timeScale { get; set; } = 1;
}

public enum KeyCode
{
    Escape,
    R,
    Space,
    Mouse0,
    UpArrow,
    DownArrow,
    RightArrow,
    LeftArrow
}

public static class Input
{
    internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
    internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

    public static Vector3 mousePosition { get; set; }

    public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);

    /// <summary>
    /// Unlike Unity, the axis jumps straight to -1, 0 or 1 with no smoothing. Any name other than
    /// Horizontal reads the up and down arrows instead of failing for an unknown axis.
    /// </summary>
    public static float GetAxis(string axisName) => axisName == "Horizontal"
        ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow)
        : Axis(KeyCode.UpArrow, KeyCode.DownArrow);

    // The host's keys: a pressed key is down for the next frame only, a held one until it is released.
    public static void Press(KeyCode key) => down.Add(key);

    public static void Hold(KeyCode key) => held.Add(key);

    public static void Release(KeyCode key) => held.Remove(key);

    private static float Axis(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1 : 0) - (GetKey(negative) ? 1 : 0);
}

public static class Application
{
    public static bool quitRequested { get; private set; }

    /// <summary>
    /// Unlike Unity, this only sets the flag that Program's loop and Run check.
    /// </summary>
    public static void Quit() => quitRequested = true;
}
