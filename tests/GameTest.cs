using System;
using UnityEngine;
using Xunit;

// The stand-in keeps one open scene in static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh run of the stand-in, and the host's part in short calls.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        UnityEngine.Random.InitState(7);
    }

    public void Dispose() { Host.Reset(); }

    // An object as a scene holds it, optionally under a parent and with a tag.
    protected static GameObject Obj(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    protected static T Add<T>(string name, Transform parent = null, string tag = "Untagged") where T : Component
    {
        return Obj(name, parent, tag).AddComponent<T>();
    }

    // A tap on what the camera shows at a world position: pressed for one frame, then released.
    protected static void Click(Camera camera, Vector3 world)
    {
        Input.mousePosition = camera.WorldToScreenPoint(world);
        Input.SetMouseButton(0, true);
        Host.Frame();
        Input.SetMouseButton(0, false);
        Host.Frame();
    }

    // One press of a virtual button (Action, Jump): held for one frame, then released.
    protected static void Press(string button)
    {
        Input.SetButton(button, true);
        Host.Frame();
        Input.SetButton(button, false);
        Host.Frame();
    }

    protected static void Enter(Component trigger, Component other) { trigger.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>()); }
    protected static void Stay(Component trigger, Component other) { trigger.gameObject.SendMessage("OnTriggerStay", other.GetComponent<Collider>()); }
    protected static void Exit(Component trigger, Component other) { trigger.gameObject.SendMessage("OnTriggerExit", other.GetComponent<Collider>()); }

    // The game's one sound player with its four sources, as the boot scene holds it; scene
    // managers call it from Awake, so it comes first.
    protected static SoundManager BuildSoundManager()
    {
        SoundManager.instance = null;
        SoundManager sm = Add<SoundManager>("SoundManager");
        sm.musicSource = sm.gameObject.AddComponent<AudioSource>();
        sm.ambienceSource = sm.gameObject.AddComponent<AudioSource>();
        sm.jingleSource = sm.gameObject.AddComponent<AudioSource>();
        sm.soundSource = sm.gameObject.AddComponent<AudioSource>();
        return sm;
    }

    protected static AudioClip Clip(string name, float seconds)
    {
        AudioClip clip = AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
        return clip;
    }
}
