using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Defines the button that lets the user customize their controls.
/// </summary>
public class Button_SetControls : MonoBehaviour
{
	public ControlsBounds controlsBounds;
	public GameObject panelPause;
	public GameObject pauseLabel;
	public GameObject[] pauseButtons;
	public Collider[] hitbox;

	private bool setControls;

    /// <summary>
    /// Wait .1s before checking if the button should be setup initially.
    /// </summary>
    private void OnEnable()
    {
        // The check is deferred to a coroutine so the 0.1 second wait in CheckActive can happen;
        // OnEnable itself cannot yield.
        StartCoroutine(CheckActive());
    }

    /// <summary>
    /// Check if the button should be shown, depending on the selected control type.
    /// </summary>
    private IEnumerator CheckActive()
    {
        yield return new WaitForSeconds(.1f);

        if (PlayerPrefs.HasKey("Controls"))
        {
            // Only 0 and 1 are handled; with no saved key or any other value the sprite and
            // collider keep whatever state they already had.
            if (PlayerPrefs.GetInt("Controls").Equals(0))	// Joystick
            {
                GetComponent<UISprite>().enabled = false;
                collider.enabled = false;
            }
            else if (PlayerPrefs.GetInt("Controls").Equals(1))	// Visual controls
            {
                GetComponent<UISprite>().enabled = true;
                collider.enabled = true;
            }

        }

		// The label is hidden after the wait on every enable, even when the "Controls" key is
		// missing.
		pauseLabel.SetActive(false);
    }

	/// <summary>
	/// Setup the bounday controls based on the number of times the button has been pressed.
	/// </summary>
	private void OnClick()
	{

		// Each click toggles between editing the controls and leaving the edit mode, so clicks
		// alternate between the two branches.
		if(!setControls)
		{
			setControls = true;
			controlsBounds.Activate(true);
			// Springs the pause panel 250 units to the right so the controls can be edited behind
			// it.
			SpringPosition.Begin(panelPause, new Vector3(250.0f, 0.0f, 0.0f), 10.0f);

			foreach(GameObject g in pauseButtons)
			{
				g.SetActive(false);
			}
			pauseLabel.SetActive(true);
			foreach(Collider col in hitbox)
			{
				// The listed hitboxes stay off while editing, so touches do not reach them.
				col.enabled = false;
			}

		}
		else
		{
			setControls = false;
			controlsBounds.Activate(false);
			SpringPosition.Begin(panelPause, Vector3.zero, 10.0f);
			foreach(GameObject g in pauseButtons)
			{
				g.SetActive(true);
			}
			pauseLabel.SetActive(false);
			foreach(Collider col in hitbox)
			{
				col.enabled = true;
			}

			// Saved only when leaving edit mode. Despite the "Size" names, these two keys hold the
			// local position; Controls.Awake writes defaults for the same four keys.
			PlayerPrefs.SetFloat("ControlsSizeX", controlsBounds.transform.localPosition.x);
			PlayerPrefs.SetFloat("ControlsSizeY", controlsBounds.transform.localPosition.y);
			PlayerPrefs.SetFloat("ControlsScaleX", controlsBounds.transform.localScale.x);
			PlayerPrefs.SetFloat("ControlsScaleY", controlsBounds.transform.localScale.y);
		}
	}

}
