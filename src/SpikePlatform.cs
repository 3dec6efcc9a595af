/*
 * Moves the object along its local up axis at 15 units per second and puts it back at its start
 * once it passes endValue. That means y above endValue normally, or x below endValue when
 * horizontal is set.
 */
using UnityEngine;

public class SpikePlatform : MonoBehaviour
{
	#region PUBLIC MEMBERS

	public float endValue = 0f;
	
	public bool horizontal = false;

	#endregion
	
	#region PRIVATE MEMBERS
	
	Vector3 startPosition = new Vector3();
	
	Transform _transform;
	
	#endregion

	#region MONO BEHAVIOUR
	
	void Start () 
	{
		_transform = transform;
		startPosition = _transform.position;
	}
	
	void Update () 
	{
		_transform.Translate(Vector3.up * 15f * Time.deltaTime);
		if(!horizontal){
			if(_transform.position.y > endValue){
				_transform.position = startPosition;
			}
		}
		else{
			if(_transform.position.x < endValue){
				_transform.position = startPosition;
			}
		}
	}
	
	#endregion
}
