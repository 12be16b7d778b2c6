using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example afresh for each test, with the game's statics and saved values as a new
/// run of the game has them.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Levels.Counter = 0;
        Store.counter = 1;
        ParkPoint.count = ParkPoint1.count = ParkPoint2.count = ParkPoint3.count = false;
        TrafficLight.count = TrafficLight1.count = TrafficLight2.count = TrafficLight3.count = false;
        TrafficLightGroup.fail = false;
        Drop_passenger.drop = false;
        Example.Start();
    }

    protected static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(Example.Command));
    }

    protected static GameObject Get(string name)
    {
        return Example.objects[name];
    }

    protected static bool Shown(string name)
    {
        return Get(name).activeInHierarchy;
    }

    protected static T Part<T>(string name) where T : Component
    {
        return Get(name).GetComponent<T>();
    }

    protected static string Text(string name)
    {
        return Part<UnityEngine.UI.Text>(name).text;
    }

    /// <summary>From the menu to the start of level n, as a player picks it.</summary>
    protected static void Level(int n)
    {
        Do("click Main.Play", "click Levels.Lvl" + n);
        if (n == 1)
            Do("click Levels.Ok");
        Do("wait 1");
    }

    protected static void EnterParkPoints()
    {
        Do("enter ParkPoint", "enter ParkPoint1", "enter ParkPoint2", "enter ParkPoint3");
    }
}
