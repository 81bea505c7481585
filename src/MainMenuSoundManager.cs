using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// MainMenuSoundManager class is use handels sounds in main menu
/// </summary>
public class MainMenuSoundManager : MonoBehaviour
{

    // used to store button click sound
    public AudioClip buttonClickSound;

     // used to store main menu background music
    public AudioClip menuMusic;

    /// <summary>
    /// Played for sound id 1.
    /// </summary>
    public AudioClip Bell;

    // to handle all the sound in main menu
    public AudioSource SoundAudioSource;

    // to handle background music of main menu
    public AudioSource MusicAudioSource;
    // used to store previous sound id
    private int mSoundPreviousID;
	// used to store current sound ID
    private int mSoundCurrentID;

    void Start()
    {
        PlayMusic(0);
    }

    /// <summary>
    /// Mute flags are re-read from PlayerPrefs every frame, so setting changes apply at once. A
    /// missing key counts as on.
    /// </summary>
    void Update()
    {
        // disable / enable background music source according to player preference set in setting
        if (PlayerPrefs.GetInt(GameConstants.Music, 1) == 1)
        {
            MusicAudioSource.mute = false;
        }
        else
        {
            MusicAudioSource.mute = true; // disable background music
        }
        // disable / enable all sound sources according to player preference
        if (PlayerPrefs.GetInt(GameConstants.Sound, 1) == 1)
        {
            SoundAudioSource.mute = false;
        }
        else
        {
            SoundAudioSource.mute = true;
        }
    }

    /// <summary>
    /// This method is use to play sounds in main menu
    /// </summary>
    /// <param name="pSoundID"></param>
    public void PlaySound(int pSoundID)
    {
        // Id 0 is the click, 1 is the bell, and other ids do nothing.
        if (PlayerPrefs.GetInt(GameConstants.Sound, 1) == 0)
        {
            return;
        }
        switch (pSoundID)
        {
            case 0:
                StartCoroutine(PlaySoundWithDelay(buttonClickSound, 0f, false, 1f,1f));
                break;
            case 1:
                StartCoroutine(PlaySoundWithDelay(Bell, 0f, false, 1f, 1f));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Used to play music in main menu
    /// </summary>
    /// <param name="pMusicID"></param>
    public void PlayMusic(int pMusicID)
    {
        // to check if background music is enable in setting or not
        if (PlayerPrefs.GetInt(GameConstants.Music, 1) == 0)
        {
            return;
        }
        
        // Only id 0 starts a clip. If music was off at Start, turning it on later only unmutes the
        // source, with nothing playing.
        MusicAudioSource.mute = false;

        switch (pMusicID)
        {
            case 0:
                {
                    // enableground music for main menu
                    MusicAudioSource.clip = menuMusic;
                    MusicAudioSource.volume = 1f;
                    MusicAudioSource.loop = true;
                    MusicAudioSource.Play();
                }
                break;
           
            default:
                break;
        }
    }

    /// <summary>
    /// Use to play any sound after given delay 
    /// </summary>
    /// <param name="pSound"></param>
    /// <param name="pDelay"></param>
    /// <param name="pLooped"></param>
    /// <param name="pPitch"></param>
    /// <returns></returns>
    IEnumerator PlaySoundWithDelay(AudioClip pSound, float pDelay, bool pLooped, float pPitch,float pVolume)
    {
        // All menu sounds share one source, so a new sound replaces the clip of one still playing.
        yield return new WaitForSeconds(pDelay);
        SoundAudioSource.clip = pSound;
        SoundAudioSource.loop = pLooped;
        SoundAudioSource.pitch = pPitch;
        SoundAudioSource.volume = pVolume;
        SoundAudioSource.mute = false;
        SoundAudioSource.Play();
        yield return new WaitForSeconds(pSound.length);

    }
   
}
