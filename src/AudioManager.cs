using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    private AudioSource sfxSource;

    private void Awake()
    {
        // The first instance wins; later copies destroy their whole GameObject and return before
        // adding a second AudioSource.
        if (Instance == null) Instance = this;
        else { Destroy(gameObject); return; }

        // Setup pure 2D audio source
        sfxSource = gameObject.AddComponent<AudioSource>();
        sfxSource.spatialBlend = 0f; // 0 = Completely 2D, heard equally everywhere
    }

    public void PlaySFX(AudioClip clip, float volume = 1f)
    {
        if (clip != null && sfxSource != null)
        {
            // PlayOneShot does not replace the current clip, so overlapping effects on the single
            // source all play out.
            sfxSource.PlayOneShot(clip, volume); // Layers multiple sounds perfectly
        }
    }
}
