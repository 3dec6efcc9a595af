using UnityEngine;
using System.Collections;

/// <summary>
/// A goo switch, like HallowSwitch: material 0 unpressed, 1 pressed. Pressing it tells GooManager
/// how many switches have been pressed since the last Reset.
/// </summary>
public class Switch : MonoBehaviour
{
	public Material[] switchTexture;
	static int pressedCount;
	
	public void Reset ()
	{
		pressedCount = 0;
		renderer.material = switchTexture[0];
		collider.enabled = true;
	}
	
	void OnTriggerEnter (Collider col)
	{
		if(col.tag.Equals("Player")){
			AudioManager.instance.PlaySoundFX(AudioManager.instance.switchSound);
			renderer.material = switchTexture[1];
			collider.enabled = false;
			pressedCount++;
			GooManager.instance.ChangeGooLevel(pressedCount);
		}
	}
}
