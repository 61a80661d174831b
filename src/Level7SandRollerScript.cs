/*
 * Counts six mud patches flattened by a roller. Entering a roadmud_n trigger starts updateSand,
 * which lowers patch n by 0.0001 every 0.04 s while the roller stays inside. When the patch
 * reaches -0.00237 it is marked done once, and the count, shown as n/6, goes up. At six the
 * cameras swap, the vehicle freezes, and activeCompleteLevelPanel shows the panel and an
 * interstitial after 5 s. Leaving a trigger stops the running step through sandRoutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Level7SandRollerScript : MonoBehaviour
{

    public Text mudClearText;

    public GameObject[] mudParent;

    public GameObject[] arrows;

    public GameObject[] camera;

    public GameObject levelCompletePanel;

    public Rigidbody vehicle;

    string collidedMudName;
    bool isCollide;
    bool mudZone = false;
    /// <summary>
    /// -1 means the last trigger entered was not a mud patch.
    /// </summary>
    int indexNo = -1;
    int count = 0;
    /// <summary>
    /// Holds the most recently started updateSand step so OnTriggerExit can stop it. Each step
    /// replaces it with the next one.
    /// </summary>
    IEnumerator sandRoutine;
    bool levelCompleteShow = false;


    /// <summary>
    /// Per-patch done flags, so a finished patch never adds to count twice.
    /// </summary>
    bool mud1Complete = false;
    bool mud2Complete = false;
    bool mud3Complete = false;
    bool mud4Complete = false;
    bool mud5Complete = false;
    bool mud6Complete = false;


    IEnumerator updateSand(int index)
    {
        mudClearText.text = count.ToString() + "/6";
        if (index != -1)
        {
            // The position is read before the wait, so each step lowers the height read 0.04 s
            // earlier.
            float x = mudParent[index].transform.localPosition.x;
            float y = mudParent[index].transform.localPosition.y;
            float z = mudParent[index].transform.localPosition.z;

            y = y - 0.0001f;

            yield return new WaitForSeconds(0.04f);

            // Starting from y 0, 23 steps lower the patch. The 24th computes -0.0024, fails the
            // test, and marks the patch done without moving it.
            if (y > -0.00237 && isCollide)
            {
                Debug.Log("Mud Colliding");
                Debug.Log("indexNo is: " + index);
                mudParent[index].transform.localPosition = new Vector3(x, y, z);
                StartCoroutine(sandRoutine = updateSand(index));

            }
            else if (isCollide)
            {
                Debug.Log("Enter in first");
                Debug.Log("indexNo is: " + index);
                Debug.Log("count is: " + count);
                if (index == 0 && mud1Complete==false)
                {
                    mud1Complete = true;
                    count = count + 1;
                }
                else if (index == 1 && mud2Complete==false)
                {
                    mud2Complete = true;
                    count = count + 1;
                }
                else if (index == 2 && mud3Complete==false)
                {
                    mud3Complete = true;
                    count = count + 1;
                }
                else if (index == 3 && mud4Complete==false)
                {
                    mud4Complete = true;
                    count = count + 1;
                }
                else if (index == 4 && mud5Complete==false)
                {
                    mud5Complete = true;
                    count = count + 1;
                }
                else if (index == 5 && mud6Complete==false)
                {
                    mud6Complete = true;
                    count = count + 1;
                }
                mudClearText.text = count.ToString() + "/6";

                // Reaching six may start the complete coroutine again from the trigger handlers; only
                // its first run shows the panel and an interstitial.
                if (count == 6)
                {
                    camera[0].SetActive(false);
                    camera[1].SetActive(true);
                    vehicle.isKinematic = true;
                    StartCoroutine(activeCompleteLevelPanel());
                }
            }
        }

    }


    void OnTriggerEnter(Collider col)
    {
        Debug.Log("Collision");
        Debug.Log("count is: " + count);
        collidedMudName = col.gameObject.name;
        if (count == 6)
        {
            camera[0].SetActive(false);
            camera[1].SetActive(true);
            vehicle.isKinematic = true;
            StartCoroutine(activeCompleteLevelPanel());
        }
        else
        {
            indexNo = -1;
            // Only roadmud_0 to roadmud_5 are patches; any other name leaves indexNo at -1 and
            // starts nothing.
            if (collidedMudName == "roadmud_0" || collidedMudName == "roadmud_1" || collidedMudName == "roadmud_2" || collidedMudName == "roadmud_3"
            || collidedMudName == "roadmud_4" || collidedMudName == "roadmud_5")
            {
                indexNo = System.Convert.ToInt32(collidedMudName.Split('_')[1]);
            }

            if (indexNo != -1)
            {
                isCollide = true;
                StartCoroutine(sandRoutine = updateSand(indexNo));
            }
        }

    }
    /// <summary>
    /// Waits 5 s before the ad, the screen log and the panel.
    /// </summary>
    IEnumerator activeCompleteLevelPanel()
    {
        if (levelCompleteShow)
            yield break;
        levelCompleteShow = true;
        yield return new WaitForSeconds(5f);
        ConsoliAds.Instance.ShowInterstitial(2);
        ConsoliAds.Instance.LogScreen("level win...");
        levelCompletePanel.SetActive(true);
    }


    void OnTriggerExit(Collider col)
    {
        // The completion check is repeated on exit, so a roller already at six also finishes when
        // it leaves a trigger.
        if (count == 6)
        {
            camera[0].SetActive(false);
            camera[1].SetActive(true);
            vehicle.isKinematic = true;
            StartCoroutine(activeCompleteLevelPanel());
        }

        // Clearing isCollide also makes any step still waiting fail both branches and end, even
        // without StopCoroutine.
        isCollide = false;
        if (sandRoutine != null)
            StopCoroutine(sandRoutine);
    }
}
