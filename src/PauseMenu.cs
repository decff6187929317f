using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Escape toggles pause; the static flag is mirrored into StarterAssets so player look and movement
/// also stop.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public static bool IsPaused { get; private set; }
    public GameObject container;
    private float timeScaleBeforePause = 1f;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (IsPaused) ResumeButton();
            else Pause();
        }
    }

    void Pause()
    {
        IsPaused = true;
        StarterAssets.PauseState.IsPaused = true;
        container.SetActive(true);
        // timeScale 0 also halts the PC camera lerp, which is driven by Time.deltaTime.
        timeScaleBeforePause = Time.timeScale;
        Time.timeScale = 0f; // Freezes the game engine physics & timers

        // Release the cursor so it appears on screen for clicking
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    public void ResumeButton()
    {
        IsPaused = false;
        StarterAssets.PauseState.IsPaused = false;
        container.SetActive(false);
        Time.timeScale = timeScaleBeforePause; // Unfreezes physics/time, unless the game was already over

        // Lock the cursor back to the center of the screen & hide it for FPS navigation
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void MainMenuButton()
    {
        IsPaused = false;
        StarterAssets.PauseState.IsPaused = false;
        // timeScale is global and survives scene loads, so it must be reset before leaving.
        Time.timeScale = 1f; // Always reset timescale before changing scenes!
        Cursor.lockState = CursorLockMode.None;
        SceneManager.LoadScene("Main Menu"); // Ensure your menu scene name matches exactly
    }
}
