/*
 * Shrinks a mud patch step by step while this object's trigger stays on it, and counts cleared
 * patches toward finishing the level. OnTriggerEnter picks the patch index from the collider name
 * and starts updateSand, which restarts itself every 0.1 seconds until OnTriggerExit stops it.
 * Scaling needs both isCollide and mudZone, and these two flags are set by different sets of
 * collider names.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using UnityEngine.Advertisements;

public class SandColliderDetection : MonoBehaviour 
{
    public Text mudClearText;

    /// <summary>
    /// Indexed 0 to 2 by indexNo, like arrows; each entry's local scale is what updateSand shrinks.
    /// </summary>
    public GameObject[] mudParent;    

    /// <summary>
    /// Only entries 0 and 1 are used: 0 is hidden and 1 shown once count reaches 3.
    /// </summary>
    public GameObject[] stages;

    public GameObject[] arrows;

    public GameObject levelCompletePanel;

	public Rigidbody rigidBody;

    private bool isCollide;

    private bool mudZone;

    private string collidedMudName;

    private bool mud1Complete;

    private bool mud2Complete;

    private bool mud3Complete;


    /// <summary>
    /// Cleared patches; the three completion flags let each patch add only once, so this stops at
    /// 3.
    /// </summary>
    private int count;

    private int indexNo;

    private IEnumerator sandRoutine;

    IEnumerator updateSand()
    {
        // The patch this step started on, even if another trigger changes indexNo during the wait.
        int indexNo = this.indexNo;

        mudClearText.text = count + "/3";

        float x = mudParent[indexNo].transform.localScale.x;

        float y = mudParent[indexNo].transform.localScale.y;

        float z = mudParent[indexNo].transform.localScale.z;

        float val = 0.08f;

        y += 0.09f;
        
        // Each step makes the patch 0.08 narrower and 0.09 taller; from x 0.5 the steps apply
        // 0.42, 0.34, 0.26, 0.18 and 0.10, then the computed 0.02 falls below the threshold and
        // clears the patch.
        x -= val;

        yield return new WaitForSeconds(0.1f);

		// The new scale is applied only above the threshold, so the patch never shrinks past it;
		// leaving the mud zone ends the chain without clearing.
		if (x > 0.08000066f && isCollide && mudZone)
        {
            Debug.Log("Mud Colliding");

            mudParent[indexNo].transform.localScale = new Vector3(x, y, z);

            StartCoroutine(sandRoutine = updateSand());
        }
		else if (x < 0.08000066f && isCollide)
        {
            Debug.Log("Enter in first");

            Debug.Log("indexNo is: " + indexNo);

            Debug.Log("count is: " + count);

            if (indexNo == 0 && !mud1Complete)
            {
                arrows[0].SetActive(false);

                mud1Complete = true;

                count += 1;

            }
            else if (indexNo == 1 && !mud2Complete)
            {
                arrows[1].SetActive(false);

                mud2Complete = true;

                count += 1;
            }
            else if (indexNo == 2 && !mud3Complete)
            {
                arrows[2].SetActive(false);

                mud3Complete = true;

                count += 1;
            }

            mudClearText.text = count + "/3";

            if (count == 3)
            {
                stages[0].SetActive(false);

                stages[1].SetActive(true);                

                StartCoroutine(activeCompleteLevelPanel());
            }                
        }
    }

    IEnumerator activeCompleteLevelPanel()
    {
		// Physics stops at once; the panel appears only after the wait.
		rigidBody.isKinematic = true;

        yield return new WaitForSeconds(7);

        levelCompletePanel.SetActive(true);
    }
   
    void OnTriggerEnter(Collider col)
    {
        collidedMudName = col.gameObject.name;
        
        if (col.gameObject.name == "road mud1" || col.gameObject.name == "road mud2" || col.gameObject.name == "road mud3")
        {
            mudZone = true;
        }

        if (collidedMudName == "road mud - 01")
        {
            indexNo = 0;
        }
        else if (collidedMudName == "road mud - 02")
        {
            indexNo = 1;
        }
        else if (collidedMudName == "road mud - 03")
        {
            indexNo = 2;
        }

        
        // After all three patches, any trigger entry starts the panel routine instead of a sand
        // step.
        if(count == 3)
        {
            StartCoroutine(activeCompleteLevelPanel());
        }
        // A patch starts a step, and so does any trigger entered while on a patch; the step
        // running before is stopped, so one chain runs.
        else if (isCollide || collidedMudName == "road mud - 01" || collidedMudName == "road mud - 02" || collidedMudName == "road mud - 03")
        {
            isCollide = true;            

            if (sandRoutine != null)
                StopCoroutine(sandRoutine);
            StartCoroutine(sandRoutine = updateSand());
        }
    }
    void OnTriggerExit(Collider col)
    {
        // Only the mud-zone names clear mudZone, but any exit clears isCollide and stops the
        // running step.
        if (col.gameObject.name == "road mud1" || col.gameObject.name == "road mud2" || col.gameObject.name == "road mud3")
        {
            mudZone = false;
        }

        if (count == 3)
        {
            StartCoroutine(activeCompleteLevelPanel());
        }

        isCollide = false;

        if (sandRoutine != null)
            StopCoroutine(sandRoutine);
    }
}
