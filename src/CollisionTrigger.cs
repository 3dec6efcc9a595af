/*
 * When the player enters this trigger, it stops the player's coroutines, resets the player and
 * moves it to x = resetX at its current height, with z set to zero.
 */
using UnityEngine;

public class CollisionTrigger : MonoBehaviour {
	
	#region PUBLIC MEMBERS
	
	public float resetX = 0f;
	
	#endregion

	#region MONO BEHAVIOUR
	
	void OnTriggerEnter (Collider collider)
	{
		if(collider.tag.Equals("Player")){
			PlayerController.instance.StopAllCoroutines();
			PlayerController.instance.Reset(false, false);
			PlayerController.instance._transform.position = new Vector3(resetX, PlayerController.instance._transform.position.y, 0f);
		}
	}
	
	#endregion
}
