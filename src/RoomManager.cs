/*
 * Holds the rooms, numbers them 101, 102, ... in array order at Awake, and returns the first
 * vacant room, or null when every room is occupied.
 */
using UnityEngine;

public class RoomManager : MonoBehaviour
{
    public static RoomManager Instance;

    public Room[] rooms = new Room[5]; 

    private void Awake()
    {
        Instance = this;
        for (int i = 0; i < rooms.Length; i++)
        {
            rooms[i].roomNumber = 101 + i;
        }
    }

    public Room GetAvailableRoom()
    {
        foreach (Room room in rooms)
        {
            if (!room.isOccupied) return room;
        }
        return null;
    }
}
