using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game as its start does: the scenes of example/, driven by the host's typed commands.</summary>
public static class Game
{
    static Game() => Scenes.Register();

    /// <summary>Presses Play in the main menu; with this seed a guest arrives on the first day.</summary>
    public static void Start(int seed = 1)
    {
        Random.InitState(seed);
        Time.timeScale = 1f;
        Engine.Log.Clear();
        Engine.Load("Main Menu");
        Do("button Play");
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    /// <summary>Checks the guest at the desk into the room with a key from the rack, and comes back from the desk view.</summary>
    public static Guest CheckIn(int room = 101)
    {
        Guest guest = DeskGuest;
        Do("walk Key Rack", "key E", $"click Key {room}", "key E", "walk Front Desk", "key E", "click Guest", "key E");
        return guest;
    }

    public static Guest DeskGuest => FrontDeskManager.Instance.activeDeskGuest;
    public static PlayerInventory Hand => PlayerInventory.Instance;
    public static int Money => FrontDeskManager.Instance.currentMoney;
    public static string Text(string name) => GameObject.Find(name).GetComponent<TMP_Text>().text;
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static bool Logged(string part) => Engine.Log.Any(line => line.Contains(part));
}
