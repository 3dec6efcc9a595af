/*
 * Holds per-level time limits for silver and gold coins and awards a coin when a level time is
 * submitted. OnLevelWasLoaded records the level number and its two limits and clears coin.
 * SetCoin, called from ScoreManager.SubmitScore, compares the time against those limits and saves
 * the tier under "Coin_<level>" in PlayerPrefs, upgrading but never downgrading a saved coin. It
 * then starts eight coroutines that each, half a second later, set a "Bonus<n>" key once every
 * level in a fixed group of five holds a Gold coin.
 */
using UnityEngine;
using System.Collections;

public class TimeManager : MonoBehaviour
{
	public static TimeManager instance;
	/// <summary>
	/// Upper time limit in seconds for silver; a time above it earns bronze.
	/// </summary>
	float silver;
	/// <summary>
	/// Upper time limit for gold. In every case below it is less than silver, so the gold range and
	/// the silver range never overlap.
	/// </summary>
	float gold;
	/// <summary>
	/// Null after a level loads; set only when SetCoin actually saves a coin, so it stays null when
	/// a saved coin is kept unchanged.
	/// </summary>
	[System.NonSerialized] public string coin;
	/// <summary>
	/// Build index of the loaded level; SetCoin uses it to build the Coin_ key.
	/// </summary>
	int currentLevel;
	void Start () 
	{
		instance = this;
	}
	
	/// <summary>
	/// Unity calls this after a scene loads, passing its build index. A level number without a case
	/// keeps the previous level's limits, or 0 if none has been set.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		currentLevel = level;
		coin = null;
		
