/*
 * A trigger zone that, each time E is pressed while the player stands in it, sets the held key to
 * this slot's room number and replaces any key already held.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class KeyRackSlot : MonoBehaviour
{
    public int roomNumber; 

    private bool playerInZone = false;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) playerInZone = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player")) playerInZone = false;
    }

    private void Update()
    {
        if (playerInZone && Keyboard.current.eKey.wasPressedThisFrame)
        {
            PlayerInventory.Instance.PickUpKey(roomNumber);
        }
    }
}
