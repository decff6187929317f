/*
 * A rack key for one room that is either hanging or in the player's hand. InteractWithKeySlot,
 * reached by KeyRackArea's click raycast, compares the player's held key number with roomNumber: a
 * matching key is returned, an empty hand (-1) takes a hanging key, and any other case only logs
 * or does nothing. The hanging state is shown by turning the key's renderer on or off.
 */
using UnityEngine;

public class KeyObject : MonoBehaviour
{
    [Tooltip("The room number this key belongs to (e.g., 101, 102)")]
    public int roomNumber;

    [Header("Visual Feedback")]
    public Renderer keyRenderer; 

    [Header("Sound Effects")]
    public AudioClip takeKeySound;
    public AudioClip returnKeySound;

    public bool isHangingOnRack = true;

    void Start()
    {
        gameObject.SetActive(true);
    }

    public void InteractWithKeySlot()
    {
        if (PlayerInventory.Instance == null) return;

        if (PlayerInventory.Instance.heldKeyRoomNumber == roomNumber)
        {
            // ClearHand also empties any held supply item, not only the key.
            PlayerInventory.Instance.ClearHand();
            isHangingOnRack = true;
            UpdateVisuals();
            if (AudioManager.Instance != null) AudioManager.Instance.PlaySFX(returnKeySound, 1f);
            Debug.Log("Returned key #" + roomNumber + " to the rack.");
        }
        else if (isHangingOnRack && PlayerInventory.Instance.heldKeyRoomNumber == -1)
        {
            // Only the held key number is checked here, so carrying a supply item does not stop
            // the player from taking a key.
            PlayerInventory.Instance.PickUpKey(roomNumber);
            isHangingOnRack = false;
            // Only the renderer is hidden, so the key's place can still be clicked to put it back.
            UpdateVisuals();
            if (AudioManager.Instance != null) AudioManager.Instance.PlaySFX(takeKeySound, 1f);
            Debug.Log("Took key #" + roomNumber + " from the rack.");
        }
        else if (!isHangingOnRack && PlayerInventory.Instance.heldKeyRoomNumber != roomNumber)
        {
            // When the key hangs and the player holds a different key, no branch matches and the
            // click is silently ignored.
            Debug.Log("You aren't holding key #" + roomNumber + "!");
        }
    }

    private void UpdateVisuals()
    {
        if (keyRenderer != null) keyRenderer.enabled = isHangingOnRack;
        else 
        {
            // Fallback when keyRenderer is unassigned; the search also covers this GameObject
            // itself.
            Renderer currentRenderer = GetComponentInChildren<Renderer>();
            if (currentRenderer != null) currentRenderer.enabled = isHangingOnRack;
        }
    }
}
