/*
 * When the player enters, it sets the player's falling flag and one camera flag to this trigger's
 * falling value, then eases the player's maxFallSpeed from its current value to endSpeed. In level
 * index 43 the camera's hallow flag is used and the ease takes five seconds. In other levels the
 * bonus flag is used and the ease takes two seconds.
 */
using UnityEngine;
using System.Collections;

public class FallTrigger : MonoBehaviour
{

	#region PUBLIC MEMBERS
	
	public float endSpeed;
	
	public bool falling = false;
	
	#endregion
	
	#region MONO BEHAVIOUR
		
	IEnumerator OnTriggerEnter (Collider col)
	{
		if(col.tag.Equals("Player")){
			if(falling) {
				PlayerController.instance.falling = true;
				if(Application.loadedLevel.Equals(43)){
					CameraFollow.instance.hallow = true;
				}
				else{
					CameraFollow.instance.bonus = true;
				}
			}
			else {
				PlayerController.instance.falling = false;
				if(Application.loadedLevel.Equals(43)){
					CameraFollow.instance.hallow = false;
				}
				else{
					CameraFollow.instance.bonus = false;
				}
			}
			float startSpeed = PlayerController.instance.maxFallSpeed;
			float duration = 0f;
			if(Application.loadedLevel.Equals(43)){
				duration = 5f;
			}
			else{
				duration = 2f;
			}
	        float t = 0f;
	        // Each frame sets maxFallSpeed = Lerp(start, end, t / duration). For example, start
	        // 10, end 2 and duration 2 give 6 at t = 1. The assignment after the loop lands
	        // exactly on endSpeed.
	        while(t < duration)
	        {
	            PlayerController.instance.maxFallSpeed = Mathf.Lerp(startSpeed, endSpeed, t / duration);
	            yield return null;
	            t += Time.deltaTime;
	        }
	        PlayerController.instance.maxFallSpeed = endSpeed;
		}
	}
	
	#endregion
}
