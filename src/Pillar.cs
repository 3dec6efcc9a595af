/*
 * Moves a rigidbody between positions[0] and positions[1] by setting its velocity every frame.
 * Every moveTimer seconds the target flips: it heads to index 1 at speed 25 and back to index 0 at
 * speed 5.
 */
using UnityEngine;

public class Pillar : MonoBehaviour
{
	#region PUBLIC MEMBERS
	
	public Vector3[] positions;
	
	public float moveTimer = 3f;
	
	#endregion
	
	#region PRIVATE MEMBERS
	
	float currentTime = 0f;
	
	int currentPos = 0;
	
	float speed = 5f;
	
	Rigidbody _rigidbody;
	
	Vector3 velocity = new Vector3();

	Transform _transform;
	
	#endregion
	
	void Start ()
	{
		_rigidbody = rigidbody;
		_transform = transform;
	}
	
	void Update ()
	{
		if(currentTime < moveTimer){
			currentTime += Time.deltaTime;
		}
		else{
			if(currentPos == 0){
				currentPos = 1;
				speed = 25f;
			}
			else{
				currentPos = 0;
				speed = 5f;
			}
			currentTime = 0f;
		}
		
        // The target is recomputed every frame from the current position, so the direction keeps
        // correcting as the rigidbody moves.
        Vector3 targetPosition = positions[currentPos] - _transform.position;

        velocity = _rigidbody.velocity;
        // Within about 0.32 units of the target (squared distance 0.1), it snaps onto the target
        // and stops instead of steering back and forth across it.
        if (targetPosition.sqrMagnitude > 0.1f) {
            velocity = targetPosition.normalized * speed;
        }
        else{
        	velocity = Vector3.zero;
        	_transform.position = positions[currentPos];
        }
        _rigidbody.velocity = velocity;
	}
}
