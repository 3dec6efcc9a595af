/*
 * Runs a repeating shock in a trigger zone: while the player is inside, a set of objects is
 * switched on for two seconds with a sound, then off for two seconds, and the cycle repeats. The
 * player's electrocute flag marks that a cycle is running, and leaving the zone stops it and
 * resets everything.
 */
using UnityEngine;
using System.Collections;

public class Electricity : MonoBehaviour
{
	public GameObject[] electricity;
	
	void Start()
	{
		foreach(GameObject _electricity in electricity)
		{
			_electricity.SetActive(false);//--Disable the colliders at the begining
		}
	}
	
	void OnTriggerEnter(Collider collider)
	{
		// The flag check stops a second cycle from starting while one already runs.
		if(collider.tag == "Player" && !PlayerController.instance.electrocute)
		{
			PlayerController.instance.electrocute = true;
			StartCoroutine(Electrocute());
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
		if(collider.tag == "Player")
		{
			// Cuts the cycle off mid-wait so the objects are not switched back on after being
			// turned off below.
			StopAllCoroutines();
			
			foreach(GameObject _electricity in electricity)
			{
				_electricity.SetActive(false);//--Disable the colliders
			}
			
			if(AudioManager.instance.audioSourceFX.audio.isPlaying)
				AudioManager.instance.audioSourceFX.audio.Stop();
			
			PlayerController.instance.electrocute = false;
		}
	}
	
	IEnumerator Electrocute()
	{
		if(PlayerController.instance.electrocute)
		{
			//--Enable the colliders
			foreach(GameObject _electricity in electricity)
			{
				_electricity.SetActive(true);
			}
			
			AudioManager.instance.PlaySoundFX(AudioManager.instance.electricity);
			
			float timer = 0f;
			while(timer < 2.0f)
			{
				yield return null;
				timer += Time.deltaTime;
			}
			
			//--Disable the colliders
			foreach(GameObject _electricity in electricity)
			{
				_electricity.SetActive(false);
			}
			
			AudioManager.instance.audioSourceFX.audio.Stop();
			
			timer = 0f;
			while(timer < 2.0f)
			{
				yield return null;
				timer += Time.deltaTime;
			}
			
			// The restarted cycle rechecks the flag, so a cleared flag ends the loop at the next
			// cycle.
			StartCoroutine(Electrocute());//--When its frinish, we do it again
		}
		else
			yield break;
	}
}
