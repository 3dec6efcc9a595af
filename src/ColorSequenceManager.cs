/*
 * Switches between a white and a black set of blocks. Start finds blocks by tag and hides all
 * Black-tagged ones. ChangeColor shows one set and hides the other, except for the block the
 * player touched, which turns grey, and flips the camera background. Reset restores trigger
 * materials and colliders and shows the white set. In the Bonus4 level, ChangeColor also swaps
 * which repeating switch method runs on BlockSpawnManager.instance.
 */
using UnityEngine;

public class ColorSequenceManager : MonoBehaviour
{
    GameObject[] whiteBlocks;
    GameObject[] blackBlocks;

    public Material grey;
    public Material white;
    public Material black;

    public GameObject[] whiteTriggers;
    public GameObject[] blackTriggers;

    void Start()
    {
        whiteBlocks = GameObject.FindGameObjectsWithTag("White");
        blackBlocks = GameObject.FindGameObjectsWithTag("Black");

        foreach (GameObject go in blackBlocks)
        {
            go.SetActive(false);
        }
    }

    public void Reset()
    {
        camera.backgroundColor = Color.black;

        //enable white triggers
        foreach (GameObject go in whiteTriggers)
        {
            // Re-enables the collider on each trigger's first child and restores the trigger's own
            // color material.
            go.transform.GetChild(0).collider.enabled = true;
            go.renderer.material = white;
        }

        //enable black triggers
        foreach (GameObject go in blackTriggers)
        {
            go.transform.GetChild(0).collider.enabled = true;
            go.renderer.material = black;
        }

        //enable all white blocks
        foreach (GameObject go in whiteBlocks)
        {
            go.SetActive(true);
        }

        //disable black blocks
        foreach (GameObject go in blackBlocks)
        {
            // The check runs once per entry in blackTriggers; with a single trigger, a black block
            // is hidden unless it is that trigger.
            foreach (GameObject w in blackTriggers)
            {
                if (go != w)
                {
                    go.SetActive(false);
                }
            }
        }
    }

    public void ChangeColor(string color, GameObject block)
    {
        // Any color string other than white takes the black branch.
        if (color.Equals("white"))
        {
            //enable all white blocks
            foreach (GameObject go in whiteBlocks)
            {
                go.SetActive(true);
            }

            //disable all black blocks
            foreach (GameObject go in blackBlocks)
            {
                //disable all other blocks that aren't touching the player
                if (go != block)
                {
                    go.SetActive(false);
                }
                else //change color of block touching player
                {
                    block.renderer.material = grey;
                }
            }

            camera.backgroundColor = Color.black;

            if (Application.loadedLevelName.Equals("Bonus4"))
            {
                // Starts SwitchWhiteBlocks at once and then every 0.5 seconds, and stops
                // SwitchBlackBlocks so only one of them repeats; the black branch does the
                // reverse.
                BlockSpawnManager.instance.InvokeRepeating("SwitchWhiteBlocks", 0, 0.5f);
                BlockSpawnManager.instance.CancelInvoke("SwitchBlackBlocks");
            }
        }
        else
        {
            //disable all white blocks
            foreach (GameObject go in whiteBlocks)
            {
                //disable all other blocks that aren't touching the player
                if (go != block)
                {
                    go.SetActive(false);
                }
                else //change color of block touching player
                {
                    block.renderer.material = grey;
                }
            }

            //enable all black blocks
            foreach (GameObject go in blackBlocks)
            {
                go.SetActive(true);
            }

            camera.backgroundColor = Color.white;

            if (Application.loadedLevelName.Equals("Bonus4"))
            {
                BlockSpawnManager.instance.InvokeRepeating("SwitchBlackBlocks", 0, 0.5f);
                BlockSpawnManager.instance.CancelInvoke("SwitchWhiteBlocks");
            }
        }
    }
}
