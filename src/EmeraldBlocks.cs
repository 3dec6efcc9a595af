/*
 * Moves a set of block transforms between two heights in an endless cycle. Three seconds after
 * start, and three seconds after each move ends, every block is lerped for about one second and
 * then snapped to its end height, after which the direction flips. On the outward move,
 * even-indexed blocks go from y 2 up to 20 and odd-indexed ones from 2 down to -20, and the
 * object's own collider is switched off. On the return move all blocks come back to y 2 and the
 * collider is switched back on.
 */
using UnityEngine;
using System.Collections;

public class EmeraldBlocks : MonoBehaviour
{
	#region PUBLIC MEMBERS
	
	public Transform[] blocks;
	
	#endregion
	
	#region PRIVATE MEMBERS
	
	/// <summary>
	/// 0 means the blocks are gathered at y 2 and about to spread to ±20. 1 means they are spread
	/// and about to return to y 2.
	/// </summary>
	int position = 0;
	
	#endregion
	
	#region MONO BEHAVIOUR
	
	void Start ()
	{
		StartCoroutine(Move(3f));
	}
	
	#endregion
	
	IEnumerator Move (float delay)
	{
		yield return new WaitForSeconds(delay);
		
		float yStart = 0f;
		
		float yEnd = 20f;
		
		
		if(position == 0){
			yStart = 2f;
			yEnd = 20f;
			if(collider != null){
				collider.enabled = false;
			}
		}
		else{
			yStart = 20f;
			yEnd = 2f;
			if(collider != null){
				collider.enabled = true;
			}
		}
		
		float t = 0f;
		
		while(t < 1f){
			
			for(int i = 0; i < blocks.Length; i++){
				// Odd-indexed blocks mirror the even ones through y 0. For example, on the return
				// move block 1 goes from -20 to 2 while block 0 goes from 20 to 2.
				if(IsOdd(i)){
					if(position == 0){
						blocks[i].localPosition = Vector3.Lerp(new Vector3(blocks[i].localPosition.x, yStart, 0f), new Vector3(blocks[i].localPosition.x, -yEnd, 0f), t);
					}
					else{
						blocks[i].localPosition = Vector3.Lerp(new Vector3(blocks[i].localPosition.x, -yStart, 0f), new Vector3(blocks[i].localPosition.x, yEnd, 0f), t);
					}
				}
				else{
					blocks[i].localPosition = Vector3.Lerp(new Vector3(blocks[i].localPosition.x, yStart, 0f), new Vector3(blocks[i].localPosition.x, yEnd, 0f), t);
				}
			}
			yield return null;
			t += Time.deltaTime;
		}
		// Time.deltaTime steps rarely land t exactly on 1, so the loop can end short of the
		// target. This pass puts every block exactly on its end height.
		for(int i = 0; i < blocks.Length; i++){
			if(IsOdd(i)){
				if(position == 0){
					blocks[i].localPosition = new Vector3(blocks[i].localPosition.x, -yEnd, 0f);
				}
				else{
					blocks[i].localPosition = new Vector3(blocks[i].localPosition.x, yEnd, 0f);
				}
			}
			else{
				blocks[i].localPosition = new Vector3(blocks[i].localPosition.x, yEnd, 0f); 
			}
		}
		
		if (position == 0){
			position = 1;
		}
		else{
			position = 0;
		}
		
		// Restarts itself, so the cycle repeats for as long as the object is active, with a
		// three-second pause before each move.
		StartCoroutine(Move(3f));
	}
	
	/// <summary>
	/// True for odd values, including negative ones, because -3 % 2 is -1, not 0.
	/// </summary>
	public static bool IsOdd(int value)
	{
    	return !(value % 2 == 0);
	}
}
