/*
 * Keeps one persistent object that links the game to Google Play Games Services and Chartboost
 * ads. Awake keeps the first copy, destroys later ones and keeps the survivor across scene loads;
 * Start then signs the player in, sets toast placement and initializes Chartboost. Each level load
 * caches the "Default" more-apps ad, and loading scene 1 also asks for a review and unlocks
 * achievements. The static instance field exposes the surviving copy.
 */
using UnityEngine;
using SmartLocalization;

public class PluginsManager : MonoBehaviour
{
    public static PluginsManager instance;
    private void Awake()
    {
        // The count includes this object, so more than one means a copy already exists; returning
        // early keeps instance pointing at the first.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;

        DontDestroyOnLoad(this);
    }
	
    private void Start()
    {
        PlayGameServices.authenticate();
        PlayGameServices.setAchievementToastSettings( GPGToastPlacement.TOP_RIGHT, 50 );
        PlayGameServices.setWelcomeBackToastSettings( GPGToastPlacement.TOP_RIGHT, 50 );

        InitializeAds();
    }
	
    void OnLevelWasLoaded(int level)
    {
        CacheAds();

        // Level is the build index of the loaded scene.
        if(level == 1)
        {
            EtceteraAndroid.askForReview(2, 1, 1, "Are you enjoying Lion Pig?", "If yes, will you review the game?  Your review will help us provide more levels and updates!", false);
            SubmitAchievements();
        }
    }

    private void InitializeAds()
    {
        ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", false);
    }

    public void CacheAds()
    {
        ChartboostAndroid.cacheMoreApps("Default");
    }

    public void ShowMoreGames()
    {
        // When nothing is cached the call only starts caching, so the first request may show
        // nothing.
        if(ChartboostAndroid.hasCachedMoreApps("Default"))
            ChartboostAndroid.showMoreApps("Default");
        else
            ChartboostAndroid.cacheMoreApps("Default");
    }

    public void SubmitAchievements()
    {
        // Only whether the key exists matters, not its value, so unlocks are resent on every load
        // of scene 1.
        if(PlayerPrefs.HasKey("Bonus1"))
        {
            PlayGameServices.unlockAchievement( "YOUR_ACHIEVEMENT_ID_BONUS_1" , true );
        }
        if(PlayerPrefs.HasKey("Bonus2"))
        {
            PlayGameServices.unlockAchievement( "YOUR_ACHIEVEMENT_ID_BONUS_2" , true );
        }
        if(PlayerPrefs.HasKey("Bonus3"))
        {
            PlayGameServices.unlockAchievement( "YOUR_ACHIEVEMENT_ID_BONUS_3" , true );
        }
        if(PlayerPrefs.HasKey("Bonus4"))
        {
            PlayGameServices.unlockAchievement( "YOUR_ACHIEVEMENT_ID_BONUS_4" , true );
        }
        if(PlayerPrefs.HasKey("Bonus5"))
        {
            PlayGameServices.unlockAchievement( "YOUR_ACHIEVEMENT_ID_BONUS_5" , true );
        }
        if(PlayerPrefs.HasKey("Bonus6"))
        {
            PlayGameServices.unlockAchievement( "YOUR_ACHIEVEMENT_ID_BONUS_6" , true );
        }
        if(PlayerPrefs.HasKey("Bonus7"))
        {
            PlayGameServices.unlockAchievement( "YOUR_ACHIEVEMENT_ID_BONUS_7" , true );
        }
        if(PlayerPrefs.HasKey("Emerald"))
        {
            PlayGameServices.unlockAchievement( "YOUR_ACHIEVEMENT_ID_EMERALD" , true );
        }
    }

    public void DisplayLeaderboards()
    {
        if(PlayGameServices.isSignedIn())
        {
            PlayGameServices.showLeaderboards();
        }
        else
            PlayGameServices.authenticate();
    }

    // Update is called once per frame
    private void Update ()
    {
        // On Android the back button arrives as Escape.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
