/*
 * Runs a two-color block puzzle: blocks tagged White and Black are shown or hidden as the player
 * touches trigger blocks, the camera background flips, and spike walls are released. Start finds
 * the tagged blocks, calls Reset for the starting layout and turns off collisions between layers 0
 * and 12. Reset makes the triggers grey again, shows every black block, hides white blocks other
 * than the two white triggers and their first children, and resets each spike wall. ChangeColor
 * applies the chosen color, recolors the touched block and lets one spike wall move.
 */
using UnityEngine;

public class ColorManager_Bonus5 : MonoBehaviour
{
    GameObject[] whiteBlocks;
    GameObject[] blackBlocks;

    public Material grey;
    public Material white;
    public Material black;

    public GameObject[] whiteTriggers;
    public GameObject[] blackTriggers;

    public GameObject[] spikeWalls;

    void Start()
    {
        whiteBlocks = GameObject.FindGameObjectsWithTag("White");
        blackBlocks = GameObject.FindGameObjectsWithTag("Black");

        Reset();

        // Physics.IgnoreLayerCollision is a global physics setting, so it stays in effect beyond
        // this object.
        Physics.IgnoreLayerCollision(0, 12, true);
    }

    public void Reset()
    {
        camera.backgroundColor = Color.white;

        //enable white triggers
        foreach (GameObject go in whiteTriggers)
        {
            go.SetActive(true);
            // The collider turned back on here sits on the trigger's first child, not on the
            // trigger itself.
            go.transform.GetChild(0).collider.enabled = true;
            go.renderer.material = grey;
        }

        //enable black triggers
        foreach (GameObject go in blackTriggers)
        {
            go.SetActive(true);
            go.transform.GetChild(0).collider.enabled = true;
            go.renderer.material = grey;
        }

        //enable all black blocks
        foreach (GameObject go in blackBlocks)
        {
            go.SetActive(true);
        }

        //activate/deactivate white blocks
        for (int i = 0; i < whiteBlocks.Length; i++)
        {
            // Reset and ChangeColor index whiteTriggers 0 and 1, so that array needs at least two
            // entries, each with a child.
            if (whiteBlocks[i] != whiteTriggers[0] && whiteBlocks[i] != whiteTriggers[1] &&
                  whiteBlocks[i] != whiteTriggers[0].transform.GetChild(0).gameObject && whiteBlocks[i] != whiteTriggers[1].transform.GetChild(0).gameObject)
            {
                whiteBlocks[i].SetActive(false);
            }
            else
            {
                whiteBlocks[i].SetActive(true);
            }
        }

        foreach(GameObject go in spikeWalls)
        {
            go.GetComponent<SpikeWall>().Reset();
        }
    }

    public void ChangeColor(string color, GameObject block)
    {
        if(color.Equals("white"))
        {
            //enable all white blocks
            foreach (GameObject go in whiteBlocks)
            {
                //enable all other blocks that aren't touching the player
                if (go != block)
                {
                    go.SetActive(true);
                }
                else //change color of block touching player
                {
                    block.renderer.material = white;
                }
            }

            //disable all black blocks
            for (int i = 0; i < blackBlocks.Length; i++)
            {
                // Only the first black trigger and its first child stay active; every other black
                // block is hidden.
                if (blackBlocks[i] != blackTriggers[0] && blackBlocks[i] != blackTriggers[0].transform.GetChild(0).gameObject)
                {
                    blackBlocks[i].SetActive(false);
                }
                else //activate a black trigger and its child block
                {
                    blackBlocks[i].SetActive(true);
                }
            }

            camera.backgroundColor = Color.black;
            
            // Choosing white releases spike wall 1 and black releases spike wall 2; wall 0 is only
            // reset, never released here.
            spikeWalls[1].GetComponent<SpikeWall>().canMove = true;
        }
        else
        {
            //enable all black blocks
            foreach (GameObject go in blackBlocks)
            {
                //enable all other blocks that aren't touching the player
                if (go != block)
                {
                    go.SetActive(true);
                }
                else //change color of block touching player
                {
                    block.renderer.material = black;
                }
            }

            for (int i = 0; i < whiteBlocks.Length; i++)
            {
                if (whiteBlocks[i] != whiteTriggers[0] && whiteBlocks[i] != whiteTriggers[1] &&
                  whiteBlocks[i] != whiteTriggers[0].transform.GetChild(0).gameObject && whiteBlocks[i] != whiteTriggers[1].transform.GetChild(0).gameObject)
                {
                    whiteBlocks[i].SetActive(false);
                }
                else 
                {
                    whiteBlocks[i].SetActive(true);
                }
            }


            camera.backgroundColor = Color.white;

            spikeWalls[2].GetComponent<SpikeWall>().canMove = true;
        }
    }
}
