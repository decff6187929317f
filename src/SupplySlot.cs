using UnityEngine;

/// <summary>
/// Inspector data for one supply type in the closet.
/// </summary>
[System.Serializable]
public class SupplySlot
{
    public string itemName;

    public GameObject[] physicalVisualObjects;

    public int currentStock = 5;
    public int maxStock = 5;

    /// <summary>
    /// Per-unit price for the buy buttons.
    /// </summary>
    public int costPerUnit = 15; // "paid to not move up" buttons cost
}
