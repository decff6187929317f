/*
 * Tests for the interaction spots: desk, key rack, key hook, supply closet, PC and reception
 * camera. Each checks which view camera is active, whether walking, input and the cursor are
 * handed back, and what the spot gives or takes. Leaving a zone by moving the player is tested as
 * well as leaving with E.
 */
using StarterAssets;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static Game;

public class PlacesTests
{
    /// <summary>
    /// `FindObjectsOfType` returns only components on active objects. Indexing the first assumes
    /// the player object is active, and the lookup fails if it is not.
    /// </summary>
    private static bool Walking => Object.FindObjectsOfType<FirstPersonController>()[0].enabled;
    private static bool InputOn => Object.FindObjectsOfType<PlayerInput>()[0].inputIsActive;

    [Fact]
    public void TheDeskViewTakesControlAndAClickTalksToTheGuest()
    {
        Start();
        Do("walk Front Desk", "key E");
        Assert.True(Shown("Desk Camera"));
        Assert.False(Shown("Player Camera"));
        // The desk view turns off input and walking, and frees and shows the cursor.
        Assert.False(InputOn || Walking);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));

        Do("click Guest");
        Assert.Equal(DeskGuest.guestName, Text("Speaker"));

        Do("key E");
        Assert.False(Shown("Desk Camera"));
        Assert.True(Shown("Player Camera") && InputOn && Walking);
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void TheKeyRackTakesAKeyRefusesAnotherAndTakesItBack()
    {
        Start();
        Do("walk Key Rack", "key E");
        Assert.True(Shown("Rack Camera"));

        Do("click Key 101");
        Assert.Equal(101, Hand.heldKeyRoomNumber);
        Assert.True(Shown("Player"));
        Assert.False(GameObject.Find("Key 101").GetComponent<MeshRenderer>().enabled);

        // While key 101 is held, clicking another key changes nothing.
        Do("click Key 102");
        Assert.Equal(101, Hand.heldKeyRoomNumber);
        Hand.ClearHand();
        // With key 102 in hand, clicking the empty 101 slot is refused.
        Do("click Key 102", "click Key 101");
        Assert.True(Logged("You aren't holding key #101!"));

        // Clicking 102's own slot returns the key: the hand shows -1 and the key's mesh is drawn
        // again.
        Do("click Key 102");
        Assert.Equal(-1, Hand.heldKeyRoomNumber);
        Assert.True(GameObject.Find("Key 102").GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void TheKeyHookHandsOverItsKey()
    {
        Start();
        // The hook hands key 105 over on E, without a click.
        Do("walk Key Hook", "key E");
        Assert.Equal(105, Hand.heldKeyRoomNumber);
    }

    [Fact]
    public void TheClosetHandsOutOneSupplyAtATime()
    {
        Start();
        Do("walk Supply Closet", "key E");
        Assert.True(Shown("Closet Camera"));
        SupplyItem soap = GameObject.Find("Soap 1").GetComponent<SupplyItem>();
        soap.SetPossessedState(true);
        Assert.Equal("Soap (possessed)", soap.GetComponent<MeshRenderer>().material.name);

        // The first click takes the soap and hides its object, and the second click is refused.
        // Soap stock drops from 5 to 4 while towels stay at 5.
        Do("click Soap 1", "click Towel 1");
        Assert.Equal(("Soap", true), (Hand.heldItemName, Hand.isHeldItemPossessed));
        Assert.False(Shown("Soap 1"));
        Assert.True(Logged("Hands are full!"));
        Assert.Equal((4, 5), (SupplyManager.Instance.GetStock("Soap"), SupplyManager.Instance.GetStock("Towel")));

        Hand.ClearHand();
        // Emptying the first supply entry makes the towel refuse, so that entry holds the towels.
        SupplyManager.Instance.supplies[0].currentStock = 0;
        Do("click Towel 1");
        Assert.True(Logged("No Towel left in stock!"));
        Assert.Equal("", Hand.heldItemName);
    }

    [Fact]
    public void ThePcViewShowsTheHotelAndGivesControlBack()
    {
        Start();
        CheckIn(104);
        // The final one-second wait lets the camera reach the PC view point before the screen
        // texts are read.
        Do("walk Supply Closet", "key E", "click Pillow 1", "key E", "walk PC", "key E", "wait 1");

        Assert.Equal(GameObject.Find("PC View Point").transform.position, Camera.main.transform.position);
        Assert.Contains("(Room 104)", Text("Guests"));
        // One room of five is taken by the check-in into room 104, and one pillow was taken from
        // the closet.
        Assert.Contains("VACANT ROOMS:</b> 4/5", Text("Rooms"));
        Assert.Contains("Room 104: <color=red>OCCUPIED", Text("Rooms"));
        Assert.Contains("Pillows: 4", Text("Supplies"));
        Assert.Contains("$50 / $200", Text("Quota"));
        Assert.False(Walking);

        Do("key E", "wait 1");
        Assert.False(Shown("PC Screen"));
        // After leaving, the camera comes back to within 0.001 of the player's eye point.
        Assert.True(Vector3.Distance(new Vector3(40f, 1.6f, 0f), Camera.main.transform.position) < 0.001f);
        Assert.True(Walking && InputOn);
    }

    [Fact]
    public void PurchasesPayAndRestockUnlessFullOrShortOfMoney()
    {
        Start();
        // A towel is taken first so the stock is not full. The money at that point is too little
        // for a towel.
        Do("walk Supply Closet", "key E", "click Towel 1", "key E", "walk PC", "key E", "wait 1", "button Buy Towel");
        Assert.True(Logged("Not enough money to buy a Towel!"));

        FrontDeskManager.Instance.currentMoney = 100;
        Do("button Buy Towel");
        // Money goes from 100 to 85, so a towel costs 15. Stock returns to 5 and `Towel 1` is
        // active again.
        Assert.Equal(85, Money);
        Assert.Contains("Towels: 5", Text("Supplies"));
        Assert.True(GameObject.Find("Towel 1") != null);
        Do("button Buy Towel");
        Assert.True(Logged("Towel stock is already full!"));

        Do("button Buy Soul");
        Assert.True(Logged("Soul bar is already full!"));
        SoulManager.Instance.currentSoul = 50f;
        Do("button Buy Soul");
        // Soul from 50 to 75 costs 50, taking money from 85 to 35. A second purchase is then
        // refused and soul stays at 75.
        Assert.Equal((35, 75f), (Money, SoulManager.Instance.currentSoul));
        Do("button Buy Soul");
        Assert.True(Logged("Not enough money to buy soul!"));
        Assert.Equal(75f, SoulManager.Instance.currentSoul);
    }

    [Fact]
    public void TheReceptionCameraTogglesAndLeavingTheZoneSwitchesBack()
    {
        Start();
        Do("walk Reception", "key E");
        Assert.True(Shown("Reception Camera"));
        Assert.False(Shown("Player Camera") || Walking);

        Do("key E");
        Assert.True(Shown("Player Camera") && Walking);

        Do("key E");
        // Moving the player into the lobby leaves the reception zone. The next frames switch back
        // to the player's camera.
        GameObject.Find("Player").transform.position = Scenes.Places["Lobby"];
        Do("wait 0.1");
        Assert.False(Shown("Reception Camera"));
        Assert.True(Shown("Player Camera") && Walking);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void LeavingTheClosetOrRackZoneGivesControlBack()
    {
        foreach (string place in new[] { "Supply Closet", "Key Rack" })
        {
            Start();
            Do($"walk {place}", "key E");
            GameObject.Find("Player").transform.position = Scenes.Places["Lobby"];
            Do("wait 0.1");
            Assert.True(Shown("Player Camera") && Walking && InputOn && Cursor.lockState == CursorLockMode.Locked);
            // Entering the spot again still switches to its view, so leaving did not break it.
            Do($"walk {place}", "key E");
            Assert.False(Shown("Player Camera"));
        }
    }
}
