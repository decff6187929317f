/*
 * Builds the text for the hotel PC panels from other singletons: guests checked in at
 * FrontDeskManager, room occupancy from RoomManager, supply counts from SupplyManager, and the
 * current money against a daily goal. RefreshDisplay rewrites all four panels in turn and runs
 * whenever the component is enabled; PCArea also calls it after its camera move, and
 * SoulManager.BuySoul calls it after a purchase. Each panel is skipped when its text field is
 * unassigned. The public Buy methods are button hooks that pass an item name or a fixed price to
 * SupplyManager or SoulManager.
 */
using UnityEngine;
using TMPro; // Required to interact with your TextMeshPro text elements

public class HotelPCManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake with no duplicate check, so if several exist, the one that awakes last is the
    /// one other scripts reach.
    /// </summary>
    public static HotelPCManager Instance;

    [Header("UI Text Displays")]
    public TMP_Text checkedInGuestsText;
    public TMP_Text availableRoomsText;
    public TMP_Text suppliesCountText;
    public TMP_Text quotaText;

    [Header("Quota Settings")]
    public int dailyQuotaGoal = 200;

    private void Awake()
    {
        Instance = this;
    }

    // Called every time the player interacts with the PC to refresh the text box contents
    private void OnEnable()
    {
        RefreshDisplay();
    }

    public void RefreshDisplay()
    {
        UpdateCheckedInGuests();
        UpdateAvailableRooms();
        UpdateSupplies();
        UpdateQuotaProgress();
    }

    private void UpdateCheckedInGuests()
    {
        if (checkedInGuestsText == null) return;

        // A missing FrontDeskManager and an empty guest list both end in the "None" text.
        if (FrontDeskManager.Instance != null && FrontDeskManager.Instance.checkedInGuests.Count > 0)
        {
            string displayText = "<b>CHECKED-IN GUESTS:</b>\n";
            foreach (Guest g in FrontDeskManager.Instance.checkedInGuests)
            {
                // Each guest adds one bullet line, e.g. a guest in room 102 gives "• <name> (Room
                // 102)".
                displayText += $"• {g.guestName} (Room {g.assignedRoomNumber})\n";
            }
            checkedInGuestsText.text = displayText;
        }
        else
        {
            checkedInGuestsText.text = "<b>CHECKED-IN GUESTS:</b>\nNone";
        }
    }

    private void UpdateAvailableRooms()
    {
        if (availableRoomsText == null) return;

        // Without a RoomManager this panel keeps its previous text, unlike the guest panel, which
        // falls back to "None".
        if (RoomManager.Instance != null)
        {
            int totalRooms = RoomManager.Instance.rooms.Length;
            int occupiedRooms = 0;
            
            string roomDisplay = "<b>ROOM STATUS:</b>\n";
            
            foreach (Room r in RoomManager.Instance.rooms)
            {
                if (r.isOccupied)
                {
                    occupiedRooms++;
                    roomDisplay += $"Room {r.roomNumber}: <color=red>OCCUPIED</color>\n";
                }
                else
                {
                    roomDisplay += $"Room {r.roomNumber}: <color=green>VACANT</color>\n";
                }
            }

            // Example: with 5 rooms of which 2 are occupied, the header reads "VACANT ROOMS: 3/5",
            // followed by a blank line and one coloured line per room in array order.
            int availableCount = totalRooms - occupiedRooms;
            availableRoomsText.text = $"<b>VACANT ROOMS:</b> {availableCount}/{totalRooms}\n\n" + roomDisplay;
        }
    }

    private void UpdateSupplies()
    {
        if (suppliesCountText == null) return;

        // When SupplyManager is missing the panel keeps whatever text it had before.
        if (SupplyManager.Instance == null) return;
        // These item strings match the ones the Buy buttons below pass to BuySupply, so a stock
        // shown here is the stock those buttons buy.
        int towelStock = SupplyManager.Instance.GetStock("Towel");
        int soapStock = SupplyManager.Instance.GetStock("Soap");
        int pillowStock = SupplyManager.Instance.GetStock("Pillow");

        suppliesCountText.text = $"<b>SUPPLY STOCK:</b>\n" +
                                 $"• Towels: {towelStock}\n" +
                                 $"• Soaps: {soapStock}\n" +
                                 $"• Pillows: {pillowStock}";
    }

    private void UpdateQuotaProgress()
    {
        if (quotaText == null) return;

        int currentMoney = 0;
        if (FrontDeskManager.Instance != null)
        {
            currentMoney = FrontDeskManager.Instance.currentMoney;
        }

        // Clamped at zero so money above the goal counts as met: with a goal of 200, money 150
        // leaves 50 and money 230 leaves 0.
        int remaining = Mathf.Max(0, dailyQuotaGoal - currentMoney);
        
        if (remaining > 0)
        {
            quotaText.text = $"<b>QUOTA:</b> ${currentMoney} / ${dailyQuotaGoal}\n";
        }
        else
        {
            quotaText.text = $"<b>QUOTA:</b> ${currentMoney} / ${dailyQuotaGoal}\n";
        }
    }

    // -------------------------------------------------------------------
    // PAID TO NOT MOVE UP BUTTONS API HOOKS
    // These functions can be linked directly to your visual UI Buttons
    // -------------------------------------------------------------------
    public void BuyTowel()
    {
        if (SupplyManager.Instance != null) SupplyManager.Instance.BuySupply("Towel");
    }

    public void BuySoap()
    {
        if (SupplyManager.Instance != null) SupplyManager.Instance.BuySupply("Soap");
    }

    public void BuyPillow()
    {
        if (SupplyManager.Instance != null) SupplyManager.Instance.BuySupply("Pillow");
    }

    public void BuySoulRestoration()
    {
        // Spends 50 money to restore 25 soul; per SoulManager.BuySoul, nothing happens when money
        // is under 50 or the soul bar is already full.
        if (SoulManager.Instance != null) SoulManager.Instance.BuySoul(50, 25f);
    }
}
