/*
 * Drives the main menu. An intro coroutine slides the logo up and the first panel into place,
 * SwitchUI scales one panel out and another in, and DisplayWorld fills the level-select panel for
 * the world chosen by menuCount. SetMenuItems reads PlayerPrefs completion, bonus, coin and
 * emerald keys to lock or unlock six level slots per world, with slot 5 holding the world's bonus
 * level. The UI arrays are indexed up to 5, so each needs at least six entries.
 */
using UnityEngine;
using System.Collections;

public class MenuUI : MonoBehaviour {

	/// <summary>
	/// Static handle assigned in Start; it points at the most recently started instance.
	/// </summary>
	public static MenuUI instance;
	public Transform logo;
	public GameObject[] menuPanels;
	public GameObject fullGameButton;
	public UISprite[] buttonSprites, locks;
	public UILabel[] levelLabels, emeraldLabels;
	public UISprite[] stars;
	public UILabel worldLabel, emeraldMessage;
	public UITexture[] emeraldCoins;
	/// <summary>
	/// World index 0 to 7, read by DisplayWorld and SetMenuItems; any other value makes
	/// DisplayWorld change nothing.
	/// </summary>
	[System.NonSerialized]
	public int menuCount;
	
	// Use this for initialization
	void Start() {
		instance = this;
		StartCoroutine(IntroUI());
	}
	
	void OnLevelWasLoaded(int level) {
		// On scene 1 the logo is looked up again by the name Logo and the intro replays.
		if (level == 1) {
			logo = GameObject.Find("Logo").transform;
			StartCoroutine(IntroUI());
		}
	}
	
	IEnumerator IntroUI() {
		if (UIManager.instance != null) {
			UIManager.instance.menuAnchor.SetActive(false);
		}
		
		foreach (GameObject p in menuPanels) {
			// Panels are compared by reference; all but the first are hidden.
			if (p != menuPanels[0]) {
				p.SetActive(false);
			}
		}
		
		yield return new WaitForSeconds(1);
		
		AudioManager.instance.PlaySoundFX(AudioManager.instance.swipe);
		
		// Lerping from the current position with t as the factor speeds up each frame; the loop
		// ends after about one second and the position is then set exactly.
		for (float t = 0; t < 1; t += Time.deltaTime) {
			// A 480 px tall screen gets a lower logo height and a 2.5 scale; RaiseLogo uses the
			// same two heights.
			if (Screen.height != 480) {
				logo.position = Vector3.Lerp(logo.position, new Vector3(logo.position.x, 3.75f, logo.position.z), t);
			} else {
				logo.position = Vector3.Lerp(logo.position, new Vector3(logo.position.x, 3.5f, logo.position.z), t);
				logo.localScale = new Vector3(2.5f, 2.5f, 1);
			}
			yield return null;
		}
		if (Screen.height != 480) {
			logo.position = new Vector3(logo.position.x, 3.75f, logo.position.z);
		} else {
			logo.position = new Vector3(logo.position.x, 3.5f, logo.position.z);
			logo.localScale = new Vector3(2.5f, 2.5f, 1);
		}
		
		menuPanels[0].SetActive(true);
		menuPanels[0].transform.localScale = new Vector3(1, 1, 1);
		AudioManager.instance.PlaySoundFX(AudioManager.instance.swipe);
		
		for (float t = 0; t < 1; t += Time.deltaTime) {
			menuPanels[0].transform.localPosition = Vector3.Lerp(menuPanels[0].transform.localPosition, Vector3.zero, t);
			yield return null;
		}
		menuPanels[0].transform.localPosition = Vector3.zero;
		
		if (UIManager.instance != null) {
			UIManager.instance.menuAnchor.SetActive(true);
		}
	}
	
