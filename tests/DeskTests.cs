/*
 * Tests for the front desk loop: arrivals, check-in, requests, checkout, the quota and dialogue.
 * Each test starts a fresh game, then plays it with typed host commands and sets manager fields
 * directly to reach a case quickly. Results are read from the managers' state, from `Engine.Log`
 * lines and from which named objects `GameObject.Find` still reports as active.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class DeskTests
{
    [Fact]
    public void ANewDayBringsAnArrivalMadeFromTheGuestPrefab()
    {
        Start();
        // The arrival is checked after one second of play, not right after Play is pressed.
        Do("wait 1");

        Assert.True(Logged("--- START OF DAY 1 ---"));
        Assert.True(Logged($"A new guest ({DeskGuest.guestName}) arrived to check in!"));
        Assert.True(Logged("[sound] Arrival Bell"));
        Assert.Contains(DeskGuest.guestName, new[] { "Ms. Alder", "Mr. Birch", "Mrs. Cedar" });
        Assert.Equal(GuestState.CheckIn, DeskGuest.currentState);
        // An alpha of 1 means the guest's sprite is fully opaque once it reaches the desk.
        Assert.Equal(1f, DeskGuest.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(GameObject.Find("Guest Spot").transform.position, DeskGuest.transform.position);
    }

    [Fact]
    public void ADueCheckoutComesFirstAndAGuestAtTheDeskBlocksArrivals()
    {
        Start();
        Guest staying = CheckIn(101);
        // This guest comes straight from the prefab and skips the desk. It is added to the list by
        // hand, so it holds no room.
        Guest leaving = Object.Instantiate(FrontDeskManager.Instance.guestPrefab, Vector3.zero, Quaternion.identity).GetComponent<Guest>();
        FrontDeskManager.Instance.checkedInGuests.Add(leaving);
        (staying.stayDurationDays, leaving.stayDurationDays) = (5, 1);

        // With stays of 5 and 1 (set just above), the guest due to leave is brought to the desk
        // for checkout first.
        FrontDeskManager.Instance.AdvanceToNextDay();
        Assert.Equal(leaving, DeskGuest);
        Assert.Equal(GuestState.CheckOut, DeskGuest.currentState);

        // Clearing the log means the checks below see only what the second day logged.
        Engine.Log.Clear();
        // The departing guest is still at the desk, so no arrival happens and no "No guests" line
        // is logged. The other stay still counts down, 5 to 4 to 3.
        FrontDeskManager.Instance.AdvanceToNextDay();
        Assert.Equal(leaving, DeskGuest);
        Assert.False(Logged("arrived") || Logged("No guests"));
        Assert.Equal(3, staying.stayDurationDays);
    }

    [Fact]
    public void CheckInAsksForAKeyRefusesAnOccupiedRoomAndTakesAFreeOne()
    {
        Start();
        Guest guest = DeskGuest;
        // Clicking the guest with an empty hand only opens the dialogue that asks for a key.
        Do("walk Front Desk", "key E", "click Guest");
        Assert.True(Shown("Dialogue Panel"));
        Assert.True(Logged("Please grab a key from the rack."));

        // `rooms[0]` is room 101. Marking it occupied and placing key 101 in the hand makes the
        // desk refuse the key, and the key stays held.
        RoomManager.Instance.rooms[0].isOccupied = true;
        Hand.heldKeyRoomNumber = 101;
        Do("click Guest");
        Assert.True(Logged("Room 101 is already occupied or invalid!"));
        Assert.Equal(101, Hand.heldKeyRoomNumber);

        Hand.ClearHand();
        // After the hand is emptied, E leaves the desk view so that `CheckIn` can start from the
        // lobby.
        Do("key E");
        CheckIn(102);
        Assert.True(RoomManager.Instance.rooms[1].isOccupied);
        Assert.Equal(50, Money);
        Assert.Equal(-1, Hand.heldKeyRoomNumber);
        Assert.Contains(guest, FrontDeskManager.Instance.checkedInGuests);
        // One second later the checked-in guest's object is inactive and the desk is empty.
        Do("wait 1");
        Assert.False(guest.gameObject.activeSelf);
        Assert.Null(DeskGuest);
    }

    /// <summary>Checks a guest in and brings it back to the desk with a request for a towel.</summary>
    private static Guest Request()
    {
        Start();
        Guest guest = CheckIn();
        // A nine-day stay keeps the loop below from reaching this guest's checkout before the
        // guest returns with a request.
        guest.stayDurationDays = 9;
        do FrontDeskManager.Instance.AdvanceToNextDay(); while (DeskGuest == null);
        Assert.Equal(guest, DeskGuest);
        Assert.Equal(GuestState.Staying, guest.currentState);
        guest.currentRequestedItem = "Towel";
        return guest;
    }

    [Fact]
    public void ARequestedItemIsPaidAndAWrongOneAsksAgain()
    {
        Request();
        // Soap is fetched for a Towel request. The mismatch is logged and the guest stays at the
        // desk.
        Do("walk Supply Closet", "key E", "click Soap 1", "key E", "walk Front Desk", "key E", "click Guest");
        Assert.True(Logged("Guest requested a Towel, but you are holding Soap."));
        Assert.NotNull(DeskGuest);

        Hand.ClearHand();
        Do("key E", "walk Supply Closet", "key E");
        // The towel is made unpossessed, so delivering it costs no soul. Money goes from 50 to 75
        // and the quota text follows.
        GameObject.Find("Towel 1").GetComponent<SupplyItem>().SetPossessedState(false);
        Do("click Towel 1", "key E", "walk Front Desk", "key E", "click Guest");
        Assert.Equal(75, Money);
        Assert.Equal("", Hand.heldItemName);
        Assert.Null(DeskGuest);
        Assert.Equal(100f, SoulManager.Instance.currentSoul);
        Assert.Contains("$75 / $200", HotelPCManager.Instance.quotaText.text);
    }

    [Fact]
    public void APossessedItemCostsSoulAndReachingTheQuotaWins()
    {
        Request();
        // From 190, the towel's payment brings the money to at least the 200 quota. The possessed
        // towel takes 10 soul, from 100 to 90.
        FrontDeskManager.Instance.currentMoney = 190;
        Do("walk Supply Closet", "key E");
        GameObject.Find("Towel 1").GetComponent<SupplyItem>().SetPossessedState(true);
        Do("click Towel 1", "key E", "walk Front Desk", "key E", "click Guest");

        Assert.Equal(90f, SoulManager.Instance.currentSoul);
        Assert.True(Logged("VICTORY!"));
    }

    [Fact]
    public void QuotaNeedsTheMoneyAndSoulLeft()
    {
        Start();
        FrontDeskManager.Instance.currentMoney = 199;
        // Money 199 misses the quota. Money 200 with soul 0 also fails, and soul 1 is enough.
        FrontDeskManager.Instance.CheckWinCondition();
        Assert.False(Logged("VICTORY!"));

        FrontDeskManager.Instance.currentMoney = 200;
        SoulManager.Instance.currentSoul = 0f;
        FrontDeskManager.Instance.CheckWinCondition();
        Assert.False(Logged("VICTORY!"));

        SoulManager.Instance.currentSoul = 1f;
        FrontDeskManager.Instance.CheckWinCondition();
        Assert.True(Logged("VICTORY!"));
    }

    [Fact]
    public void ACheckoutHandsTheKeyBackFreesTheRoomAndRemovesTheGuest()
    {
        Start();
        Guest guest = CheckIn(103);
        guest.stayDurationDays = 1;
        // N skips to the next day so the one-day stay falls due. Clicking the guest hands key 103
        // back to the player.
        Do("key N", "walk Front Desk", "key E", "click Guest", "wait 1");

        Assert.Equal(103, Hand.heldKeyRoomNumber);
        Assert.False(RoomManager.Instance.rooms[2].isOccupied);
        Assert.Equal(80, Money);
        // `==` against null is true for a destroyed object, so this asserts the guest was
        // destroyed, not just hidden.
        Assert.True(guest == null);
        Assert.DoesNotContain(guest, FrontDeskManager.Instance.checkedInGuests);
    }

    [Fact]
    public void TheDayCallStartsTheNextDayAndCountsStaysDown()
    {
        Start();
        Guest guest = CheckIn();
        int stay = guest.stayDurationDays;

        FrontDeskManager.Instance.AdvanceToNextDay();

        Assert.Equal(2, FrontDeskManager.Instance.currentDay);
        Assert.True(Logged("--- START OF DAY 2 ---"));
        Assert.Equal(stay - 1, guest.stayDurationDays);
    }

    [Fact]
    public void DialogueTypesTheLineAndClosesWhenTheGuestLeaves()
    {
        Start();
        DialogueManager.Instance.ShowDialogue("Ms. Alder", "Hello there");
        Assert.Equal("Ms. Alder", Text("Speaker"));
        Assert.Equal("H", Text("Line"));
        Do("wait 0.1");
        // Typing shows one character at once, a few more after 0.1 s, and the whole line by 0.6 s.
        Assert.InRange(Text("Line").Length, 2, 10);
        Do("wait 0.5");
        Assert.Equal("Hello there", Text("Line"));

        CheckIn();
        // Checking the guest in closes the dialogue panel.
        Assert.False(Shown("Dialogue Panel"));
    }

    [Fact]
    public void AGuestSpriteFollowsTheMainCameraRotation()
    {
        Start();
        // The waits let frames run, so the guest's per-frame turn toward the camera takes effect
        // before and after the camera turns 90 degrees.
        Do("wait 0.1");
        Camera.main.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        Do("wait 0.1");
        Assert.Equal(Camera.main.transform.rotation, DeskGuest.transform.rotation);
    }
}
