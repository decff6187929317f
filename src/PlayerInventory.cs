/*
 * Holds what the player carries: one key, stored as a room number with -1 meaning none, and one
 * supply item, stored by name with a possessed flag. The pick-up methods overwrite without checks,
 * so callers must check first, and ClearHand empties both at once.
 */
using UnityEngine;

public class PlayerInventory : MonoBehaviour
{
    public static PlayerInventory Instance;

    [Header("Current Held Items")]
    public int heldKeyRoomNumber = -1; 
    public string heldItemName = ""; 
    public bool isHeldItemPossessed = false; // Track if held item is cursed

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Removes the whole GameObject of a later duplicate so the first instance stays the
            // singleton.
            Destroy(gameObject);
        }
    }

    public bool HasKey(int roomNumber) => heldKeyRoomNumber == roomNumber;
    public bool HasItem(string itemName) => heldItemName == itemName;

    public void PickUpKey(int roomNumber)
    {
        heldKeyRoomNumber = roomNumber;
        Debug.Log($"Picked up key for Room {roomNumber}");
    }

    public void PickUpItem(string itemName, bool isPossessed)
    {
        heldItemName = itemName;
        isHeldItemPossessed = isPossessed;
    }

    public void ClearHand()
    {
        heldKeyRoomNumber = -1;
        heldItemName = "";
        isHeldItemPossessed = false;
    }
}
