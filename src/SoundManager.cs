/*
 * Plays gameplay music, sound effects and voice-overs through four AudioSources, choosing the clip
 * from an integer ID. Update mutes or unmutes the sources every frame from the Music and Sound
 * preferences, and the play methods return early when the matching preference is 0. Effects run in
 * coroutines that configure a source after a delay and then play it. The chain clip keeps playing
 * until the scene's controlHub reports bikeSpeed of 5 or less.
 */
using UnityEngine;
using System.Collections;


//Sound manager class handles all the sound and music in gameplay

public class SoundManager : MonoBehaviour
{
    public AudioClip buttonClickSound;
    public AudioClip chainSound;
    public AudioClip raceSound;
    public AudioClip levelSuccessMusic;
    public AudioClip levelFailMusic;
    public AudioClip menuMusic;
    public AudioClip gamePlayMusic;
    // grunting sounds for the bicyclist
    public AudioClip[] gotHitSounds;
    public AudioClip[] voiceOverSounds;

    public AudioSource biCycleAudioSource;
    public AudioSource SoundAudioSource;
    public AudioSource MusicAudioSource;
    public AudioSource VoiceOverAudioSource;

    private int mSoundPreviousID;
	private int mSoundCurrentID;

	void Start ()
	{
		// Gameplay music (ID 1) starts as soon as the object starts, unless music is turned off.
		PlayMusic (1);
    }

    void Update()
    {
        // A missing key counts as 1 (on), and reading every frame lets a settings change take
        // effect at once.
        if (PlayerPrefs.GetInt(GameConstants.Music, 1) == 1)
        {
            MusicAudioSource.mute = false;
        }
        else
        {
            MusicAudioSource.mute = true;
        }
        if (PlayerPrefs.GetInt(GameConstants.Sound, 1) == 1)
        {
            biCycleAudioSource.mute = false;
            SoundAudioSource.mute = false;
            VoiceOverAudioSource.mute = false;
        }
        else
        {
            biCycleAudioSource.mute = true;
            SoundAudioSource.mute = true;
            VoiceOverAudioSource.mute = true;
        }
    }

	public void PlaySound(int pSoundID)
	{

		// With sound off no coroutine starts, and IDs without a case, such as 1 or 3, do nothing.
		if (PlayerPrefs.GetInt(GameConstants.Sound, 1) == 0)
		{
			return;
		}
		
		switch (pSoundID)
		{
		case 0:
			StartCoroutine(PlaySoundWithDelay(buttonClickSound, 0f,false,1f,1f));
			break;
		// Random.Range with ints excludes 10000, so the value is 0 to 9999; modulo the array
		// length gives a valid index, e.g. 7 % 3 = 1.
		case 2:
                // pick a random gotHitSound from the array of clips
                StartCoroutine(PlaySoundWithDelay(gotHitSounds[Random.Range(0, 10000) % gotHitSounds.Length], 0f, false, 1f, 1f));
                break;
            case 4:
		    // Race and chain sounds loop on the bicycle source, so starting one replaces the other
		    // without touching button or hit sounds.
		    StartCoroutine(PlaySoundWithDelay(biCycleAudioSource,raceSound,0f,true,1f,1f));
			break;
		case 5:
			StartCoroutine(PlaySoundWithDelay(biCycleAudioSource,chainSound,0f,true,1f,1f));
			break;
		default:
			
			break;
		}
	}
	
	public void PlayMusic(int pMusicID)
	{
        
		if (PlayerPrefs.GetInt(GameConstants.Music, 1) == 0)
		{
			return;
		}
       
        MusicAudioSource.mute = false;
		
		switch (pMusicID)
		{
		case 0:
			MusicAudioSource.clip = menuMusic;
			MusicAudioSource.volume = 1f;
			MusicAudioSource.loop = true;
			MusicAudioSource.Play();
			break;
        case 1:
            MusicAudioSource.clip = gamePlayMusic;
            MusicAudioSource.volume = 1f;
            MusicAudioSource.loop = true;
            MusicAudioSource.Play();
            break;
        // Fail and success music play once, while cases 0 and 1 loop.
        case 2:
			MusicAudioSource.volume = 1f;
			MusicAudioSource.clip = levelFailMusic;
			MusicAudioSource.loop = false;
			MusicAudioSource.Play();
			break;
		case 3:
			MusicAudioSource.volume = 1f;
			MusicAudioSource.clip = levelSuccessMusic;
			MusicAudioSource.loop = false;
			MusicAudioSource.Play();
			break;
		default:
			break;
		}
	}
	
	IEnumerator PlayBrakeSoundWithDelay(AudioClip pSound, float pDelay, bool pLooped, float pPitch,float pVolume)
	{
		
		yield return new WaitForSeconds(pDelay);
		biCycleAudioSource.clip = pSound;
		biCycleAudioSource.loop = pLooped;
		biCycleAudioSource.pitch = pPitch;
		biCycleAudioSource.volume = pVolume;
		biCycleAudioSource.mute = false;
		biCycleAudioSource.Play();
		yield return new WaitForSeconds(pSound.length);
		
	}
    
    IEnumerator PlaySoundWithDelay(AudioClip pSound, float pDelay, bool pLooped, float pPitch,float pVolume)
	{
		yield return new WaitForSeconds(pDelay);
		SoundAudioSource.clip = pSound;
		SoundAudioSource.loop = pLooped;
		SoundAudioSource.pitch = pPitch;
		SoundAudioSource.volume = pVolume;
		SoundAudioSource.mute = false;
		SoundAudioSource.Play();
		// The chain clip is polled every frame instead of waiting for its length, then silenced
		// once the bike slows to 5 or below.
		if (pSound == chainSound)
		{
			while (FindObjectOfType<controlHub>().bikeSpeed >5)
			{
				yield return null;
			}
			SoundAudioSource.mute = true;
		}
		else
		{
			yield return new WaitForSeconds(pSound.length);
		}
		
	}
	
	IEnumerator PlaySoundWithDelay(AudioSource pAudioSource, AudioClip pSound, float pDelay, bool pLooped, float pPitch,float pVolume)
	{
		yield return new WaitForSeconds(pDelay);
		pAudioSource.clip = pSound;
		pAudioSource.loop = pLooped;
		pAudioSource.pitch = pPitch;
		pAudioSource.volume = pVolume;
		pAudioSource.mute = false;
		pAudioSource.Play();
		// Clips other than the chain finish immediately here, leaving the source playing on its
		// own.
		if (pSound == chainSound)
		{
			while (FindObjectOfType<controlHub>().bikeSpeed >5)
			{
				yield return null;
			}
			pAudioSource.mute = true;
		}
	}

	// plays a random voice over sound
    public void PlayVoiceOverSound()
    {
		// Random.Range excludes the upper bound, so any clip index is valid; the voice-over starts
		// after 1.25 seconds at volume 0.6.
		StartCoroutine(PlaySoundWithDelay(VoiceOverAudioSource, voiceOverSounds[Random.Range(0, voiceOverSounds.Length)], 1.25f, false, 1f, 0.6f));
    }
}
