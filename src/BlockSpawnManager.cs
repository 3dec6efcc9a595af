/*
 * Cycles two rows of blocks at indices 0 to 10. Each call to a row's switch method shows the next
 * block and turns on its collider, then hides the previous block a quarter second later.
 */
using UnityEngine;
using System.Collections;

public class BlockSpawnManager : MonoBehaviour
{
    public static BlockSpawnManager instance;

    public GameObject[] blackBlocks;
    public GameObject[] whiteBlocks;

    /// <summary>
    /// Each row keeps its own index. Both start at the last index so a row's first call wraps to
    /// block 0.
    /// </summary>
    int blackNum = 10;
    int whiteNum = 10;

    void Awake()
    {
        // Set in Awake so other scripts can reach the manager through instance; a later instance
        // replaces it.
        instance = this;
    }

    public void SwitchBlackBlocks() {
        
        // Advances the index and wraps 10 back to 0, so three calls from the start show blocks 0,
        // 1 and 2.
        if(blackNum!= 10){
            blackNum++;  
        }else{
            blackNum = 0;
        }
        blackBlocks[blackNum].renderer.enabled = true;
        blackBlocks[blackNum].collider.enabled = true;
        
        // Block 0 follows block 10, so block 10 is the one hidden when the row wraps.
        if(blackNum !=0){
            StartCoroutine( DisableBlock(blackBlocks[blackNum-1]) );
        }else{
            StartCoroutine( DisableBlock(blackBlocks[10]) );
        }
    }

    public void SwitchWhiteBlocks() {
        
        if(whiteNum!= 10){
            whiteNum++;  
        }else{
            whiteNum = 0;
        }
        whiteBlocks[whiteNum].renderer.enabled = true;
        whiteBlocks[whiteNum].collider.enabled = true;
        
        if(whiteNum !=0){
            StartCoroutine( DisableBlock(whiteBlocks[whiteNum-1]) );
        }else{
            StartCoroutine( DisableBlock(whiteBlocks[10]) );
        }
    }

    IEnumerator DisableBlock(GameObject block) {
        
        // Both blocks stay visible and collidable together for 0.25 seconds before the old one is
        // turned off.
        yield return new WaitForSeconds(0.25f);
        
        block.renderer.enabled = false;
        block.collider.enabled = false;
    }

}
