/*
 * Plays the game's music and effects through two sources. The AudioSource on this object, required
 * by the attribute, carries background music and overlapping one-shot effects, while
 * inGameLoopAudioSource carries one longer effect at a time. The object persists across scene
 * loads. Mute, fade and resume act only on the component's own source.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : Singleton<SoundManager>
{
    public AudioSource inGameLoopAudioSource;

    public bool isMultipleSounds;

    public AudioClip buttonClickSound;
    public AudioClip eatingSound;
    public AudioClip levelFailSound;
    public AudioClip celebrationSound;
    public AudioClip[] burgerItemsSounds;
    public AudioClip[] adonsItemsSounds;
    public AudioClip coinsSound;
    public AudioClip trashSound;
    public AudioClip wrongOptionSound;
    public AudioClip timeoutSound;
    public AudioClip targetDoneSound;
    public AudioClip runningOutofTimeSound;
    public AudioClip scoreSound;
    public AudioClip scoreCalculation;
    public AudioClip warningSound;
    public AudioClip saltPourSound;
    public AudioClip blenderSound;

    public AudioClip menuBGSound;
    public AudioClip gameBGSound;
    public AudioClip endGameBGSound;

    public bool isSound = true;

    // Use this for initialization
    void Awake()
    {
        
        DontDestroyOnLoad(this.gameObject);

        

    }

    void Start()
    {

    }

    public void ResumeSound()
    {
        

        // Restarts whatever clip the main source holds, and only when it is idle, so a playing
        // track is not restarted.
        if (!GetComponent<AudioSource>().isPlaying)
            GetComponent<AudioSource>().Play();
        
    }
    public void PlaySaltPourSound()
    {
        // Salt and blender sounds take over the loop source by stopping whatever is on it first.
        StopInGameLoop();
        if (saltPourSound)
        {
            inGameLoopAudioSource.clip = saltPourSound;
            inGameLoopAudioSource.Play();
        }
    }

    public void PlayRunningOutofTimeSound()
    {
        // Unlike the salt and blender sounds, this and the score count start only when the loop
        // source is idle, so they never cut off another loop effect.
        if (runningOutofTimeSound && !inGameLoopAudioSource.isPlaying)
        {
            inGameLoopAudioSource.clip = runningOutofTimeSound;
            inGameLoopAudioSource.Play();
        }
    }
    public void PlayScoreCountSound()
    {
        if (scoreCalculation && !inGameLoopAudioSource.isPlaying)
        {
            inGameLoopAudioSource.clip = scoreCalculation;
            inGameLoopAudioSource.Play();
        }
    }
    public void PlayBlenderSound()
    {
        StopInGameLoop();
        if (blenderSound)
        {
            inGameLoopAudioSource.clip = blenderSound;
            inGameLoopAudioSource.Play();
        }
    }
    
    public void StopInGameLoop()
    {
        inGameLoopAudioSource.Stop();
    }

    public void StopOneShotGameLoop()
    {
        StartCoroutine(FadeOut(GetComponent<AudioSource>(), 2.0f));
    }
    public IEnumerator FadeOut(AudioSource audioSource, float FadeTime)
    {
        float startVolume = audioSource.volume;

        // Each frame removes startVolume * deltaTime / FadeTime, reaching zero after about
        // FadeTime seconds. With volume 1 and FadeTime 2 at 60 frames per second, that is about
        // 0.0083 per frame over roughly 120 frames. A starting volume of 0 skips the loop, and
        // while Time.timeScale is 0 the volume does not change.
        while (audioSource.volume > 0)
        {
            audioSource.volume -= startVolume * Time.deltaTime / FadeTime;

            yield return null;
        }

        // After stopping, the start volume is written back to this object's own AudioSource so the
        // next clip plays at the earlier level.
        audioSource.Stop();
        GetComponent<AudioSource>().volume = startVolume;
    }

    public void PlayBackgroundSound()
    {
        // The game track is only assigned and started when the main source is idle, so an already
        // playing track keeps going.
        if (!GetComponent<AudioSource>().isPlaying && gameBGSound)
        {
            GetComponent<AudioSource>().clip = gameBGSound;
            GetComponent<AudioSource>().Play();
        }

    }

    public void PlayEndGameSound()
    {
        // The end-game and menu methods only swap the clip; ResumeSound starts it once the source
        // is idle.
        if (endGameBGSound)
        {
            GetComponent<AudioSource>().clip = endGameBGSound;
        }

    }

    public void PlayMenuBackgroundSound()
    {
        if (menuBGSound)
        {
            GetComponent<AudioSource>().clip = menuBGSound;
        }
    }

    public void PlayButtonClickSound()
    {
        // PlayOneShot layers the effect over the current music without replacing its clip; an
        // unassigned clip is skipped.
        if (buttonClickSound)
            GetComponent<AudioSource>().PlayOneShot(buttonClickSound);
    }

    public void PlayEatingSound()
    {
        if (eatingSound)
            GetComponent<AudioSource>().PlayOneShot(eatingSound);
    }
    public void PlayScoreSound()
    {
        if (scoreSound)
            GetComponent<AudioSource>().PlayOneShot(scoreSound);
    }

    public void PlayLevelFailSound()
    {
        if (levelFailSound)
            GetComponent<AudioSource>().PlayOneShot(levelFailSound);
    }

    public void PlayCelebrationSound()
    {
        if (celebrationSound)
            GetComponent<AudioSource>().PlayOneShot(celebrationSound);
    }

    public void PlayBurgerItemSound(int index)
    {

        // The index must lie within the inspector array or the lookup throws; empty slots are
        // skipped.
        if (burgerItemsSounds[index])
            GetComponent<AudioSource>().PlayOneShot(burgerItemsSounds[index]);
    }

    public void PlayAdonsSound(int index)
    {

        if (adonsItemsSounds[index])
            GetComponent<AudioSource>().PlayOneShot(adonsItemsSounds[index]);
    }

    public void PlayCoinsSound()
    {
        if (coinsSound)
            GetComponent<AudioSource>().PlayOneShot(coinsSound);
    }

    public void PlayTargetDoneSound()
    {
        if (targetDoneSound)
            GetComponent<AudioSource>().PlayOneShot(targetDoneSound);
    }

    public void PlayTrashSound()
    {
        // The trash and warning clips start together and overlap.
        if (trashSound)
            GetComponent<AudioSource>().PlayOneShot(trashSound);
        if (warningSound)
            GetComponent<AudioSource>().PlayOneShot(warningSound);
    }

    public void PlayTimeoutSound()
    {
        if (timeoutSound)
            GetComponent<AudioSource>().PlayOneShot(timeoutSound);
    }

    public void PlayWrongOptionSound()
    {
        if (wrongOptionSound)
            GetComponent<AudioSource>().PlayOneShot(wrongOptionSound);
    }

    public void PlayMuteSound()
    {
        // Muting touches only this object's AudioSource, so music and one-shots go silent but
        // inGameLoopAudioSource keeps playing.
        isSound = false;
        GetComponent<AudioSource>().mute = true;
    }

    public void PlayUnMuteSound()
    {
        isSound = true;
        GetComponent<AudioSource>().mute = false;
    }
}