	/// <summary>
	/// Relabels the six slots and passes SetMenuItems the world's index range. For example, world 1
	/// covers indices 7 to 12, and the first index is also the value subtracted to get slot
	/// numbers.
	/// </summary>
	public void DisplayWorld() {
		switch (menuCount)
		{
			case 0:
				worldLabel.text = "Grasslands";
				levelLabels[0].text = "1.1";
				levelLabels[1].text = "1.2";
				levelLabels[2].text = "1.3";
				levelLabels[3].text = "1.4";
				levelLabels[4].text = "1.5";
				levelLabels[5].text = "Bonus 1";
				SetMenuItems(1, 7, 1);
				break;
			case 1:
				worldLabel.text = "The Water Hole";
				levelLabels[0].text = "2.1";
				levelLabels[1].text = "2.2";
				levelLabels[2].text = "2.3";
				levelLabels[3].text = "2.4";
				levelLabels[4].text = "2.5";
				levelLabels[5].text = "Bonus 2";
				SetMenuItems(7, 13, 7);
				break;
			case 2:
				worldLabel.text = "Windy Sands";
				levelLabels[0].text = "3.1";
				levelLabels[1].text = "3.2";
				levelLabels[2].text = "3.3";
				levelLabels[3].text = "3.4";
				levelLabels[4].text = "3.5";
				levelLabels[5].text = "Bonus 3";
				SetMenuItems(13, 19, 13);
				break;
			case 3:
				worldLabel.text = "Frozen Valley";
				levelLabels[0].text = "4.1";
				levelLabels[1].text = "4.2";
				levelLabels[2].text = "4.3";
				levelLabels[3].text = "4.4";
				levelLabels[4].text = "4.5";
				levelLabels[5].text = "Bonus 4";
				SetMenuItems(19, 25, 19);
				break;
			case 4:
				worldLabel.text = "Lava Castle";
				levelLabels[0].text = "5.1";
				levelLabels[1].text = "5.2";
				levelLabels[2].text = "5.3";
				levelLabels[3].text = "5.4";
				levelLabels[4].text = "5.5";
				levelLabels[5].text = "Bonus 5";
				SetMenuItems(25, 31, 25);
				break;
			case 5:
				worldLabel.text = "Techno City";
				levelLabels[0].text = "6.1";
				levelLabels[1].text = "6.2";
				levelLabels[2].text = "6.3";
				levelLabels[3].text = "6.4";
				levelLabels[4].text = "6.5";
				levelLabels[5].text = "Bonus 6";
				SetMenuItems(31, 37, 31);
				break;
			case 6:
				worldLabel.text = "HallowLand";
				levelLabels[0].text = "7.1";
				levelLabels[1].text = "7.2";
				levelLabels[2].text = "7.3";
				levelLabels[3].text = "7.4";
				levelLabels[4].text = "7.5";
				levelLabels[5].text = "Bonus 7";
				// This world starts at 38 rather than 37, so index 37 falls in no world's range.
				SetMenuItems(38, 44, 38);
				break;
			case 7:
				worldLabel.text = "Emerald Highlands";
				levelLabels[0].text = "8.1";
				levelLabels[1].text = "8.2";
				levelLabels[2].text = "8.3";
				levelLabels[3].text = "8.4";
				levelLabels[4].text = "8.5";
				levelLabels[5].text = "Bonus8";
				SetMenuItems(44, 50, 44);
				break;
		}
	}
	
	/// <summary>
	/// Walks indices from minLevel to maxLevel - 1 and maps each to slot i - negVal, so indices 7
	/// to 12 become slots 0 to 5.
	/// </summary>
	private void SetMenuItems(int minLevel, int maxLevel, int negVal) {
		for (int i = minLevel; i < maxLevel; i++) {
			int level = i - negVal;
			// A slot opens if its index is 1 or 38, or 44 with the Emerald key, or if
			// LevelComplete exists for the previous index. A world's first slot also opens if
			// LevelComplete exists two indices back, except at 44. For example, index 7 opens with
			// LevelComplete6 or LevelComplete5.
			if (i == 1 || i == 38 || (i == 44 && PlayerPrefs.HasKey("Emerald")) || (PlayerPrefs.HasKey("LevelComplete" + (i-1)) || (level == 0 && PlayerPrefs.HasKey("LevelComplete" + (i-2)) && i != 44))) {
				int[] worldLevels = {7, 13, 19, 25, 31, 37, 44, 50};
				foreach (int w in worldLevels) {
					// Each range's last index plus one is in worldLevels, so slot 5 lands here
					// when open. Its lock depends on the Bonus key from LevelValue, not on
					// completing the previous level.
					if (w.Equals(i+1)) {
						if (!PlayerPrefs.HasKey(LevelValue(w))) {
							locks[5].enabled = true;
							levelLabels[5].enabled = false;
							buttonSprites[5].collider.enabled = false;
							buttonSprites[5].enabled = true;
						} else if (PlayerPrefs.HasKey(LevelValue(w))) {
							locks[5].enabled = false;
							levelLabels[5].enabled = true;
							buttonSprites[5].collider.enabled = true;
							buttonSprites[5].enabled = true;
						}
						stars[5].enabled = true;
						stars[5].spriteName = PlayerPrefs.GetString("Coin_" + w);
					} else if (level != 5) {
						locks[level].enabled = false;
						levelLabels[level].enabled = true;
						buttonSprites[level].collider.enabled = true;
						buttonSprites[level].enabled = true;
						stars[level].enabled = true;
						stars[level].spriteName = PlayerPrefs.GetString("Coin_" + (i+1));
					}
				}
			} else if (menuCount != 7 || (menuCount == 7 && PlayerPrefs.HasKey("Emerald"))) {
				locks[level].enabled = true;
				levelLabels[level].enabled = false;
				buttonSprites[level].collider.enabled = false;
				buttonSprites[level].enabled = true;
				stars[level].enabled = false;
			} else if (menuCount == 7 && !PlayerPrefs.HasKey("Emerald")) {
				foreach (UISprite l in locks) {
					l.enabled = false;
				}
				foreach (UILabel l in levelLabels) {
					l.enabled = false;
				}
				foreach (UISprite l in buttonSprites) {
					l.enabled = false;
				}
				foreach (UISprite l in stars) {
					l.enabled = false;
				}
				foreach (UITexture e in emeraldCoins) {
					e.enabled = true;
				}
				emeraldMessage.enabled = true;
				
				if (PlayerPrefs.HasKey("Emerald_6")) {
					emeraldCoins[0].color = Color.white;
					emeraldLabels[0].enabled = false;
				} else {
					emeraldCoins[0].color = Color.grey;
					emeraldLabels[0].enabled = true;
				}
				if (PlayerPrefs.HasKey("Emerald_12")) {
					emeraldCoins[1].color = Color.white;
					emeraldLabels[1].enabled = false;
				} else {
					emeraldCoins[1].color = Color.grey;
					emeraldLabels[1].enabled = true;
				}
				if (PlayerPrefs.HasKey("Emerald_16")) {
					emeraldCoins[2].color = Color.white;
					emeraldLabels[2].enabled = false;
				} else {
					emeraldCoins[2].color = Color.grey;
					emeraldLabels[2].enabled = true;
				}
				if (PlayerPrefs.HasKey("Emerald_23")) {
					emeraldCoins[3].color = Color.white;
					emeraldLabels[3].enabled = false;
				} else {
					emeraldCoins[3].color = Color.grey;
					emeraldLabels[3].enabled = true;
				}
				if (PlayerPrefs.HasKey("Emerald_28")) {
					emeraldCoins[4].color = Color.white;
					emeraldLabels[4].enabled = false;
				} else {
					emeraldCoins[4].color = Color.grey;
					emeraldLabels[4].enabled = true;
				}
				if (PlayerPrefs.HasKey("Emerald_33")) {
					emeraldCoins[5].color = Color.white;
					emeraldLabels[5].enabled = false;
				} else {
					emeraldCoins[5].color = Color.grey;
					emeraldLabels[5].enabled = true;
				}
			}
		}
		
		// Other worlds hide the emerald widgets so any shown for world 7 don't stay visible after
		// switching worlds.
		if (menuCount != 7) {
			foreach (UITexture e in emeraldCoins) {
				e.enabled = false;
			}
			foreach (UILabel e in emeraldLabels) {
				e.enabled = false;
			}
			emeraldMessage.enabled = false;
		}
	}
	
