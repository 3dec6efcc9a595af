/*
 * Places the background once at start according to the screen resolution. It picks a vertical
 * offset from a table of exact heights or height-and-width pairs and sets the local position to
 * (0, -offset, 6).
 */
using UnityEngine;

public class Hollow_BG : MonoBehaviour
{
	#region PRIVATE MEMBERS
	
	Transform _transform;
	
	float yOffset = 0f;
	
	#endregion
	// Use this for initialization
	void Start ()
	{
		_transform = transform;
		// The first four cases depend on height alone, whatever the width. For example, a screen
		// 768 pixels tall gets offset 6.5 and local y -6.5.
		if(Screen.height == 640){
			yOffset = 6.5f;
		}
		else if(Screen.height == 768){
			yOffset = 6.5f;
		}
		else if(Screen.height == 1536){
			yOffset = 7f;
		}
		else if(Screen.height == 320){
			yOffset = 5.3f;
		}
		else if(Screen.height == 750 && Screen.width == 1334){
			yOffset = 6.5f;
		}
		else if(Screen.height == 1242 && Screen.width == 2208 || Screen.height == 1080 && Screen.width == 1920){
			yOffset = 7.1f;
		}
		else if(Screen.height == 540 && Screen.width == 960){
			yOffset = 7.1f;
		}
		else if(Screen.height == 600 && Screen.width == 960 || Screen.height == 600 && Screen.width == 1024){
			yOffset = 6.5f;
		}
		else if(Screen.height == 1200 && Screen.width == 1920){
			yOffset = 6.5f;
		}
		else if(Screen.height == 800 && Screen.width == 1280){
			yOffset = 6.5f;
		}
		else if(Screen.height == 1600 && Screen.width == 2560 || Screen.height == 1440 && Screen.width == 2560){
			yOffset = 6.5f;
		}
		else if(Screen.height == 720 && Screen.width == 1280){
			yOffset = 5.3f;
		}
		else if(Screen.height == 480 && Screen.width == 854 || Screen.height == 480 && Screen.width == 800){
			yOffset = 7f;
		}
		else{
			yOffset = 6f;
		}
		_transform.localPosition = new Vector3(0f, -yOffset, 6f);
	}
}
