/*
 * Ties the options UI to saved settings. Start wires the two toggles to handlers, applies any
 * saved music and effect volumes to the audio and sliders, and seeds the controls setting. On
 * level 1, Update copies slider values into the live volumes, and SetOptions saves those volumes.
 */
using UnityEngine;

public class OptionsManager : MonoBehaviour {

    public static OptionsManager instance;

    public UISlider musicSlider;
    public UISlider audioSlider;
    public UIToggle checkbox;
    public UIToggle checkboxControls;

    void Start () {

        instance = this;
        // These handlers are removed again in OnDestroy.
        EventDelegate.Add(checkbox.onChange, OnCheckboxChange);
        EventDelegate.Add(checkboxControls.onChange, OnControlsChange);

        if (PlayerPrefs.HasKey("AudioVolume")) {

            AudioManager.instance.audioSourceFX.audio.volume = PlayerPrefs.GetFloat("AudioVolume");
            audioSlider.value = PlayerPrefs.GetFloat("AudioVolume");
        }

        if (PlayerPrefs.HasKey("MusicVolume")) {

            AudioManager.instance.audio.volume = PlayerPrefs.GetFloat("MusicVolume");
            musicSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        }

        // Seeds 0, so CheckOptions always finds the key; 0 leaves the controls toggle unchecked.
        if (!PlayerPrefs.HasKey("Controls")) PlayerPrefs.SetInt("Controls", 0);
        CheckOptions();
    }

    void OnDestroy () {

        EventDelegate.Remove(checkbox.onChange, OnCheckboxChange);
        EventDelegate.Remove(checkboxControls.onChange, OnControlsChange);
    }

    void OnCheckboxChange () {

        if (checkbox.value) GameManager.instance.tutorial = true;
        else GameManager.instance.tutorial = false;
    }

    void OnControlsChange () {

        if (checkboxControls.value) PlayerPrefs.SetInt("Controls", 1);
        else PlayerPrefs.SetInt("Controls", 0);
    }

    public void CheckOptions () {

        if (PlayerPrefs.HasKey("MusicVolume")) {

            musicSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        }
        else musicSlider.value = AudioManager.instance.audio.volume;

        if (PlayerPrefs.HasKey("AudioVolume")) {

            audioSlider.value = PlayerPrefs.GetFloat("AudioVolume");
        }
        else audioSlider.value = AudioManager.instance.audioSourceFX.audio.volume;
        
        // The tutorial toggle starts checked until all four tutorial keys exist; after that it
        // follows GameManager's tutorial flag.
        if (PlayerPrefs.HasKey("Tutorial2") && PlayerPrefs.HasKey("Tutorial3") && PlayerPrefs.HasKey("Tutorial4") && PlayerPrefs.HasKey("Tutorial5")) {

            if (!GameManager.instance.tutorial) checkbox.startsActive = false;
            else checkbox.startsActive = true;
        }
        else {

            checkbox.startsActive = true;
        }

        if (PlayerPrefs.GetInt("Controls").Equals(0)) checkboxControls.startsActive = false;
        else checkboxControls.startsActive = true;
    }

    void Update () {

        // Only on level 1 do the slider values drive the live volumes.
        if (GameManager.instance.currentLevel == 1) {

            AudioManager.instance.audioSourceFX.audio.volume = audioSlider.value;
            AudioManager.instance.audio.volume = musicSlider.value;
        }
    }

    /// <summary>
    /// Saves the live volumes, which Start and CheckOptions read back on the next load.
    /// </summary>
    public void SetOptions () {

        PlayerPrefs.SetFloat("MusicVolume", AudioManager.instance.audio.volume);
        PlayerPrefs.SetFloat("AudioVolume", AudioManager.instance.audioSourceFX.audio.volume);
    }
}
