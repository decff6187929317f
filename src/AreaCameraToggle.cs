using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Switches between a walking camera and a fixed reception camera while the player stands inside
/// this trigger; the trigger collider needs a "Player"-tagged collider to enter it.
/// </summary>
public class AreaCameraToggle : MonoBehaviour
{
    [Header("Cameras")]
    public GameObject playerCamera; // Use game objects to keep child render stacks clean
    public GameObject fixedCamera;

    [Header("Player Settings")]
    public PlayerInput playerInput;
    public MonoBehaviour playerController;

    private bool isPlayerInside = false;
    private bool isFixedMode = false;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isPlayerInside = true;
            Debug.Log("Player entered Reception Area. Press E to switch camera");
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isPlayerInside = false;
            // Leaving the area while in fixed mode toggles back, so the player is never left
            // outside with the fixed camera and controls disabled.
            if (isFixedMode) ToggleCameraMode();
        }
    }

    void Update()
    {
        // Keyboard.current is null when no keyboard is connected, so it is checked before reading
        // the E key.
        if (isPlayerInside && Keyboard.current != null && Keyboard.current.eKey.wasPressedThisFrame)
        {
            ToggleCameraMode();
        }
    }

    private void ToggleCameraMode()
    {
        isFixedMode = !isFixedMode;

        if (isFixedMode)
        {
            // Turn OFF player, Turn ON fixed camera
            fixedCamera.SetActive(true);
            // The fixed camera is turned on before the player camera is turned off, so there is no
            // frame with no active camera.
            playerCamera.SetActive(false);
            
            // Disable standard input controllers
            if (playerController != null) playerController.enabled = false;
            
            // Free the mouse cursor for UI interactions using modern Cursor lockState API
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        else
        {
            // Turn ON player, Turn OFF fixed camera
            fixedCamera.SetActive(false);
            playerCamera.SetActive(true);
            
            // Re-enable standard input controllers
            if (playerController != null) playerController.enabled = true;
            
            // Lock back into walking mode
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
    }
}
