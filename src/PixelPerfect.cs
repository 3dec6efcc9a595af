/*
 * Sets an orthographic camera's size from a pixels-per-unit value so sprites draw at a chosen
 * pixel density. On the main camera, Awake replaces the inspector value based on the exact screen
 * resolution and, for some resolutions, moves frontLayer to a fixed world height. OnEnable then
 * applies the value; Unity runs Awake before OnEnable on the same component, so the chosen value
 * is the one used.
 */
using UnityEngine;

public class PixelPerfect : MonoBehaviour
{
	public Transform frontLayer;
	
	public float pixelsPerUnit = 100; //Keep this to the desired resolution (according to the texture importer)

    void Awake()
    {	
		// Other cameras keep the value set in the inspector.
		if(camera == Camera.main)//--Its not party the code on Postprocessors because instantiate a gameObject
		{
			// Height-only cases match any width, e.g. 1536 tall gives 240 and a size of 1536 / 240
			// / 2 = 3.2 units.
			if(Screen.height == 1536)
				pixelsPerUnit = 240;
			else if(Screen.height == 768)
				pixelsPerUnit = 120;
			else if(Screen.height == 640)
				pixelsPerUnit = 100;
			else if(Screen.height == 320)
				pixelsPerUnit = 50;
			else if(Screen.height == 750 && Screen.width == 1334) //--> Iphone 6
			{
				// From here on frontLayer must be assigned, since each of these branches writes
				// its position; unmatched resolutions leave it where it is.
				pixelsPerUnit = 120;
				frontLayer.position = new Vector3(0, -0.61f,0);
			}
			else if(Screen.height == 1242 && Screen.width == 2208) //--> iPhone 6s+
			{
				pixelsPerUnit = 200;
				frontLayer.position = new Vector3(0, -0.59f,0);
			}
			else if(Screen.height == 1080 && Screen.width == 1920) //--> Iphone 6+
			{
				pixelsPerUnit = 200;
				frontLayer.position = new Vector3(0, -0.19f,0);
			}
			else if(Screen.height == 540 && Screen.width == 960)
			{
				pixelsPerUnit = 100;
				frontLayer.position = new Vector3(0, -0.19f,0);
			}
			else if(Screen.height == 1200 && Screen.width == 1920)
			{
				pixelsPerUnit = 200;
				frontLayer.position = new Vector3(0, -0.49f,0);
			}
			else if(Screen.height == 600 && Screen.width == 960
				|| Screen.height == 600 && Screen.width == 1024) //Tablet 7'
			{
				pixelsPerUnit = 100;
				frontLayer.position = new Vector3(0, -0.49f,0);
			}
			else if(Screen.height == 800 && Screen.width == 1280)
			{
				pixelsPerUnit = 120;
				frontLayer.position = new Vector3(0, -0.83f,0);
			}
			else if(Screen.height == 1600 && Screen.width == 2560 //iPad
				|| Screen.height == 1440 && Screen.width == 2560) //Samsung GT-P5210 Tablet 10'
			{
				pixelsPerUnit = 240;
				frontLayer.position = new Vector3(0, -0.83f,0);
			}
			else if(Screen.height == 720 && Screen.width == 1280)
			{
				pixelsPerUnit = 100;
				frontLayer.position = new Vector3(0, -1.09f,0);
				// Only this resolution also moves the first child of frontLayer, which must
				// therefore have one.
				frontLayer.GetChild(0).transform.localPosition = new Vector3(0, 1.2f, 0);
			}
			else if(Screen.height == 480 && Screen.width == 854
				|| Screen.height == 480 && Screen.width == 800)
			{
				pixelsPerUnit = 100;
				frontLayer.position = Vector3.zero;
			}
			else
				pixelsPerUnit = 100; //-->Reference Resolution
		}
    }
	
	void OnEnable()
	{
        // Runs each time the component is enabled, reapplying the current pixelsPerUnit.
        camera.orthographicSize = (Screen.height * camera.rect.height) / pixelsPerUnit / 2;
    }
}
