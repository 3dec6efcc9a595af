/*
 * Walks a menu character around a loop of path points by setting its rigidbody velocity each
 * frame, switching the animator between walking and idle. Every third entry into an object named
 * StopTrigger pauses it for four seconds, plays a stop animation and flips which trigger boxes are
 * active.
 */
using UnityEngine;
using System.Collections;

public class PlayerMenu : MonoBehaviour {

	public Transform[] pathPoint;
	private int currentPathPoint = 1;
	private float speed = 2.5f;
	private Vector3 target, velocity;
	private Transform _transform;
	private Animator animator;
	private bool waiting = false;
	private int triggerCount;
	public GameObject[] triggerBoxes;
	
	// Use this for initialization
	void Start() {
		target = pathPoint[1].position;
		_transform = transform;
		animator = _transform.GetChild(0).GetComponent<Animator>();
		triggerBoxes[1].SetActive(false);
	}
	
	// Update is called once per frame
	void Update() {
		Vector3 dir = target - _transform.position;
		
		if (!waiting) {
			if (currentPathPoint < pathPoint.Length) {
				velocity = rigidbody.velocity;
				// Within about 0.03 units of the target (0.001 squared), it advances to the next
				// point, wrapping to point 0 after the last.
				if (dir.sqrMagnitude < 0.001f) {
					currentPathPoint++;
					if (currentPathPoint < pathPoint.Length) {
						target = pathPoint[currentPathPoint].position;
					} else {
						currentPathPoint = 0;
						target = pathPoint[currentPathPoint].position;
					}
				}
				
				velocity = dir.normalized * speed;
			}
			
			if (!rigidbody.isKinematic) {
				rigidbody.velocity = velocity;
			}
			
			// Animation is 1 on the way to any point but 0, and 0 on the leg back to point 0.
			if (currentPathPoint != 0){
				animator.SetInteger("Animation", 1);
			} else {
				animator.SetInteger("Animation", 0);
			}
		}
	}
	
	/// <summary>
	/// Unity runs a trigger handler that returns IEnumerator as a coroutine, so the wait below
	/// doesn't block.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider collider) {
		if (collider.gameObject.name.Equals("StopTrigger")) {
			triggerCount++;
			if (triggerCount < 3) {
				yield break;
			}
			waiting = true;
			rigidbody.velocity = Vector3.zero;
			// Idle 0 becomes 2 and walking 1 becomes 3; the checks run in order, so only one
			// applies.
			if (animator.GetInteger("Animation").Equals(0)) {
				animator.SetInteger("Animation", 2);
			}
			if (animator.GetInteger("Animation").Equals(1)){
				animator.SetInteger("Animation", 3);
			}
			yield return new WaitForSeconds(4);
			waiting = false;
			triggerCount = 0;
			foreach (GameObject t in triggerBoxes) {
				if (t.activeSelf) {
					t.SetActive(false);
				} else {
					t.SetActive(true);
				}
			}
		}
	}
}
