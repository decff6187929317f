/*
 * Serializable per-room data, set in the Inspector and numbered by RoomManager.
 */
using UnityEngine;

[System.Serializable]
public class Room
{
    public int roomNumber;
    public bool isOccupied;
    public int daysRemaining;
    public Transform keyRackSlot; 
}
