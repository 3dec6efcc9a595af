/*
 * Holds one public EMTransition reference, transitionOut, and defines no behaviour.
 */
using UnityEngine;

public class Transitions : MonoBehaviour {

	public EMTransition transitionOut;
	
}
