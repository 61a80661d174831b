/*
 * Tracks how many of four mud patches the attached object has cleared by staying inside each
 * patch's trigger. OnTriggerEnter maps the patch's name to an index and starts updateSand.
 * updateSand nudges that patch upward every 0.1 seconds until it reaches its height limit, then
 * marks it done and updates the "n/4" text. OnTriggerExit clears the shared index and collision
 * flag, which ends the chain. When all four are done, activeCompleteLevelPanel swaps cameras and
 * shows the completion panel after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level5SandRollerScript : MonoBehaviour
{
    public Text mudClearText;
    public GameObject[] mudParent;
    public GameObject[] arrows;
    public GameObject[] camera;
    public GameObject levelCompletePanel;

    private bool mudInside;
    private string collidedMudName;
    /// <summary>
    /// True only between entering a recognised patch and leaving any trigger; each step checks it
    /// after its wait.
    /// </summary>
    private bool isCollide;
    private bool mudZone;
    private int indexNo;
    private int count = 0;
    private bool mud1Complete;
    private bool mud2Complete;
    private bool mud3Complete;
    private bool mud4Complete;
    /// <summary>
    /// Holds the most recently started step, so OnTriggerExit can stop the pending one.
    /// </summary>
    private IEnumerator sandRoutine;

    IEnumerator updateSand()
    {
        // The patch this step started on, even if another trigger changes indexNo during the wait.
        int indexNo = this.indexNo;
        mudClearText.text = count + "/4";
        if (indexNo != -1)
        {
            float X_Value = mudParent[indexNo].transform.localPosition.x;
            float Y_Value = mudParent[indexNo].transform.localPosition.y;
            float Z_Value = mudParent[indexNo].transform.localPosition.z;
            // Starting from 0, the 36th step leaves the patch at 0.0072; the 37th computes 0.0074,
            // which is not applied, so that step counts the patch as done after about 3.7 seconds
            // of contact.
            Y_Value = Y_Value + 0.0002f;

            yield return new WaitForSeconds(0.1f);

            // The patch only counts as done if contact is still held after the wait.
            if (Y_Value < 0.0073 && isCollide)
            {
                Debug.Log("Mud Colliding");
                mudParent[indexNo].transform.localPosition = new Vector3(X_Value, Y_Value, Z_Value);
                // Each step starts the next coroutine itself rather than looping, so the chain
                // ends when isCollide goes false or the trigger is left.
                StartCoroutine(sandRoutine = updateSand());
            }
            else if (isCollide)
            {
                Debug.Log("Enter in first");
                Debug.Log("indexNo is: " + indexNo);
                Debug.Log("count is: " + count);
                // The per-patch flags keep a patch from being counted twice when it is re-entered
                // after finishing.
                if ((indexNo == 0) && !mud1Complete)
                {
                    arrows[0].SetActive(false);
                    mud1Complete = true;
                    count = count + 1;
                }
                else if ((indexNo == 1) && !mud2Complete)
                {
                    arrows[1].SetActive(false);
                    mud2Complete = true;
                    count = count + 1;
                }
                else if ((indexNo == 2) && !mud3Complete)
                {
                    arrows[2].SetActive(false);
                    mud3Complete = true;
                    count = count + 1;
                }
                else if ((indexNo == 3) && !mud4Complete)
                {
                    arrows[3].SetActive(false);
                    mud4Complete = true;
                    count = count + 1;
                }
                mudClearText.text = count + "/4";
                if (count == 4)
                {
                    camera[0].SetActive(false);
                    camera[1].SetActive(true);
                    StartCoroutine(activeCompleteLevelPanel());
                }
            }
        }
    }

    /// <summary>
    /// OnTriggerEnter is called when the Collider col enters the trigger.
    /// </summary>
    /// <param name="col">The other Collider involved in this collision.</param>
    void OnTriggerEnter(Collider col)
    {
        Debug.Log("Collision");
        Debug.Log("count is: " + count);
        collidedMudName = col.gameObject.name;

        if (count == 4)
            StartCoroutine(activeCompleteLevelPanel());
        else
        {
            // Reset first so a trigger with any other name leaves the index at -1 and starts no
            // step.
            indexNo = -1;
            if (collidedMudName == "road mud - 01")
                indexNo = 0;
            else if (collidedMudName == "road mud - 02")
                indexNo = 1;
            else if (collidedMudName == "road mud - 03")
                indexNo = 2;
            else if (collidedMudName == "road mud - 04")
                indexNo = 3;

            if (indexNo == 0 || indexNo == 1 || indexNo == 2 || indexNo == 3)
            {
                isCollide = true;
                StartCoroutine(sandRoutine = updateSand());
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Any later step sees -1 here and skips its work.
        indexNo = -1;
        if (count == 4)
            StartCoroutine(activeCompleteLevelPanel());
        isCollide = false;
        if (sandRoutine != null)
            StopCoroutine(sandRoutine);
    }

    IEnumerator activeCompleteLevelPanel()
    {
        yield return new WaitForSeconds(7);
        PlayerPrefs.SetInt("level5StageNumber", 0);
        levelCompletePanel.SetActive(true);
        // The near-zero time scale all but halts gameplay, including scaled waits, while the panel
        // stays shown.
        Time.timeScale = 0.00001f;
    }
}
