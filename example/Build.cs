/*
 * Creates GameObjects and wires components the way the editor would, for the scene and prefab
 * builders. Obj is the base of every UI helper here: it names the object, sets a tag only when one
 * is given and parents it without keeping its world position. Button and the Pointer entries
 * attach a callback only when one is passed. Sprites and Clips build arrays of n assets named by
 * appending the index, so Sprites("ship", 6) gives ship0 to ship5.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Small helpers the scene and prefab builders share: what the Unity editor would lay out by hand.
static class Build
{
    public static GameObject Obj(string name, Transform parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        // With worldPositionStays false the child keeps the local position it already has rather
        // than being moved to hold its world placement; with no parent it stays at the scene root.
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject Prefab(string name, string tag = null)
    {
        var go = Engine.Prefab(name);
        if (tag != null) go.tag = tag;
        return go;
    }

    public static Text Text(string name, Transform parent, string text = "", string tag = null)
    {
        var t = Obj(name, parent, tag).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, string tag = null)
    {
        return Obj(name, parent, tag).AddComponent<Image>();
    }

    // a button with an Image and a child label (named after the button, so names stay unique), as Unity's UI menu makes it
    public static Button Button(string name, Transform parent, UnityAction click = null, string label = "")
    {
        var go = Obj(name, parent);
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        Text(name + "Text", go.transform, label);
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    public static Slider Slider(string name, Transform parent, float max = 1)
    {
        var s = Obj(name, parent).AddComponent<Slider>();
        s.maxValue = max;
        return s;
    }

    // pointer-down / pointer-up entries on an EventTrigger
    public static EventTrigger Pointer(GameObject go, UnityAction down, UnityAction up)
    {
        var trigger = go.AddComponent<EventTrigger>();
        Entry(trigger, EventTriggerType.PointerDown, down);
        Entry(trigger, EventTriggerType.PointerUp, up);
        return trigger;
    }

    static void Entry(EventTrigger trigger, EventTriggerType type, UnityAction action)
    {
        // A null action adds no entry at all, so Pointer can leave out either the down or the up
        // handler.
        if (action == null) return;
        var entry = new EventTrigger.Entry { eventID = type };
        // The lambda drops the BaseEventData argument so a parameterless UnityAction can serve as
        // the callback.
        entry.callback.AddListener(_ => action());
        trigger.triggers.Add(entry);
    }

    public static BoxCollider2D Box(GameObject go, float w, float h)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        return box;
    }

    public static Rigidbody2D Body(GameObject go)
    {
        return go.AddComponent<Rigidbody2D>();
    }

    public static Sprite[] Sprites(string name, int n)
    {
        var sprites = new Sprite[n];
        for (int i = 0; i < n; i++) sprites[i] = new Sprite(name + i);
        return sprites;
    }

    public static AudioClip[] Clips(string name, int n, float length = 1)
    {
        var clips = new AudioClip[n];
        for (int i = 0; i < n; i++) clips[i] = new AudioClip(name + i, length);
        return clips;
    }
}
