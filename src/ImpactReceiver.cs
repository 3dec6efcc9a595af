using UnityEngine;
using System.Collections;

/// <summary>
/// Pushes the CharacterController by an impact that dies away over time (the wall jumps).
/// </summary>
public class ImpactReceiver : MonoBehaviour
{
	float mass = 3.0f;
	Vector3 impact = Vector3.zero;
	CharacterController character;
	
	void Start ()
	{
		character = GetComponent<CharacterController>();
	}
	
	void Update ()
	{
		if(impact.magnitude > 0.2f)
		{
			character.Move(impact * Time.deltaTime);
		}
		impact = Vector3.Lerp(impact, Vector3.zero, 5f * Time.deltaTime);
	}
	
	public void AddImpact (Vector3 dir, float force)
	{
		impact += dir.normalized * force / mass;
	}
}
