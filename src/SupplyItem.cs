/*
 * A clickable supply object in the closet. PickUp refuses when the player already holds an item,
 * then asks SupplyManager.TakeSupply for this item name and GameObject, and on success stores the
 * name and TakeSupply's possessed result in PlayerInventory. SetPossessedState records the flag
 * and swaps the mesh material to match.
 */
using UnityEngine;

public class SupplyItem : MonoBehaviour
{
    [Tooltip("Exact name of the item: Towel, Soap, Pillow")]
    public string itemName;

    [Header("Visual Swap")]
    public Material normalMaterial;
    public Material possessedMaterial;

    [Header("Sound Effects")]
    public AudioClip itemSound;

    public bool isPossessed { get; private set; } = false;

    private MeshRenderer meshRenderer;

    void Awake()
    {
        // Uses a MeshRenderer on this object if there is one, otherwise the first one in its
        // children; with none, SetPossessedState only records the flag.
        meshRenderer = GetComponent<MeshRenderer>();
        if (meshRenderer == null) 
        {
            meshRenderer = GetComponentInChildren<MeshRenderer>();
        }
    }

    public void SetPossessedState(bool state)
    {
        isPossessed = state;
        if (meshRenderer == null) return;

        // When marked possessed but no possessed material is set, the normal material is applied
        // instead.
        if (isPossessed && possessedMaterial != null)
            meshRenderer.material = possessedMaterial;
        else if (normalMaterial != null)
            meshRenderer.material = normalMaterial;
    }

    public void PickUp()
    {
        if (SupplyManager.Instance == null || PlayerInventory.Instance == null) return;

        // Only a held item blocks a pickup; a held key does not.
        if (PlayerInventory.Instance.heldItemName != "")
        {
            Debug.Log("Hands are full! Deliver your current item first.");
            return;
        }

        bool wasPossessed = false;
        // Passing 'gameObject' directly since this component is attached to the visual object itself
        if (SupplyManager.Instance.TakeSupply(itemName, gameObject, out wasPossessed))
        {
            // The possessed flag comes from TakeSupply's output, not from this component's
            // isPossessed.
            PlayerInventory.Instance.PickUpItem(itemName, wasPossessed);
            
            if (AudioManager.Instance != null)
                AudioManager.Instance.PlaySFX(itemSound, 1f);

            Debug.Log($"Picked up {itemName}. (Possessed: {wasPossessed})");
        }
    }
}
