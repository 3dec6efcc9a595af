/*
 * A rolling snowball that chases a chain of path points copied from the SnowballManager. It pushes
 * toward the current point while grounded and is pulled down while in the air. Each contact with a
 * Ground-tagged collider moves it on to the next point and ignores further collisions with that
 * piece, and touching the player starts the GameManager's Death coroutine. Its particle child is
 * detached and repositioned under the ball each frame. Two seconds after entering a Death trigger,
 * both the particles and the ball are destroyed.
 */
using UnityEngine;
using System.Collections;

public class SnowBall : MonoBehaviour
{
	#region PUBLIC MEMBERS
	
	[System.NonSerialized]
	public int currentPathPoint;
	
	public Transform[] pathPoint;
	
	[System.NonSerialized]
	public bool canMove = true;
	
	#endregion
	
	#region PRIVATE MEMBERS
	
	Vector3 moveDirection = new Vector3();
	
	Transform _transform;

	float distToGround = 0f;
	
	Transform particleFX;
	
	ParticleSystem snowParticles;
	
	Rigidbody _rigidbody;
	
	#endregion
	
	#region MONO BEHAVIOUR
	
	void OnEnable () 
	{
		_rigidbody = rigidbody;
		distToGround = collider.bounds.extents.y;
		_transform = transform;
		// Always copies exactly seven points, replacing the array set in the inspector, so the
		// manager's array must hold at least seven.
		pathPoint = new Transform[7];
		for(int i = 0; i < pathPoint.Length; i++){
			pathPoint[i] = SnowballManager.instance.pathPoint[i];
		}
		GameObject[] jumps = GameObject.FindGameObjectsWithTag("Jump");
		foreach(GameObject jump in jumps){
			if(jump != null){
				Collider[] col = jump.GetComponentsInChildren<Collider>();
				foreach(Collider c in col){
					Physics.IgnoreCollision(collider, c);
				}
			}
		}
		particleFX = _transform.GetChild(1);
		// Once detached, the particles no longer move with the ball on their own, which is why
		// Update places them every frame.
		particleFX.parent = null;
		snowParticles = particleFX.GetComponent<ParticleSystem>();
	}
	
	bool IsGrounded() 
	{
		// Casts a ray straight down from the centre, just past half the collider's height, so only
		// a surface within 0.1 units of the bottom counts as ground.
		return Physics.Raycast(_transform.position, -Vector3.up, distToGround + 0.1f);
	}

	void OnCollisionEnter (Collision collision)
	{
		if(collision.gameObject.tag.Equals("Ground")){
			// Each new ground piece moves the target one point along. With seven points, index 6
			// is the last one Update can read.
			currentPathPoint++;
			Physics.IgnoreCollision(collider, collision.collider, true);
		}
		if(collision.gameObject.tag.Equals("Player")){
			if(GameManager.instance != null && !GameManager.instance.paused) GameManager.instance.StartCoroutine("Death");
		}
	}
	
	void Update () 
	{
		if(!GameManager.instance.paused){
			if(IsGrounded()){
				moveDirection = pathPoint[currentPathPoint].position - _transform.position;
				// The force grows with distance: a point 4 units away pushes with 12, so the ball
				// accelerates harder toward far points.
				_rigidbody.AddForce(moveDirection * 3f);
				snowParticles.enableEmission = true;
			}
			else{
				_rigidbody.AddForce(Vector3.down * 1f);
				snowParticles.enableEmission = false;
			}
		}
		else{
			// While paused, the ball is held still by zeroing its velocity every frame.
			_rigidbody.velocity = Vector3.zero;
		}
		// Placed 0.9 units below and 0.5 units back along z from the ball's centre, in world
		// space.
		particleFX.position = _transform.position - new Vector3(0f, 0.9f, 0.5f);
	}
	
	void OnTriggerEnter (Collider collider)
	{
		if(collider.tag.Equals("Death")){
			StartCoroutine(DestroySnowball(2f));
		}
	}
	
	IEnumerator DestroySnowball (float time)
	{
		yield return new WaitForSeconds(time);
		Destroy(particleFX.gameObject);
		Destroy(gameObject);
	}
	
	#endregion
}
