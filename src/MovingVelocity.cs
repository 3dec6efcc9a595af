using UnityEngine;
using System.Collections;

/// <summary>
/// Moves a platform round the pathPoint loop by setting rigidbody velocity toward the current
/// point; on reaching it goes on to the next, wrapping to 0.
/// </summary>
public class MovingVelocity : MonoBehaviour
{
	public Transform[] pathPoint;
	[System.NonSerialized] public int currentPathPoint;
	public float speed = 2.5f;
	
	void Update ()
	{
		Vector3 dir = pathPoint[currentPathPoint].position - transform.position;
		
		// A point counts as reached when it is within this frame's step.
		if(dir.magnitude <= speed * Time.deltaTime)
		{
			currentPathPoint++;
			if(currentPathPoint >= pathPoint.Length)
			{
				currentPathPoint = 0;
			}
			dir = pathPoint[currentPathPoint].position - transform.position;
		}
		
		rigidbody.velocity = dir.normalized * speed;
	}
}
