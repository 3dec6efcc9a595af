// The host's in-level UI, filled into the persistent UI root (UIPrefab, pixel units) that the main
// menu scene builds: the panels' buttons and the D-pad overlay.
using UnityEngine;

static partial class Scenes {

	static partial void BuildLevelUI(GameObject uiRoot) {
		UIManager ui = uiRoot.transform.root.GetComponent<UIManager>();

		// UIPanels[0]: the yes/no question under its message.
		Transform question = ui.UIPanels[0].transform;
		Button("Button_Yes", question, -100f, -60f, "Yes");
		Button("Button_No", question, 100f, -60f, "No");

		// UIPanels[1]: level complete, under the time labels.
		Transform complete = ui.UIPanels[1].transform;
		Button("Button_RestartComplete", complete, -150f, -100f, "Restart");
		Button("Button_MenuComplete", complete, 0f, -100f, "Menu");
		Button("Button_NextLevel", complete, 150f, -100f, "Next");

		// UIPanels[3]: shown while the next scene loads.
		Label("Label_Loading", ui.UIPanels[3].transform, 0f, 0f, "Loading...");

		GameObject controls = BuildDPad(ui.anchoredUI[3].transform, uiRoot.transform.Find("Camera").GetComponent<Camera>());

		// UIPanels[2]: pause, with the button that lets the D-pad be moved and sized.
		Transform pause = ui.UIPanels[2].transform;
		Label("Label_Paused", pause, 0f, 160f, "Paused");
		GameObject[] buttons = {
			Button("Button_UnPause", pause, 0f, 60f, "Play"),
			Button("Button_RestartPause", pause, -150f, -60f, "Restart"),
			Button("Button_MenuPause", pause, 150f, -60f, "Menu")
		};
		GameObject setControls = Sprite("Button_SetControls", pause, 0f, -180f, "SetControls").gameObject;
		setControls.AddComponent<BoxCollider>().size = new Vector3(120f, 80f, 1f);
		Button_SetControls set = setControls.AddComponent<Button_SetControls>();
		set.controlsBounds = controls.GetComponent<ControlsBounds>();
		set.panelPause = pause.gameObject;
		set.pauseLabel = Label("Label_SetControls", pause, 0f, 60f, "Drag the D-Pad to move it, pinch to size it, then tap here again").gameObject;
		set.pauseButtons = buttons;
		set.hitbox = controls.GetComponent<Controls>().hitBox;
	}

	// The D-pad overlay in the bottom-left anchor: the Controls group (dragged as a whole while its
	// collider is on) with the idle and two pressed pad sprites and the two hitboxes that Controls
	// reaches by a ray through the UI camera. hitBox[0] sets pressedRight, which walks the hero
	// toward +x, the screen's left; hitBox[1] the other way.
	static GameObject BuildDPad(Transform anchor, Camera uiCamera) {
		GameObject group = Make("Controls", anchor, 200f, 100f);
		group.AddComponent<BoxCollider>().size = new Vector3(480f, 240f, 1f);
		group.AddComponent<UIDragObject>();
		Controls controls = group.AddComponent<Controls>();
		controls.controlPad = new UISprite[] {
			Sprite("Pad_Idle", group.transform, 0f, 0f, "DPad"),
			Sprite("Pad_LeftPressed", group.transform, 0f, 0f, "DPad_Left"),
			Sprite("Pad_RightPressed", group.transform, 0f, 0f, "DPad_Right")
		};
		GameObject left = Make("HitBox_Left", group.transform, -120f, 0f);
		left.AddComponent<BoxCollider>().size = new Vector3(220f, 220f, 1f);
		GameObject right = Make("HitBox_Right", group.transform, 120f, 0f);
		right.AddComponent<BoxCollider>().size = new Vector3(220f, 220f, 1f);
		controls.hitBox = new Collider[] { left.GetComponent<Collider>(), right.GetComponent<Collider>() };
		controls.uiCam = uiCamera;
		group.AddComponent<ControlsBounds>();
		return group;
	}
}
