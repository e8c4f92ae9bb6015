using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game keeps its state in statics, so each test starts from the starting values, an empty host
/// with the scenes registered, and a save folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly List<(FieldInfo, object)> start = typeof(Coin).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToList();

    protected GameTest()
    {
        Relaunch();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    /// <summary>As if the game were started again: the save folder stays.</summary>
    protected static void Relaunch()
    {
        foreach (var (field, value) in start) field.SetValue(null, value);
        Host.Reset();
        UnityEngine.Random.InitState(1);
        Scenes.Register();
    }

    public void Dispose() { Directory.Delete(Application.persistentDataPath, true); }

    protected static void Send(string message, Component target, GameObject other)
    {
        target.gameObject.SendMessage(message, other.GetComponent<Collider2D>());
    }
    protected static void Enter(Component target, GameObject other) { Send("OnTriggerEnter2D", target, other); }
    protected static void Exit(Component target, GameObject other) { Send("OnTriggerExit2D", target, other); }
    protected static List<AudioClip> Played(Component c) { return c.GetComponent<AudioSource>().played; }
    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>The level scene with its player.</summary>
    protected static GameObject StartLevel()
    {
        Host.Load(Scenes.Level);
        Host.Frame();
        return GameObject.Find("Player");
    }

    /// <summary>A scene object with a script and a box collider, tagged.</summary>
    protected static T Thing<T>(string tag = "Untagged", float x = 0, float y = 0) where T : Component
    {
        var t = Scenes.Script<T>(typeof(T).Name, typeof(BoxCollider2D));
        t.tag = tag;
        t.transform.position = new Vector3(x, y, 0);
        return t;
    }

    /// <summary>HeartUI with the ten hearts it finds by name.</summary>
    protected static GameObject[] Hearts()
    {
        Scenes.Obj("Hearts", typeof(HeartUI)).GetComponent<HeartUI>().Health = new GameObject[10];
        return Enumerable.Range(0, 10).Select(i => Scenes.Obj("Health" + i, typeof(UnityEngine.UI.Image))).ToArray();
    }

    protected static GameObject Tagged(string tag, float x = 0, float y = 0)
    {
        return Thing<Rigidbody2D>(tag, x, y).gameObject;
    }
}
