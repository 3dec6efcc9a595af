/*
 * When the player enters, it stops the player's coroutines, resets the player and places it 1.5
 * units from this object's x, keeping its height. The player goes to the left when the animator's
 * Animation integer is odd and to the right when it is even.
 */
using UnityEngine;

public class TreeReset : MonoBehaviour
{
	#region MONO BEHAVIOUR

	void OnTriggerEnter (Collider col)
	{
		if(col.tag.Equals("Player")){
			PlayerController.instance.StopAllCoroutines();
			PlayerController.instance.Reset(false, false);
			if(PlayerController.IsOdd(PlayerController.instance.animator.GetInteger("Animation"))){
				PlayerController.instance._transform.position = new Vector3(transform.position.x - 1.5f, PlayerController.instance._transform.position.y, 0f);
			}
			else{
				PlayerController.instance._transform.position = new Vector3(transform.position.x + 1.5f, PlayerController.instance._transform.position.y, 0f);
			}
		}
	}
	
	#endregion
}
