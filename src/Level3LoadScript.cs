/*
 * At Start, shows the level 3 objective and enables the mud progress label.
 */
using UnityEngine;

public class Level3LoadScript : MonoBehaviour {

    public GameObject totalMudCompletedLabelObject;
    public EVP.GamePlayController gamePlayController;
    // Use this for initialization
    void Start () {

        gamePlayController.ObjectiveText(3f);
        totalMudCompletedLabelObject.SetActive(true);

	}
}
