using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the splash scene's camera. Either splash background, once tapped, starts LoadGame,
/// which goes on from the splash (scene 0) to the main menu (scene 1).
/// </summary>
public class SplashScreen : MonoBehaviour
{
	/// <summary>
	/// Loads the main menu. The argument (which background was tapped) selects nothing.
	/// </summary>
	public IEnumerator LoadGame(int choice)
	{
		Application.LoadLevel(1);
		yield break;
	}
}
