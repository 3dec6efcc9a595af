/*
 * Keeps one GameManager alive across scene loads and runs each scene's gameplay around it. On
 * every load, OnLevelWasLoaded resets the HUD, timer, coin count and gold-block references and
 * picks music by build index. During play, AddCoin animates each coin and starts RemoveGoldBlocks
 * at five coins, while LevelComplete, Death and EmeraldCollected play scripted sequences that take
 * control from PlayerController. EmeraldCollected sets nextLevelToLoad and starts the outgoing
 * transition, and OnTransitionComplete then loads that level. Shared state such as paused,
 * coinCount, currentLevel and the transition pair is read and written by several of these
 * coroutines.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first GameManager to wake. Later copies destroy themselves without touching
    /// it.
    /// </summary>
    public static GameManager instance = null;//GameManager singleton
    [System.NonSerialized]
    public GameObject[] goldBlocks;
    public Transform blockExplosion;
    [System.NonSerialized]
    public int coinCount = 0;//number of collected gold coins
    /// <summary>
    /// Index 0 is the incoming transition and index 1 the outgoing one. Both are looked up again
    /// after every scene load, because the previous scene's objects are gone.
    /// </summary>
    public EMTransition[] transition;//fade in/out
    [System.NonSerialized]
    public int nextLevelToLoad = 0;//buffer; holds next level to load
    /// <summary>
    /// Static, so it outlives the scene reload that spawns a duplicate GameManager; that duplicate
    /// sees true and destroys itself.
    /// </summary>
    static bool created = false;//used to decide whether or not to destroy the GameManager
    [System.NonSerialized]
    public int currentLevel = 0;//holds the active level
    public GameObject coinParticle;
    [System.NonSerialized]
    public bool newBestTime = false;//used for score manager
    public Material pixelTransition;
    [System.NonSerialized]
    public bool paused = false;
    [System.NonSerialized]
    public bool tutorial = false;

    void Awake() {
        // The first instance keeps itself across loads. Any later one is destroyed, but the rest
        // of Awake still runs on it, because Destroy does not stop the current call.
        if (!created) {
            instance = this;
            DontDestroyOnLoad(gameObject);
            created = true;
        }
        else {
            Destroy(gameObject);
        }

        //tutorial is done once all tutorial levels are completed
        if (PlayerPrefs.HasKey("Tutorial2") && PlayerPrefs.HasKey("Tutorial3") && PlayerPrefs.HasKey("Tutorial4") && PlayerPrefs.HasKey("Tutorial5"))
            tutorial = false;
        else
            tutorial = true;
    }

    //Called when app goes to background
    void OnApplicationPause(bool pause) {
        // Acts only when the app goes to the background, outside levels 1 and 38, and while the
        // player has control, so backgrounding during a scripted sequence changes nothing. It
        // stops the timer, opens panel 2 and blocks the pause button.
        if (pause && currentLevel != 1 && currentLevel != 38 && PlayerController.instance.canControl) {
            ScoreManager.instance.trackTime = false;
            UIManager.instance.StartCoroutine("EnablePanel", 2);
            UIManager.instance.pauseButton.collider.enabled = false;
            PlayerController.instance.canControl = false;
            paused = true;
        }
    }

    void Start() {
        // Allocates the five gold-block slots before any SetupNewLevel fills them, then hides
        // every panel and anchored UI element.
        goldBlocks = new GameObject[5];
        foreach (GameObject g in GetComponent<UIManager>().UIPanels)
            g.SetActive(false);
        foreach (GameObject g in GetComponent<UIManager>().anchoredUI)
            g.SetActive(false);

        // Both transitions come from the scene object named EMTransition_In; the outgoing one is
        // taken from its Transitions component.
        transition[0] = GameObject.Find("EMTransition_In").GetComponent<EMTransition>();
        transition[1] = GameObject.Find("EMTransition_In").GetComponent<Transitions>().transitionOut;
    }

    //Called when scene has loaded
    void OnLevelWasLoaded(int level) {
        // Unity passes the build index of the new scene. Gameplay levels get the full HUD reset,
        // and level 1 re-enables options and rechecks emeralds. Levels 1 and 38 hide panel 3,
        // which OnTransitionComplete switched on before loading.
        paused = false;
        if (level != 1 && level != 38) {
            StartCoroutine(SetupNewLevel());
        }

        else if (level == 1) {
            GetComponent<OptionsManager>().enabled = true;
            CheckForEmerald();
            if (UIManager.instance != null) UIManager.instance.UIPanels[3].SetActive(false);
        }

        else if (level == 38) {
            if (UIManager.instance != null) UIManager.instance.UIPanels[3].SetActive(false);
        }

        // Looked up again here because the transition objects from the previous scene were
        // destroyed with it.
        transition[0] = GameObject.Find("EMTransition_In").GetComponent<EMTransition>();
        transition[1] = GameObject.Find("EMTransition_In").GetComponent<Transitions>().transitionOut;

        //bonus levels
        if (level == 7 || level == 13 || level == 19 || level == 25 || level == 31 || level == 37)
            AudioManager.instance.PlaySoundFX(AudioManager.instance.transitionInPixel);

        //load level number
        currentLevel = level;
        // currentLevel must already hold the new index before SetupMusic, which picks the track
        // from it.
        newBestTime = false;
        SetupMusic();    
    }

    void SetupMusic() {
        // Tracks are chosen by build index, and each world range stops below its bonus level. For
        // example, 9 falls in 8 to 12 and gets World2, while 13 misses every range and reaches the
        // bonus list. Because 44 is in that bonus list, the Emerald track plays only for 45 to 49.
        // Indices outside every branch load nothing.
        if (currentLevel == 1)
            GetComponent<AudioManager>().LoadMusic("Audio/Music/LionPig_ThemeSong");

        else if (currentLevel >= 2 && currentLevel < 7)
            AudioManager.instance.LoadMusic("Audio/Music/LionPig_World1");

        else if (currentLevel >= 8 && currentLevel < 13)
            AudioManager.instance.LoadMusic("Audio/Music/LionPig_World2");

        else if (currentLevel >= 14 && currentLevel < 19)
            AudioManager.instance.LoadMusic("Audio/Music/LionPig_World3");

        else if (currentLevel >= 20 && currentLevel < 25)
            AudioManager.instance.LoadMusic("Audio/Music/LionPig_World4");

        else if (currentLevel >= 26 && currentLevel < 31)
            AudioManager.instance.LoadMusic("Audio/Music/LionPig_World5");

        else if (currentLevel >= 32 && currentLevel < 37)
            AudioManager.instance.LoadMusic("Audio/Music/LionPig_World6");

        else if (currentLevel == 7 || currentLevel == 13 || currentLevel == 19 || currentLevel == 25 || currentLevel == 31 || currentLevel == 37 ||
            currentLevel == 44 || currentLevel == 50)
            AudioManager.instance.LoadMusic("Audio/Music/LionPig_BonusWorld");

        else if (currentLevel == 38) {
            AudioManager.instance.LoadMusic("Audio/Music/LionPig_Ending");
        }

        else if (currentLevel >= 39 && currentLevel < 44) 
            AudioManager.instance.LoadMusic("Audio/Music/LionPig_Halloween");

        else if (currentLevel >= 44 && currentLevel < 50) 
            AudioManager.instance.LoadMusic("Audio/Music/LionPig_Emerald");      
    }
    
    /// <summary>
    /// Everything before the yield runs at once inside StartCoroutine. Anchored UI index 3 is
    /// skipped here and shown only when the stored Controls setting is 1.
    /// </summary>
    IEnumerator SetupNewLevel() {        
        //for UI to match new level
        foreach (GameObject g in GetComponent<UIManager>().anchoredUI) {
            if (g != GetComponent<UIManager>().anchoredUI[3])
                g.SetActive(true);
        }

        if (PlayerPrefs.GetInt("Controls").Equals(1)) {
            GetComponent<UIManager>().anchoredUI[3].SetActive(true);
        }

        // The pause button is made visible but its collider stays off, so it cannot be pressed
        // until the one-second delay below ends.
        coinCount = 0; //reset coin count
        GetComponent<UIManager>().coinLabel.text = "x0";
        GetComponent<UIManager>().clock.enabled = true; //clock
        GetComponent<UIManager>().pauseButton.SetActive(true);
        GetComponent<UIManager>().pauseButton.collider.enabled = false;
        // The timer is zeroed and hidden now and revealed together with time tracking after the
        // delay.
        ScoreManager.instance.timerLabel.enabled = false; //reset timer
        ScoreManager.instance.timerLabel.text = "00:00";
        ScoreManager.instance.timer = 0;

        //deactivate panels
        foreach (GameObject panel in UIManager.instance.UIPanels)
            panel.SetActive(false);

        //find gold blocks
        for (int i = 0; i < goldBlocks.Length; i++) {
            // Slot i takes the object tagged Gold plus i, so slot 2 comes from Gold2.
            goldBlocks[i] = GameObject.FindWithTag("Gold" + i);
        }

        // After one second the timer label appears, timing starts and pausing is allowed again.
        yield return new WaitForSeconds(1.0f);
        ScoreManager.instance.timerLabel.enabled = true;     
        ScoreManager.instance.trackTime = true;
        UIManager.instance.pauseButton.collider.enabled = true;
    }

    void CheckForEmerald() {
        // The Emerald key is written only once, when the keys for levels 6, 12, 16, 23, 28 and 33
        // all exist. The final HasKey guard stops the achievement from being submitted again on
        // later checks.
        if (PlayerPrefs.HasKey("Emerald_"+6) && PlayerPrefs.HasKey("Emerald_" + 12) && PlayerPrefs.HasKey("Emerald_" + 16) 
            && PlayerPrefs.HasKey("Emerald_"+23) && PlayerPrefs.HasKey("Emerald_"+28) && PlayerPrefs.HasKey("Emerald_"+33) 
                && !PlayerPrefs.HasKey("Emerald")) {
                PlayerPrefs.SetInt("Emerald", 1);
                PluginsManager.instance.SubmitAchievements();
        }
    }

    //Called when coin collected
    public IEnumerator AddCoin(Transform coin) {
          // The pitch comes from the count before this coin lands, so the third coin (count 2)
          // plays at 1.2. A count of five or more leaves the current pitch as it is.
          switch (coinCount) {
            case 0:
                AudioManager.instance.audioSourceFX.pitch = 1.0f;
                break;
            case 1:
                AudioManager.instance.audioSourceFX.pitch = 1.1f;
                break;
            case 2:
                AudioManager.instance.audioSourceFX.pitch = 1.2f;
                break;
            case 3:
                AudioManager.instance.audioSourceFX.pitch = 1.3f;
                break;
            case 4:
                AudioManager.instance.audioSourceFX.pitch = 1.4f;
                break;
        }
        AudioManager.instance.PlaySoundFX(AudioManager.instance.coin);
        yield return 0;
        // After one frame the shared effects source goes back to normal pitch, so later effects
        // are not raised.
        AudioManager.instance.audioSourceFX.pitch = 1.0f;

        //ease out
        Vector3 startPos = coin.position;
        // t/0.5 runs from 0 toward 1 over half a second, moving the coin up 2 and back 2. The loop
        // ends just short of 1, so the position is snapped afterward.
        for (float t = 0; t < 0.5f; t += Time.deltaTime) {
            coin.position = Vector3.Lerp(startPos, startPos + new Vector3(0,2,2), t / 0.5f);
            yield return null;
        }
        coin.position = startPos + new Vector3(0, 2, 2);

        //ease to counter
        Vector3 newStartPos = coin.position;
        for (float t = 0; t < 0.5f; t += Time.deltaTime) {
            // The target is recomputed every frame from the camera, so the coin follows a moving
            // camera. The final snap below uses offset (7,5,0), not the (8,4,0) used in the lerp.
            coin.position = Vector3.Lerp(newStartPos, Camera.main.transform.position + new Vector3(8,4,0), t / 0.5f);
            yield return null;
        }
        coin.position = Camera.main.transform.position + new Vector3(7, 5, 0);
        coinParticle.SetActive(true);
        coin.gameObject.SetActive(false);
        // The count rises only after the whole animation, so coins picked up close together each
        // read the old count for their pitch. Because the check below uses >=, any count from five
        // up starts RemoveGoldBlocks.
        coinCount++;

        //update UI
        UIManager.instance.coinLabel.text = "x"+coinCount.ToString();

        //check if coin count = 5, remove blocks
        if (coinCount >= 5) StartCoroutine(RemoveGoldBlocks());

        // coinParticle is a single shared object, switched off two seconds after this coin lands.
        yield return new WaitForSeconds(2.0f);
        coinParticle.SetActive(false);
    }

    /// <summary>
    /// The player, timer and pause state are frozen, and collisions between layers 9 and 12 are
    /// ignored. The timeline runs: camera to the middle block at 0.5 s, blocks 0 to 4 exploding at
    /// 1.0 to 3.0 s, control back at 3.5 s, and collisions and paused restored at 4.5 s.
    /// </summary>
    IEnumerator RemoveGoldBlocks() {
        ScoreManager.instance.trackTime = false;
        PlayerController.instance.canControl = false;
        PlayerController.instance.isMoving = false;
        if (PlayerController.instance.moveParticle.isPlaying) PlayerController.instance.moveParticle.enableEmission = false;
        Physics.IgnoreLayerCollision(9, 12);
        paused = true;

        yield return new WaitForSeconds(0.5f);
        CameraFollow.instance.target = goldBlocks[2].transform;
        yield return new WaitForSeconds(0.5f);
        Instantiate(blockExplosion, goldBlocks[0].transform.position, Quaternion.identity);
        goldBlocks[0].SetActive(false);
        AudioManager.instance.PlaySoundFX(AudioManager.instance.explosion);
        yield return new WaitForSeconds(0.5f);
        Instantiate(blockExplosion, goldBlocks[1].transform.position, Quaternion.identity);
        goldBlocks[1].SetActive(false);
        AudioManager.instance.PlaySoundFX(AudioManager.instance.explosion);
        yield return new WaitForSeconds(0.5f);
        Instantiate(blockExplosion, goldBlocks[2].transform.position, Quaternion.identity);
        goldBlocks[2].SetActive(false);
        AudioManager.instance.PlaySoundFX(AudioManager.instance.explosion); 
        yield return new WaitForSeconds(0.5f);
        Instantiate(blockExplosion, goldBlocks[3].transform.position, Quaternion.identity);
        goldBlocks[3].SetActive(false);
        AudioManager.instance.PlaySoundFX(AudioManager.instance.explosion);
        yield return new WaitForSeconds(0.5f);
        Instantiate(blockExplosion, goldBlocks[4].transform.position, Quaternion.identity);
        goldBlocks[4].SetActive(false);
        AudioManager.instance.PlaySoundFX(AudioManager.instance.explosion);

        yield return new WaitForSeconds(0.5f);
        // The camera, control and timer come back one second before the layer collisions and
        // paused are restored.
        CameraFollow.instance.target = PlayerController.instance.transform;
        PlayerController.instance.canControl = true;
        ScoreManager.instance.trackTime = true;
        yield return new WaitForSeconds(1f);
        Physics.IgnoreLayerCollision(9, 12, false);
        paused = false;
    }

    //Called when player hits end flag
    public IEnumerator LevelComplete() {
        // The score is submitted under the loaded build index, and the camera and controls are
        // frozen. The animation integer is set every frame for 2.5 s while PlayRoar fires once
        // after 0.5 s.
        UIManager.instance.pauseButton.collider.enabled = false;
        ScoreManager.instance.SubmitScore(Application.loadedLevel);
        CameraFollow.instance.enabled = false;
        PlayerController.instance.canControl = false;
        if (PlayerController.instance.moveParticle.isPlaying) PlayerController.instance.moveParticle.enableEmission = false;

        Invoke("PlayRoar", 0.5f);
        for (float t = 0; t < 2.5f; t += Time.deltaTime) {
            if(!PlayerController.instance.plumber)
                PlayerController.instance.animator.SetInteger("Animation", 25);//roar
            else
                PlayerController.instance.animator.SetInteger("Animation", 51);//roar
            yield return null;
        }

        //then have them walk off the screen
        if (!PlayerController.instance.plumber)
            PlayerController.instance.animator.SetInteger("Animation", 1);//walk right
        else
            PlayerController.instance.animator.SetInteger("Animation", 31);//walk right
        Transform player = PlayerController.instance.transform;
        for (float t = 0; t < 2; t += Time.deltaTime) {
            // For two seconds the player moves along -right at twice its normal speed.
            player.Translate(-player.right * (PlayerController.instance.speed * 2) * Time.deltaTime);
            yield return null;
        }

        //dissapear
        PlayerController.instance.gameObject.SetActive(false);

        //show game over panel
        UIManager.instance.clock.enabled = false;
        UIManager.instance.pauseButton.SetActive(false);
        // The progress key uses currentLevel minus 1, so finishing build level 5 writes
        // LevelComplete4. Both this key and the tutorial keys below are written only when missing.
        UIManager.instance.StartCoroutine("StartGameOverSequence");

        //save progress. only save if it is not saved already.
        if(!PlayerPrefs.HasKey("LevelComplete"+(currentLevel-1)))
            PlayerPrefs.SetInt("LevelComplete" + (currentLevel - 1), 1);

        AudioManager.instance.StartCoroutine("FadeMusic");   

        //Tutorial purposes
        if (currentLevel == 2 || currentLevel == 3 || currentLevel == 4 || currentLevel == 5) {
            if (!PlayerPrefs.HasKey("Tutorial" + currentLevel))
                PlayerPrefs.SetInt("Tutorial" + currentLevel, 1);
        }
    }
    /// <summary>
    /// Called by name through Invoke with a 0.5 s delay from LevelComplete and EmeraldCollected.
    /// </summary>
    void PlayRoar() {
        AudioManager.instance.PlaySoundFX(AudioManager.instance.roar);
    }

    //Called when player is killed
    public IEnumerator Death() {
        // The camera, character controller and movement states are switched off so the scripted
        // fall fully controls the transform.
        AudioManager.instance.PlaySoundFX(AudioManager.instance.hit);
        CameraFollow.instance.enabled = false;//deactivate camera
        PlayerController.instance.controller.enabled = false;//player stops moving
        PlayerController.instance.canControl = false;
        PlayerController.instance.hanging = false;
        PlayerController.instance.wallClimb = false;
        PlayerController.instance.swimming = false;
        if (!PlayerController.instance.plumber)
            PlayerController.instance.animator.SetInteger("Animation", 24);//fall animation
        else
            PlayerController.instance.animator.SetInteger("Animation", 52);//fall animation

        Transform t = PlayerController.instance._transform;
        // Child 0 goes back to local y 0.38, the same upright offset GravityManager.Rotate uses,
        // undoing any gravity flip.
        t.GetChild(0).localPosition = new Vector3(0, 0.38f, 0);

        //ease to this position
        t.position = new Vector3(t.position.x, t.position.y, t.position.z + 2);
        // The body steps 2 toward the camera in z, then eases 2 up. Because each frame lerps from
        // the current position by a growing fraction, it slows as it nears the target before the
        // snap.
        Vector3 startPos = t.position + new Vector3(0,2,0);
        for(float i = 0; i < 0.5f; i+= Time.deltaTime) {
            t.position = Vector3.Lerp(t.position, startPos, i / 0.5f);
            yield return null;
        }
        t.position = startPos;

        //wait
        yield return new WaitForSeconds(1.0f);

        //ease away
        for (float i = 0; i < 1; i += Time.deltaTime) {
            // The target is always 10 below the current position, so this is a fall that speeds up
            // for one second rather than a move to a fixed point.
            t.position = Vector3.Lerp(t.position, t.position - new Vector3(0, 10, 0), i);
            yield return null;
        }

        //animate
        Instantiate(PlayerController.instance.respawnParticle, PlayerController.instance.spawnPoint - new Vector3(0, 0.5f, 0), Quaternion.Euler(Vector3.zero));
        // Respawn particles appear half a unit below the spawn point, and the camera follows again
        // before Reset hands back control.
        CameraFollow.instance.enabled = true;//activate camera again
        PlayerController.instance.Reset(true, true);//call reset; give him his player controls.

        PlayerController.instance.lastButtonTime = Time.time;//fixes onButton stuff on mobile for tutorial ONLY.

        AudioManager.instance.PlaySoundFX(AudioManager.instance.respawn);

        //only for levels that use other controls
        if (Application.loadedLevelName.Equals("Bonus3") || Application.loadedLevelName.Equals("Bonus4"))
            Camera.main.GetComponent<ColorSequenceManager>().Reset();

        // Each scene-name check returns that scene's moving parts to their start for the new life.
        if (Application.loadedLevelName.Equals("Level10"))
            GameObject.Find("SpikeWall").GetComponent<SpikeWall>().Reset();

        // For Level25 the platform returns to (15,-3,0) with its path index reset to 0.
        if (Application.loadedLevelName.Equals("Level25")) {
            GameObject platform = GameObject.Find("MovingPlatform");
            platform.transform.position = new Vector3(15, -3, 0);
            platform.GetComponent<MovingVelocity>().currentPathPoint = 0;
        }

        if (Application.loadedLevelName.Equals("Bonus5"))
            Camera.main.GetComponent<ColorManager_Bonus5>().Reset();

        if (Application.loadedLevelName.Equals("Hallow_2"))
            GooManager.instance.Reset();

        if (Application.loadedLevelName.Equals("Hallow_4"))
            MirrorManager.instance.Reset();
    }

    //Called when emerald is collected
    public IEnumerator EmeraldCollected(Transform emerald) {
        // The per-level key is recorded first so that CheckForEmerald can see the sixth emerald at
        // once and submit the achievement.
        if (!PlayerPrefs.HasKey("Emerald_"+currentLevel))
            PlayerPrefs.SetInt("Emerald_" + currentLevel, 1);
        CheckForEmerald();

        UIManager.instance.pauseButton.collider.enabled = false;
        ScoreManager.instance.trackTime = false;
        CameraFollow.instance.enabled = false;
        if (PlayerController.instance.moveParticle.isPlaying) PlayerController.instance.moveParticle.enableEmission = false;

        // The particle child is taken now and unparented one frame later, so hiding the emerald
        // does not hide the particles before they play.
        Transform emeraldParticles = emerald.GetChild(0);

        yield return 0;
        emeraldParticles.parent = null;
        emerald.GetComponent<Animator>().SetBool("Spin", false);
        AudioManager.instance.PlaySoundFX(AudioManager.instance.coinDing);
        Vector3 startPos = emerald.position;

        for (float t = 0; t < 1; t += Time.deltaTime) {
            // Scale lerps from its current value by a growing fraction, so it grows quickly.
            // Position moves 2 in z over one second, then both are snapped.
            emerald.localScale = Vector3.Lerp(emerald.localScale, new Vector3(15, 15, 1), t);
            emerald.position = Vector3.Lerp(startPos, startPos + new Vector3(0, 0, 2), t);
            yield return null;
        }

        PlayerController.instance.canControl = false;
        if (!PlayerController.instance.plumber)
            PlayerController.instance.animator.SetInteger("Animation", 3);//win animation
        else
            PlayerController.instance.animator.SetInteger("Animation", 33);
        emerald.localScale = new Vector3(15, 15, 1);
        emerald.position = startPos + new Vector3(0, 0, 2);
        // The emerald spins five times faster while shrinking to zero over half a second, then it
        // is hidden.
        emerald.GetComponent<Animator>().speed = 5;
        emerald.GetComponent<Animator>().SetBool("Spin", true);

        for (float t = 0; t < 0.5f; t += Time.deltaTime) {
            emerald.localScale = Vector3.Lerp(emerald.localScale, Vector3.zero, t/0.5f);
            yield return null;
        }
        emerald.gameObject.SetActive(false);

        AudioManager.instance.PlaySoundFX(AudioManager.instance.pop);

        emeraldParticles.GetComponent<ParticleSystem>().Play();
        Invoke("PlayRoar", 0.5f);
        for (float t = 0; t < 2.5f; t += Time.deltaTime) {
            if (!PlayerController.instance.plumber)
                PlayerController.instance.animator.SetInteger("Animation", 25);//fist pump
            else
                PlayerController.instance.animator.SetInteger("Animation", 51);//fist pump
            yield return null;
        }
        if (!PlayerController.instance.plumber)
            PlayerController.instance.animator.SetInteger("Animation", 3);//win animation
        else
            PlayerController.instance.animator.SetInteger("Animation", 33);

        // The HUD is hidden, level 1 is queued, and the outgoing transition is switched on and
        // played. Its completion ends in OnTransitionComplete, which loads level 1. Music is faded
        // only when its volume is above zero.
        UIManager.instance.clock.enabled = false;
        UIManager.instance.pauseButton.SetActive(false);
        foreach (GameObject g in UIManager.instance.anchoredUI) {
            g.SetActive(false);
        }

        instance.nextLevelToLoad = 1;
        instance.transition[0].gameObject.SetActive(false);
        instance.transition[1].gameObject.SetActive(true);
        instance.transition[1].Play();

        if (AudioManager.instance.audio.volume > 0)
            AudioManager.instance.StartCoroutine("FadeMusic");
        AudioManager.instance.PlaySoundFX(AudioManager.instance.transitionOut);
    }

    /// <summary>
    /// Acts only after the outgoing transition, whose object is active only then. It turns off the
    /// main camera, leaves only panel 3 visible, loads nextLevelToLoad and hides the outgoing
    /// transition.
    /// </summary>
    public void OnTransitionComplete() {
        if (transition[1].gameObject.activeSelf) {
           
                Camera.main.enabled = false;
                foreach (GameObject g in UIManager.instance.UIPanels) {
                    if (g != UIManager.instance.UIPanels[3])
                        NGUITools.SetActive(g, false);
                    else NGUITools.SetActive(g, true);
                }
                Application.LoadLevel(nextLevelToLoad);
                transition[1].gameObject.SetActive(false);
        }
    }
}
