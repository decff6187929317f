using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One guest object for its whole stay: it arrives to check in, then stays in the Staying state or
/// comes back to check out, and is destroyed on checkout.
/// </summary>
public class Guest : MonoBehaviour
{
    public string guestName;
    public GuestState currentState;
    public int assignedRoomNumber = -1; // Room number from Ledger/Keys
    public int stayDurationDays; // e.g., 2-7 days

    [Header("Request Settings")]
    public string currentRequestedItem = ""; //e.g., "Towel", "Soap", "Pillow"
    private readonly string[] itemPool = { "Towel", "Soap", "Pillow" };

    [Header("Ghost/Sabotage Properties")]
    public bool isGhostDisguised = false;
    
    [Header("Visual Variations")]
    public List<GuestData> availableCharacters; 
    private SpriteRenderer spriteRenderer;
    
    [Header("Sound Effects")]
    public AudioClip giveKeySound;
    public AudioClip moneyGainedSound;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer == null)
        {
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }
    }

    public void ShowWithFade()
    {
        gameObject.SetActive(true);
        // Stops a fade-out in progress, so its onComplete (deactivate or destroy) never runs
        // against a guest brought back to the desk.
        StopAllCoroutines();
        StartCoroutine(FadeInRoutine());
    }

    private IEnumerator FadeInRoutine()
    {
        if (spriteRenderer == null) yield break;

        float duration = 0.8f; // Time it takes to fade in (0.8 seconds)
        float elapsed = 0f;
        
        // Start fully transparent
        Color col = spriteRenderer.color;
        col.a = 0f;
        spriteRenderer.color = col;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            // deltaTime can carry elapsed past the duration in the last frame, so alpha is clamped
            // and then set to exactly 1 after the loop.
            col.a = Mathf.Clamp01(elapsed / duration);
            spriteRenderer.color = col;
            yield return null; // Wait until next frame
        }

        // Ensure exactly 100% opacity at the end
        col.a = 1f;
        spriteRenderer.color = col;
    }

    public void HideWithFade(System.Action onComplete = null)
    {
        // Stopping a running fade-in means the fade-out starts from the current partial alpha
        // rather than from full opacity.
        StopAllCoroutines();
        StartCoroutine(FadeOutRoutine(onComplete));
    }

    private IEnumerator FadeOutRoutine(System.Action onComplete)
    {
        if (spriteRenderer == null)
        {
            // With no sprite renderer the callback still runs, so the desk is cleared and the
            // object is still hidden or destroyed.
            onComplete?.Invoke();
            yield break;
        }

        float duration = 0.8f;
        float elapsed = 0f;
        
        Color col = spriteRenderer.color;
        float startAlpha = col.a;

        while (elapsed < duration)
        {
            elapsed += Time.deltaTime;
            // Lerp clamps its t value, so overshooting the duration in the last frame still gives
            // alpha 0.
            col.a = Mathf.Lerp(startAlpha, 0f, elapsed / duration);
            spriteRenderer.color = col;
            yield return null;
        }

        col.a = 0f;
        spriteRenderer.color = col;
        onComplete?.Invoke();
    }

    public void SetupGuest(string name, bool isGhost)
    {
        guestName = name;
        isGhostDisguised = isGhost;
        currentState = GuestState.CheckIn;
        assignedRoomNumber = -1;
        // The int overload excludes its maximum, so stays last 2 to 7 days.
        stayDurationDays = Random.Range(2, 8); // Random stay of 2 to 7 days

        // Assign a random service request from our pool
        currentRequestedItem = itemPool[Random.Range(0, itemPool.Length)];
        
        // If custom characters are assigned in the Inspector, pick one completely randomly
        if (availableCharacters != null && availableCharacters.Count > 0)
        {
            int randomIndex = Random.Range(0, availableCharacters.Count);
            GuestData chosenChar = availableCharacters[randomIndex];

            // A chosen character replaces the name passed in; otherwise a new random name replaces
            // it anyway, so the name argument is always overwritten.
            guestName = chosenChar.characterName; // Overwrites name with the actual character's name
            
            if (spriteRenderer != null)
            {
                spriteRenderer.sprite = chosenChar.characterSprite; // Immediately assigns their unique clothed sprite
            }
        }
        else
        {
            // Fallback randomize anonymous guests naturally if no data is assigned
            guestName = "Guest_" + Random.Range(100, 999);
        }
    }

    public void InteractWithGuest()
    {
        if (DialogueManager.Instance == null) return;

        switch (currentState)
        {
            case GuestState.CheckIn:
                DialogueManager.Instance.ShowDialogue(guestName, "Hello! I'd like to check in for a room, please.");
                // The dialogue is shown before the handler runs; on success the handler closes it
                // again in the same frame through the desk manager.
                HandleCheckIn();
                break;

            case GuestState.CheckOut:
                DialogueManager.Instance.ShowDialogue(guestName, $"Checking out of Room {assignedRoomNumber}. Thanks for the stay!");
                HandleCheckOut();
                break;

            case GuestState.Staying:
                DialogueManager.Instance.ShowDialogue(guestName, $"Excuse me, can i have a {currentRequestedItem} please?");
                if (FrontDeskManager.Instance != null) FrontDeskManager.Instance.FulfillGuestRequest(this);
                break;
        }
    }
    // Runs when player clicks a guest waiting to check in
    private void HandleCheckIn()
    {
        if (RoomManager.Instance == null || PlayerInventory.Instance == null) return;

        // -1 means no key is held; a key for a room that is missing or occupied is refused and
        // stays in the hand.
        if (PlayerInventory.Instance.heldKeyRoomNumber != -1)
        {
            int chosenRoom = PlayerInventory.Instance.heldKeyRoomNumber;
            Room targetRoom = System.Array.Find(RoomManager.Instance.rooms, x => x.roomNumber == chosenRoom);

            if (targetRoom != null && !targetRoom.isOccupied)
            {
                assignedRoomNumber = chosenRoom;
                targetRoom.isOccupied = true;
                // The room's daysRemaining is only set here; checkout timing is driven by
                // stayDurationDays, which the desk manager counts down.
                targetRoom.daysRemaining = stayDurationDays;
                PlayerInventory.Instance.ClearHand();

                currentState = GuestState.Staying;
                
                // PLAY KEY HANDOVER SOUND
                if (AudioManager.Instance != null)
                {
                    AudioManager.Instance.PlaySFX(giveKeySound);
                }

                Debug.Log($"{guestName}: Assigned to Room {assignedRoomNumber} for {stayDurationDays} days. Thanks!");

                if (FrontDeskManager.Instance != null)
                {
                    FrontDeskManager.Instance.AddMoney(50);
                    
                    // PLAY MONEY GAINED SOUND
                    if (AudioManager.Instance != null)
                    {
                        AudioManager.Instance.PlaySFX(moneyGainedSound);
                    }

                    // Money is added before the guest is handed back, so the desk is cleared only
                    // after payment.
                    FrontDeskManager.Instance.OnGuestCompletedCheckIn(this);
                }
            }
            else
            {
                Debug.Log($"{guestName}: Room {chosenRoom} is already occupied or invalid!");
            }
        }
        else
        {
            Debug.Log($"{guestName}: Hello! I'd like a room for {stayDurationDays} days. Please grab a key from the rack.");
        }
    }


    // The older route for a Staying guest; the click goes to FrontDeskManager.FulfillGuestRequest,
    // which also charges soul for a possessed item and checks the quota.
    private void HandleRequest()
    {
        // Check if player's inventory contains the correct item
        if (PlayerInventory.Instance != null && PlayerInventory.Instance.HasItem(currentRequestedItem))
        {
            // HasItem decides the match here, while FulfillGuestRequest compares heldItemName; the
            // two routes pay different amounts, 20 here against 25 there.
            PlayerInventory.Instance.ClearHand(); // Removes the item from player's hand
            
            if (FrontDeskManager.Instance != null)
            {
                FrontDeskManager.Instance.AddMoney(20);
                
                // PLAY MONEY GAINED SOUND
                if (AudioManager.Instance != null)
                {
                    AudioManager.Instance.PlaySFX(moneyGainedSound);
                }

                // The requested item is not changed, so the next time this guest comes to the desk
                // it asks for the same thing.
                FrontDeskManager.Instance.OnGuestCompletedTask(this);
            }

            Debug.Log($"{guestName}: Thank you for bringing me the {currentRequestedItem}!");
        }
        else
        {
            Debug.Log($"{guestName}: Could you bring me a {currentRequestedItem}?");
        }
    }

    private void HandleCheckOut()
    {
        if (PlayerInventory.Instance != null)
        {
            // Give the room key back to the player
            PlayerInventory.Instance.PickUpKey(assignedRoomNumber);
            
            // Mark room as no longer occupied so new guests can rent it
            if (RoomManager.Instance != null)
            {
                Room targetRoom = System.Array.Find(RoomManager.Instance.rooms, x => x.roomNumber == assignedRoomNumber);
                if (targetRoom != null)
                {
                    targetRoom.isOccupied = false;
                }
            }
            
            // PLAY KEY HANDOVER SOUND
            if (AudioManager.Instance != null)
            {
                AudioManager.Instance.PlaySFX(giveKeySound);
            }

            Debug.Log($"{guestName}: Thank you for the stay! Here is the key for Room {assignedRoomNumber}. Please put it back on the rack.");
            
            // Add cash bonus and clear desk
            if (FrontDeskManager.Instance != null)
            {
                FrontDeskManager.Instance.AddMoney(30);
                
                // PLAY MONEY GAINED SOUND
                if (AudioManager.Instance != null)
                {
                    AudioManager.Instance.PlaySFX(moneyGainedSound);
                }

                // Destroys the guest after its fade, so nothing may keep a reference to it after
                // this call.
                FrontDeskManager.Instance.OnGuestCompletedCheckOut(this);
            }
        }
    }
}
