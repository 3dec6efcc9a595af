/*
 * Routes NGUI press and click events for every menu and in-game button in one component, choosing
 * the action by the GameObject's name. OnPress only swaps glow sprites and plays sound effects,
 * while OnClick drives the pause, confirmation, level-select, options and splash flows through the
 * UIManager, MenuUI, GameManager and other singletons. Scene changes go through three paths:
 * LoadLevel and LoadMainMenu shrink a panel over half a second, then hand GameManager a
 * nextLevelToLoad index and start transition[1]. LoadNextLevel does the same handoff at once, with
 * no shrink animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Handles all button in-game and in the menu.
/// </summary>
public class Buttons : MonoBehaviour
{
	/// <summary>
	/// NGUI calls this with pressed true on touch down and false on release, so most cases show the
	/// glow sprite and play the sound on press, and restore the plain sprite on release; a name
	/// with no case does nothing.
	/// </summary>
	private void OnPress(bool pressed)
	{
		switch(gameObject.name)
		{
		case "Button_Play":
			if(pressed)
			{
				GetComponent<UISprite>().spriteName = "Play_Glow";
				AudioManager.instance.PlaySoundFX(AudioManager.instance.coin);
			}
			else
			{
				GetComponent<UISprite>().spriteName = "Play";
			}
			break;
		case "Button_Options":
			if(pressed)
			{
				GetComponent<UISprite>().spriteName = "Settings_Variant_Glow";
				AudioManager.instance.PlaySoundFX(AudioManager.instance.wood);
			}
			else
			{
				GetComponent<UISprite>().spriteName = "Settings_Variant";
			}
			break;
		case "Button_Leaderboards":
			if(pressed)
			{
				GetComponent<UISprite>().spriteName = "Highscore_Glow";
				AudioManager.instance.PlaySoundFX(AudioManager.instance.wood);
			}
			else
			{
				GetComponent<UISprite>().spriteName = "Highscore";
			}
			break;
		case "Button_Pause":
			if(pressed)
			{
				GetComponent<UISprite>().spriteName = "Pause_Glow";
				AudioManager.instance.PlaySoundFX(AudioManager.instance.wood);
			}
			else
			{
				GetComponent<UISprite>().spriteName = "Pause";
			}
			break;
		// With no pressed check, this sound plays twice per tap, once on press and once on
		// release.
		case "Button_UnPause":
			AudioManager.instance.PlaySoundFX(AudioManager.instance.wood);
			break;
		case "Button_Next":
			if(pressed)
			{
				GetComponent<UISprite>().spriteName = "Side_R_glow";
				AudioManager.instance.PlaySoundFX(AudioManager.instance.wood);
			}
			else
			{
				GetComponent<UISprite>().spriteName = "Side_R";
			}
			break;
		case "Button_Previous":
			if(pressed)
			{
				GetComponent<UISprite>().spriteName = "Side_l_glow";
				AudioManager.instance.PlaySoundFX(AudioManager.instance.wood);
			}
			else
			{
				GetComponent<UISprite>().spriteName = "Side_l";
			}
			break;
			// Completed UI
		case "Button_NextLevel":
			if(pressed)
			{
				AudioManager.instance.PlaySoundFX(AudioManager.instance.coin);
			}
			break;
		case "Button_MenuComplete":
			if(pressed)
			{
				AudioManager.instance.PlaySoundFX(AudioManager.instance.coin);
			}
			break;
		case "Button_Yes":
			if(pressed)
			{
				AudioManager.instance.PlaySoundFX(AudioManager.instance.coin);
			}
			break;
		case "Button_BackToMainMenu":
			if(pressed)
			{
				AudioManager.instance.PlaySoundFX(AudioManager.instance.wood);
			}
			break;
			// Level Select UI
		case "Button_LoadLevel":
			if(pressed)
			{
				AudioManager.instance.PlaySoundFX(AudioManager.instance.coin);
			}
			break;
		case "Button_RestartComplete":
			if(pressed)
			{
				AudioManager.instance.PlaySoundFX(AudioManager.instance.coin);
			}
			break;
		case "Button_RestartPause":
			if(pressed)
			{
				AudioManager.instance.PlaySoundFX(AudioManager.instance.coin);
			}
			break;
		case "Button_RemoveAds":
			if(pressed)
			{
				AudioManager.instance.PlaySoundFX(AudioManager.instance.wood);
			}
			break;
		case "Button_MoreGames":
			if(pressed)
			{
				AudioManager.instance.PlaySoundFX(AudioManager.instance.wood);
			}
			break;

		}
	}

	/// <summary>
	/// Each case keys on the exact GameObject name, so renaming a button in the scene silently
	/// disconnects it from its action.
	/// </summary>
	private void OnClick()
	{
		switch(gameObject.name)
		{
// Completed UI
		case "Button_NextLevel":
				LoadNextLevel();
		break;
		case "Button_MenuPause":
				// EnablePanel is started by string name on the UIManager, so it runs on that
				// object's coroutine scheduler, not this button's.
				UIManager.instance.StartCoroutine("EnablePanel",0);

				UIManager.instance.messageLabel.text = "Are you sure you want to exit to the main menu?";
				// The situation string is what Button_Yes and Button_No read later to decide what
				// the confirmation answer means.
				UIManager.instance.situation = "MenuPause";

				// Every panel except the confirmation panel at index 0 is hidden, so only the
				// question remains on screen.
				foreach(GameObject g in UIManager.instance.UIPanels)
				{
					if(g != UIManager.instance.UIPanels[0])
					{
						g.SetActive(false);
					}
				}
		break;
		case "Button_MenuComplete":
				StartCoroutine(LoadMainMenu(1));
		break;
// In-game UI
		case "Button_Pause":
				// The paused guard stops a second tap from re-running the pause steps while
				// already paused.
				if(!GameManager.instance.paused)
				{
					PlayerController.instance.canControl = false;
					ScoreManager.instance.trackTime = false;
					UIManager.instance.StartCoroutine("EnablePanel",2);
					// Disabling the pause button's collider keeps it from being clicked while the
					// pause panel (index 2) is open; Button_UnPause turns it back on.
					UIManager.instance.pauseButton.collider.enabled = false;
					GameManager.instance.paused = true;
				}
		break;
		// Undoes each step of Button_Pause: control, time tracking, the pause button collider, the
		// panel and the paused flag.
		case "Button_UnPause":
				PlayerController.instance.canControl = true;
				ScoreManager.instance.trackTime = true;
				UIManager.instance.pauseButton.collider.enabled = true;
				UIManager.instance.StartCoroutine("DisablePanel",2);
				GameManager.instance.paused = false;
		break;
		case "Button_Yes":
				// Only MenuPause and RestartPause trigger an action here; any other situation
				// value makes Yes do nothing.
				switch(UIManager.instance.situation)
				{
				case "MenuPause":
					StartCoroutine(LoadMainMenu(0));
					break;
				case "RestartPause":
					// Passing panel 0 with inGame true makes LoadLevel shrink the confirmation
					// panel and reload the current scene index.
					StartCoroutine(LoadLevel(Application.loadedLevel,0,true));
					break;
				}
		break;
		case "Button_No":
				// Returns to the panel the question came from: pause situations reopen panel 2 and
				// completion situations reopen panel 1, then the confirmation panel is hidden.
				switch(UIManager.instance.situation)
				{
				case "MenuPause":
					UIManager.instance.StartCoroutine("EnablePanel",2);
						UIManager.instance.UIPanels[0].SetActive(false);
					break;
				case "MenuComplete":
					UIManager.instance.StartCoroutine("EnablePanel",1);
						UIManager.instance.UIPanels[0].SetActive(false);
					break;
				case "RestartPause":
					UIManager.instance.StartCoroutine("EnablePanel",2);
						UIManager.instance.UIPanels[0].SetActive(false);
					break;
				case "RestartComplete":
					UIManager.instance.StartCoroutine("EnablePanel",1);
						UIManager.instance.UIPanels[0].SetActive(false);
					break;
				}
		break;

//Level Select UI
		case "Button_Next":
				// menuCount stays within 0 to 7, matching the eight cases in the Button_LoadLevel
				// switch below.
				if(MenuUI.instance.menuCount < 7)
				{
					MenuUI.instance.menuCount++;
					MenuUI.instance.DisplayWorld();
				}
		break;
		case "Button_Previous":
				if(MenuUI.instance.menuCount > 0)
				{
					MenuUI.instance.menuCount--;
					MenuUI.instance.DisplayWorld();
				}
		break;

// Root UI
		case "Button_Play":
				// Switches from the root panel (menuPanels[0]) to level select (menuPanels[1]) and
				// resets the world display to the first page.
				MenuUI.instance.PrepareUI(MenuUI.instance.menuPanels[0],MenuUI.instance.menuPanels[1]);
				MenuUI.instance.menuCount = 0;
				MenuUI.instance.DisplayWorld();
				MenuUI.instance.StartCoroutine("RaiseLogo",true);
		break;
		case "Button_BackToMainMenu":
				// Back is shared by level select and options; if level select is not active, the
				// options panel (menuPanels[2]) is assumed to be open.
				if(MenuUI.instance.menuPanels[1].activeSelf)
				{
					MenuUI.instance.PrepareUI(MenuUI.instance.menuPanels[1],MenuUI.instance.menuPanels[0]);
				}
				else
				{
					MenuUI.instance.PrepareUI(MenuUI.instance.menuPanels[2],MenuUI.instance.menuPanels[0]);
					// SetOptions runs only when leaving the options panel.
					OptionsManager.instance.SetOptions();
				}
				MenuUI.instance.StartCoroutine("RaiseLogo",false);
		break;
// Loading Levels UI
		case "Button_LoadLevel":
				UIManager.instance.menuAnchor.SetActive(false);
				// The button's index in buttonSprites gives its slot on the current world page,
				// which is combined with menuCount to get the scene index.
				for(int i = 0; i < MenuUI.instance.buttonSprites.Length; i++)
				{
					if(this.GetComponent<UISprite>() == MenuUI.instance.buttonSprites[i])
					{
						switch(MenuUI.instance.menuCount)
							{
							// Example: on page 0, slot i = 3 loads scene 5; on page 1 the same
							// slot loads 3 + 2 + 6 = 11, and on page 6, slot 0 loads 39.
							case 0: StartCoroutine(LoadLevel((i+2),2,false)); break;
							case 1: StartCoroutine(LoadLevel((i+2+6),2,false)); break;
							case 2: StartCoroutine(LoadLevel((i+2+12),2,false)); break;
							case 3: StartCoroutine(LoadLevel((i+2+18),2,false)); break;
							case 4: StartCoroutine(LoadLevel((i+2+24),2,false)); break;
							case 5: StartCoroutine(LoadLevel((i+2+30),2,false)); break;
							case 6: StartCoroutine(LoadLevel((i+2+37),2,false)); break;
							case 7: StartCoroutine(LoadLevel((i+2+43),2,false)); break;
						}
					}
				}
		break;
// Tutorial UI
		case "Button_ContinueTutorial":
				// The counter is advanced before CloseTutorialUI starts, so the coroutine sees the
				// new count.
				TutorialManager.instance.tutorialCount++;

				TutorialManager.instance.StartCoroutine("CloseTutorialUI");
		break;
// Completed UI
		case "Button_RestartPause":
				// Restart from pause shrinks panel 2 and restart from completion shrinks panel 1;
				// both reload the scene already open.
				StartCoroutine(LoadLevel(Application.loadedLevel,2,true));
		break;
		case "Button_RestartComplete":
				StartCoroutine(LoadLevel(Application.loadedLevel,1,true));
		break;
// Options/Credits UI
		case "Button_Options":
				MenuUI.instance.PrepareUI(MenuUI.instance.menuPanels[0],MenuUI.instance.menuPanels[2]);
				MenuUI.instance.StartCoroutine("RaiseLogo",true);

				// Entering options calls CheckOptions, and leaving through Button_BackToMainMenu
				// calls SetOptions.
				OptionsManager.instance.CheckOptions();
		break;
		case "Button_Leaderboards":
				PluginsManager.instance.DisplayLeaderboards();
		break;
		case "Button_Quit":
				Application.Quit();
		break;
		case "Button_MoreGames":
				PluginsManager.instance.ShowMoreGames();
		break;
		case "Button_RateGame":
				Application.OpenURL("market://details?id=com.peldator.lionpigpro");
		break;
// Splashscreen UI
		case "BGSprite_1":
				// Each background sprite starts LoadGame on the main camera's SplashScreen with
				// its own argument, 0 or 1.
				Camera.main.GetComponent<SplashScreen>().StartCoroutine("LoadGame",0);
		break;
		case "BGSprite_2":
				Camera.main.GetComponent<SplashScreen>().StartCoroutine("LoadGame",1);
		break;
		}
	}

	/// <summary>
	/// In all cases, this loads a level and fades to black FROM ANY given panel.
	/// </summary>
	private IEnumerator LoadLevel(int level, int panel, bool inGame)
	{
		// Only a menu level-select load (panel 2, not in game) shrinks menuPanels[1]; every other
		// call shrinks UIManager.UIPanels[panel] and then hides the anchored UI.
		if(panel == 2 && !inGame)
		{
			// Special fade-to-black for Level Select panel
			float t = 0.0f;
			while(t < 0.5f)
			{
				// Each frame lerps from the current scale toward zero by t / 0.5, so the shrink
				// speeds up: at t = 0.25 the scale halves toward zero in that frame.
				MenuUI.instance.menuPanels[1].transform.localScale = Vector3.Lerp(MenuUI.instance.menuPanels[1].transform.localScale, Vector3.zero, t / 0.5f);
				yield return null;
				t += Time.deltaTime;
			}
			// The loop can end before the lerp reaches exactly zero, so the scale is set to zero
			// afterwards.
			MenuUI.instance.menuPanels[1].transform.localScale = Vector3.zero;
		}
		else
		{
			// General fade-to-black
			float t = 0.0f;
			while(t < 0.5f)
			{
				UIManager.instance.UIPanels[panel].transform.localScale = Vector3.Lerp(UIManager.instance.UIPanels[panel].transform.localScale, Vector3.zero, t / 0.5f);
				yield return null;
				t += Time.deltaTime;
			}
			UIManager.instance.UIPanels[panel].transform.localScale = Vector3.zero;
			foreach(GameObject g in UIManager.instance.anchoredUI)
			{
				NGUITools.SetActive(g,false);
			}
		}

		// No scene is loaded here; the index is stored on GameManager and transition[1] is swapped
		// in for transition[0] and played.
		GameManager.instance.nextLevelToLoad = level;
		GameManager.instance.transition[0].gameObject.SetActive(false);
		GameManager.instance.transition[1].gameObject.SetActive(true);
		GameManager.instance.transition[1].Play();
		// The OptionsManager on the GameManager object is disabled while leaving the scene.
		GameManager.instance.gameObject.GetComponent<OptionsManager>().enabled = false;

		// Music fades only if it is playing.
		if(AudioManager.instance.audio.volume > 0.0f)
		{
			AudioManager.instance.StartCoroutine("FadeMusic");
		}
		// Because && binds tighter than ||, the pixel sound plays for levels 7, 13, 19, 25, 31, 37
		// and 44 always, and for 6, 12, 18, 24, 30, 36, 43 and 49 only when the matching Bonus key
		// exists in PlayerPrefs.
		if(GameManager.instance.currentLevel == 7 || GameManager.instance.currentLevel == 13 || GameManager.instance.currentLevel == 19 || GameManager.instance.currentLevel == 25 || GameManager.instance.currentLevel == 31 || GameManager.instance.currentLevel == 37 || GameManager.instance.currentLevel == 44 || GameManager.instance.currentLevel == 6 && PlayerPrefs.HasKey("Bonus1") || GameManager.instance.currentLevel == 12 && PlayerPrefs.HasKey("Bonus2") || GameManager.instance.currentLevel == 18 && PlayerPrefs.HasKey("Bonus3") || GameManager.instance.currentLevel == 24 && PlayerPrefs.HasKey("Bonus4") || GameManager.instance.currentLevel == 30 && PlayerPrefs.HasKey("Bonus5") || GameManager.instance.currentLevel == 36 && PlayerPrefs.HasKey("Bonus6") || GameManager.instance.currentLevel == 43 && PlayerPrefs.HasKey("Bonus7") || GameManager.instance.currentLevel == 49 && PlayerPrefs.HasKey("Bonus8"))
		{
			AudioManager.instance.PlaySoundFX(AudioManager.instance.transitionOutPixel);
		}
		else
		{
			AudioManager.instance.PlaySoundFX(AudioManager.instance.transitionOut);
		}
	}

	private IEnumerator LoadMainMenu(int location)
	{
		// location 0 shrinks the confirmation panel and 1 shrinks the completion panel; any other
		// value skips the shrink and goes straight to the handoff.
		if(location == 0)
		{
			// Fade to black from the Game Paused has been clicked.
			float t = 0.0f;
			while(t < 0.5f)
			{
				UIManager.instance.UIPanels[0].transform.localScale = Vector3.Lerp(UIManager.instance.UIPanels[0].transform.localScale, Vector3.zero, t / 0.5f);
				yield return null;
				t += Time.deltaTime;
			}
			UIManager.instance.UIPanels[0].transform.localScale = Vector3.zero;
		}
		else if(location == 1)
		{
			// Fade to black from the Game Finished Panel being open.
			float t = 0.0f;
			while(t < 0.5f)
			{
				UIManager.instance.UIPanels[1].transform.localScale = Vector3.Lerp(UIManager.instance.UIPanels[1].transform.localScale, Vector3.zero, t / 0.5f);
				yield return null;
				t += Time.deltaTime;
			}
			UIManager.instance.UIPanels[1].transform.localScale = Vector3.zero;
		}

		// Unlike LoadLevel, anchored UI is hidden with SetActive directly rather than through
		// NGUITools.
		foreach(GameObject g in UIManager.instance.anchoredUI)
		{
			g.SetActive(false);
		}
		// Scene index 1 is the target for the main menu here, and for LoadNextLevel's end-of-world
		// cases.
		GameManager.instance.nextLevelToLoad = 1;
		GameManager.instance.transition[0].gameObject.SetActive(false);
		GameManager.instance.transition[1].gameObject.SetActive(true);
		GameManager.instance.transition[1].Play();

		if(AudioManager.instance.audio.volume > 0.0f)
		{
			AudioManager.instance.StartCoroutine("FadeMusic");
		}
		if(GameManager.instance.currentLevel == 7 || GameManager.instance.currentLevel == 13 || GameManager.instance.currentLevel == 19 || GameManager.instance.currentLevel == 25 || GameManager.instance.currentLevel == 31 || GameManager.instance.currentLevel == 37 || GameManager.instance.currentLevel == 44 || GameManager.instance.currentLevel == 6 && PlayerPrefs.HasKey("Bonus1") || GameManager.instance.currentLevel == 12 && PlayerPrefs.HasKey("Bonus2") || GameManager.instance.currentLevel == 18 && PlayerPrefs.HasKey("Bonus3") || GameManager.instance.currentLevel == 24 && PlayerPrefs.HasKey("Bonus4") || GameManager.instance.currentLevel == 30 && PlayerPrefs.HasKey("Bonus5") || GameManager.instance.currentLevel == 36 && PlayerPrefs.HasKey("Bonus6") || GameManager.instance.currentLevel == 43 && PlayerPrefs.HasKey("Bonus7") || GameManager.instance.currentLevel == 49 && PlayerPrefs.HasKey("Bonus8"))
		{
			AudioManager.instance.PlaySoundFX(AudioManager.instance.transitionOutPixel);
		}
		else
		{
			AudioManager.instance.PlaySoundFX(AudioManager.instance.transitionOut);
		}
	}

	/// <summary>
	/// Loads the next level depending on the last level rather than automatically `+ 1'ing. 
	/// The reason for this being that the level names are different and one level isn't always a bonus stage.
	/// </summary>
	private void LoadNextLevel()
	{
		// Normal levels
		string[] levels = {
			"Level5", "Level10", "Level15", "Level20", "Level25", "Level30", "Bonus6", "Bonus7", "Bonus8"
		};
		// The list holds nine distinct names, so at least eight differ from the loaded scene's
		// name and this always sets loadedLevel + 1; the checks below override that default for
		// the listed names.
		foreach(string l in levels)
		{
			if(Application.loadedLevelName != l)
			{
				GameManager.instance.nextLevelToLoad = Application.loadedLevel + 1;
			}
		}

		// End of world special levels
		if(Application.loadedLevelName.Equals("Bonus6"))
		{
			// Bonus6 jumps to scene 38 instead of the next index, and Bonus7 and Bonus8 return to
			// scene 1.
			GameManager.instance.nextLevelToLoad = 38;
		}
		if(Application.loadedLevelName.Equals("Bonus7") || Application.loadedLevelName.Equals("Bonus8"))
		{
			GameManager.instance.nextLevelToLoad = 1;
		}

		// End of world normal levels (check if there's a bonus)
		if (Application.loadedLevelName.Equals("Level5"))
		{
			// At the end of a world, an unlocked bonus is the next scene index; without the
			// PlayerPrefs key that scene is skipped.
			if (PlayerPrefs.HasKey("Bonus1"))
			{
				GameManager.instance.nextLevelToLoad = Application.loadedLevel + 1;
				// Setting pixelTransition on transition[1] here, before it is played below, makes
				// the transition into the bonus use that material.
				GameManager.instance.transition[1].renderer.material = GameManager.instance.pixelTransition;
			}
			else
			{
				// Example: from Level5 at scene index 6 without Bonus1, the next load is scene 8,
				// stepping over the bonus at 7.
				GameManager.instance.nextLevelToLoad = Application.loadedLevel + 2;
			}
		}
		if (Application.loadedLevelName.Equals("Level10"))
		{
			if (PlayerPrefs.HasKey("Bonus2"))
			{
				GameManager.instance.nextLevelToLoad = Application.loadedLevel + 1;
				GameManager.instance.transition[1].renderer.material = GameManager.instance.pixelTransition;
			}
			else
			{
				 GameManager.instance.nextLevelToLoad = Application.loadedLevel + 2;
			}
		}
		if (Application.loadedLevelName.Equals("Level15"))
		{
			if (PlayerPrefs.HasKey("Bonus3"))
			{
				GameManager.instance.nextLevelToLoad = Application.loadedLevel + 1;
				GameManager.instance.transition[1].renderer.material = GameManager.instance.pixelTransition;
			}
			else
			{
				GameManager.instance.nextLevelToLoad = Application.loadedLevel + 2;
			}
		}
		if (Application.loadedLevelName.Equals("Level20"))
		{
			if (PlayerPrefs.HasKey("Bonus4"))
			{
				GameManager.instance.nextLevelToLoad = Application.loadedLevel + 1;
				GameManager.instance.transition[1].renderer.material = GameManager.instance.pixelTransition;
			}
			else
			{
				GameManager.instance.nextLevelToLoad = Application.loadedLevel + 2;
			}
		}
		if (Application.loadedLevelName.Equals("Level25"))
		{
			if (PlayerPrefs.HasKey("Bonus5"))
			{
				GameManager.instance.nextLevelToLoad = Application.loadedLevel + 1;
				GameManager.instance.transition[1].renderer.material = GameManager.instance.pixelTransition;
			}
			else
			{
				GameManager.instance.nextLevelToLoad = Application.loadedLevel + 2;
			}
		}
		if (Application.loadedLevelName.Equals("Level30"))
		{
			if (PlayerPrefs.HasKey("Bonus6"))
			{
				GameManager.instance.nextLevelToLoad = Application.loadedLevel + 1;
				GameManager.instance.transition[1].renderer.material = GameManager.instance.pixelTransition;
			}
			else
			{
				// From Level30, Hallow_5 and Emerald_5, the lack of a bonus sends the player to
				// scene 1 instead of skipping ahead.
				GameManager.instance.nextLevelToLoad = 1;
			}
		}
		if (Application.loadedLevelName.Equals("Hallow_5"))
		{
			if (PlayerPrefs.HasKey("Bonus7"))
			{
				GameManager.instance.nextLevelToLoad = Application.loadedLevel + 1;
				GameManager.instance.transition[1].renderer.material = GameManager.instance.pixelTransition;
			}
			else
			{
				GameManager.instance.nextLevelToLoad = 1;
			}
		}
		if (Application.loadedLevelName.Equals("Emerald_5"))
		{
			if (PlayerPrefs.HasKey("Bonus8"))
			{
				GameManager.instance.nextLevelToLoad = Application.loadedLevel + 1;
				GameManager.instance.transition[1].renderer.material = GameManager.instance.pixelTransition;
			}
			else
			{
				GameManager.instance.nextLevelToLoad = 1;
			}
		}

		// Same handoff as LoadLevel, but here it runs right away with no panel shrink.
		GameManager.instance.transition[0].gameObject.SetActive(false);
		GameManager.instance.transition[1].gameObject.SetActive(true);
		GameManager.instance.transition[1].Play();

		// Play the fade-out SFX, either the regular or pixelated versions.
		if(GameManager.instance.currentLevel == 7 || GameManager.instance.currentLevel == 13 || GameManager.instance.currentLevel == 19 || GameManager.instance.currentLevel == 25 || GameManager.instance.currentLevel == 31 || GameManager.instance.currentLevel == 37 || GameManager.instance.currentLevel == 44 || GameManager.instance.currentLevel == 6 && PlayerPrefs.HasKey("Bonus1") || GameManager.instance.currentLevel == 12 && PlayerPrefs.HasKey("Bonus2") || GameManager.instance.currentLevel == 18 && PlayerPrefs.HasKey("Bonus3") || GameManager.instance.currentLevel == 24 && PlayerPrefs.HasKey("Bonus4") || GameManager.instance.currentLevel == 30 && PlayerPrefs.HasKey("Bonus5") || GameManager.instance.currentLevel == 36 && PlayerPrefs.HasKey("Bonus6") || GameManager.instance.currentLevel == 43 && PlayerPrefs.HasKey("Bonus7") || GameManager.instance.currentLevel == 49 && PlayerPrefs.HasKey("Bonus8"))
		{
			AudioManager.instance.PlaySoundFX(AudioManager.instance.transitionOutPixel);
		}
		else
		{
			AudioManager.instance.PlaySoundFX(AudioManager.instance.transitionOut);
		}

		// Only panels and anchored UI that are currently active are switched off through
		// NGUITools, so no game UI stays visible during the transition.
		foreach(GameObject g in UIManager.instance.UIPanels)
		{
			if(g.activeSelf)
			{
				NGUITools.SetActive(g,false);
			}
		}
		foreach(GameObject g in UIManager.instance.anchoredUI)
		{
			if(g.activeSelf)
			{
				NGUITools.SetActive(g,false);
			}
		}
	}
}
