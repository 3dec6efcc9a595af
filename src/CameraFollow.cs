/*
 * Keeps the camera centred on the object tagged Player, easing toward it each frame after other
 * movement has run, and sizes the orthographic view so world units map to a set number of screen
 * pixels. Awake snaps the camera onto the target, picks a pixels-per-unit value from the screen
 * resolution and passes it to MakePixelPerfect. The static instance lets other code reach the
 * camera and set hallow or bonus, which move the followed point two units down or up.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public static CameraFollow instance;
	
    public Transform target;
	private Transform _transform;
	[System.NonSerialized] public bool hallow;
	[System.NonSerialized] public bool bonus;
	
	public float distance = -5;
    public float smoothing = 5;
	
	[System.NonSerialized] public float pixelsPU = 50;
	
	private void Awake() 
	{
		instance = this;
		
		_transform = transform;
		// A Player-tagged object must exist when Awake runs, since FindWithTag returns null
		// otherwise and reading transform from it throws.
		target = GameObject.FindWithTag("Player").transform;
		_transform.position = new Vector3(target.position.x, target.position.y, distance);
			
		// The first four checks match on height alone, whatever the width; the rest need an exact
		// width and height, and any unmatched resolution falls back to 50.
		if(Screen.height == 640)
			pixelsPU = 50;
		else if(Screen.height == 768) //--//iPad
			pixelsPU = 60;
		else if(Screen.height == 1536)
			pixelsPU = 120;
		else if(Screen.height == 320)
			pixelsPU = 25;
		else if(Screen.height == 750 && Screen.width == 1334) //--> Iphone 6
			pixelsPU = 60;
		else if(Screen.height == 1242 && Screen.width == 2208
			||Screen.height == 1080 && Screen.width == 1920) //--> iPhone 6s+ / Iphone 6+
			pixelsPU = 100;
		else if(Screen.height == 540 && Screen.width == 960)
			pixelsPU = 50;
		else if(Screen.height == 600 && Screen.width == 960
			|| Screen.height == 600 && Screen.width == 1024) //Tablet 7'
			pixelsPU = 50;
		else if(Screen.height == 1200 && Screen.width == 1920)
			pixelsPU = 100;
		else if(Screen.height == 800 && Screen.width == 1280)
			pixelsPU = 60;
		else if(Screen.height == 1600 && Screen.width == 2560 //iPad
			|| Screen.height == 1440 && Screen.width == 2560) //Samsung GT-P5210 Tablet 10'
			pixelsPU = 120;
		else if(Screen.height == 720 && Screen.width == 1280)
			pixelsPU = 50;
		else if(Screen.height == 480 && Screen.width == 854
			|| Screen.height == 480 && Screen.width == 800)
			pixelsPU = 50;
		else //-->Reference Resolution
			pixelsPU = 50;		
		
		MakePixelPerfect(pixelsPU);
	}

    void LateUpdate()
    {
        //--Camera follow the player position (Y and X)
		if (target != null)
		{
			Vector3 cameraPosition = _transform.position;
			Vector3 position = Vector3.zero;
			
			// If both flags are set, hallow wins and the camera aims 2 units below the target.
			if (!hallow && !bonus)
				position = new Vector3(target.position.x, target.position.y, distance);
			else if (hallow)
				position = new Vector3(target.position.x, target.position.y - 2, distance);
			else if (bonus)
				position = new Vector3(target.position.x, target.position.y + 2, distance);
			
			// Dividing by timeScale keeps the follow speed the same in slow motion, e.g. smoothing
			// 5, deltaTime 0.01 and timeScale 0.5 give a lerp factor of 0.1; at timeScale 0 the
			// division is skipped and the camera holds still.
			if(Time.timeScale != 0)
				_transform.position = Vector3.Lerp(cameraPosition, position, smoothing * Time.deltaTime / Time.timeScale);
		}
    }
	
	/// <summary>
	/// Worked example: height 640, a full-height viewport and 50 pixels per unit give 640 / 50 / 2
	/// = 6.4 units from centre to top edge.
	/// </summary>
	public void MakePixelPerfect(float pixelsPerUnit)
    {
        //calculates the orthographicSize to tell orthographic cameras how many vertical pixels they
        //should display. This value is calculated based on screen height, the desired pixelsPerUnit and the "viewport rect" of the camera
        camera.orthographicSize = (Screen.height * camera.rect.height) / pixelsPerUnit / 2;
    }
}
