/*
 * Alternates two groups of renderers, those on objects tagged White and those tagged Black, every
 * switchTime seconds, hiding one group and showing the other while the background of the Camera on
 * this object flips between white and black. Start collects the renderers once. In the Bonus8
 * level it also collects the first-child renderers of Jump-tagged objects named Mushroom_B or
 * Mushroom_W.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorManager : MonoBehaviour 
{
    private float timer = 0;
    public float switchTime = 2;
    private bool white = true;

    private List<Renderer> whiteR = new List<Renderer>();
    private List<Renderer> blackR = new List<Renderer>();

	void Start ()
    {
        GameObject[] whiteO = GameObject.FindGameObjectsWithTag("White");
        GameObject[] blackO = GameObject.FindGameObjectsWithTag("Black");

        foreach (GameObject go in whiteO)
        {
            whiteR.Add(go.renderer);
        }

        foreach (GameObject go in blackO)
        {
            blackR.Add(go.renderer);
        }

        if(Application.loadedLevelName.Equals("Bonus8"))
        {
            GameObject[] jump = GameObject.FindGameObjectsWithTag("Jump");
            foreach(GameObject go in jump)
            {
                if(go.name.Equals("Mushroom_B"))
                {
                    blackR.Add(go.transform.GetChild(0).renderer);
                }

                if(go.name.Equals("Mushroom_W"))
                {
                    whiteR.Add(go.transform.GetChild(0).renderer);
                }
            }
        }
    }
	
	void Update () 
    {
        // With switchTime 2, the first switch applies the white state after about 2 seconds; timer
        // then resets to 0, so any overshoot past the interval is dropped.
        timer += Time.deltaTime;

        if(timer >= switchTime)
        {
            if(white)
            {
                SetColor("white");
                white = false;
            }
            else
            {
                SetColor("black");
                white = true;
            }

            timer = 0;
        }
	}

    private void SetColor(string color)
    {
        // Any string other than white selects the black state.
        if(color.Equals("white"))
        {
            foreach (Renderer item in whiteR)
            {
                item.enabled = false;
            }

            foreach (Renderer item in blackR)
            {
                item.enabled = true;
            }

            // The white state hides White-tagged renderers and shows Black-tagged ones against a
            // white background.
            camera.backgroundColor = Color.white;
        }
        else
        {
            foreach (Renderer item in whiteR)
            {
                item.enabled = true;
            }

            foreach (Renderer item in blackR)
            {
                item.enabled = false;
            }

            camera.backgroundColor = Color.black;
        }
    }
}
