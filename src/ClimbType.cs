using UnityEngine;
using System.Collections;

/// <summary>
/// Which side a climbable wall is on, and the impulse of a wall jump off it.
/// </summary>
public class ClimbType : MonoBehaviour
{
	public WallType wallType;
	public float force = 40.0f;
}

public enum WallType { leftWall, rightWall }
