/*
 * A fireball that is launched upward repeatedly from its spawn point and spins every frame.
 * Passing into a collider named FireTrigger or HiddenTrigger hides child 0's sprite and
 * deactivates child 1. Leaving FireTrigger brings child 1 back and shows the sprite 0.1 seconds
 * later. At both moments, if the player is within 3 units, a fireball sound plays through the
 * AudioManager when one exists.
 */
using UnityEngine;
using System.Collections;

public class FireBlock : MonoBehaviour
{
	
	#region PRIVATE MEMBERS
	
	private Transform _transform;
	
	private Vector3 startPos = new Vector3();
	
	#endregion
	
	#region PUBLIC MEMBERS
	
	public float startTime;
	
	public float repeatTime;
	
	public float force;
	
	#endregion
	
	#region MONO BEHAVIOUR
	
	void Start () 
	{
		_transform = transform;
		// The spawn point is recorded once, so every launch starts from the same place.
		startPos = _transform.position;
		
		// In the listed scenes no launches are scheduled, and the object only spins and reacts to
		// triggers. Elsewhere the first launch comes after startTime seconds and then repeats
		// every repeatTime seconds.
		if(Application.loadedLevelName != "Level11" && Application.loadedLevelName != "Level12" && Application.loadedLevelName != "Level13" && Application.loadedLevelName != "Level14" && Application.loadedLevelName != "Level15" && Application.loadedLevelName != "Hallow_5"){
			InvokeRepeating("LaunchProjectile", startTime, repeatTime);
		}
	}
	
	/// <summary>
	/// Each launch moves the fireball back to the start and clears its velocity, so every shot gets
	/// the same upward impulse of force * 100, wherever the previous shot ended.
	/// </summary>
	void LaunchProjectile()
	{
		transform.position = startPos;
		rigidbody.velocity = Vector3.zero;
		rigidbody.AddForce(Vector3.up * force * 100f);
	}
	
	void Update () 
	{
		// Turns 10 degrees per frame, so the spin speed depends on the frame rate.
		_transform.Rotate(Vector3.forward * 10f);	
	}
	
	void OnTriggerEnter (Collider collider)
	{
		if(collider.name == "FireTrigger" || collider.name == "HiddenTrigger"){
			
			_transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			_transform.GetChild(1).gameObject.SetActive(false);
			// The sound plays only when the player is within 3 units of the fireball.
			if((PlayerController.instance._transform.position - _transform.position).magnitude < 3f) {
				if((_transform.position - PlayerController.instance._transform.position).magnitude < 3f){
                	if(AudioManager.instance != null) AudioManager.instance.PlaySoundFX(AudioManager.instance.fireball);
                }
            }
			
		}
	}
	
	IEnumerator OnTriggerExit (Collider collider)
	{
		if(collider.name == "FireTrigger"){
			_transform.GetChild(1).gameObject.SetActive(true);
			// Child 1 reappears at once, and child 0's sprite follows 0.1 seconds later.
			yield return new WaitForSeconds(0.1f);
			_transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			
			if((_transform.position - PlayerController.instance._transform.position).magnitude < 3f) {
				if((PlayerController.instance._transform.position - _transform.position).magnitude < 3f){
                	if(AudioManager.instance != null) AudioManager.instance.PlaySoundFX(AudioManager.instance.fireball);
                }
            }
		}
	}
	
	#endregion
}
