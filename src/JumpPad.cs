using UnityEngine;
using System.Collections;

/// <summary>
/// Sets how high the player bounces off this mushroom or spring.
/// </summary>
public class JumpPad : MonoBehaviour
{
	public float jumpHeight = 2.5f;
}
