/*
 * Times a level run and records its result. While trackTime is true, Update adds frame time to
 * timer and writes it to timerLabel as mm:ss, keeping the two text parts in minString and
 * secString. SubmitScore stops the clock and reuses those last strings for the result labels. It
 * passes the rounded time to TimeManager to award a coin and keeps the lowest time per level in
 * PlayerPrefs. A new best is also sent to a Play Games leaderboard chosen by level number.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so it is null until this component's Start has run.
	/// </summary>
	public static ScoreManager instance;
	/// <summary>
	/// Elapsed seconds for the current run; Update adds to it and SubmitScore rounds it in place.
	/// </summary>
	[System.NonSerialized] public float timer;
	/// <summary>
	/// Update advances timer only while this is true; SubmitScore clears it before storing the
	/// result.
	/// </summary>
	[System.NonSerialized] public bool trackTime;
	public UILabel timerLabel;
	float minutes;
	float seconds;
	string minString;
	string secString;
	
	
	void Start()
	{
		instance = this;
	}
	
	void Update()
	{
		if(trackTime == true)
		{
			timer += Time.deltaTime;
			
			// Whole seconds are rounded before the split, so 59.6 shows as "01:00".
			float wholeSeconds = Mathf.Round(timer);
			// With 125.4 s: rounding gives 125, minutes is 2 and seconds is 5, so the label reads
			// "02:05".
			minutes = Mathf.Floor(wholeSeconds / 60);
			seconds = wholeSeconds % 60;
			
			// The "00" format pads to two digits but does not cap, so 100 minutes or more prints
			// three digits.
			minString = minutes.ToString("00");
			secString = seconds.ToString("00");
			timerLabel.text = minString + ":" + secString;
		}
	}
	
	public void SubmitScore(int level)
	{
		// Cleared first so that later frames no longer change timer or the mm:ss strings while the
		// result is stored.
		trackTime = false;
		// Rounds the stopped time to hundredths, so the stored value has at most two decimals,
		// e.g. 12.3456 becomes 12.35.
		timer = Mathf.Round(timer * 100f) / 100f;
		timerLabel.enabled = false;
		// minString and secString come from the last Update frame, so they show the time as it was
		// before the hundredths rounding above.
		UIManager.instance.labelTime.text = "Time : " + minString + ":" + secString;
		// SetCoin compares this time against the limits of the level TimeManager last loaded.
		TimeManager.instance.SetCoin(timer);
	
		// Lower is better. ScoreLevel<level> holds the best time in seconds and BestTime<level>
		// its mm:ss text, and both keys are always written together.
		if(PlayerPrefs.HasKey("ScoreLevel" + level))
		{
			// Strict less-than, so a time equal to the stored best keeps the old record and sends
			// nothing to the leaderboard.
			if(timer < PlayerPrefs.GetFloat("ScoreLevel" + level))
			{
				PlayerPrefs.SetFloat("ScoreLevel" + level, timer);
				PlayerPrefs.SetString("BestTime" + level,  minString + ":" + secString);
				UIManager.instance.labelBestTime.text = "Best Time : " + minString + ":" + secString;
				
				GameManager.instance.newBestTime = true;
				// Tenths of a second: 12.75 s gives 127.
				long reportTime = (long)(timer * 10);
				// The leaderboard is picked by GameManager's currentLevel, while the PlayerPrefs
				// keys above use the level argument.
				SubmitToPlayServices(GameManager.instance.currentLevel, reportTime);
			}
			else
			{
				// No new record: the label shows the saved text of the earlier best rather than
				// this run's time.
				UIManager.instance.labelBestTime.text = "Best Time : " + PlayerPrefs.GetString("BestTime" + level);
			}
		}
		else
		{
			// The first completion of a level always counts as its best time and is reported the
			// same way as a new record.
			PlayerPrefs.SetFloat("ScoreLevel" + level, timer);
			PlayerPrefs.SetString("BestTime" + level,  minString + ":" + secString);
			UIManager.instance.labelBestTime.text = "Best Time : " + minString + ":" + secString;
			
			GameManager.instance.newBestTime = true;
			long reportTime = (long)(timer * 10);
			SubmitToPlayServices(GameManager.instance.currentLevel, reportTime);
		}
	}
	
	/// <summary>
	/// Maps a level number to its leaderboard and submits reportTime in tenths of a second; a level
	/// number with no case submits nothing.
	/// </summary>
	void SubmitToPlayServices(int currentLevel, long reportTime)
	{
		switch(currentLevel)
		{
		case 2:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_2", reportTime);
			break;
		case 3:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_3", reportTime);
			break;
		case 4: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_4", reportTime);
			break;
		case 5: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_5", reportTime);
			break;
		case 6:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_6", reportTime);
			break;
		case 7: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_7", reportTime);
			break;
		case 8: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_8", reportTime);
			break;
		case 9:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_9", reportTime);
			break;
		case 10: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_10", reportTime);
			break;
		case 11: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_11", reportTime);
			break;
		case 12:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_12", reportTime);
			break;
		case 13: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_13", reportTime);
			break;
		case 14: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_14", reportTime);
			break;
		case 15:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_15", reportTime);
			break;
		case 16: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_16", reportTime);
			break;
		case 17: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_17", reportTime);
			break;
		case 18:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_18", reportTime);
			break;
		case 19: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_19", reportTime);
			break;
		case 20: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_20", reportTime);
			break;
		case 21:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_21", reportTime);
			break;
		case 22: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_22", reportTime);
			break;
		case 23: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_23", reportTime);
			break;
		case 24:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_24", reportTime);
			break;
		case 25: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_25", reportTime);
			break;
		case 26: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_26", reportTime);
			break;
		case 27:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_27", reportTime);
			break;
		case 28: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_28", reportTime);
			break;
		case 29: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_29", reportTime);
			break;
		case 30:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_30", reportTime);
			break;
		case 31: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_31", reportTime);
			break;
		case 32: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_32", reportTime);
			break;
		case 33:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_33", reportTime);
			break;
		case 34: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_34", reportTime);
			break;
		case 35: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_35", reportTime);
			break;
		case 36:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_36", reportTime);
			break;
		case 37: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_37", reportTime);
			break;
		case 39: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_39", reportTime);
			break;
		case 40:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_40", reportTime);
			break;	
		case 41: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_41", reportTime);
			break;
		case 42: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_42", reportTime);
			break;
		case 43:
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_43", reportTime);
			break;
		case 44: 
			PlayGameServices.submitScore("YOUR_LEADERBOARD_ID_LEVEL_44", reportTime);
			break;
		}

	}
	
}
