using UnityEngine;

/// <summary>
/// Plays the game's sounds through the AudioSource of the manager in the scene. sounds holds one
/// clip per NameOfSounds, in its order. The music (MainMenu, GamePlay) replaces what plays; the
/// other sounds play once over it.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public enum NameOfSounds { Button, MainMenu, GamePlay, LevelComplete, LevelFail }

    public AudioClip[] sounds;
    public AudioSource audioSource;

    public static void PlaySound(NameOfSounds sound)
    {
        // A scene without a manager plays nothing, as the scripts do with a missing ads manager.
        SoundManager manager = FindObjectOfType<SoundManager>();
        if (manager == null)
        {
            return;
        }
        AudioClip clip = manager.sounds[(int)sound];
        if (sound == NameOfSounds.MainMenu || sound == NameOfSounds.GamePlay)
        {
            manager.audioSource.clip = clip;
            manager.audioSource.Play();
        }
        else
        {
            manager.audioSource.PlayOneShot(clip);
        }
    }
}
