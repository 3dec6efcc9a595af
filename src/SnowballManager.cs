/*
 * Spawns a copy of snowBall at this object's position one second after Start, then every 2.5
 * seconds.
 */
using UnityEngine;

public class SnowballManager : MonoBehaviour 
{
	public static SnowballManager instance;
	public GameObject snowBall;
	public Transform[] pathPoint;
	
	void Start () 
	{
		instance = this;
		InvokeRepeating("Spawn", 1, 2.5f);
	}
	
	void Spawn ()
	{
		Instantiate(snowBall, gameObject.transform.position, Quaternion.identity); 
	}
}
