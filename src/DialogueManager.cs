using System.Collections;
using UnityEngine;
using TMPro;

/// <summary>
/// Single panel for guest speech; only the first instance is kept, and the panel starts hidden.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    public static DialogueManager Instance;

    [Header("UI References")]
    public GameObject dialoguePanel;      // The main container panel, hidden on start
    public TMP_Text speakerNameText;      // Displays the guest's name or profession
    public TMP_Text dialogueBodyText;     // Displays the actual line they say

    [Header("Settings")]
    public float typingSpeed = 0.03f;     // Seconds per character (lower = faster)

    private Coroutine typingCoroutine;

    private void Awake()
    {
        if (Instance == null) 
        {
            Instance = this;
        }
        else 
        { 
            Destroy(gameObject); 
            return; 
        }

        if (dialoguePanel != null)
        {
            dialoguePanel.SetActive(false);
        }
    }

    /// <summary>
    /// A new line stops any typing still running, so two coroutines never add letters to the same
    /// text.
    /// </summary>
    public void ShowDialogue(string speakerName, string line)
    {
        // Always bring up the panel first
        if (dialoguePanel != null) dialoguePanel.SetActive(true);
        
        // Update the speaker name instantly
        if (speakerNameText != null) speakerNameText.text = speakerName;

        // Stop any existing typing effect if the player clicks rapidly
        if (typingCoroutine != null) StopCoroutine(typingCoroutine);

        // Start the smooth typewriter effect
        typingCoroutine = StartCoroutine(TypeSentence(line));
    }

    private IEnumerator TypeSentence(string line)
    {
        // Without a body text field the coroutine ends at once, while the panel and speaker name
        // are still shown.
        if (dialogueBodyText == null) yield break;

        dialogueBodyText.text = ""; // Clear text before typing starts

        foreach (char letter in line.ToCharArray())
        {
            dialogueBodyText.text += letter;
            // WaitForSeconds runs on scaled time, so typing stops while Time.timeScale is 0; with
            // the default 0.03, a 40-character line takes about 1.2 seconds.
            yield return new WaitForSeconds(typingSpeed);
        }
    }

    public void CloseDialogue()
    {
        if (dialoguePanel != null) dialoguePanel.SetActive(false);
    }
}
