/*
 * Records which checkpoint trigger was touched by writing 1 for an object named "CP1", 2 for "CP2"
 * and 0 for any other name under the "level2CheckPoint" pref. It also switches on the Animator of
 * the assigned checkPoint object when the name matches.
 */
using UnityEngine;

public class CheckPointValueUpdate : MonoBehaviour {
    public GameObject checkPoint;
    public int checkPointValue;
    Animator animator;
	
    void OnTriggerEnter(Collider col)
    {
        // Cleared first so that a trigger with any other name leaves the key at 0.
        PlayerPrefs.SetInt("level2CheckPoint", 0);
        Debug.Log("GO NAME is: " + gameObject.name);
        Debug.Log("checkPointValue: " + checkPointValue);
        if (gameObject.name == "CP1")
        {
            PlayerPrefs.SetInt("level2CheckPoint", 1);
            animator = checkPoint.GetComponent<Animator>();
            animator.enabled = true;
        }
        else if (gameObject.name == "CP2")
        {
            PlayerPrefs.SetInt("level2CheckPoint", 2);
            animator = checkPoint.GetComponent<Animator>();
            animator.enabled = true;
        }
        // Read back from PlayerPrefs, so the inspector value is overwritten by what was just
        // stored.
        checkPointValue = PlayerPrefs.GetInt("level2CheckPoint");
        Debug.Log("checkPointValue: " + checkPointValue);

    }

}
