/*
 * A trigger zone in front of the key rack. When the player inside presses E, it swaps the player
 * camera for a fixed rack camera, turns off player input and movement, and frees the cursor. In
 * that mode, left clicks cast a ray from the rack camera and pass any KeyObject that is hit to
 * InteractWithKeySlot. A second E press or leaving the trigger restores the player camera, input,
 * movement and locked cursor. isFixedMode is shared by all of these paths.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using StarterAssets;

public class KeyRackArea : MonoBehaviour
{
    [Header("Cameras")]
    public GameObject playerCamera;
    public Camera rackFixedCamera;
    [Header("Player References")]
    public PlayerInput playerInput;
    /// <summary>
    /// Typed as MonoBehaviour so any movement controller can be switched off through its enabled
    /// flag.
    /// </summary>
    public MonoBehaviour playerMovementScript; 

    private bool isPlayerInside = false;
    private bool isFixedMode = false;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) isPlayerInside = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isPlayerInside = false;
            // Leaving the zone while viewing the rack forces the normal view back.
            if (isFixedMode) ExitFixedMode();
        }
    }

    private void Update()
    {
        if (isFixedMode)
        {
            // Repeated every frame so the cursor stays free even if another script relocks it.
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            if (Keyboard.current != null && Keyboard.current.eKey.wasPressedThisFrame)
            {
                ToggleFixedMode();
            }

            if (Mouse.current != null && Mouse.current.leftButton.wasPressedThisFrame)
            {
                HandleKeySelection();
            }
        }
        else if (isPlayerInside && Keyboard.current != null && Keyboard.current.eKey.wasPressedThisFrame)
        {
            ToggleFixedMode();
        }
    }

    private void ToggleFixedMode()
    {
        // The flag is flipped first, and its new value decides whether to enter or exit.
        isFixedMode = !isFixedMode;
        if (isFixedMode) EnterFixedMode();
        else ExitFixedMode();
    }

    private void EnterFixedMode()
    {
        rackFixedCamera.gameObject.SetActive(true);
        if (playerCamera != null) playerCamera.SetActive(false);
        if (playerInput != null) playerInput.DeactivateInput();
        if (playerMovementScript != null) playerMovementScript.enabled = false;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    private void ExitFixedMode()
    {
        // Clears the flag itself so OnTriggerExit can call this directly without going through
        // ToggleFixedMode.
        isFixedMode = false;
        rackFixedCamera.gameObject.SetActive(false);
        if (playerCamera != null) playerCamera.SetActive(true);
        if (playerInput != null) playerInput.ActivateInput();
        if (playerMovementScript != null) playerMovementScript.enabled = true;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    
    private void HandleKeySelection()
    {
        Vector2 mousePosition = Mouse.current.position.ReadValue();
        Ray ray = rackFixedCamera.ScreenPointToRay(mousePosition);

        // No distance or layer mask, so the first collider along the ray wins, and anything in
        // front of a key blocks it.
        if (Physics.Raycast(ray, out RaycastHit hit))
        {
            // Only the hit collider's own GameObject is searched, so a collider on a child of the
            // key does not count.
            KeyObject key = hit.collider.GetComponent<KeyObject>();
            if (key != null)
            {
                key.InteractWithKeySlot();
            }
        }
    }
}
