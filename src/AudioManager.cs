/*
 * Keeps one audio object alive across scene loads: the first instance becomes the static instance,
 * plays effect clips on the AudioSource of the object named UIPrefab, and plays music loaded from
 * Resources on its own AudioSource. FadeMusic is a coroutine and runs only when started with
 * StartCoroutine.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake, so every later copy destroys itself and instance stays the first
    /// one.
    /// </summary>
    private static bool created = false;
    [System.NonSerialized]
    public AudioSource audioSourceFX;

    //sound effects
    public AudioClip hit;
    public AudioClip explosion;
    public AudioClip coin;
    public AudioClip coinDing;
    public AudioClip pop;
    public AudioClip waterSplash;
    public AudioClip roar;
    public AudioClip respawn;
    public AudioClip mushroom;
    public AudioClip jellyfish;
    public AudioClip wood;
    public AudioClip transitionOut;
    public AudioClip transitionInPixel;
    public AudioClip transitionOutPixel;
    public AudioClip electricity;
    public AudioClip door;
    public AudioClip doorSlam;
    public AudioClip thunder;
    public AudioClip fireball;
    public AudioClip swipe;
    public AudioClip clockTick;
    public AudioClip pipe;
    public AudioClip switchSound;
    public AudioClip pumpkinSmash;
    public AudioClip pumpkinBeep;
    public AudioClip powerup;

    public static AudioManager instance = null;

    void Awake()
    {
        if (created == false)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            created = true;

            // Needs an object named UIPrefab with an AudioSource in the scene when the first copy
            // wakes.
            audioSourceFX = GameObject.Find("UIPrefab").GetComponent<AudioSource>();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void PlaySoundFX(AudioClip clip)
    {
        audioSourceFX.PlayOneShot(clip);
    }

    public void LoadMusic(string audioPath)
    {
        AudioClip audioFile = (AudioClip)Resources.Load(audioPath);
        
        AudioSource music = GetComponent<AudioSource>();
        music.clip = audioFile;

        // Without a saved volume the music plays at full volume 1.
        if(PlayerPrefs.HasKey("MusicVolume"))
        {
            music.volume = PlayerPrefs.GetFloat("MusicVolume");
        }
        else
        {
            music.volume = 1;
        }

        // A disabled source is given the clip and volume but does not start playing.
        if (music.enabled)
        {
            music.Play();
        }
    }

    public IEnumerator FadeMusic()
    {
        AudioSource audioSourceMusic = GetComponent<AudioSource>();
        float start = audioSourceMusic.volume;
        float t = 0;

        // t advances by frame time, so the fade takes about one second: starting from 0.8, at t
        // 0.5 the volume is 0.4.
        while (t < 1)
        {
            audioSourceMusic.volume = Mathf.Lerp(start, 0, t);
            yield return null;
            t += Time.deltaTime;
        }

        audioSourceMusic.volume = 0;
    }
}
