/*
 * Runs a scripted mirror puzzle. When the player enters the trigger, four hidden pieces slide in
 * one after another, and each later call to Stage advances a shared counter that picks one of four
 * scripted scenes. Stages 1 to 3 move the player and a hidden pig past each other, hand out coin
 * and fireball pairs, and swap which pair of switches is active. Stage 4 undoes the reveal and
 * shows the ending platforms. Reset hides every piece again and zeroes the counter; it runs from
 * Awake, so the scene starts hidden. The arrays must be large enough for the fixed indices used:
 * four hidden assets and switches, and six fireballs and coins.
 */
using UnityEngine;
using System.Collections;

public class MirrorManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake; if more than one MirrorManager exists, whichever runs Awake last overwrites
    /// it.
    /// </summary>
    public static MirrorManager instance;

    /// <summary>
    /// Indices 0 to 3 are moved to fixed world positions in OnTriggerEnter and stage 4, so their
    /// order in the inspector decides which piece goes where.
    /// </summary>
    public GameObject[] hiddenAssets;
    /// <summary>
    /// Used as two pairs, 0-1 and 2-3. Each stage hides the pair that was active and arms the other
    /// one.
    /// </summary>
    public HallowSwitch[] switches;
    public GameObject hiddenPig;
    /// <summary>
    /// Stage counter, incremented at the start of each Stage call. It is hidden from the inspector
    /// and zeroed by Reset, so the next Stage call after Reset runs case 1.
    /// </summary>
    [System.NonSerialized] public int count;
    /// <summary>
    /// Camera follow target during stage 1 onward; stage 4 and Reset point the camera back at the
    /// player.
    /// </summary>
    public Transform cameraTarget;
    /// <summary>
    /// Enabled two at a time (0-1, 2-3, 4-5) by stages 1 to 3, and all disabled again in stage 4.
    /// </summary>
    public GameObject[] fireballs;
    public GameObject endingPlatforms;
    /// <summary>
    /// Enabled in pairs by stages 1 to 3; stages 2, 3 and 4 each turn off the second coin of the
    /// previous pair.
    /// </summary>
    public GameObject[] coins;

    void Awake () {

        // Reset runs here so every hidden piece is inactive before the first frame.
        instance = this;
        Reset();
    }
	
	/// <summary>
	/// Puts the puzzle back at its starting point: re-arms the trigger, deactivates every revealed
	/// object, and clears count so the sequence can be played again from the reveal.
	/// </summary>
	public void Reset () {

        // Re-enables the trigger that OnTriggerEnter switches off, so the reveal can run again.
        GetComponent<Collider>().enabled = true;
        foreach (GameObject asset in hiddenAssets) asset.SetActive(false);
        foreach (HallowSwitch hallowSwitch in switches) hallowSwitch.gameObject.SetActive(false);
        hiddenPig.SetActive(false);
        count = 0;
        foreach (GameObject fireball in fireballs) fireball.SetActive(false);
        endingPlatforms.SetActive(false);
        // Guarded because Reset also runs from Awake, possibly before those singletons are
        // assigned.
        if (CameraFollow.instance != null && PlayerController.instance != null) CameraFollow.instance.target = PlayerController.instance._transform;
        foreach (GameObject coin in coins) coin.SetActive(false);
    }
	
	/// <summary>
	/// Returning IEnumerator lets Unity run this trigger handler as a coroutine. On player contact
	/// it freezes control, zooms the camera out, slides the four hidden assets in one at a time,
	/// arms the first switch pair, and then zooms back.
	/// </summary>
	IEnumerator OnTriggerEnter (Collider col) {

        if (col.tag.Equals("Player")) {

            PlayerController.instance.canControl = false;
            if (!PlayerController.instance.plumber) PlayerController.instance.animator.SetInteger("Animation", 3);
            else PlayerController.instance.animator.SetInteger("Animation", 33);
            // Turning the collider off keeps a second entry from restarting the sequence; only
            // Reset turns it back on.
            GetComponent<Collider>().enabled = false;

            // Each asset is first placed at its off-screen start so the slide always begins from
            // the same spot; stage 4 sends them back to these same positions.
            hiddenAssets[0].transform.position = new Vector3(-18.5f, -20f, 0.5f);
            hiddenAssets[1].transform.position = new Vector3(-100f, 10f, 0.5f);
            hiddenAssets[2].transform.position = new Vector3(-100f, 14f, 0.5f);
            hiddenAssets[3].transform.position = new Vector3(-39.5f, -20f, 0.5f);
            foreach (GameObject asset in hiddenAssets) asset.SetActive(true);

            // The zoom doubles the orthographic size over half a second, e.g. 5 to 10. Dividing t
            // by 0.5 maps elapsed time to a 0..1 factor.
            float camStartDistance = Camera.main.orthographicSize;
            float camEndDistance = Camera.main.orthographicSize * 2f;

            for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                Camera.main.orthographicSize = Mathf.Lerp(camStartDistance, camEndDistance, t / 0.5f);
                yield return null;
            }
            // Called with half of pixelsPU while the view is doubled, and with the full value once
            // the zoom-back ends.
            CameraFollow.instance.MakePixelPerfect(CameraFollow.instance.pixelsPU / 2f);

            AudioManager.instance.PlaySoundFX(AudioManager.instance.swipe);

            // Lerp starts from the asset's current position each frame, so every step covers a
            // share of the remaining gap: at t = 0.25 the factor is 0.5 and the asset moves half
            // of what is left. The factor stays just below 1 when the loop exits, so the line
            // after the loop snaps the asset to its exact target.
            for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                hiddenAssets[0].transform.position = Vector3.Lerp(hiddenAssets[0].transform.position, new Vector3(-18.5f, 10f, 0.5f), t / 0.5f);
                yield return null;
            }
            hiddenAssets[0].transform.position = new Vector3(-18.5f, 10f, 0.5f);
            AudioManager.instance.PlaySoundFX(AudioManager.instance.swipe);

            for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                hiddenAssets[1].transform.position = Vector3.Lerp(hiddenAssets[1].transform.position, new Vector3(-29f, 10f, 0.5f), t / 0.5f);
                yield return null;
            }
            hiddenAssets[1].transform.position = new Vector3(-29f, 10f, 0.5f);
            AudioManager.instance.PlaySoundFX(AudioManager.instance.swipe);

            for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                hiddenAssets[2].transform.position = Vector3.Lerp(hiddenAssets[2].transform.position, new Vector3(-29f, 14f, 0.5f), t / 0.5f);
                yield return null;
            }
            hiddenAssets[2].transform.position = new Vector3(-29f, 14f, 0.5f);
            AudioManager.instance.PlaySoundFX(AudioManager.instance.swipe);

            for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                hiddenAssets[3].transform.position = Vector3.Lerp(hiddenAssets[3].transform.position, new Vector3(-39.5f, 10f, 0.5f), t / 0.5f);
                yield return null;
            }
            hiddenAssets[3].transform.position = new Vector3(-39.5f, 10f, 0.5f);

            // Arms the first switch pair; stage 1 later disables the colliders of this same pair.
            switches[0].gameObject.SetActive(true);
            switches[1].gameObject.SetActive(true);
            switches[0].Reset();
            switches[1].Reset();
            // Control returns while the camera is still zooming back in.
            PlayerController.instance.canControl = true;

            for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                Camera.main.orthographicSize = Mathf.Lerp(camEndDistance, camStartDistance, t / 0.5f);
                yield return null;
            }
            CameraFollow.instance.MakePixelPerfect(CameraFollow.instance.pixelsPU);
        }
    }
	
	/// <summary>
	/// Increments count and plays the matching scene. Nothing runs until the returned enumerator is
	/// iterated, for example as a coroutine. A count above 4 matches no case and does nothing.
	/// Stages 1 to 3 first disable the colliders of the switch pair that is active.
	/// </summary>
	public IEnumerator Stage () {

        count++;
        switch (count) {

            case 1:
                switches[0].GetComponent<Collider>().enabled = false;
                switches[1].GetComponent<Collider>().enabled = false;
                // The camera leaves the player and follows cameraTarget until stage 4 or Reset.
                CameraFollow.instance.target = cameraTarget;
                if (!PlayerController.instance.plumber) PlayerController.instance.animator.SetInteger("Animation", 3);
                else PlayerController.instance.animator.SetInteger("Animation", 33);
                PlayerController.instance.canControl = false;
                hiddenPig.SetActive(true);
                hiddenPig.GetComponent<HiddenPig>().canMove = false;

                // The pig appears on the player and rises 4.38 units above it over half a second;
                // with the player at y 2 it ends at y 6.38.
                hiddenPig.transform.position = PlayerController.instance._transform.position;
                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenPig.transform.position = Vector3.Lerp(PlayerController.instance._transform.position, PlayerController.instance._transform.position + new Vector3(0f, 4.38f, 0f), t / 0.5f);
                    yield return null;
                }
                hiddenPig.transform.position = PlayerController.instance._transform.position + new Vector3(0f, 4.38f, 0f);

                // Both start points are captured after the rise, so the swap below interpolates
                // from fixed points.
                Vector3 playerStart = PlayerController.instance._transform.position;
                Vector3 hiddenStart = hiddenPig.transform.position;
                yield return new WaitForSeconds(0.5f);
                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    // The pig's goal is read from the player's y each frame while the player
                    // climbs. It therefore ends 3.62 below the player's raised position: from y 2,
                    // the player reaches 6 and the pig about 2.38.
                    hiddenPig.transform.position = Vector3.Lerp(hiddenStart, new Vector3(hiddenStart.x, PlayerController.instance._transform.position.y - 3.62f, 0f), t / 0.5f);
                    PlayerController.instance._transform.position = Vector3.Lerp(playerStart, playerStart + new Vector3(0f, 4f, 0f), t / 0.5f);
                    yield return null;
                }
                coins[0].SetActive(true);
                coins[1].SetActive(true);
                PlayerController.instance._transform.position = playerStart + new Vector3(0f, 4f, 0f);
                hiddenPig.GetComponent<HiddenPig>().canMove = true;
                // A yOffset of -3.62 matches the spacing below the player that was just set up.
                hiddenPig.GetComponent<HiddenPig>().yOffset = -3.62f;
                PlayerController.instance.canControl = true;
                
                // Hides the pair that started this stage and arms the other pair, the same
                // alternation every stage keeps.
                switches[0].gameObject.SetActive(false);
                switches[1].gameObject.SetActive(false);
                switches[2].gameObject.SetActive(true);
                switches[3].gameObject.SetActive(true);
                switches[2].Reset();
                switches[3].Reset();

                fireballs[0].SetActive(true);
                fireballs[1].SetActive(true);
                break;

            // Stage 2 runs four half-second swaps. The player drops 4 units while the pig heads
            // for y 11.5, then they reverse; this happens twice, and the player ends at the height
            // recorded on entry.
            case 2:
                coins[1].SetActive(false);
                switches[2].GetComponent<Collider>().enabled = false;
                switches[3].GetComponent<Collider>().enabled = false;
                if (!PlayerController.instance.plumber) PlayerController.instance.animator.SetInteger("Animation", 2);
                else PlayerController.instance.animator.SetInteger("Animation", 32);
                PlayerController.instance.canControl = false;
                hiddenPig.GetComponent<HiddenPig>().canMove = false;

                // Swap endpoints are taken once from the player's position on entry. With the
                // player at y 6, start1 is at y 2, hidden1 at y 2.38, and hiddenStart2 at y 11.5
                // over the pig's current x.
                Vector3 start1 = PlayerController.instance._transform.position - new Vector3(0f, 4f, 0f);
                Vector3 playerStart2 = PlayerController.instance._transform.position;
                Vector3 hiddenStart2 = new Vector3(hiddenPig.transform.position.x, 11.5f, 0f);
                Vector3 hidden1 = PlayerController.instance._transform.position + new Vector3(0f, -3.62f, 0f);
                yield return new WaitForSeconds(0.5f);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenPig.transform.position = Vector3.Lerp(hidden1, hiddenStart2, t / 0.5f);
                    PlayerController.instance._transform.position = Vector3.Lerp(playerStart2, start1, t / 0.5f);
                    yield return null;
                }
                // Each snap after a loop places the pig at a fixed offset from the player, 4.38
                // above or 3.62 below, before the next swap begins.
                PlayerController.instance._transform.position = playerStart2 + new Vector3(0f, -4f, 0f);
                hiddenPig.transform.position = PlayerController.instance._transform.position + new Vector3(0f, 4.38f, 0f);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenPig.transform.position = Vector3.Lerp(hiddenStart2, hidden1, t / 0.5f);
                    PlayerController.instance._transform.position = Vector3.Lerp(start1, playerStart2, t / 0.5f);
                    yield return null;
                }
                PlayerController.instance._transform.position = playerStart2 + new Vector3(0f, 4f, 0f);
                hiddenPig.transform.position = PlayerController.instance._transform.position + new Vector3(0f, -3.62f, 0f);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenPig.transform.position = Vector3.Lerp(hidden1, hiddenStart2, t / 0.5f);
                    PlayerController.instance._transform.position = Vector3.Lerp(playerStart2, start1, t / 0.5f);
                    yield return null;
                }
                PlayerController.instance._transform.position = playerStart2 + new Vector3(0f, -4f, 0f);
                hiddenPig.transform.position = PlayerController.instance._transform.position + new Vector3(0f, 4.38f, 0f);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenPig.transform.position = Vector3.Lerp(hiddenStart2, hidden1, t / 0.5f);
                    PlayerController.instance._transform.position = Vector3.Lerp(start1, playerStart2, t / 0.5f);
                    yield return null;
                }

                coins[2].SetActive(true);
                coins[3].SetActive(true);
                // The player finishes at playerStart2, the position captured on entry, so the pig
                // keeps the -3.62 offset below it.
                PlayerController.instance._transform.position = playerStart2;
                hiddenPig.GetComponent<HiddenPig>().canMove = true;
                hiddenPig.GetComponent<HiddenPig>().yOffset = -3.62f;
                PlayerController.instance.canControl = true;

                // Switches back to the first pair for the next stage.
                switches[0].gameObject.SetActive(true);
                switches[1].gameObject.SetActive(true);
                switches[2].gameObject.SetActive(false);
                switches[3].gameObject.SetActive(false);
                switches[0].Reset();
                switches[1].Reset();

                fireballs[2].SetActive(true);
                fireballs[3].SetActive(true);
                break;

            // Same swap as stage 2, done six times with a one-second pause after the third. It
            // ends with the player at the lower position and the pig above it.
            case 3:
                coins[3].SetActive(false);
                switches[0].GetComponent<Collider>().enabled = false;
                switches[1].GetComponent<Collider>().enabled = false;
                if (!PlayerController.instance.plumber) PlayerController.instance.animator.SetInteger("Animation", 3);
                else PlayerController.instance.animator.SetInteger("Animation", 33);
                PlayerController.instance.canControl = false;
                hiddenPig.GetComponent<HiddenPig>().canMove = false;

                // These locals were declared in case 2. All switch sections share one scope in C#,
                // so case 3 assigns them here before using them instead of declaring them again.
                start1 = PlayerController.instance._transform.position - new Vector3(0f, 4f, 0f);
                playerStart2 = PlayerController.instance._transform.position;
                hiddenStart2 = new Vector3(hiddenPig.transform.position.x, 11.5f, 0f);
                hidden1 = PlayerController.instance._transform.position + new Vector3(0f, -3.62f, 0f);
                yield return new WaitForSeconds(0.5f);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenPig.transform.position = Vector3.Lerp(hidden1, hiddenStart2, t / 0.5f);
                    PlayerController.instance._transform.position = Vector3.Lerp(playerStart2, start1, t / 0.5f);
                    yield return null;
                }
                PlayerController.instance._transform.position = playerStart2 + new Vector3(0f, -4f, 0f);
                hiddenPig.transform.position = PlayerController.instance._transform.position + new Vector3(0f, 4.38f, 0f);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenPig.transform.position = Vector3.Lerp(hiddenStart2, hidden1, t / 0.5f);
                    PlayerController.instance._transform.position = Vector3.Lerp(start1, playerStart2, t / 0.5f);
                    yield return null;
                }
                PlayerController.instance._transform.position = playerStart2 + new Vector3(0f, 4f, 0f);
                hiddenPig.transform.position = PlayerController.instance._transform.position + new Vector3(0f, -3.62f, 0f);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenPig.transform.position = Vector3.Lerp(hidden1, hiddenStart2, t / 0.5f);
                    PlayerController.instance._transform.position = Vector3.Lerp(playerStart2, start1, t / 0.5f);
                    yield return null;
                }
                PlayerController.instance._transform.position = playerStart2 + new Vector3(0f, -4f, 0f);
                hiddenPig.transform.position = PlayerController.instance._transform.position + new Vector3(0f, 4.38f, 0f);
                // The one-second hold happens with the player at the lower position and the pig
                // above it.
                yield return new WaitForSeconds(1f);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenPig.transform.position = Vector3.Lerp(hiddenStart2, hidden1, t / 0.5f);
                    PlayerController.instance._transform.position = Vector3.Lerp(start1, playerStart2, t / 0.5f);
                    yield return null;
                }
                PlayerController.instance._transform.position = playerStart2 + new Vector3(0f, 4f, 0f);
                hiddenPig.transform.position = PlayerController.instance._transform.position + new Vector3(0f, -3.62f, 0f);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenPig.transform.position = Vector3.Lerp(hidden1, hiddenStart2, t / 0.5f);
                    PlayerController.instance._transform.position = Vector3.Lerp(playerStart2, start1, t / 0.5f);
                    yield return null;
                }
                PlayerController.instance._transform.position = playerStart2 + new Vector3(0f, -4f, 0f);
                hiddenPig.transform.position = PlayerController.instance._transform.position + new Vector3(0f, 4.38f, 0f);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenPig.transform.position = Vector3.Lerp(hiddenStart2, hidden1, t / 0.5f);
                    PlayerController.instance._transform.position = Vector3.Lerp(start1, playerStart2, t / 0.5f);
                    yield return null;
                }
                PlayerController.instance._transform.position = playerStart2 + new Vector3(0f, 4f, 0f);
                hiddenPig.transform.position = PlayerController.instance._transform.position + new Vector3(0f, -3.62f, 0f);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenPig.transform.position = Vector3.Lerp(hidden1, hiddenStart2, t / 0.5f);
                    PlayerController.instance._transform.position = Vector3.Lerp(playerStart2, start1, t / 0.5f);
                    yield return null;
                }

                coins[4].SetActive(true);
                coins[5].SetActive(true);
                // The player is left 4 units below its entry height with the pig above it, which
                // is why yOffset becomes +4.38 instead of -3.62.
                PlayerController.instance._transform.position = playerStart2 + new Vector3(0f, -4f, 0f);
                hiddenPig.GetComponent<HiddenPig>().canMove = true;
                hiddenPig.GetComponent<HiddenPig>().yOffset = 4.38f;
                PlayerController.instance.canControl = true;

                // Arms the second pair again; its colliders are not turned off by stage 4.
                switches[2].gameObject.SetActive(true);
                switches[3].gameObject.SetActive(true);
                switches[0].gameObject.SetActive(false);
                switches[1].gameObject.SetActive(false);
                switches[2].Reset();
                switches[3].Reset();

                fireballs[4].SetActive(true);
                fireballs[5].SetActive(true);
                break;

            // Ends the puzzle: hides the pig, every switch and every fireball, then reverses the
            // reveal by sliding each asset back to the start spot OnTriggerEnter uses. It then
            // shows the ending platforms and returns the camera to the player.
            case 4:
                coins[5].SetActive(false);
                if (!PlayerController.instance.plumber) PlayerController.instance.animator.SetInteger("Animation", 3);
                else PlayerController.instance.animator.SetInteger("Animation", 33);
                PlayerController.instance.canControl = false;
                hiddenPig.SetActive(false);
                foreach (HallowSwitch sw in switches) sw.gameObject.SetActive(false);
                foreach (GameObject fireball in fireballs) fireball.SetActive(false);
                // Reactivated so the slide-out is visible, whatever their state was before.
                foreach (GameObject asset in hiddenAssets) asset.SetActive(true);

                // These locals are separate from OnTriggerEnter's; the size doubles from whatever
                // it is when stage 4 starts.
                float camStartDistance = Camera.main.orthographicSize;
                float camEndDistance = Camera.main.orthographicSize * 2f;

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    Camera.main.orthographicSize = Mathf.Lerp(camStartDistance, camEndDistance, t / 0.5f);
                    yield return null;
                }
                CameraFollow.instance.MakePixelPerfect(CameraFollow.instance.pixelsPU / 2f);

                AudioManager.instance.PlaySoundFX(AudioManager.instance.swipe);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    // Same eased Lerp from the current position as in the reveal, aimed at the
                    // off-screen start instead; the snap after the loop makes the final spot
                    // exact.
                    hiddenAssets[0].transform.position = Vector3.Lerp(hiddenAssets[0].transform.position, new Vector3(-18.5f, -20f, 0.5f), t / 0.5f);
                    yield return null;
                }
                hiddenAssets[0].transform.position = new Vector3(-18.5f, -20f, 0.5f);
                AudioManager.instance.PlaySoundFX(AudioManager.instance.swipe);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenAssets[1].transform.position = Vector3.Lerp(hiddenAssets[1].transform.position, new Vector3(-100f, 10f, 0.5f), t / 0.5f);
                    yield return null;
                }
                hiddenAssets[1].transform.position = new Vector3(-100f, 10f, 0.5f);
                AudioManager.instance.PlaySoundFX(AudioManager.instance.swipe);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenAssets[2].transform.position = Vector3.Lerp(hiddenAssets[2].transform.position, new Vector3(-100f, 14f, 0.5f), t / 0.5f);
                    yield return null;
                }
                hiddenAssets[2].transform.position = new Vector3(-100f, 14f, 0.5f);
                AudioManager.instance.PlaySoundFX(AudioManager.instance.swipe);

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    hiddenAssets[3].transform.position = Vector3.Lerp(hiddenAssets[3].transform.position, new Vector3(-39.5f, -20f, 0.5f), t / 0.5f);
                    yield return null;
                }
                hiddenAssets[3].transform.position = new Vector3(-39.5f, -20f, 0.5f);
                
                // Deactivated only after all four have slid out, leaving them hidden as Reset
                // leaves them.
                foreach (GameObject asset in hiddenAssets) asset.SetActive(false);
                endingPlatforms.SetActive(true);
                PlayerController.instance.canControl = true;
                // Control and the camera go back to the player before the zoom-back finishes.
                CameraFollow.instance.target = PlayerController.instance._transform;

                for (float t = 0f; t < 0.5f; t += Time.deltaTime) {

                    Camera.main.orthographicSize = Mathf.Lerp(camEndDistance, camStartDistance, t / 0.5f);
                    yield return null;
                }
                CameraFollow.instance.MakePixelPerfect(CameraFollow.instance.pixelsPU);
                break;
        }
    }
}
