/*
 * Drifts the object left at a random speed between 0.25 and 1 units per second. Once its x drops
 * below xEnd, it jumps back to xStart with a new random speed and keeps its y and z.
 */
using UnityEngine;

public class MoveClouds : MonoBehaviour
{
	#region PUBLIC MEMBERS
	
	public float xStart;
	
	public float xEnd;
	
	#endregion
	
	#region PRIVATE MEMBERS
	
	Transform _transform;
	
	float speed;
	
	#endregion
	
	#region MONO BEHAVIOUR
		
	void Start ()
	{
		_transform = transform;
		speed = Random.Range(0.25f, 1f);
	}
	
	void Update ()
	{
		_transform.Translate(Vector3.left * speed * Time.deltaTime);
		if(_transform.position.x < xEnd) {
			speed = Random.Range(0.25f, 1f);
			_transform.position = new Vector3(xStart, _transform.position.y, _transform.position.z);
		}
	}
	
	#endregion
}
