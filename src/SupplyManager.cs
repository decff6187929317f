/*
 * Keeps each closet item's stock count and keeps the shelf objects in step with it. Start shows
 * one object per unit in stock, TakeSupply hides the object the player takes and reports whether
 * it was possessed, and BuySupply spends the front desk's money to bring a hidden object back.
 * Each object that goes onto the shelf is rolled again for possession. After any change in stock,
 * the PC display is refreshed if a PC manager exists.
 */
using UnityEngine;

/// <summary>
/// Owns the closet stock; each slot shows one shelf object per unit in stock, and every object put
/// on the shelf may come out possessed.
/// </summary>
public class SupplyManager : MonoBehaviour
{
    public static SupplyManager Instance;

    public SupplySlot[] supplies;

    [Range(0f, 1f)]
    public float possessedChance = 0.25f;

    private void Awake()
    {
        // A second manager destroys its own object and skips the rest of Awake, so Instance stays
        // the first one.
        if (Instance == null) Instance = this;
        else { Destroy(gameObject); return; }
    }

    private void Start()
    {
        // The shelf matches the stock: the first currentStock objects stand, the rest wait for a
        // restock.
        foreach (SupplySlot slot in supplies)
        {
            for (int i = 0; i < slot.physicalVisualObjects.Length; i++)
            {
                // With a stock of 3 and five objects, objects 0 to 2 show and objects 3 and 4 are
                // hidden.
                slot.physicalVisualObjects[i].SetActive(i < slot.currentStock);
                if (i < slot.currentStock) PutOnShelf(slot.physicalVisualObjects[i]);
            }
        }
    }

    public int GetStock(string itemName)
    {
        SupplySlot slot = FindSlot(itemName);
        // An item with no slot reads as a stock of 0.
        return slot != null ? slot.currentStock : 0;
    }

    public bool TakeSupply(string itemName, GameObject visualObject, out bool wasPossessed)
    {
        wasPossessed = false;
        SupplySlot slot = FindSlot(itemName);
        if (slot == null || slot.currentStock <= 0)
        {
            Debug.Log($"No {itemName} left in stock!");
            return false;
        }

        slot.currentStock--;
        SupplyItem item = visualObject.GetComponent<SupplyItem>();
        // An object without a SupplyItem counts as not possessed.
        if (item != null) wasPossessed = item.isPossessed;
        visualObject.SetActive(false);

        if (HotelPCManager.Instance != null) HotelPCManager.Instance.RefreshDisplay();
        return true;
    }

    public bool BuySupply(string itemName)
    {
        SupplySlot slot = FindSlot(itemName);
        if (slot == null) return false;

        // The full-stock test comes before the money test, so a full shelf never costs anything.
        if (slot.currentStock >= slot.maxStock)
        {
            Debug.Log($"{itemName} stock is already full!");
            return false;
        }
        if (FrontDeskManager.Instance == null || FrontDeskManager.Instance.currentMoney < slot.costPerUnit)
        {
            Debug.Log($"Not enough money to buy a {itemName}!");
            return false;
        }

        FrontDeskManager.Instance.currentMoney -= slot.costPerUnit;
        slot.currentStock++;
        // Brings back the first hidden object; if none is hidden, the stock still rises with
        // nothing shown for it.
        GameObject restocked = System.Array.Find(slot.physicalVisualObjects, x => !x.activeSelf);
        if (restocked != null)
        {
            restocked.SetActive(true);
            PutOnShelf(restocked);
        }

        if (HotelPCManager.Instance != null) HotelPCManager.Instance.RefreshDisplay();
        Debug.Log($"Purchased a {itemName} for ${slot.costPerUnit}!");
        return true;
    }

    private SupplySlot FindSlot(string itemName) => System.Array.Find(supplies, x => x.itemName == itemName);

    private void PutOnShelf(GameObject visualObject)
    {
        SupplyItem item = visualObject.GetComponent<SupplyItem>();
        // With possessedChance at 0.25, about one object in four comes out possessed.
        if (item != null) item.SetPossessedState(Random.value < possessedChance);
    }
}
