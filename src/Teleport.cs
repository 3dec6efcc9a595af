using UnityEngine;
using System.Collections;

/// <summary>
/// A door; destination is the door (with an Animator) it leads to.
/// </summary>
public class Teleport : MonoBehaviour
{
	public Transform destination;
}
