/*
 * Loads a draggable on-screen controls widget's position and scale from PlayerPrefs, then lets the
 * player drag and pinch-resize it while canMove is set. OnEnable leaves it inactive, so Update
 * does nothing until Activate(true) is called.
 */
using UnityEngine;

public class ControlsBounds : MonoBehaviour {
	
	private Vector3 resetPos;
	/// <summary>
	/// Gates all work in Update; OnEnable clears it through Activate(false).
	/// </summary>
	[System.NonSerialized]
	public bool canMove = true;
	private Transform _transform;
	private UIDragObject dragObject;
	
	void OnEnable() {
		_transform = transform;
		dragObject = GetComponent<UIDragObject>();
		
		if (PlayerPrefs.HasKey("ControlsSizeX") && PlayerPrefs.HasKey("ControlsSizeY")) {
			resetPos = new Vector3(PlayerPrefs.GetFloat("ControlsSizeX"), PlayerPrefs.GetFloat("ControlsSizeY"), 0);
		} else {
			resetPos = new Vector3(200, 100, 0);
		}
		
		if (PlayerPrefs.HasKey("ControlsScaleX") && PlayerPrefs.HasKey("ControlsScaleY")) {
			_transform.localScale = new Vector3(PlayerPrefs.GetFloat("ControlsScaleX"), PlayerPrefs.GetFloat("ControlsScaleY"), 1);
		} else {
			_transform.localScale = new Vector3(0.6f, 0.6f, 1);
		}
		
		_transform.localPosition = resetPos;
		
		Activate(false);
	}
	
	public void Activate(bool activate) {
		if (activate) {
			collider.enabled = true;
			canMove = true;
		} else {
			collider.enabled = false;
			canMove = false;
		}
	}
	
	void Update () {
		if (canMove) {
			// Dragging is turned off during multi-touch so a two-finger pinch doesn't also move
			// the widget.
			if (Input.touchCount > 1) {
				dragObject.enabled = false;
			} else {
				dragObject.enabled = true;
			}
			
			// Screen.height / 2 is integer division, so the allowed area is 0 to half the screen
			// on each axis; on a 960 px tall screen any y above 480 springs back to resetPos.
			if (_transform.localPosition.y > Screen.height / 2 || _transform.localPosition.y < 0 || _transform.localPosition.x > Screen.width / 2 || _transform.localPosition.x < 0) {
				SpringPosition.Begin(gameObject, resetPos, 10);
			}
			
			if (Input.touchCount == 2) {
				for (int i = 0;i < Input.touchCount; i++) {
					if (Input.GetTouch(i).phase != TouchPhase.Ended && Input.GetTouch(i).phase != TouchPhase.Canceled && Input.GetTouch(i).position.y < Screen.height && Input.GetTouch(i).position.y > 0) {
						Vector3 endScale = _transform.localScale;
						// Scale eases toward the touch's height as a fraction of the screen, so a
						// finger at y 480 on a 960 px screen aims for 0.5; when both touches
						// qualify, the second one's step is applied last.
						_transform.localScale = Vector3.Lerp(endScale, new Vector3(Input.GetTouch(i).position.y / Screen.height, Input.GetTouch(i).position.y / Screen.height, 1), Time.deltaTime * 5);
					}
				}
			}
		}
	}
}
