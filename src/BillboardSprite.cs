using UnityEngine;

/// <summary>
/// Copies the camera rotation instead of using LookAt, so sprites stay parallel to the screen
/// rather than turning toward the camera position.
/// </summary>
public class BillboardSprite : MonoBehaviour
{
    private Camera targetCamera;

    void Start()
    {
        // Automatically find the main camera on game start
        targetCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (targetCamera != null)
        {
            // Copy the camera's rotation to force the sprite to face it directly
            transform.rotation = targetCamera.transform.rotation;
        }
    }
}
