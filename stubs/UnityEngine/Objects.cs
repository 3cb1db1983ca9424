// Stand-in for the Unity engine: objects, components and transforms, with only the members that BubbleShooter and its host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public class RequireComponent : Attribute
{
    public RequireComponent(Type type, Type otherType = null)
    {
    }
}

public class Object
{
    public string name { get; set; }

    public static T FindObjectOfType<T>() where T : Object => Engine.Components<T>().FirstOrDefault();

    /// <summary>
    /// Unlike Unity, only the prefab's own components are copied, shallowly with MemberwiseClone,
    /// and its children are not cloned, so reference fields stay shared between the prefab and the
    /// copy.
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        GameObject prefab = (original as Component).gameObject;
        GameObject copy = new GameObject(prefab.name) { tag = prefab.tag };

        foreach (Component component in prefab.components.Where(c => !(c is Transform)))
        {
            copy.Add(component.Copy());
        }

        copy.transform.position = position;
        copy.transform.rotation = rotation;
        Engine.Add(copy);

        return copy.GetComponent<T>();
    }

    /// <summary>
    /// Unlike Unity, the object leaves the scene at once rather than at the end of the frame. A
    /// component passed here throws on the cast instead of being removed alone.
    /// </summary>
    public static void Destroy(Object obj) => Engine.Remove((GameObject) obj);
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();

    public GameObject(string name, params Type[] types)
    {
        this.name = name;

        foreach (Type type in types)
        {
            Add((Component) Activator.CreateInstance(type));
        }

        if (transform == null)
        {
            Add(new Transform());
        }
    }

    public Transform transform { get; private set; }
    public string tag { get; set; } = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

    public T AddComponent<T>() where T : Component, new() => (T) Add(new T());

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        List<MonoBehaviour> before = Engine.Live(this).ToList();
        activeSelf = value;
        List<MonoBehaviour> after = Engine.Live(this).ToList();

        before.Except(after).ToList().ForEach(Engine.Disable);
        after.Except(before).ToList().ForEach(Engine.Enable);
    }

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        transform = component as Transform ?? transform;

        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component Copy() => (Component) MemberwiseClone();
}

public class MonoBehaviour : Component
{
    internal bool awoken;
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

    public void StopAllCoroutines() => Engine.StopCoroutines(this);
}

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();

    public Transform parent { get; private set; }
    public int childCount => children.Count;
    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public void SetParent(Transform newParent)
    {
        Vector3 worldPosition = position;

        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);

        position = worldPosition;
    }

    public void Translate(Vector3 translation)
    {
        position += rotation * translation;
    }
}

public class RectTransform : Transform
{
}

public class Sprite : Object
{
}
