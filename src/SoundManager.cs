/*
 * Plays one-shot sound effects from eleven clip fields through the AudioSource on the same object,
 * and exposes the component through a static instance set in Awake. Each public Play method hands
 * its clip to Play. Play does nothing while isSoundOn is false or the clip is unassigned, so an
 * empty clip slot is skipped silently rather than failing. In Start the saved sound state is
 * re-applied and the background music's mute is matched to it. Awake must have run before any Play
 * call, because audioSource is only assigned there.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sound effects through the AudioSource on this object, only while the sound is
/// on (DataManager.SFXState 0).
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Set to whichever SoundManager ran Awake last; callers reach the sound methods through it.
    /// </summary>
    public static SoundManager instance;
    /// <summary>
    /// Static, so it is shared by every instance and starts true until something assigns it.
    /// </summary>
    public static bool isSoundOn = true;

    public AudioClip collectStarSound;
    public AudioClip screenCaptureSound;
    public AudioClip tapHoldSound;
    public AudioClip bridgeCollideSound;
    public AudioClip fireWorkSound;
    public AudioClip playerFallSound;
    public AudioClip playerShoutingSound;
    public AudioClip deathSound;
    public AudioClip buttonSound;
    public AudioClip playerRescueSound;
    public AudioClip flipSound;
    [Tooltip("The background music MainMenuView mutes; muted at start when the saved sound is off")]
    public AudioSource BgSound;

    AudioSource audioSource;

    void Awake()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        // Assigning the saved state to itself sets isSoundOn and the sound-off icon.
        DataManager.me.SFXState = DataManager.me.SFXState;
        if (BgSound != null)
        {
            // This runs after the SFXState assignment above, which sets isSoundOn. Moving the mute
            // before that assignment would mute by a stale value.
            BgSound.mute = !isSoundOn;
        }
    }

    void Play(AudioClip clip)
    {
        if (isSoundOn && clip != null)
        {
            // PlayOneShot lets several effects overlap on the one AudioSource instead of cutting
            // each other off.
            audioSource.PlayOneShot(clip);
        }
    }

    public void PlayCollectStarSound()
    {
        Play(collectStarSound);
    }

    public void PlayScreenCaptureSound()
    {
        Play(screenCaptureSound);
    }

    public void PlayTapHold()
    {
        Play(tapHoldSound);
    }

    public void PlayBridgeCollideSound()
    {
        Play(bridgeCollideSound);
    }

    public void PlayFireWorkSound()
    {
        Play(fireWorkSound);
    }

    public void PlayerFallSound()
    {
        Play(playerFallSound);
    }

    public void PlayerShoutingSound()
    {
        Play(playerShoutingSound);
    }

    public void PlayDeath()
    {
        Play(deathSound);
    }

    public void PlayButtonSound()
    {
        Play(buttonSound);
    }

    public void PlayPlayerRescueSound()
    {
        Play(playerRescueSound);
    }

    public void PlayFlip()
    {
        Play(flipSound);
    }
}
