using UnityEngine;

/// <summary>    
/// Script handling which control-type the user has selected and then delegates the corresponding input.
/// </summary>
public class Controls : MonoBehaviour
{
	public UISprite[] controlPad;				// Array of sprites that represent user input.
	public Collider[] hitBox;					// Array of hitboxes that alert the user they're pressing a given button.
	public Camera uiCam;						// Control camera that displays the specific controls.

    private ControlsBounds bounds;

	private void Awake()
	{
		// Turn on the first visualization for the controls (can't display both)
		controlPad[0].enabled = true;
		// Element 0 is the idle pad, and 1 and 2 are the pressed visuals; exactly one is enabled
		// at a time.
		controlPad[1].enabled = false;
        controlPad[2].enabled = false;

        bounds = GetComponent<ControlsBounds>();

        //ControlPrefs Default Controls

        if (!PlayerPrefs.HasKey("ControlsSizeX"))
        {
            // Defaults are written only if missing, so positions and scales saved by
            // Button_SetControls persist between sessions.
            PlayerPrefs.SetFloat("ControlsSizeX", 200);
        }

        if (!PlayerPrefs.HasKey("ControlsSizeY"))
        {
            PlayerPrefs.SetFloat("ControlsSizeY", 100);
        }

        if (!PlayerPrefs.HasKey("ControlsScaleX"))
        {
            PlayerPrefs.SetFloat("ControlsScaleX", .6f);
        }

        if (!PlayerPrefs.HasKey("ControlsScaleY"))
        {
            PlayerPrefs.SetFloat("ControlsScaleY", .6f);
        }

	}

	private void Update()
	{
        // Touch input is ignored while the bounds are being moved.
        if(!bounds.canMove)
        { 
		    if(Input.touchCount > 0)
		    {

			    // Cycle through all of the inputs within a single frame
			    for(int i = 0; i < Input.touchCount; i++) 
			    {
                    

				    // Check the ray coming from inputs -- only if it lies on the left side of the screen
				    if(Input.GetTouch(i).position.x < Screen.width/2)
				    {
					    if(Input.GetTouch(i).phase != TouchPhase.Canceled && Input.GetTouch(i).phase != TouchPhase.Ended)
					    {
						    Ray forceRay = uiCam.ScreenPointToRay(Input.GetTouch(i).position);

						    RaycastHit hit;
						    if(Physics.Raycast(forceRay, out hit))
						    {

							    // If the player's finger is held down on one side, disable and then enable the other side.
							    if(hit.collider.Equals(hitBox[0]))
							    {
								    // Touching hitBox[0] sets pressedRight and shows pad 1. If
								    // pressedLeft was already set, h is set to -1 first, so the
								    // switch takes effect at once.
								    if(PlayerController.instance.pressedLeft)
								    {
                                        PlayerController.instance.h = -1;
									    PlayerController.instance.pressedLeft = false;
								    }
								    PlayerController.instance.pressedRight = true;


								    controlPad[0].enabled = false;
								    controlPad[1].enabled = true;
                                    controlPad[2].enabled = false;
							    }
							    if(hit.collider.Equals(hitBox[1]))
							    {
								    if(PlayerController.instance.pressedRight)
								    {
                                        // This mirrors the branch above: hitBox[1] sets
                                        // pressedLeft and shows pad 2.
                                        PlayerController.instance.h = 1;
									    PlayerController.instance.pressedRight = false;
								    }
								    PlayerController.instance.pressedLeft = true;


								    controlPad[0].enabled = false;
								    controlPad[1].enabled = false;
                                    controlPad[2].enabled = true;
							    }
						    }
					    }
                        else
					    {
						    // An ended or canceled touch on the left half clears both directions
						    // and restores the idle pad, even if another finger is still held.
						    PlayerController.instance.pressedLeft = false;
						    PlayerController.instance.pressedRight = false;


						    controlPad[0].enabled = true;
						    controlPad[1].enabled = false;
                            controlPad[2].enabled = false;
					    }
				    }
			    }
		    }
        
        }
		
	}
}
