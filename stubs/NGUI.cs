// Stand-in for the NGUI widget library: the widgets the game's scripts touch (sprite, label, texture,
// slider, toggle, drag object, spring), NGUITools.SetActive and EventDelegate lists.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of the drawn widgets; NGUI's raycast skips one that is switched off.
/// </summary>
public class UIWidget : MonoBehaviour {
}

public class UISprite : UIWidget {

	public string spriteName;
}

public class UILabel : UIWidget {

	public string text = "";
}

public class UITexture : UIWidget {

	public Color color = Color.white;
}

/// <summary>
/// A drag along the bar moves the value between 0 and 1; the bar spans 200 pixels.
/// </summary>
public class UISlider : MonoBehaviour {

	float mValue = 1f;

	public float value {
		get { return mValue; }
		set { mValue = Mathf.Max(0f, Mathf.Min(1f, value)); }
	}

	void OnDrag (Vector2 delta) {
		if (enabled) value = mValue + delta.x / 200f;
	}
}

/// <summary>
/// As NGUI: before Start, setting value only sets startsActive; Start applies startsActive and calls
/// onChange; afterwards every change of value (a tap, or code) calls onChange.
/// </summary>
public class UIToggle : MonoBehaviour {

	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive = true;
	bool mStarted;

	public bool value {
		get { return mStarted ? mIsActive : startsActive; }
		set { Set(value); }
	}

	void Start () {
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	void OnClick () {
		if (enabled) value = !value;
	}

	void Set (bool state) {
		if (!mStarted) {
			mIsActive = state;
			startsActive = state;
		}
		else if (mIsActive != state) {
			mIsActive = state;
			EventDelegate.Execute(onChange);
		}
	}
}

/// <summary>
/// Moves its object by the drag delta while enabled.
/// </summary>
public class UIDragObject : MonoBehaviour {

	void OnDrag (Vector2 delta) {
		if (enabled) transform.localPosition = transform.localPosition + (Vector3)delta;
	}
}

/// <summary>
/// Springs localPosition to target over frames (real time, as NGUI) and switches itself off once there.
/// </summary>
public class SpringPosition : MonoBehaviour {

	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update () {
		Transform t = transform;
		t.localPosition = Vector3.Lerp(t.localPosition, target, 1f - (float)System.Math.Exp(-strength * Time.unscaledDeltaTime));
		if ((target - t.localPosition).magnitude < 0.01f) {
			t.localPosition = target;
			enabled = false;
		}
	}

	public static SpringPosition Begin (GameObject go, Vector3 pos, float strength) {
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}

public class NGUITools {

	public static void SetActive (GameObject go, bool state) {
		go.SetActive(state);
	}
}

public class EventDelegate {

	public delegate void Callback();

	Callback mCallback;

	public EventDelegate (Callback call) {
		mCallback = call;
	}

	public void Execute () {
		if (mCallback != null) mCallback();
	}

	public static EventDelegate Add (List<EventDelegate> list, Callback callback) {
		foreach (EventDelegate d in list) {
			if (d.mCallback == callback) return d;
		}
		EventDelegate ed = new EventDelegate(callback);
		list.Add(ed);
		return ed;
	}

	public static bool Remove (List<EventDelegate> list, Callback callback) {
		for (int i = 0; i < list.Count; i++) {
			if (list[i].mCallback == callback) {
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	public static void Execute (List<EventDelegate> list) {
		// A copy, so a callback may add or remove delegates while the list runs.
		foreach (EventDelegate d in new List<EventDelegate>(list)) d.Execute();
	}
}