	/// <summary>
	/// Maps a worldLevels value to its Bonus PlayerPrefs key; every worldLevels value has a case,
	/// and any other input returns null.
	/// </summary>
	private string LevelValue(int level) {
		string levelValue = null;
		switch (level)
		{
			case 7:
				levelValue = "Bonus1";
				break;
			case 13:
				levelValue = "Bonus2";
				break;
			case 19:
				levelValue = "Bonus3";
				break;
			case 25:
				levelValue = "Bonus4";
				break;
			case 31:
				levelValue = "Bonus5";
				break;
			case 37:
				levelValue = "Bonus6";
				break;
			case 44:
				levelValue = "Bonus7";
				break;
			case 50:
				levelValue = "Bonus8";
				break;
		}
		return levelValue;
	}
	
	public void PrepareUI(GameObject panelDeactivate, GameObject panelActivate) {
		StartCoroutine(SwitchUI(panelDeactivate, panelActivate));
	}
	
	IEnumerator SwitchUI(GameObject panelDeactivate, GameObject panelActivate) {
		for (float t = 0; t < 0.5f; t += Time.deltaTime) {
			// Shrinks the old panel over 0.5 s, lerping from its current scale so it speeds up
			// toward zero, and only then deactivates it.
			panelDeactivate.transform.localScale = Vector3.Lerp(panelDeactivate.transform.localScale, Vector3.zero, t/0.5f);
			yield return null;
		}
		panelDeactivate.SetActive(false);
		// The new panel is zeroed before activation so it doesn't appear at full size for a frame.
		// It then grows linearly to 1 and is set exactly.
		panelActivate.transform.localScale = Vector3.zero;
		panelActivate.SetActive(true);
		
		for (float t = 0; t < 0.5f; t += Time.deltaTime) {
			panelActivate.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(1, 1, 1), t/0.5f);
			yield return null;
		}
		panelActivate.transform.localScale = new Vector3(1, 1, 1);
	}
	
	/// <summary>
	/// Returns an iterator, so it has effect only through StartCoroutine. Raising moves the logo to
	/// y 10, and lowering returns it to the rest height, with x fixed at 0.15 and z at 0.
	/// </summary>
	public IEnumerator RaiseLogo(bool raise) {
		Vector3 endPosition = Vector3.zero;
		if (raise) {
			endPosition = new Vector3(0.15f, 10, 0);
		} else {
			if (Screen.height != 480) {
				endPosition = new Vector3(0.15f, 3.75f, 0);
			} else {
				endPosition = new Vector3(0.15f, 3.5f, 0);
			}
		}
		for (float t = 0; t < 1; t += Time.deltaTime) {
			logo.position = Vector3.Lerp(logo.position, endPosition, t);
			yield return null;
		}
		logo.position = endPosition;
	}
}
