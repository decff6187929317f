using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Smoothly moves the player camera to a viewpoint in front of the desk PC and back.
/// </summary>
public class PCArea : MonoBehaviour
{
    [Header("Cameras / Positions")]
    public Transform playerCameraTransform; // Drag your player's Main Camera here
    public Transform pcViewPoint;          // The empty Transform marking where the camera should sit looking at the PC
    
    [Header("UI Canvas")]
    public GameObject pcScreenCanvas;      // The LED background / PC Screen Canvas to turn off during transition

    [Header("Player References")]
    public PlayerInput playerInput;
    public MonoBehaviour playerMovementScript; 

    [Header("Transition Settings")]
    public float transitionDuration = 0.4f; // How fast the lerp goes

    private bool isPlayerInside = false;
    private bool isFixedMode = false;
    private bool isTransitioning = false;

    // Store the original camera position/rotation to lerp back to later
    private Vector3 originalCamPos;
    private Quaternion originalCamRot;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player")) isPlayerInside = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isPlayerInside = false;
            // A transition already under way is left to finish instead of starting a second
            // coroutine on the same camera.
            if (isFixedMode && !isTransitioning) StartCoroutine(TransitionCamera(originalCamPos, originalCamRot, false));
        }
    }

    private void Update()
    {
        // All input is ignored while moving, so E cannot start overlapping transitions.
        if (isTransitioning) return;

        if (isFixedMode)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;

            if (Keyboard.current != null && Keyboard.current.eKey.wasPressedThisFrame)
            {
                StartCoroutine(TransitionCamera(originalCamPos, originalCamRot, false));
            }
        }
        else if (isPlayerInside && Keyboard.current != null && Keyboard.current.eKey.wasPressedThisFrame)
        {
            // Save current coordinates before smoothing to target
            originalCamPos = playerCameraTransform.position;
            originalCamRot = playerCameraTransform.rotation;
            
            StartCoroutine(TransitionCamera(pcViewPoint.position, pcViewPoint.rotation, true));
        }
    }

    private IEnumerator TransitionCamera(Vector3 targetPos, Quaternion targetRot, bool enteringPCMode)
    {
        isTransitioning = true;

        // 1. Turn it off immediately before smooth travel begins
        if (enteringPCMode)
        {
            // Input is cut before travel so the player cannot move the camera mid-lerp.
            if (playerInput != null) playerInput.DeactivateInput();
            if (playerMovementScript != null) playerMovementScript.enabled = false;
        }
        else
        {
            // The screen hides at the start of exit but only reappears once entry is fully
            // complete.
            if (pcScreenCanvas != null) pcScreenCanvas.SetActive(false);
        }

        float elapsed = 0f;
        Vector3 startPos = playerCameraTransform.position;
        Quaternion startRot = playerCameraTransform.rotation;

        // 2. Smooth Lerp Loop
        while (elapsed < transitionDuration)
        {
            elapsed += Time.deltaTime;
            // SmoothStep eases both ends; with 0.4s duration at 0.2s elapsed progress is 0.5.
            float progress = Mathf.SmoothStep(0f, 1f, elapsed / transitionDuration);

            playerCameraTransform.position = Vector3.Lerp(startPos, targetPos, progress);
            playerCameraTransform.rotation = Quaternion.Slerp(startRot, targetRot, progress);

            yield return null; // Wait for the next frame
        }

        // Snap directly to exact target coordinates to prevent floating-point drift
        playerCameraTransform.position = targetPos;
        playerCameraTransform.rotation = targetRot;
        
        // The mode flips only after arrival, so Update treats the whole trip as transitioning.
        isFixedMode = enteringPCMode;
        isTransitioning = false;

        // 3. Turn screen back on AFTER camera Lerp completes
        if (enteringPCMode)
        {
            if (pcScreenCanvas != null) pcScreenCanvas.SetActive(true);
            // Refreshing here covers reopening the PC while the canvas object stayed enabled.
            if (HotelPCManager.Instance != null) HotelPCManager.Instance.RefreshDisplay();
        }
        else
        {
            if (playerInput != null) playerInput.ActivateInput();
            if (playerMovementScript != null) playerMovementScript.enabled = true;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
    }
}
