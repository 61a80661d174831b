using System;
using System.IO;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in engine holds static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the engine anew and does the host's part for its own job.</summary>
public abstract class EngineTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected EngineTest()
    {
        PlayerLoop.Reset();
        Console.SetOut(log);
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>How often the printed output holds the text, such as an ad asked of ConsoliAds.</summary>
    protected int Printed(string text) => log.ToString().Split(text).Length - 1;

    /// <summary>The engine anew, with the level (and a stage key) saved.</summary>
    protected static void Restart(int levelNumber, string stageKey = null, int stage = 0)
    {
        PlayerLoop.Reset();
        PlayerPrefs.SetInt("levelNumber", levelNumber);
        if (stageKey != null)
            PlayerPrefs.SetInt(stageKey, stage);
    }

    /// <summary>The engine anew, with the level (and a stage key) saved, and FirstScene loaded.</summary>
    protected static FirstScene Load(int levelNumber, string stageKey = null, int stage = 0)
    {
        Restart(levelNumber, stageKey, stage);
        return FirstScene.Build();
    }

    protected static GameObject Make(string name, bool active = true, GameObject parent = null) => FirstScene.Make(name, parent, active);

    protected static GameObject[] Make(string name, int count, bool active) =>
        Enumerable.Range(0, count).Select(i => Make(name + i, active)).ToArray();

    /// <summary>A script on a new object, its fields filled in before the object goes active.</summary>
    protected static T Add<T>(string name, Action<T> fill = null) where T : Component
    {
        var made = Make(name, false);
        var script = made.AddComponent<T>();
        fill?.Invoke(script);
        made.SetActive(true);
        return script;
    }

    protected static bool[] Active(GameObject[] objects) => Array.ConvertAll(objects, o => o.activeSelf);

    protected static Collider Other(string name, string tag = "Untagged")
    {
        var other = Make(name);
        other.tag = tag;
        return other.AddComponent<Collider>();
    }

    /// <summary>Runs the frames around the moment the object should show, checking it shows only then.</summary>
    protected static void ShowsAfter(GameObject shown, float seconds)
    {
        PlayerLoop.Run(seconds - 0.25f);
        Assert.False(shown.activeSelf);
        PlayerLoop.Run(0.5f);
        Assert.True(shown.activeSelf);
    }

    protected static void Enter(Component target, Collider other) => target.gameObject.SendMessage("OnTriggerEnter", other);
    protected static void Exit(Component target, Collider other) => target.gameObject.SendMessage("OnTriggerExit", other);

    protected static GamePlayController Controller() => Add<GamePlayController>("GamePlay", c =>
    {
        c.level = new GameObject[0];
        c.objectiveTextPanel = Make("ObjectivePanel", false);
        c.objectiveText = Make("ObjectiveText").AddComponent<Text>();
    });

    /// <summary>A label object whose text sits two children deep, as the level load scripts expect.</summary>
    protected static GameObject Label(out Text text)
    {
        var label = Make("Label", false);
        text = Make("Counter", true, Make("Background", true, label)).AddComponent<Text>();
        return label;
    }

    /// <summary>A driven vehicle: Rigidbody, VehicleController and the input script that finds it.</summary>
    protected static CustomVehicleStandardInput Vehicle(string tag = "Untagged")
    {
        var vehicle = Make("Vehicle", false);
        vehicle.tag = tag;
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<VehicleController>();
        var input = vehicle.AddComponent<CustomVehicleStandardInput>();
        input.car1Renderer = vehicle.AddComponent<MeshRenderer>();
        vehicle.SetActive(true);
        return input;
    }
}
