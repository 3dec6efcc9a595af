/*
 * Flickers the material between two textures. It shows textures[0] while the timer is below
 * switchTime and textures[1] after that, and the timer restarts once it passes maxTime. With the
 * default values this gives roughly a 0.25 / 0.25 second cycle.
 */
using UnityEngine;

public class LavaTexture : MonoBehaviour
{
	#region PUBLIC MEMBERS
	
	public Texture2D[] textures;
	
	public float switchTime = 0.25f;
	
	public float maxTime = 0.5f;
	
	#endregion
	
	#region PRIVATE MEMBERS
	
	Renderer _renderer;
	
	float timer = 0f;
	
	#endregion

	#region MONO BEHAVIOUR

	void Awake()
	{
		_renderer = renderer;
	}
	
	void LateUpdate()
	{
		timer += Time.deltaTime;
		
		if(timer < switchTime){
			_renderer.material.mainTexture = textures[0];
		}
		else{
			_renderer.material.mainTexture = textures[1];
		}
		
		if(timer > maxTime){
			timer = 0f;
		}
	}
	
	#endregion
}
