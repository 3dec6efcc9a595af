/*
 * A switch that starts with material 0, an enabled collider and unit scale. When the player
 * touches it, it plays the switch sound, shows material 1 and starts the MirrorManager's Stage
 * coroutine by name.
 */
using UnityEngine;

public class HallowSwitch : MonoBehaviour
{
	public Material[] switchTexture;
	
	// Use this for initialization
	void Start ()
	{
		Reset();
	}
	
	public void Reset ()
	{
		renderer.material = switchTexture[0];
		collider.enabled = true;
		transform.localScale = new Vector3(1f, 1f, 1f);
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(col.tag.Equals("Player")){
			AudioManager.instance.PlaySoundFX(AudioManager.instance.switchSound);
			renderer.material = switchTexture[1];
			MirrorManager.instance.StartCoroutine("Stage");
		}
	}
}
