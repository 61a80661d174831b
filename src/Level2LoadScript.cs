/*
 * At Start, restores the level-2 flow from saved prefs. Stage 1 shows objective 2 and activates
 * the first stage. Stage 2 shows objective 2.2, activates the second stage, moves the parking
 * plane to its second-stage pose and, if a checkpoint was saved, places the player vehicle there.
 * Any other stage value changes nothing.
 */
using UnityEngine;

public class Level2LoadScript : MonoBehaviour {

    public GameObject[] stages;
    public GameObject parkingPlane;
    public GameObject playerVehicle;
    public EVP.GamePlayController gamePlayController;
    // Use this for initialization
    void Start () {

        int levStageNo = PlayerPrefs.GetInt("level2StageNumber");
        Debug.Log("level2StageNumber is: " + levStageNo);

        if (levStageNo == 1)
        {
            gamePlayController.ObjectiveText(2f);
            stages[0].SetActive(true);
        }
        else if(levStageNo == 2)
        {
            gamePlayController.ObjectiveText(2.2f);

            stages[1].SetActive(true);
            
            // Same x, z and rotation that the parking cut-scene gives its trigger when it advances
            // to stage 2.
            parkingPlane.transform.localPosition = new Vector3(-625.63f, 24.23f, 151.29f);
            parkingPlane.transform.localRotation = Quaternion.Euler(new Vector3(179.027f, 96.131f, -1.525879e-05f));

            int cpNo = PlayerPrefs.GetInt("level2CheckPoint");
            Debug.Log("Check Point is: " + cpNo);
            // Checkpoint 0 leaves the vehicle where the scene placed it.
            if (cpNo == 1)
            {
                playerVehicle.transform.localPosition = new Vector3(-445.7473f, 20.2f, 1.55f);
                playerVehicle.transform.localRotation = Quaternion.Euler(new Vector3(-3.126f, -44.756f, 3.094f));
            }
            else if(cpNo == 2)
            {
                playerVehicle.transform.localPosition = new Vector3(-553.56f, 24.23f, 82.58f);
                playerVehicle.transform.localRotation = Quaternion.Euler(new Vector3(-0.636f, -79.72701f, -0.066f));
            }
        }
    }

}
