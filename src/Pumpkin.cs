/*
 * A pumpkin that, when the player touches it, blinks between materials 0 and 1 with a beep on each
 * lit flash, the dark pauses shortening from 0.4 to 0.1 seconds, and then explodes. Exploding
 * hides the pumpkin's renderer and shows two child effects. Child 0 is hidden again after 0.25
 * seconds, and the whole object is deactivated three seconds after that.
 */
using UnityEngine;
using System.Collections;

public class Pumpkin : MonoBehaviour
{
	#region PUBLIC MEMBERS
	
	public Material[] pumpkinMat;
	
	#endregion

	#region MONO BEHAVIOUR
		
	IEnumerator OnTriggerEnter (Collider col)
	{
		if(col.tag.Equals("Player")){
			// Turning the collider off first stops further player contacts from starting the
			// sequence again while it runs.
			collider.enabled = false;
			renderer.material = pumpkinMat[1];
			AudioManager.instance.PlaySoundFX(AudioManager.instance.pumpkinBeep);
			// Five beeps in all, over about 1.5 seconds of waits before the explosion.
			yield return new WaitForSeconds(0.2f);
			renderer.material = pumpkinMat[0];
			yield return new WaitForSeconds(0.4f);
			renderer.material = pumpkinMat[1];
			AudioManager.instance.PlaySoundFX(AudioManager.instance.pumpkinBeep);
			yield return new WaitForSeconds(0.1f);
			renderer.material = pumpkinMat[0];
			yield return new WaitForSeconds(0.2f);
			renderer.material = pumpkinMat[1];
			AudioManager.instance.PlaySoundFX(AudioManager.instance.pumpkinBeep);
			yield return new WaitForSeconds(0.1f);
			renderer.material = pumpkinMat[0];
			yield return new WaitForSeconds(0.1f);
			renderer.material = pumpkinMat[1];
			AudioManager.instance.PlaySoundFX(AudioManager.instance.pumpkinBeep);
			yield return new WaitForSeconds(0.1f);
			renderer.material = pumpkinMat[0];
			yield return new WaitForSeconds(0.1f);
			renderer.material = pumpkinMat[1];
			AudioManager.instance.PlaySoundFX(AudioManager.instance.pumpkinBeep);
			yield return new WaitForSeconds(0.1f);
			renderer.material = pumpkinMat[0];
			yield return new WaitForSeconds(0.1f);
			renderer.material = pumpkinMat[1];
			StartCoroutine(Explode());
		}
	}
	
	IEnumerator Explode ()
	{
		if(AudioManager.instance != null) AudioManager.instance.PlaySoundFX(AudioManager.instance.pumpkinSmash);
		renderer.enabled = false;
		transform.GetChild(0).gameObject.SetActive(true);
		transform.GetChild(1).gameObject.SetActive(true);
		yield return new WaitForSeconds(0.25f);
		transform.GetChild(0).gameObject.SetActive(false);
		yield return new WaitForSeconds(3f);
		// The object is deactivated, not destroyed.
		gameObject.SetActive(false);
	}
	
	#endregion
}
