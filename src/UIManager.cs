using UnityEngine;
using System.Collections;

/// <summary>
/// Persistent UI singleton on the GameManager object: the in-level panels (0 question, 1 level
/// complete, 2 pause, 3 loading), the HUD anchors and labels. Panels open and close by scaling
/// over half a second. Only the first instance becomes instance; GameManager keeps the object.
/// </summary>
public class UIManager : MonoBehaviour
{
	public static UIManager instance;
	public GameObject[] UIPanels;
	public GameObject[] anchoredUI;
	public GameObject pauseButton;
	public GameObject menuAnchor;
	public UILabel coinLabel;
	public UILabel messageLabel;
	public UILabel labelTime;
	public UILabel labelBestTime;
	public UISprite clock;
	[System.NonSerialized] public string situation;
	
	void Awake ()
	{
		// A later copy, destroyed by GameManager's Awake, never takes over.
		if(instance == null)
		{
			instance = this;
		}
	}
	
	/// <summary>
	/// Activates the panel and grows it from scale 0 to 1 over 0.5 s.
	/// </summary>
	public IEnumerator EnablePanel(int panel)
	{
		GameObject p = UIPanels[panel];
		p.transform.localScale = Vector3.zero;
		p.SetActive(true);
		
		float t = 0f;
		while(t < 0.5f)
		{
			p.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(1f, 1f, 1f), t / 0.5f);
			yield return null;
			t += Time.deltaTime;
		}
		p.transform.localScale = new Vector3(1f, 1f, 1f);
	}
	
	/// <summary>
	/// Shrinks the panel from scale 1 to 0 over 0.5 s, then deactivates it.
	/// </summary>
	public IEnumerator DisablePanel(int panel)
	{
		GameObject p = UIPanels[panel];
		
		float t = 0f;
		while(t < 0.5f)
		{
			p.transform.localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), Vector3.zero, t / 0.5f);
			yield return null;
			t += Time.deltaTime;
		}
		p.transform.localScale = Vector3.zero;
		p.SetActive(false);
	}
	
	/// <summary>
	/// Opens the level complete panel; ScoreManager.SubmitScore has already written its time labels.
	/// </summary>
	public IEnumerator StartGameOverSequence()
	{
		yield return StartCoroutine(EnablePanel(1));
	}
}
