// Stand-in for the EMTransition screen-transition asset: Play() runs the transition over `time`
// seconds of real (unscaled) time, then calls the onTransitionComplete EventDelegates.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EMTransition : MonoBehaviour {

	public float time = 0.5f;
	public List<EventDelegate> onTransitionComplete = new List<EventDelegate>();

	void OnEnable () {
		Play();
	}

	public void Play () {
		StopAllCoroutines();
		StartCoroutine(Run());
	}

	IEnumerator Run () {
		float elapsed = 0f;
		while (elapsed < time) {
			yield return null;
			elapsed += Time.unscaledDeltaTime;
		}
		EventDelegate.Execute(onTransitionComplete);
	}
}
