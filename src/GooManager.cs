/*
 * Raises and lowers a goo surface according to how many switches are pressed. ChangeGooLevel
 * stores the count and starts a delayed MoveGoo coroutine, which sets the speed and turns movement
 * on. Update then moves the goo each unpaused frame toward a target height chosen by that count,
 * and stops at that height. At four switches, the moving platforms are also disabled and a hidden
 * platform slides up. Reset stops pending coroutines and restores every start position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooManager : MonoBehaviour
{
    #region PUBLIC_VARS

    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one the static field points to.
    /// </summary>
    public static GooManager instance;
    public Switch[] switches;
    public Transform goo; // the goo that rises and sinks
    public GameObject[] movingPlatforms; // all moving platforms that might fall
    public Transform hiddenPlatform;
    public GameObject hiddenMushroom;
    #endregion
    #region PRIVATE_VARS
    /// <summary>
    /// Set by MoveGoo after its delay; cleared by Update once the target height is reached, and by
    /// Reset.
    /// </summary>
    private bool canMoveGoo; // used to trigger the goo movement
    private int switchCount; // number of switches pressed
    private float speed = 1f; // speed of goo

    #endregion
    #region DEFAULT_UNITY_METHODS
    // Awake is called when the script instance is being loaded.
    void Awake() {
        instance = this;
        Reset();
    }
    #endregion
    #region CUSTOM_METHODS
    public void Reset() {
        // Pending goo moves and the platform swap belong to the run that ended.
        StopAllCoroutines();
        foreach(var _switch in switches) {
            _switch.Reset();
        }
        canMoveGoo = false;
        hiddenPlatform.position = new Vector3(hiddenPlatform.position.x, -18f,hiddenPlatform.position.z);
        foreach(GameObject go in movingPlatforms) {
            go.SetActive(true);
        }
        goo.position = new Vector3(goo.position.x, -14f, goo.position.z);
        hiddenMushroom.SetActive(false);
    }
    /// <summary>
    /// Change goo speed and moves depending on switch count
    /// </summary>
    public void ChangeGooLevel(int count)
    {
        // Any count outside 1 to 4 is still stored but starts nothing, and Update has no matching
        // case, so the goo stays put.
        switchCount = count;

        switch (switchCount)
        {
            case 1:
                // For example, with one switch the goo waits 2 seconds, then rises at 2 units per
                // second from -14 to -8, which takes about 3 seconds.
                StartCoroutine(MoveGoo(2f, 2f));
                break;
            case 2:
                StartCoroutine(MoveGoo(0f, 2f));
                break;
            case 3:
                StartCoroutine(MoveGoo(0f, 2f));
                break;
            case 4:
                StartCoroutine(EnableHidden());
                // EnableHidden starts at once, while the goo waits 9 seconds before rising to 7.
                StartCoroutine(MoveGoo(9f, 2f));
                break;
        }
    }
    /// <summary>
    /// Move goo after a delay.
    /// </summary>
    IEnumerator MoveGoo(float delay, float gooSpeed)
    {
        yield return new WaitForSeconds(delay);
        speed = gooSpeed;
        canMoveGoo = true;
    }
    #endregion
    void Update()
    {
        // The game's pause flag is read from GameManager.instance each frame.
        if (!GameManager.instance.paused && canMoveGoo) // Move goo only if game is not paused
        {
            switch (switchCount)
            {
                case 1:
                    // The height is checked before the step, so the last step can carry the goo
                    // slightly past -8.
                    if (goo.position.y < -8) {
                        goo.Translate(Vector3.up * Time.deltaTime * speed);
                    }
                    else {
                        canMoveGoo = false;
                    }
                    break;
                case 2:
                    if (goo.position.y > -23) {
                        goo.Translate(Vector3.down * Time.deltaTime * speed);
                    }
                    else
                    {
                        canMoveGoo = false;
                    }
                    break;
                case 3:
                    if (goo.position.y > -27)
                    {
                        goo.Translate(Vector3.down * Time.deltaTime * speed);
                    }
                    else
                    {
                        canMoveGoo = false;
                    }
                    break;
                case 4:
                    if (goo.position.y < 7)
                    {
                        goo.Translate(Vector3.up * Time.deltaTime * speed);
                    }
                    else
                    {
                        canMoveGoo = false;
                    }
                    break;
            }
        }
    }

    IEnumerator EnableHidden()
    {
        foreach(GameObject moving in movingPlatforms) {
            moving.SetActive(false);
        }
        // Each frame lerps from the current position by a growing t, so the platform closes in on
        // -16 over about one second.
        for (float t = 0f; t < 1f; t += Time.deltaTime) {
            hiddenPlatform.position = Vector3.Lerp(hiddenPlatform.position, new Vector3(hiddenPlatform.position.x, -16f,hiddenPlatform.position.z),t);
            yield return null;
        }
        // Snaps to exactly -16 because the loop can stop just short of it.
        hiddenPlatform.position = new Vector3(hiddenPlatform.position.x, -16f, hiddenPlatform.position.z);
        hiddenMushroom.SetActive(true);
    }
}
