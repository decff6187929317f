using UnityEngine;

/// <summary>
/// Loops one clip for the whole scene; it reuses an existing AudioSource on the object if there is
/// one.
/// </summary>
public class BackgroundMusicPlayer : MonoBehaviour
{
    [Header("Audio Settings")]
    public AudioClip backgroundMusicClip;
    [Range(0f, 1f)]
    public float musicVolume = 0.5f; // Default lower volume for background ambience
    
    private AudioSource audioSource;

    void Start()
    {
        // 1. Add or retrieve an AudioSource component
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        // 2. Configure settings
        audioSource.clip = backgroundMusicClip;
        audioSource.loop = true;          // Ensures the music plays forever
        audioSource.volume = musicVolume;
        // The source is configured in Start, after Awake, so playOnAwake has no effect here and
        // the explicit Play below starts the music.
        audioSource.playOnAwake = true;   // Plays as soon as scene starts

        // 3. Start the music
        if (backgroundMusicClip != null)
        {
            audioSource.Play();
            Debug.Log("Background music started playing.");
        }
        else
        {
            Debug.LogWarning("No Background Music AudioClip assigned in the Inspector!");
        }
    }

    // Optional method to change volume dynamically from other scripts (like a Settings Menu)
    public void SetVolume(float newVolume)
    {
        // Values outside 0 to 1 are clamped; before Start has run only the stored volume changes,
        // and Start applies it later.
        musicVolume = Mathf.Clamp01(newVolume);
        if (audioSource != null)
        {
            audioSource.volume = musicVolume;
        }
    }
}
