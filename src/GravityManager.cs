/*
 * Flips the player's gravity on a repeating four-second cycle that advances only while the static
 * canCount is true. A clock tick plays once at each of 1, 2 and 3 seconds. At 4 seconds the
 * player's maxFallSpeed sign is inverted, the character model is turned upside down or back, and
 * the timer restarts.
 */
using UnityEngine;
using System.Collections;

public class GravityManager : MonoBehaviour {

    public static bool canCount = true;

    private float timer;
    /// <summary>
    /// Toggled at the start of each Rotate, so consecutive flips alternate direction.
    /// </summary>
    private int location = 0; //0 = bot, 1 = top

    bool canPlay1 = true;
    bool canPlay2 = true;
    bool canPlay3 = true;

    void Update() {
        if (canCount) {
            timer += Time.deltaTime;
        }

        // Once the timer wraps below 1, all three tick flags are re-armed, giving three ticks per
        // cycle.
        if (timer < 1) {
            canPlay1 = true;
            canPlay2 = true;
            canPlay3 = true;
        }

        if (timer >= 1 && canPlay1) {
            if(AudioManager.instance!=null)
                AudioManager.instance.PlaySoundFX(AudioManager.instance.clockTick);
            canPlay1 = false;
        }

        if (timer >= 2 && canPlay2) {
            if (AudioManager.instance != null)
                AudioManager.instance.PlaySoundFX(AudioManager.instance.clockTick);
            canPlay2 = false;
        }

        if (timer >= 3 && canPlay3) {
            if (AudioManager.instance != null)
                AudioManager.instance.PlaySoundFX(AudioManager.instance.clockTick);
            canPlay3 = false;
        }

        if (timer >= 4) {
            //get reference to lion pig
            PlayerController.instance.maxFallSpeed *= -1;
            StartCoroutine(Rotate(PlayerController.instance.animator.transform));  
            timer = 0;
        }
    }

    /// <summary>
    /// Moving to 1 rotates 180 about x and lowers the model from 0.38 to -0.38 over half a second;
    /// moving to 0 reverses both. Each path ends with an exact snap.
    /// </summary>
    IEnumerator Rotate(Transform lionpig) {
        if (location == 0) location = 1;
        else location = 0;

        if (location == 0) {
            for (float t = 0; t < 0.5f; t += Time.deltaTime) {
                lionpig.localRotation = Quaternion.Lerp(Quaternion.Euler(180, 0, 0), Quaternion.Euler(Vector3.zero), t / 0.5f);
                lionpig.localPosition = Vector3.Lerp(new Vector3(0, -0.38f, 0), new Vector3(0, 0.38f, 0), t / 0.5f); 
                yield return null;
            }
            lionpig.localRotation = Quaternion.Euler(Vector3.zero);
            lionpig.localPosition = new Vector3(0, 0.38f, 0);
        }
        else {
            for (float t = 0; t < 0.5f; t += Time.deltaTime) {
                lionpig.localRotation = Quaternion.Lerp(Quaternion.Euler(Vector3.zero), Quaternion.Euler(180, 0, 0), t / 0.5f);
                lionpig.localPosition = Vector3.Lerp(new Vector3(0, 0.38f, 0), new Vector3(0, -0.38f, 0), t / 0.5f); 
                yield return null;
            }
            lionpig.localRotation = Quaternion.Euler(180, 0, 0);
            lionpig.localPosition = new Vector3(0, -0.38f, 0);
        }
    }
}
