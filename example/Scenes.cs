// Part of the host's stand-in: the two scenes, built in code as the scene files would hold them.
// Art and sound are blank named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using StarterAssets;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Where the player stands for each place of `walk PLACE`; every place but the lobby is a zone.</summary>
    public static readonly Dictionary<string, Vector3> Places = new Dictionary<string, Vector3>
    {
        ["Lobby"] = new Vector3(0f, 1f, 0f),
        ["Front Desk"] = new Vector3(10f, 1f, 0f),
        ["Key Rack"] = new Vector3(20f, 1f, 0f),
        ["Supply Closet"] = new Vector3(30f, 1f, 0f),
        ["PC"] = new Vector3(40f, 1f, 0f),
        ["Reception"] = new Vector3(50f, 1f, 0f),
        ["Key Hook"] = new Vector3(60f, 1f, 0f),
    };

    public static void Register()
    {
        // The names must match the strings passed to Engine.Load and to scene loads.
        Engine.RegisterScene("Main Menu", MainMenuScene);
        Engine.RegisterScene("Game Scene", GameScene);
    }

    private static void MainMenuScene()
    {
        MainMenu menu = Make("Menu").AddComponent<MainMenu>();
        // Each button calls the menu's method straight from its click event.
        Button("Play", menu.gameObject, menu.PlayClick);
        Button("Quit", menu.gameObject, menu.Quit);
    }

    private static void GameScene()
    {
        // The HUD is the parent of all screen widgets, so the screen dump finds them under one
        // root.
        GameObject hud = Make("HUD");

        // The player: body, hands, input, walking, and the walking camera as a child.
        GameObject player = Make("Player", Places["Lobby"]);
        // The "Player" tag is set before any script starts.
        player.tag = "Player";
        Box(player, new Vector3(1f, 2f, 1f));
        player.AddComponent<PlayerInventory>();
        PlayerInput input = player.AddComponent<PlayerInput>();
        FirstPersonController walker = player.AddComponent<FirstPersonController>();
        // The camera sits 0.6 above the body's centre, at (0, 1.6, 0) in the lobby, and, being a
        // child, follows the player.
        GameObject eye = Make("Player Camera", Places["Lobby"] + new Vector3(0f, 0.6f, 0f), player);
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>();

        DayTimeManager clock = Make("Day Time Manager").AddComponent<DayTimeManager>();
        clock.dayText = Text("Day", hud);
        clock.timeText = Text("Time", hud);
        clock.shiftStatusText = Text("Desk Status", hud);

        SoulManager soul = Make("Soul Manager").AddComponent<SoulManager>();
        // Screen parts are handed straight to the managers' fields rather than found at run time.
        soul.soulSlider = Make("Soul Bar", parent: hud).AddComponent<Slider>();
        soul.soulText = Text("Soul", hud);
        soul.gameOverPanel = Make("Game Over Panel", parent: hud);
        Text("Game Over", soul.gameOverPanel, "GAME OVER");

        DialogueManager dialogue = Make("Dialogue Manager").AddComponent<DialogueManager>();
        dialogue.dialoguePanel = Make("Dialogue Panel", parent: hud);
        dialogue.speakerNameText = Text("Speaker", dialogue.dialoguePanel);
        dialogue.dialogueBodyText = Text("Line", dialogue.dialoguePanel);

        PauseMenu pause = Make("Pause Menu").AddComponent<PauseMenu>();
        pause.container = Make("Pause Panel", parent: hud);
        // The pause panel starts hidden, so its buttons don't show until the game is paused.
        pause.container.SetActive(false);
        Button("Resume", pause.container, pause.ResumeButton);
        Button("Main Menu", pause.container, pause.MainMenuButton);

        // Five empty rooms, one for each key hook numbered 101 to 105 below.
        Make("Room Manager").AddComponent<RoomManager>().rooms = Enumerable.Range(0, 5).Select(_ => new Room()).ToArray();
        Make("Audio Manager").AddComponent<AudioManager>();
        Make("Background Music").AddComponent<BackgroundMusicPlayer>().backgroundMusicClip = new AudioClip("Lobby Music");

        // The guest prefab, copied by the desk manager for each new arrival.
        GameObject guestPrefab = Make("Guest");
        // The guest's looks, sounds and collider are set on the prefab, so every copy inherits
        // them.
        Guest guest = guestPrefab.AddComponent<Guest>();
        guestPrefab.AddComponent<SpriteRenderer>();
        Box(guestPrefab, new Vector3(1f, 2f, 0.5f));
        guestPrefab.AddComponent<BillboardSprite>();
        guest.availableCharacters = new[] { "Ms. Alder", "Mr. Birch", "Mrs. Cedar" }
            .Select(name => new GuestData { characterName = name, characterSprite = new Sprite(name) }).ToList();
        guest.giveKeySound = new AudioClip("Key Handover");
        guest.moneyGainedSound = new AudioClip("Cash Register");
        // Engine.Prefab takes the guest out of the live scene, so only its copies get Start and
        // Update.
        Engine.Prefab(guestPrefab);

        FrontDeskManager desk = Make("Front Desk Manager").AddComponent<FrontDeskManager>();
        // The guest spot is 4 units beyond the desk's standing point, at (10, 1, 4), where the
        // desk camera looks.
        desk.deskGuestPosition = Make("Guest Spot", Places["Front Desk"] + new Vector3(0f, 0f, 4f)).transform;
        desk.guestPrefab = guestPrefab;
        desk.guestCheckInSound = new AudioClip("Arrival Bell");
        desk.guestRequestSound = new AudioClip("Request Bell");
        // Each zone script gets the same player camera, input and walker, which it switches off in
        // favour of its fixed camera.
        FrontDeskArea deskArea = Zone<FrontDeskArea>("Front Desk");
        deskArea.deskFixedCamera = FixedCamera("Desk Camera", "Front Desk");
        (deskArea.playerCamera, deskArea.playerInput, deskArea.playerMovementScript) = (eye, input, walker);

        KeyRackArea rack = Zone<KeyRackArea>("Key Rack");
        rack.rackFixedCamera = FixedCamera("Rack Camera", "Key Rack");
        (rack.playerCamera, rack.playerInput, rack.playerMovementScript) = (eye, input, walker);
        for (int i = 0; i < 5; i++)
        {
            // Hooks are 0.4 apart and centred on the rack: keys 101 to 105 sit at x 19.2, 19.6,
            // 20, 20.4 and 20.8, at height 1.6 and depth 3.
            GameObject hook = Make($"Key {101 + i}", Places["Key Rack"] + new Vector3(-0.8f + 0.4f * i, 0.6f, 3f));
            Box(hook, new Vector3(0.2f, 0.3f, 0.1f));
            KeyObject key = hook.AddComponent<KeyObject>();
            key.roomNumber = 101 + i;
            key.keyRenderer = hook.AddComponent<MeshRenderer>();
            key.takeKeySound = new AudioClip("Key Jingle");
            key.returnKeySound = new AudioClip("Key Click");
        }

        SupplyClosetArea closet = Zone<SupplyClosetArea>("Supply Closet");
        closet.closetFixedCamera = FixedCamera("Closet Camera", "Supply Closet");
        (closet.playerCamera, closet.playerInput, closet.playerMovementScript) = (eye, input, walker);
        SupplyManager supplies = Make("Supply Manager").AddComponent<SupplyManager>();
        // The row index sets each item's shelf height; the second value of each pair is the item's
        // cost, so a towel costs 15.
        supplies.supplies = new[] { ("Towel", 15), ("Soap", 10), ("Pillow", 20) }.Select((item, row) => new SupplySlot
        {
            itemName = item.Item1,
            costPerUnit = item.Item2,
            physicalVisualObjects = Enumerable.Range(1, 5).Select(n => SupplyObject(item.Item1, n, row)).ToArray(),
        }).ToArray();

        // The PC manager is awake from the start, since the quota is read from it; its screen shows in the PC view.
        HotelPCManager pc = Make("Hotel PC").AddComponent<HotelPCManager>();
        GameObject screen = Make("PC Screen", parent: hud);
        pc.checkedInGuestsText = Text("Guests", screen);
        pc.availableRoomsText = Text("Rooms", screen);
        pc.suppliesCountText = Text("Supplies", screen);
        pc.quotaText = Text("Quota", screen);
        Button("Buy Towel", screen, pc.BuyTowel);
        Button("Buy Soap", screen, pc.BuySoap);
        Button("Buy Pillow", screen, pc.BuyPillow);
        Button("Buy Soul", screen, pc.BuySoulRestoration);
        // The PC screen is hidden until the PC area gives it to the player's view.
        screen.SetActive(false);
        PCArea pcArea = Zone<PCArea>("PC");
        // The view point is 0.4 above and 1.2 in front of where the player stands at the PC.
        pcArea.pcViewPoint = Make("PC View Point", Places["PC"] + new Vector3(0f, 0.4f, 1.2f)).transform;
        (pcArea.playerCameraTransform, pcArea.pcScreenCanvas, pcArea.playerInput, pcArea.playerMovementScript) = (eye.transform, screen, input, walker);

        AreaCameraToggle reception = Zone<AreaCameraToggle>("Reception");
        // Unlike the other fixed cameras, the reception camera stands 3 up and 3 behind the place,
        // tilted 20 degrees about x to look down at the desk area.
        reception.fixedCamera = FixedCamera("Reception Camera", "Reception", new Vector3(0f, 3f, -3f), Quaternion.Euler(20f, 0f, 0f)).gameObject;
        (reception.playerCamera, reception.playerInput, reception.playerController) = (eye, input, walker);

        // A bare trigger zone for returning key 105, with no camera of its own.
        Zone<KeyRackSlot>("Key Hook").roomNumber = 105;
    }

    /// <summary>
    /// By default an object stands at the origin and has no parent, so it is a root of the scene.
    /// </summary>
    private static GameObject Make(string name, Vector3 position = default, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.transform.parent = parent?.transform;
        return go;
    }

    private static BoxCollider Box(GameObject go, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    private static TMP_Text Text(string name, GameObject parent, string text = "")
    {
        TMP_Text label = Make(name, parent: parent).AddComponent<TMP_Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The object takes the label as its name, which is how "button LABEL" finds it.
    /// </summary>
    private static void Button(string label, GameObject parent, Action call) =>
        Make(label, parent: parent).AddComponent<Button>().onClick.AddListener(call);

    /// <summary>A trigger box around the place, holding the place's script.</summary>
    private static T Zone<T>(string place) where T : Component, new()
    {
        // The trigger is centred 1 above the place and 4 across, so a player standing at Front
        // Desk, (10, 1, 0), is inside x 8 to 12; the places are 10 apart, so zones never overlap.
        GameObject zone = Make(place, Places[place] + new Vector3(0f, 1f, 0f));
        Box(zone, new Vector3(4f, 4f, 4f)).isTrigger = true;
        return zone.AddComponent<T>();
    }

    /// <summary>An inactive camera; by default at eye height in front of the place, looking at what stands beyond it.</summary>
    private static Camera FixedCamera(string name, string place, Vector3? offset = null, Quaternion? rotation = null)
    {
        // With the default offset the Front Desk camera stands at (10, 1.6, 1.5).
        GameObject go = Make(name, Places[place] + (offset ?? new Vector3(0f, 0.6f, 1.5f)));
        // The identity rotation faces +z, toward the spots placed beyond each place.
        go.transform.rotation = rotation ?? Quaternion.identity;
        // Fixed cameras start inactive; their zone scripts switch them on.
        go.SetActive(false);
        return go.AddComponent<Camera>();
    }

    private static GameObject SupplyObject(string item, int n, int row)
    {
        // Objects in a row are 0.5 apart: towels 1 to 5 sit at x 29 to 31 and height 1.2, with
        // soap at 1.6 and pillows at 2.0.
        GameObject go = Make($"{item} {n}", Places["Supply Closet"] + new Vector3(-1.5f + 0.5f * n, 0.2f + 0.4f * row, 3f));
        Box(go, new Vector3(0.3f, 0.3f, 0.3f));
        go.AddComponent<MeshRenderer>();
        SupplyItem supply = go.AddComponent<SupplyItem>();
        supply.itemName = item;
        supply.normalMaterial = new Material(item);
        // The two materials let the item show whether it is possessed.
        supply.possessedMaterial = new Material(item + " (possessed)");
        supply.itemSound = new AudioClip("Rustle");
        return go;
    }
}
