using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CheckInTests
{
    [Fact]
    public void AGuestChecksInWithAKeyFromTheRack()
    {
        KeyObject key = null;
        Guest guest = null;
        Engine.RegisterScene("check-in", () =>
        {
            new GameObject("Rooms").AddComponent<RoomManager>().rooms = new[] { new Room(), new Room(), new Room(), new Room(), new Room() };
            new GameObject("Player").AddComponent<PlayerInventory>();
            new GameObject("Dialogue").AddComponent<DialogueManager>();
            new GameObject("Desk").AddComponent<FrontDeskManager>();
            key = new GameObject("Key 102").AddComponent<KeyObject>();
            key.roomNumber = 102;
            guest = new GameObject("Guest").AddComponent<Guest>();
        });
        Engine.Load("check-in");
        guest.SetupGuest("Guest_1", false);

        key.InteractWithKeySlot();
        guest.InteractWithGuest();

        Assert.True(RoomManager.Instance.rooms[1].isOccupied);
        Assert.Equal(50, FrontDeskManager.Instance.currentMoney);
        Assert.Contains(guest, FrontDeskManager.Instance.checkedInGuests);
        Assert.Equal(-1, PlayerInventory.Instance.heldKeyRoomNumber);
    }
}