		switch(level)
		{
		// Example for level 2: 17.5 s earns Gold because it is at most 18, 20 s earns Silver
		// because it is at most 25, and 30 s earns Bronze.
		case 2:
			silver = 25f;
			gold = 18f;
			break;
		case 3:
			silver = 60f;
			gold = 45f;
			break;
		case 4:
			silver = 65f;
			gold = 50f;
			break;
		case 5:
			silver = 30f;
			gold = 20f;
			break;
		case 6:
			silver = 60f;
			gold = 45f;
			break;
		case 7:
			silver = 60f;
			gold = 45f;
			break;
		case 8:
			silver = 100f;
			gold = 75f;
			break;
		case 9:
			silver = 60f;
			gold = 45f;
			break;
		case 10:
			silver = 70f;
			gold = 50f;
			break;
		case 11:
			silver = 100f;
			gold = 80f;
			break;
		case 12:
			silver = 80f;
			gold = 65f;
			break;
		case 13:
			silver = 100f;
			gold = 80f;
			break;
		case 14:
			silver = 50f;
			gold = 40f;
			break;
		case 15:
			silver = 60f;
			gold = 45f;
			break;
		case 16:
			silver = 60f;
			gold = 45f;
			break;
		case 17:
			silver = 60f;
			gold = 45f;
			break;
		case 18:
			silver = 70f;
			gold = 55f;
			break;
		case 19:
			silver = 60f;
			gold = 45f;
			break;
		case 20:
			silver = 35f;
			gold = 25f;
			break;
		case 21:
			silver = 60f;
			gold = 45f;
			break;
		case 22:
			silver = 50f;
			gold = 40f;
			break;
		case 23:
			silver = 70f;
			gold = 55f;
			break;
		case 24:
			silver = 90f;
			gold = 70f;
			break;
		case 25:
			silver = 80f;
			gold = 65f;
			break;
		case 26:
			silver = 120f;
			gold = 95f;
			break;
		case 27:
			silver = 90f;
			gold = 70f;
			break;
		case 28:
			silver = 45f;
			gold = 35f;
			break;
		case 29:
			silver = 95f;
			gold = 75f;
			break;
		case 30:
			silver = 140f;
			gold = 100f;
			break;
		case 31:
			silver = 40f;
			gold = 30f;
			break;
		case 32:
			silver = 60f;
			gold = 45f;
			break;
		case 33:
			silver = 60f;
			gold = 45f;
			break;
		case 34:
			silver = 70f;
			gold = 55f;
			break;
		case 35:
			silver = 160f;
			gold = 110f;
			break;
		case 36:
			silver = 250f;
			gold = 150f;
			break;
		case 37:
			silver = 100f;
			gold = 80f;
			break;
		case 39:
			silver = 180f;
			gold = 150f;
			break;
		case 40:
			silver = 150f;
			gold = 120f;
			break;
		case 41:
			silver = 90f;
			gold = 70f;
			break;
		case 42:
			silver = 80f;
			gold = 60f;
			break;
		case 43:
			silver = 120f;
			gold = 80f;
			break;
		case 44:
			silver = 90f;
			gold = 60f;
			break;
		case 45:
			silver = 50f;
			gold = 43f;
			break;
		case 46:
			silver = 35f;
			gold = 30f;
			break;
		case 47:
			silver = 25f;
			gold = 21f;
			break;
		case 48:
			silver = 47f;
			gold = 42f;
			break;
		case 49:
			silver = 40f;
			gold = 35f;
			break;
		case 50:
			silver = 50f;
			gold = 47f;
			break;
		}
	}
	
	public void SetCoin(float timer)
	{
		// Six branches cover the three time ranges, each with and without a saved coin, and at
		// most one runs. With a coin already saved, a time above silver returns at once, so the
		// bonus coroutines below are not started.
		if(timer > silver && PlayerPrefs.HasKey("Coin_" + currentLevel))
		{
			return;
		}
		else if(timer <= silver && timer > gold && PlayerPrefs.HasKey("Coin_" + currentLevel))
		{
			// A silver time replaces only a saved Bronze, so a saved Gold is kept.
			if(PlayerPrefs.GetString("Coin_" + currentLevel).Equals("Bronze"))
			{
				coin = "Silver";
				PlayerPrefs.SetString("Coin_" + currentLevel, coin);
			}

		}
		else if(timer <= gold && PlayerPrefs.HasKey("Coin_" + currentLevel))
		{
			// A gold time overwrites Bronze or Silver; an existing Gold is left as it is and coin
			// stays null.
			if(PlayerPrefs.GetString("Coin_" + currentLevel) != "Gold")
			{
				coin = "Gold";
				PlayerPrefs.SetString("Coin_" + currentLevel, coin);
			}
		}
		
		else if(timer <= silver && timer > gold && !PlayerPrefs.HasKey("Coin_" + currentLevel))
		{
			coin = "Silver";
			PlayerPrefs.SetString("Coin_" + currentLevel, coin);
		}
		else if(timer <= gold && !PlayerPrefs.HasKey("Coin_" + currentLevel))
		{
			coin = "Gold";
			PlayerPrefs.SetString("Coin_" + currentLevel, coin);
		}
		else if(timer > silver && !PlayerPrefs.HasKey("Coin_" + currentLevel))
		{
			coin = "Bronze";
			PlayerPrefs.SetString("Coin_" + currentLevel, coin);
		}
		
		// Each coroutine starts with exitOut false. The eight groups are levels 2-6, 8-12, 14-18,
		// 20-24, 26-30, 32-36, 39-43 and 45-49.
		StartCoroutine(CheckForBonus1(false));
		StartCoroutine(CheckForBonus2(false));
		StartCoroutine(CheckForBonus3(false));
		StartCoroutine(CheckForBonus4(false));
		StartCoroutine(CheckForBonus5(false));
		StartCoroutine(CheckForBonus6(false));
		StartCoroutine(CheckForBonus7(false));
		StartCoroutine(CheckForBonus8(false));
	}
	
	/// <summary>
	/// Waits 0.5 s, then walks levels 2 to 6. A missing or non-Gold coin sets exitOut, which ends
	/// the loop on the next pass. The first level that reads Gold triggers the full five-level
	/// test, so Bonus1 is written only when all of levels 2-6 are Gold and the key does not yet
	/// exist.
	/// </summary>
	IEnumerator CheckForBonus1(bool exitOut)
	{
		yield return new WaitForSeconds(0.5f);
		
		for(int i = 2; i < 7 ; i ++)
		{
			if(exitOut == true)
			{
				yield break;
			}
			
			if(!PlayerPrefs.HasKey("Coin_" + i))
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + i) != "Gold")
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + 2) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 3) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 4) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 5) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 6) == "Gold" &&
			   !PlayerPrefs.HasKey("Bonus1"))
			{
				PlayerPrefs.SetInt("Bonus1", 1);
				exitOut = true;
			}
		}
	}
	
	/// <summary>
	/// Same steps as CheckForBonus1, over levels 8-12, writing Bonus2.
	/// </summary>
	IEnumerator CheckForBonus2(bool exitOut)
	{
		yield return new WaitForSeconds(0.5f);
		
		for(int i = 8; i < 13 ; i ++)
		{
			if(exitOut == true)
			{
				yield break;
			}
			
			if(!PlayerPrefs.HasKey("Coin_" + i))
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + i) != "Gold")
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + 8) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 9) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 10) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 11) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 12) == "Gold" &&
			   !PlayerPrefs.HasKey("Bonus2"))
			{
				PlayerPrefs.SetInt("Bonus2", 1);
				exitOut = true;
			}
		}
	}
	
	/// <summary>
	/// Same steps as CheckForBonus1, over levels 14-18, writing Bonus3.
	/// </summary>
	IEnumerator CheckForBonus3(bool exitOut)
	{
		yield return new WaitForSeconds(0.5f);
		
		for(int i = 14; i < 19 ; i ++)
		{
			if(exitOut == true)
			{
				yield break;
			}
			
			if(!PlayerPrefs.HasKey("Coin_" + i))
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + i) != "Gold")
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + 14) == "Gold" && 
			   PlayerPrefs.GetString("Coin_" + 15) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 16) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 17) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 18) == "Gold" &&
			  !PlayerPrefs.HasKey("Bonus3"))
			{
				PlayerPrefs.SetInt("Bonus3", 1);
				exitOut = true;
			}
		}
	}
	
	/// <summary>
	/// Same steps as CheckForBonus1, over levels 20-24, writing Bonus4.
	/// </summary>
	IEnumerator CheckForBonus4(bool exitOut)
	{
		yield return new WaitForSeconds(0.5f);
		
		for(int i = 20; i < 25 ; i ++)
		{
			if(exitOut == true)
			{
				yield break;
			}
			
			if(!PlayerPrefs.HasKey("Coin_" + i))
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + i) != "Gold")
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + 20) == "Gold" && 
			   PlayerPrefs.GetString("Coin_" + 21) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 22) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 23) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 24) == "Gold" &&
			   !PlayerPrefs.HasKey("Bonus4")
			  )
			{
				PlayerPrefs.SetInt("Bonus4", 1);
				exitOut = true;
			}
		}
	}
	
	/// <summary>
	/// Same steps as CheckForBonus1, over levels 26-30, writing Bonus5.
	/// </summary>
	IEnumerator CheckForBonus5(bool exitOut)
	{
		yield return new WaitForSeconds(0.5f);
		
		for(int i = 26; i < 31 ; i ++)
		{
			if(exitOut == true)
			{
				yield break;
			}
			
			if(!PlayerPrefs.HasKey("Coin_" + i))
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + i) != "Gold")
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + 26) == "Gold" && 
			   PlayerPrefs.GetString("Coin_" + 27) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 28) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 29) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 30) == "Gold" &&
			   !PlayerPrefs.HasKey("Bonus5"))
			{
				PlayerPrefs.SetInt("Bonus5", 1);
				exitOut = true;
			}
		}
	}
	
	/// <summary>
	/// Same steps as CheckForBonus1, over levels 32-36, writing Bonus6.
	/// </summary>
	IEnumerator CheckForBonus6(bool exitOut)
	{
		yield return new WaitForSeconds(0.5f);
		
		for(int i = 32; i < 37 ; i ++)
		{
			if(exitOut == true)
			{
				yield break;
			}
			
			if(!PlayerPrefs.HasKey("Coin_" + i))
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + i) != "Gold")
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + 32) == "Gold" && 
			   PlayerPrefs.GetString("Coin_" + 33) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 34) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 35) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 36) == "Gold" &&
			   !PlayerPrefs.HasKey("Bonus6"))
			{
				PlayerPrefs.SetInt("Bonus6", 1);
				exitOut = true;
			}
		}
	}
	
	/// <summary>
	/// Same steps as CheckForBonus1, over levels 39-43, writing Bonus7.
	/// </summary>
	IEnumerator CheckForBonus7(bool exitOut)
	{
		yield return new WaitForSeconds(0.5f);
		
		for(int i = 39; i < 44 ; i ++)
		{
			if(exitOut == true)
			{
				yield break;
			}
			
			if(!PlayerPrefs.HasKey("Coin_" + i))
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + i) != "Gold")
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + 39) == "Gold" && 
			   PlayerPrefs.GetString("Coin_" + 40) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 41) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 42) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 43) == "Gold" &&
			   !PlayerPrefs.HasKey("Bonus7"))
			{
				PlayerPrefs.SetInt("Bonus7", 1);
				exitOut = true;
			}
		}
	}
	
	/// <summary>
	/// Same steps as CheckForBonus1, over levels 45-49, writing Bonus8.
	/// </summary>
	IEnumerator CheckForBonus8(bool exitOut)
	{
		yield return new WaitForSeconds(0.5f);
		
		for(int i = 45; i < 50 ; i ++)
		{
			if(exitOut == true)
			{
				yield break;
			}
			
			if(!PlayerPrefs.HasKey("Coin_" + i))
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + i) != "Gold")
			{
				exitOut = true;
			}
			else if(PlayerPrefs.GetString("Coin_" + 45) == "Gold" && 
			   PlayerPrefs.GetString("Coin_" + 46) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 47) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 48) == "Gold" &&
			   PlayerPrefs.GetString("Coin_" + 49) == "Gold" &&
			   !PlayerPrefs.HasKey("Bonus8"))
			{
				PlayerPrefs.SetInt("Bonus8", 1);
				exitOut = true;
			}
		}
	}
}
