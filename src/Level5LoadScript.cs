/*
 * Reads the saved "level5StageNumber" to pick which level-5 stage to enable. A missing key reads
 * as 0, so no stage is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level5LoadScript : MonoBehaviour
{
    public GameObject[] stages;
    public GameObject parkingPlane;
    public GameObject totalMudCompleted;
    public EVP.GamePlayController gamePlayController;

    private void Start()
    {
       gamePlayController.ObjectiveText(5f);
        int val = PlayerPrefs.GetInt("level5StageNumber");
        Debug.Log("level5StageNumber is: " + val);
        if(val == 1)
        {
            stages[0].SetActive(true);
        }
        else if(val == 2)
        {
             // Stage 2 puts the parking plane at the same pose that Level5ParkingScript gives it
             // after stage 1.
             stages[1].SetActive(true);
            parkingPlane.transform.localPosition = new Vector3(-917.9f, 19.33f, -43.1f);
        parkingPlane.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        }
        else if(val == 3)
        {
            stages[2].SetActive(true);
           parkingPlane.SetActive(false);
          activeMudCompleteLable(true);
        }
    }
    /// <summary>
    /// Shows the mud-count label and resets its text to "0/4". The text component is found through
    /// the first child of the first child.
    /// </summary>
    public void activeMudCompleteLable(bool active)
    {
        totalMudCompleted.SetActive(active);
        totalMudCompleted.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "0/4";
        
    }

}
