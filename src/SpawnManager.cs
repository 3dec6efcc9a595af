/*
 * Shows the blocks one after another, each active for delay seconds and then hidden as the next
 * appears, wrapping to the first; blocks needs at least one element.
 */
using UnityEngine;
using System.Collections;

public class SpawnManager : MonoBehaviour
{
	public GameObject[] blocks;
	int count;
	public float delay = 0.25f;

	void Start () 
	{
		StartCoroutine(Spawn());
	}
	
	IEnumerator Spawn ()
	{
		blocks[count].SetActive(true);
		float t = 0f;
		while(t < delay) 
		{
			yield return null; 
			t += Time.deltaTime;
		}
		
		count ++;
		blocks[count - 1].SetActive(false);
		
		if(count == blocks.Length)
		{
			count = 0;
		}
		
		StartCoroutine(Spawn());
		
	}
}
