using UnityEngine;
using UnityEngine.UI; // Required for the Slider component
using TMPro;          // Required for your Text display

/// <summary>
/// Owns the soul meter; reaching zero freezes time and shows the game over panel.
/// </summary>
public class SoulManager : MonoBehaviour
{
    public static SoulManager Instance;

    [Header("Soul Bar Settings")]
    public float maxSoul = 100f;
    public float currentSoul = 100f;

    [Header("UI Elements")]
    public Slider soulSlider;           // Drag your Slider UI here
    public TMP_Text soulText;           // Drag your TextMeshPro element here
    public GameObject gameOverPanel;    // (Optional) A panel that appears when soul hits 0

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // Ensure the soul bar starts completely full
        currentSoul = maxSoul;
        UpdateUI();

        // Hide game over screen on start if assigned
        if (gameOverPanel != null)
        {
            gameOverPanel.SetActive(false);
        }
    }

    // Call this from other scripts when dark things happen (e.g., SoulManager.Instance.DeductSoul(10f))
    public void DeductSoul(float amount)
    {
        // Clamped so a negative amount cannot push soul above maxSoul.
        currentSoul = Mathf.Clamp(currentSoul - amount, 0f, maxSoul);
        UpdateUI();

        Debug.LogWarning($"Deducted {amount} Soul! Current Soul: {currentSoul}/{maxSoul}");

        if (currentSoul <= 0f)
        {
            TriggerGameOver();
        }
    }

    // Called by your "Paid to not move up" buttons on the PC!
    public bool BuySoul(int cost, float restoreAmount)
    {
        // Money is checked before fullness, so a broke player gets the money message even on a
        // full bar.
        if (FrontDeskManager.Instance != null && FrontDeskManager.Instance.currentMoney >= cost)
        {
            if (currentSoul >= maxSoul)
            {
                Debug.Log("Soul bar is already full!");
                return false;
            }

            // Money is spent in full even when the restore is clamped to maxSoul; at 90/100 a 25
            // restore still costs the full price.
            FrontDeskManager.Instance.currentMoney -= cost;
            currentSoul = Mathf.Clamp(currentSoul + restoreAmount, 0f, maxSoul);
            UpdateUI();

            if (HotelPCManager.Instance != null) HotelPCManager.Instance.RefreshDisplay();
            Debug.Log($"Purchased {restoreAmount} soul for ${cost}!");
            return true;
        }
        
        Debug.Log("Not enough money to buy soul!");
        return false;
    }

    private void UpdateUI()
    {
        if (soulSlider != null)
        {
            soulSlider.maxValue = maxSoul;
            soulSlider.value = currentSoul;
        }

        if (soulText != null)
        {
            // Clean formatting showing whole numbers only
            soulText.text = $"SOUL: {Mathf.RoundToInt(currentSoul)} / {maxSoul}";
        }
    }

    private void TriggerGameOver()
    {
        Debug.LogError("GAME OVER: Your soul was completely consumed!");
        
        // Show game over panel if assigned
        if (gameOverPanel != null)
        {
            gameOverPanel.SetActive(true);
        }

        // Freeze the game physics when the game ends
        Time.timeScale = 0f;
    }
}
