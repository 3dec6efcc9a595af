/*
 * Every 20 seconds, starting one second in, it plays the thunder sound and flashes the main camera
 * background dark blue and then white for 0.1 seconds each, leaving it black.
 */
using UnityEngine;
using System.Collections;

public class Thunder : MonoBehaviour
{
	#region PUBLIC MEMBERS

	public Color darkBlue;

	#endregion
	#region MONO BEHAVIOUR
	
	void Start ()
	{
		InvokeRepeating("Activate", 1f, 20f);
	}
	
	void Activate()
	{
		StartCoroutine("StartThunder");
	}
	
	IEnumerator StartThunder()
	{
		AudioManager.instance.PlaySoundFX(AudioManager.instance.thunder);
		Camera.main.backgroundColor = darkBlue;
		yield return new WaitForSeconds(0.1f);
		Camera.main.backgroundColor = Color.white;
		yield return new WaitForSeconds(0.1f);
		Camera.main.backgroundColor = Color.black;
	}
	
	#endregion
}
