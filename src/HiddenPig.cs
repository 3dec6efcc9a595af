using UnityEngine;
using System.Collections;

/// <summary>
/// The mirrored pig: while canMove it stays at the player's position plus (0, yOffset, 0).
/// </summary>
public class HiddenPig : MonoBehaviour
{
	[System.NonSerialized] public bool canMove;
	[System.NonSerialized] public float yOffset;
	
	// LateUpdate, so it follows the move the player made this frame.
	void LateUpdate ()
	{
		if(canMove)
		{
			transform.position = PlayerController.instance._transform.position + new Vector3(0f, yOffset, 0f);
		}
	}
}
