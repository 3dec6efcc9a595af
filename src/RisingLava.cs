/*
 * Lava that starts rising 2.5 seconds after start and stops once it reaches y 23, at which point
 * its audio fades out over six seconds. Touching the player starts the GameManager's Death
 * coroutine, puts the lava back at its start and restarts the 2.5-second delay. It also ignores
 * that player collider for the same 2.5 seconds, then turns the audio source back on at volume
 * 0.5.
 */
using UnityEngine;
using System.Collections;

public class RisingLava : MonoBehaviour
{
	#region PUBLIC MEMBERS
	
	[System.NonSerialized]
	public bool canMove;
	
	#endregion
	
	#region PRIVATE MEMBERS
	
	Vector3 startPosition = new Vector3();
	
	Transform _transform;
	
	#endregion
	
	void Start ()
	{
		startPosition = transform.position;
		_transform = transform;
		StartCoroutine("Move");
	}
	
	IEnumerator Move ()
	{
		yield return new WaitForSeconds(2.5f);
		canMove = true;
	}
	
	IEnumerator OnTriggerEnter (Collider collider)
	{
		if(collider.tag.Equals("Player")){
			// Movement stops at once. The restarted Move coroutine turns it back on after the
			// delay.
			canMove = false;
			if(GameManager.instance != null) GameManager.instance.StartCoroutine("Death");
			_transform.position = startPosition;
			StartCoroutine(Move());
			Physics.IgnoreCollision(this.collider, collider, true);
			yield return new WaitForSeconds(2.5f);
			Physics.IgnoreCollision(this.collider, collider, false);
			// Stops any fade still running, so it cannot keep lowering the volume set on the next
			// line.
			StopCoroutine("FadeAudio");
			GetComponent<AudioSource>().volume = 0.5f;
			GetComponent<AudioSource>().enabled = true;
		}
	}
	
	void Update () 
	{
		if(AudioManager.instance != null) audio.volume = AudioManager.instance.audioSourceFX.volume;
		if(canMove && !GameManager.instance.paused){
			// Dividing by Time.timeScale cancels time scaling. With timeScale 0.5, for example,
			// the lava still rises about one unit per real second.
			_transform.Translate(Vector3.up * Time.deltaTime / Time.timeScale);
		}
		
		// canMove is cleared here, so the fade starts only once per climb.
		if(_transform.position.y >= 23f && canMove){
			StartCoroutine("FadeAudio", 6f);
			canMove = false;
		}
	}
	
	IEnumerator FadeAudio (float delay)
    {
        float t = 0f;
        while(t < delay)
        {
        	GetComponent<AudioSource>().volume = Mathf.Lerp(0.5f, 0f, t / delay);
            yield return null;
            t += Time.deltaTime;
        }
		GetComponent<AudioSource>().enabled = false;
    }
}
