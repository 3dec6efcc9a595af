using UnityEngine;
using System.Collections;

public class BlockSpawnManager : MonoBehaviour
{
    public static BlockSpawnManager instance;

    public GameObject[] blackBlocks;
    public GameObject[] whiteBlocks;

    /// <summary>
    /// Starts at the last index so the first call wraps to block 0. Both rows share this index, so
    /// each call to either method advances it once.
    /// </summary>
    int num = 10;

    void Awake()
    {
        instance = this;
    }

    public void SwitchBlackBlocks() {
        
        if(num!= 10){
            num++;  
        }else{
            num = 0;
        }
        blackBlocks[num].renderer.enabled = true;
        blackBlocks[num].collider.enabled = true;
        
        if(num !=0){
            StartCoroutine( DisableBlock(blackBlocks[num-1]) );
        }else{
            // Block 0 follows index 10, so each row needs at least eleven entries.
            StartCoroutine( DisableBlock(blackBlocks[10]) );
        }
    }

    public void SwitchWhiteBlocks() {
        
        if(num!= 10){
            num++;  
        }else{
            num = 0;
        }
        whiteBlocks[num].renderer.enabled = true;
        whiteBlocks[num].collider.enabled = true;
        
        if(num !=0){
            StartCoroutine( DisableBlock(whiteBlocks[num-1]) );
        }else{
            StartCoroutine( DisableBlock(whiteBlocks[10]) );
        }
    }

    IEnumerator DisableBlock(GameObject block) {
        
        yield return new WaitForSeconds(0.25f);
        
        block.renderer.enabled = false;
        block.collider.enabled = false;
    }

}
