/*
 * A trigger zone at the supply closet that, when the player inside presses E, swaps to a fixed
 * closet camera and turns off player input and movement. In that mode, left clicks raycast from
 * that camera and call PickUp on any SupplyItem that is hit. A second E press or leaving the
 * trigger restores the player camera, controls and locked cursor through ExitFixedMode, which also
 * clears isFixedMode.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using StarterAssets; 

public class SupplyClosetArea : MonoBehaviour
{
    [Header("Cameras")]
    public GameObject playerCamera;
    public Camera closetFixedCamera;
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
            // Entering does not unlock the cursor itself, so this per-frame unlock is what frees
            // it, starting from the next frame.
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            if (Keyboard.current != null && Keyboard.current.eKey.wasPressedThisFrame)
            {
                ToggleFixedMode();
            }

            // Check for left mouse click to select items inside the closet
            if (Mouse.current != null && Mouse.current.leftButton.wasPressedThisFrame)
            {
                HandleItemSelection();
            }
        }
        else if (isPlayerInside && Keyboard.current != null && Keyboard.current.eKey.wasPressedThisFrame)
        {
            ToggleFixedMode();
        }
    }

    private void ToggleFixedMode()
    {
        isFixedMode = !isFixedMode;
        if (isFixedMode)
        {
            // The enter branch lives inline here, while exit goes through ExitFixedMode so
            // OnTriggerExit can share it.
            closetFixedCamera.gameObject.SetActive(true);
            if (playerCamera != null) playerCamera.SetActive(false);
            if (playerInput != null) playerInput.DeactivateInput();
            if (playerMovementScript != null) playerMovementScript.enabled = false;
        }
        else ExitFixedMode();
    }

    private void ExitFixedMode()
    {
        isFixedMode = false;
        closetFixedCamera.gameObject.SetActive(false);
        if (playerCamera != null) playerCamera.SetActive(true);
        if (playerInput != null) playerInput.ActivateInput();
        if (playerMovementScript != null) playerMovementScript.enabled = true;

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
    
    private void HandleItemSelection()
    {
        Vector2 mousePosition = Mouse.current.position.ReadValue();
        Ray ray = closetFixedCamera.ScreenPointToRay(mousePosition);

        // The nearest collider along the unlimited ray is taken, so another object in front of an
        // item stops the click.
        if (Physics.Raycast(ray, out RaycastHit hit))
        {
            // Only the hit collider's own GameObject is checked for SupplyItem.
            SupplyItem item = hit.collider.GetComponent<SupplyItem>();
            if (item != null)
            {
                item.PickUp();
            }
        }
    }
}
