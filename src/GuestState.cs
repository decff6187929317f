/// <summary>
/// Why a guest is at the desk: arriving for a room, asking for something during the stay, or
/// leaving.
/// </summary>
public enum GuestState
{
    CheckIn,
    Staying,
    CheckOut
}
