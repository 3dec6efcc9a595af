using UnityEngine;
using System.Collections;

/// <summary>
/// A wall of spikes (tagged Death) that stays still until canMove is set, then moves along its
/// local right at speed while the game is not paused. Reset puts it back where it started.
/// </summary>
public class SpikeWall : MonoBehaviour
{
	[System.NonSerialized] public bool canMove;
	public float speed = 2f;
	Vector3 startPosition;
	
	void Awake ()
	{
		// Kept in Awake, since other scripts may call Reset from their Start.
		startPosition = transform.position;
	}
	
	void Update ()
	{
		if(canMove && !GameManager.instance.paused)
		{
			transform.Translate(Vector3.right * speed * Time.deltaTime);
		}
	}
	
	public void Reset ()
	{
		canMove = false;
		transform.position = startPosition;
	}
}
