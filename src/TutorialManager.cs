/*
 * Shows tutorial pages on levels 2 to 5. When one of those levels loads and its "Tutorial<level>"
 * key is absent, or GameManager's tutorial flag is set, it locks player control, pauses the game
 * and opens the panel. OpenTutorialUI fills the title and body labels according to the level,
 * tutorialCount and the player's control type, then scales the panel in. CloseTutorialUI scales
 * the panel out and is the only place in this class that gives control back and unpauses.
 */
using UnityEngine;
using System.Collections;

public class TutorialManager : MonoBehaviour 
{
	public static TutorialManager instance;
	public GameObject tutorialPanel;
	/// <summary>
	/// Entries 2 and 3 must carry UILabel components for the title and body text, so the array
	/// needs at least four elements.
	/// </summary>
	public GameObject[] tutorialObjects;
	/// <summary>
	/// Page index within the current level's tutorial; this class only ever resets it to 0.
	/// </summary>
	[System.NonSerialized] public int tutorialCount;
	
	void Start () 
	{
		instance = this;
		tutorialPanel.SetActive(false);
		tutorialCount = 0;
	}
	
	void OnLevelWasLoaded(int level)
	{
		if(level == 2 || level == 3 || level == 4 || level == 5)
		{
			// Reset on each of these levels so the first page, with its 2 s delay, is shown first.
			tutorialCount = 0;
			
			if(!PlayerPrefs.HasKey("Tutorial" + level) || GameManager.instance.tutorial == true)
			{
				PlayerController.instance.canControl = false; 
				GameManager.instance.paused = true;
				StartCoroutine(OpenTutorialUI(level));
			}
		}
		
	}
	
	/// <summary>
	/// Levels 4 and 5 have a single page and ignore tutorialCount; a level or count with no case
	/// leaves the labels holding their previous text.
	/// </summary>
	public IEnumerator OpenTutorialUI(int level)
	{
		GameManager.instance.paused = true;
		tutorialPanel.transform.localScale = Vector3.zero; 
		tutorialPanel.SetActive(true); 
		
		// Only the first page waits 2 s before appearing; later pages open at once.
		if(tutorialCount.Equals(0))
		{
			yield return new WaitForSeconds(2);
		}
		
		foreach(GameObject g in tutorialObjects)
		{
			g.SetActive(true);
		}
		
		switch(level)
		{
		case 2:
			switch(tutorialCount)
			{
			case 0:
				tutorialObjects[2].GetComponent<UILabel>().text = "Welcome Lion Pig!";
				// A controlType of 0 gets the screen-side wording and any other value gets the
				// D-Pad wording; the other pages below follow the same pattern.
				if(PlayerController.instance.controlType.Equals(0))
				{
					tutorialObjects[3].GetComponent<UILabel>().text = "Press the left side of the screen to move left.  Press the right side of the screen to move right. You can also select D-Pad controls from the Options Menu on the Main Menu.";
				}
				else
				{
					tutorialObjects[3].GetComponent<UILabel>().text = "Press the D-Pad to move left and right.  You can adjust the position and size of the D-Pad from the Pause Menu.";
				}
				break;
			case 1:
				tutorialObjects[2].GetComponent<UILabel>().text = "Collect the Coins";
				tutorialObjects[3].GetComponent<UILabel>().text = "You must collect all 5 coins to complete a level.";
				break;
				
			case 2:
				tutorialObjects[2].GetComponent<UILabel>().text = "Lion Speed";
				tutorialObjects[3].GetComponent<UILabel>().text = "Each level has a time bonus.  If you complete all levels in a world within a time limit you will unlock a bonus level!";
				break;
			}
			break;
			
		case 3:
			switch(tutorialCount)
			{
			case 0:
				tutorialObjects[2].GetComponent<UILabel>().text = "Lion Strength";
				tutorialObjects[3].GetComponent<UILabel>().text = "Some walls and trees can be climbed.  Walk up to a wall to start climbing.";
				break;
				
			case 1:
				tutorialObjects[2].GetComponent<UILabel>().text = "Wall Jump";
				if(PlayerController.instance.controlType.Equals(0))
				{
					tutorialObjects[3].GetComponent<UILabel>().text = "You can jump off a wall by swiping in the direction you want to jump";
				}
				else
				{
					tutorialObjects[3].GetComponent<UILabel>().text = "You can jump off a wall by tapping anywhere on the right side of the screen.";
				}
				break;
			}
			break;
			
		case 4:
			tutorialObjects[2].GetComponent<UILabel>().text = "Time for a swim";
			if(PlayerController.instance.controlType.Equals(0))
			{
				tutorialObjects[3].GetComponent<UILabel>().text = "When you are swimming you will gradually rise up through the water.  If you stop moving you will sink.";
			}
			else
			{
				tutorialObjects[3].GetComponent<UILabel>().text = "When you are swimming, if you hold the right side of the screen you you will rise up through the water.  If you stop moving you will sink.";
			}
			break;
			
		case 5:
			tutorialObjects[2].GetComponent<UILabel>().text = "Hang Time";
			if(PlayerController.instance.controlType.Equals(0))
			{
				tutorialObjects[3].GetComponent<UILabel>().text = "You can hang from certain ceilings.  Swipe down to drop.";
			}
			else
			{
				tutorialObjects[3].GetComponent<UILabel>().text = "You can hang from certain ceilings.  Tap anywhere on the right side of the screen to drop.";
			}
			break;
			
		}
		
		// Scales from zero to full size over 0.5 s of frame time, so at t = 0.25 the scale is 0.5.
		// The assignment after the loop sets exactly 1, because the loop exits before t / 0.5
		// reaches 1.
		float t = 0f;
		while(t < 0.5f) 
		{
			tutorialPanel.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(1f, 1f, 1f), t / 0.5f);
			yield return null; 
			t += Time.deltaTime;
		}
		tutorialPanel.transform.localScale = new Vector3(1f, 1f, 1f); 
	}
	
	public IEnumerator CloseTutorialUI()
	{
		float t = 0f;
		while(t < 0.5f) 
		{
			tutorialPanel.transform.localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), Vector3.zero, t / 0.5f);
			yield return null; 
			t += Time.deltaTime;
		}
		
		tutorialPanel.SetActive(false);
		// Control and the pause flag are restored only after the panel has finished shrinking.
		PlayerController.instance.canControl = true; 
		GameManager.instance.paused = false;
	}
}
