using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Front-desk version of the camera switch: it also turns PlayerInput on and off and routes mouse
/// clicks to guests while the fixed camera is active.
/// </summary>
public class FrontDeskArea : MonoBehaviour
{
    [Header("Cameras")]
    public GameObject playerCamera;
    public Camera deskFixedCamera;

    [Header("Player References")]
    public PlayerInput playerInput;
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
            if (isFixedMode) ExitFixedMode();
        }
    }

    private void Update()
    {
        if (isFixedMode)
        {
            // CRITICAL: In fixed mode, UI cursors MUST be visible.
            // This continuously overrides any background lock state changes.
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            // E is read in both branches, but only one branch runs per frame, so one press toggles
            // once.
            if (Keyboard.current != null && Keyboard.current.eKey.wasPressedThisFrame)
            {
                ToggleFixedMode();
            }

            // Listen for mouse clicks to interact with guests via 3D Raycast
            if (Mouse.current != null && Mouse.current.leftButton.wasPressedThisFrame)
            {
                HandleGuestClick();
            }
        }
        else if (isPlayerInside)
        {
            if (Keyboard.current != null && Keyboard.current.eKey.wasPressedThisFrame)
            {
                ToggleFixedMode();
            }
        }
    }

    private void ExitFixedMode()
    {
        // deskFixedCamera is used without a null check here and in the toggle, so it must be
        // assigned.
        isFixedMode = false;
        deskFixedCamera.gameObject.SetActive(false);
        if (playerCamera != null) playerCamera.SetActive(true);

        if (playerInput != null) playerInput.ActivateInput();
        if (playerMovementScript != null) playerMovementScript.enabled = true;

        // return to gameplay state
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    private void ToggleFixedMode()
    {
        isFixedMode = !isFixedMode;

        if (isFixedMode)
        {
            // ENTERING FIXED MODE
            deskFixedCamera.gameObject.SetActive(true);
            
            // Disable player camera and controls
            if (playerCamera != null) playerCamera.SetActive(false);
            if (playerInput != null) playerInput.DeactivateInput();
            if (playerMovementScript != null) playerMovementScript.enabled = false;

            // Free the cursor for UI interactions using modern API
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        else
        {
            // EXITING FIXED MODE (Toggle OFF)
            deskFixedCamera.gameObject.SetActive(false);
            
            // Restore player camera and controls
            if (playerCamera != null) playerCamera.SetActive(true);
            if (playerInput != null) playerInput.ActivateInput();
            if (playerMovementScript != null) playerMovementScript.enabled = true;
            
            // Automatically lock mouse back to center of screen for gameplay
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
    }

    private void HandleGuestClick()
    {
        // The ray comes from the desk camera, not Camera.main, because the player camera is
        // inactive in this mode.
        Ray ray = deskFixedCamera.ScreenPointToRay(Mouse.current.position.ReadValue());
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            // Check if we hit a Guest object
            Guest g = hit.collider.GetComponent<Guest>();
            if (g != null)
            {
                g.InteractWithGuest();
            }
        }
    }
}
