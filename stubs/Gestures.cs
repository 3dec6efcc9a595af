// Stand-in for the input-gesture asset (IT_Gesture): watches the touches and raises onSwipeE when a
// touch ends at least minDistance pixels from where it began.
using System.Collections.Generic;
using UnityEngine;

public class SwipeInfo {

	// Degrees from where the touch began to where it ended: 0 = right, counter-clockwise, in 0..360.
	public float angle;
}

public class IT_Gesture : MonoBehaviour {

	public delegate void SwipeHandler(SwipeInfo sw);
	public static event SwipeHandler onSwipeE;

	const float minDistance = 50f;
	Dictionary<int, Vector2> starts = new Dictionary<int, Vector2>();

	void Update () {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.GetTouch(i);
			if (t.phase == TouchPhase.Began) {
				starts[t.fingerId] = t.position;
			}
			else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
				Vector2 start;
				if (!starts.TryGetValue(t.fingerId, out start)) continue;
				starts.Remove(t.fingerId);
				float dx = t.position.x - start.x;
				float dy = t.position.y - start.y;
				if (t.phase == TouchPhase.Canceled || dx * dx + dy * dy < minDistance * minDistance) continue;
				SwipeInfo sw = new SwipeInfo();
				sw.angle = (float)(System.Math.Atan2(dy, dx) * 180.0 / System.Math.PI);
				if (sw.angle < 0f) sw.angle += 360f;
				if (onSwipeE != null) onSwipeE(sw);
			}
		}
	}
}
