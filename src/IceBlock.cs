/*
 * An ice block that ignores collisions with every collider under objects tagged Jump. When it
 * touches a GravityTrigger, it slides onto that trigger's position over 0.2 seconds and its
 * velocity is cleared. After that it either becomes kinematic or, when canDrop is set, keeps
 * moving under physics with rotation and x frozen. Only the first trigger counts unless
 * canHitMultipleTriggers is set.
 */
using UnityEngine;
using System.Collections;

public class IceBlock : MonoBehaviour
{
	#region PUBLIC MEMBERS
	
	public bool canDrop;
	
	public bool canHitMultipleTriggers;
	
	#endregion
	
	#region PRIVATE MEMBERS
	
	int hitCount = 0;
	
	#endregion
	
	#region MONO BEHAVIOUR

	void Start ()
	{
		GameObject[] jumps = GameObject.FindGameObjectsWithTag("Jump");
		foreach(GameObject jump in jumps){
			if(jump != null){
				Collider[] col = jump.GetComponentsInChildren<Collider>();
				foreach(Collider c in col){
					Physics.IgnoreCollision(collider, c);
				}
			}
		}
	}

	IEnumerator OnTriggerEnter(Collider collider) 
	{
	    if(collider.tag.Equals("GravityTrigger")){
	    	// Every trigger hit is counted, including the first, so the second and later hits are
	    	// skipped when multiple hits are not allowed.
	    	hitCount++;
			if(hitCount > 1 && !canHitMultipleTriggers){
				yield break;
			}
	    	float t = 0f;
	    	while(t < 0.2f) {
				// Each frame lerps from the current position rather than the starting one, so the
				// approach eases in. The assignment after the loop places the block exactly on the
				// trigger.
				transform.position = Vector3.Lerp(transform.position, collider.transform.position, t / 0.2f);
				yield return null;
				t += Time.deltaTime;
			}
	        transform.position = collider.transform.position;
			rigidbody.velocity = Vector3.zero;
			if(canDrop){
				// The constraints are replaced as a whole, so only rotation and x stay frozen.
				rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;
				rigidbody.constraints &= ~RigidbodyConstraints.FreezePositionY;
			}
			else{
				rigidbody.isKinematic = true;
			}
	    }
	}
	
	#endregion
}
