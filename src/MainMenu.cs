using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        
    }

    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// The cursor is locked before loading so the first gameplay frame already has mouse look.
    /// </summary>
    public void PlayClick()
    {
        // 1. Lock and hide the mouse cursor for gameplay
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        
        // 2. Load the game
        SceneManager.LoadScene("Game Scene");
    }
}
