// Helpers the level builders use to lay out what a scene would hold: named, tagged objects, widgets,
// colliders, prefabs, and the calls a scene wires in the inspector (a button's click, a slider's change).
using System.Collections.Generic;
using UnityEngine;

public static class Scene
{
    /// <summary>What the inspector wires to an object's click or change: target object and method.</summary>
    public static readonly Dictionary<GameObject, List<KeyValuePair<GameObject, string>>> Wires = new Dictionary<GameObject, List<KeyValuePair<GameObject, string>>>();

    public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (tag != null) go.tag = tag;
        if (!active) go.SetActive(false);
        return go;
    }

    public static GameObject At(GameObject go, float x, float y, float z) { go.transform.localPosition = new Vector3(x, y, z); return go; }

    public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    public static UILabel Label(string name, GameObject parent, string text = "") { var l = Obj(name, parent).AddComponent<UILabel>(); l.text = text; return l; }

    public static UISprite Sprite(string name, GameObject parent, string spriteName = "") { var s = Obj(name, parent).AddComponent<UISprite>(); s.spriteName = spriteName; return s; }

    /// <summary>A clickable widget: a collider (NGUI clicks need one), a UIButton, a sprite and its click sound.</summary>
    public static GameObject Button(string name, GameObject parent, string tag = null)
    {
        var go = Obj(name, parent, tag);
        go.AddComponent<BoxCollider>();
        go.AddComponent<UIButton>();
        go.AddComponent<UISprite>();
        go.AddComponent<UIPlaySound>();
        return go;
    }

    /// <summary>A blank sound: an AudioSource on its own object.</summary>
    public static AudioSource Sound(string name, GameObject parent = null) { return Obj(name, parent).AddComponent<AudioSource>(); }

    /// <summary>A trigger body: a collider of the given radius, and a Rigidbody when asked.</summary>
    public static Collider Body(GameObject go, float radius = 0.5f, bool rigidbody = false)
    {
        var c = go.AddComponent<BoxCollider>();
        c.radius = radius;
        if (rigidbody) go.AddComponent<Rigidbody>().useGravity = false;
        return c;
    }

    /// <summary>Takes the object out of the running level: it is kept only to be instantiated.</summary>
    public static GameObject Prefab(GameObject go) { return Engine.Prefab(go); }

    /// <summary>Wires source's click (or a slider's change) to a method of target, as the inspector does.</summary>
    public static void Wire(GameObject source, GameObject target, string method)
    {
        List<KeyValuePair<GameObject, string>> list;
        if (!Wires.TryGetValue(source, out list)) Wires[source] = list = new List<KeyValuePair<GameObject, string>>();
        list.Add(new KeyValuePair<GameObject, string>(target, method));
    }
}

/// <summary>An animation clip a scene plays on its object, with an event at the clip's end: once the clip
/// has played (length seconds), the engine sends the event's message to the object.</summary>
public class ClipEvent : MonoBehaviour
{
    public float length = 1f;
    public string message;

    void Start() { Invoke("End", length); }

    void End() { SendMessage(message); }
}
