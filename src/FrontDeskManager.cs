/*
 * Runs the front desk for each day: StartNewDay counts down the stays of checked-in guests, then
 * EvaluateDeskQueue puts at most one guest at the desk, held in activeDeskGuest. Guest clicks come
 * back through the OnGuestCompleted methods, which clear the desk and fade the guest out, and
 * FulfillGuestRequest, which pays for a matching item. Money changes go through AddMoney so the
 * hotel PC display stays current, and CheckWinCondition compares the total with the daily quota.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrontDeskManager : MonoBehaviour
{
    public static FrontDeskManager Instance;

    [Header("Economy & Days")]
    public int currentMoney = 0;
    public int quotaTarget = 500;
    public int currentDay = 1;

    [Header("Spawning Setup")]
    public Transform deskGuestPosition;
    public GameObject guestPrefab; // Drag base guest prefab with Sprite Renderer here

    [Header("Active Tracking")]
    public List<Guest> checkedInGuests = new List<Guest>();
    /// <summary>
    /// While this is set, EvaluateDeskQueue returns at once, so a guest never served blocks new
    /// arrivals on later days.
    /// </summary>
    public Guest activeDeskGuest;

    [Header("Sound Effects")]
    public AudioClip guestCheckInSound;
    public AudioClip guestRequestSound;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        StartNewDay();
    }

    public void StartNewDay()
    {
        Debug.Log($"--- START OF DAY {currentDay} ---");

        // 1. Decrement stay durations for inhabitants
        for (int i = checkedInGuests.Count - 1; i >= 0; i--)
        {
            // Runs for every resident each day, whether or not they reach the desk. A stay of 2
            // set on day 1 reaches 0 on day 3, making that guest due to check out.
            checkedInGuests[i].stayDurationDays--;
        }

        // 2. Logic to stream guests
        EvaluateDeskQueue();
    }

    private void EvaluateDeskQueue()
    {
        if (activeDeskGuest != null) return;

        // Priority 1: Guest checking out
        foreach (Guest g in checkedInGuests)
        {
            // Checked first, so the earliest due guest in list order always takes the desk before
            // any request.
            if (g.stayDurationDays <= 0)
            {
                SummonGuestToDesk(g, GuestState.CheckOut);
                return;
            }
        }

        // Priority 2: Resident needing an item
        foreach (Guest g in checkedInGuests)
        {

            // Rolled per guest in list order and stops at the first success, so earlier guests ask
            // more often: the first with 0.5, the second with 0.25; with three residents nobody
            // asks 12.5% of the time.
            if (Random.value < 0.5f) // 50% chance to ask
            {
                SummonGuestToDesk(g, GuestState.Staying);
                return;
            }
        }

        // Priority 3: New guest wants to check in
        if (Random.value < 0.7f && RoomManager.Instance.GetAvailableRoom() != null)
        {
            SpawnNewCheckInGuest();
            return;
        }

        Debug.Log("No guests at the front desk today.");
    }

    private void SpawnNewCheckInGuest()
    {
        GameObject guestObj = Instantiate(guestPrefab, deskGuestPosition.position, Quaternion.identity);
        activeDeskGuest = guestObj.GetComponent<Guest>();

        // SetupGuest may replace the name passed in with a character name from its data list.
        bool isGhost = Random.value < 0.2f; // 20% Fraud rate based on design doc
        activeDeskGuest.SetupGuest("Guest_" + Random.Range(100, 999), isGhost);
        activeDeskGuest.ShowWithFade();

        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.PlaySFX(guestCheckInSound);
        }

        Debug.Log($"A new guest ({activeDeskGuest.guestName}) arrived to check in!");
    }

    private void SummonGuestToDesk(Guest g, GuestState state)
    {
        activeDeskGuest = g;
        activeDeskGuest.currentState = state;
        // Residents were deactivated after check-in; ShowWithFade reactivates them at the desk.
        activeDeskGuest.transform.position = deskGuestPosition.position;
        activeDeskGuest.ShowWithFade();

        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.PlaySFX(guestRequestSound);
        }

        if (state == GuestState.CheckOut)
            Debug.Log($"{g.guestName} is at the desk to check out!");
        else if (state == GuestState.Staying)
            Debug.Log($"{g.guestName} is at the desk with a request!");
    }

    public void OnGuestCompletedCheckIn(Guest g)
    {
        // The guest stays in the scene, only deactivated, so they can be summoned again on later
        // days.
        checkedInGuests.Add(g);
        activeDeskGuest = null;

        if (DialogueManager.Instance != null) DialogueManager.Instance.CloseDialogue();

        // Wait for the fade, then hide the GameObject
        g.HideWithFade(() => g.gameObject.SetActive(false));
    }

    public void OnGuestCompletedTask(Guest g)
    {
        activeDeskGuest = null;
        if (DialogueManager.Instance != null) DialogueManager.Instance.CloseDialogue();
        g.HideWithFade(() => g.gameObject.SetActive(false));
    }

    public void OnGuestCompletedCheckOut(Guest g)
    {
        // Removed here so the daily countdown and the summon loops no longer see this guest.
        checkedInGuests.Remove(g);
        activeDeskGuest = null;

        if (DialogueManager.Instance != null) DialogueManager.Instance.CloseDialogue();

        // They are leaving the hotel forever, wait for fade and destroy the object
        g.HideWithFade(() => Destroy(g.gameObject));
    }

    // Checks if the player clicks a guest with the correct requested item
    public void FulfillGuestRequest(Guest guest)
    {
        if (PlayerInventory.Instance == null) return;

        // An exact string match on item names; on a mismatch the guest stays at the desk and
        // nothing changes.
        if (PlayerInventory.Instance.heldItemName == guest.currentRequestedItem)
        {
            // Check if the item is cursed!
            if (PlayerInventory.Instance.isHeldItemPossessed)
            {
                // The possessed penalty is applied but the delivery still pays and completes.
                if (SoulManager.Instance != null) SoulManager.Instance.DeductSoul(10f);
                Debug.LogWarning("You delivered a possessed item to a guest! Soul depleted by 10.");
            }

            AddMoney(25);
            PlayerInventory.Instance.ClearHand();
            OnGuestCompletedTask(guest); // closes dialogue

            CheckWinCondition();
        }
        else
        {
            Debug.Log($"Guest requested a {guest.currentRequestedItem}, but you are holding {PlayerInventory.Instance.heldItemName}.");
        }
    }

    public void CheckWinCondition()
    {
        int dailyQuota = 200;
        // Falls back to 200 when no HotelPCManager exists; a win also needs soul above zero when a
        // SoulManager is present.
        if (HotelPCManager.Instance != null) dailyQuota = HotelPCManager.Instance.dailyQuotaGoal;

        if (currentMoney >= dailyQuota)
        {
            if (SoulManager.Instance == null || SoulManager.Instance.currentSoul > 0f)
            {
                Debug.Log("VICTORY! You met the daily revenue quota while keeping your soul intact!");
            }
        }
    }

    // Skips to the next day manually/through debug
    public void AdvanceToNextDay()
    {
        // Calls StartNewDay without going through DayTimeManager, so its clock and day counter do
        // not move.
        currentDay++;
        StartNewDay();
    }

    public void AddMoney(int amount)
    {
        currentMoney += amount;
        // Keeps the hotel PC display in step with every money change.
        if (HotelPCManager.Instance != null) HotelPCManager.Instance.RefreshDisplay();
    }
}
