using UnityEngine;

/// <summary>
/// Plays the UI and button sounds through one AudioSource. The scene's one instance is reached
/// through AudioManager.instance.
/// </summary>
public class AudioManager : MonoBehaviour {

    public static AudioManager instance;

    public AudioClip[] buttonSounds;

    private AudioSource source;

    void Awake () {
        instance = this;
        source = gameObject.AddComponent<AudioSource>();
    }

    public void playUI (AudioClip clip) {
        source.PlayOneShot(clip);
    }

    public void playButton (int index) {
        source.PlayOneShot(buttonSounds[index]);
    }
}
