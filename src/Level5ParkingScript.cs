/*
 * Runs the level-5 parking zone: while a collider stays inside the trigger, a UI fill image grows,
 * and a full fill advances the stage saved in "level5StageNumber". After stage 1 it plays a timed
 * swap of gameObjects 0 to 1 to 2, moves this zone and saves stage 2. After stage 2 it hides
 * gameObjects 2, shows 3 and the mud label, disables itself and saves stage 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level5ParkingScript : MonoBehaviour
{
    public Image parkingImage;
    public GameObject completeLevelPanelCanvas;
    public GameObject[] gameObjects;
    private bool showParking = false;
    private float parkingFilledValue = 0f;
    public GameObject totalMudRollCompletedText;
    public EVP.GamePlayController gamePlayController;
    /// <summary>
    /// Each run waits 0.025 seconds and adds 0.01 to the fill, so filling from 0 takes about 100
    /// steps, or 2.5 seconds.
    /// </summary>
    IEnumerator showParkingImage(int stageNo)
    {
        parkingImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.025f);
        if (showParking && parkingImage.fillAmount < 1f)
        {
            parkingImage.fillAmount += 0.01f;
            StartCoroutine(showParkingImage(stageNo));
        }
        else if (showParking && parkingImage.fillAmount == 1f)
        {
            yield return new WaitForSeconds(0.1f);
            if (stageNo == 1)
            {
                StartCoroutine(ShowFirstStageCutScene());
            }
            else if (stageNo == 2)
            {
                Debug.Log("Level Complete");
                yield return new WaitForSeconds(0.1f);
                parkingImage.fillAmount = 0f;
                parkingImage.gameObject.SetActive(false);
                gameObjects[2].SetActive(false);
                gamePlayController.ObjectiveText(5.3f);
                gameObjects[3].SetActive(true);
                totalMudRollCompletedText.SetActive(true);
                this.gameObject.SetActive(false);
                 PlayerPrefs.SetInt("level5StageNumber",3);

            }
        }
        // After OnTriggerExit clears showParking, the next step empties the fill and does not
        // restart, so parking has to start over.
        if (!showParking)
        {
            parkingImage.fillAmount = 0f;
        }

    }
    /// <summary>
    /// The stage number is read on each entry and passed to the fill chain, which uses it once the
    /// fill is full.
    /// </summary>
    private void OnTriggerEnter(Collider collision)
    {
        Debug.Log("Enter in colltion");

        int val = PlayerPrefs.GetInt("level5StageNumber");
        Debug.Log("Stage No is: " + val);
               showParking = true;
                StartCoroutine(showParkingImage(val));

    }
    private void OnTriggerExit(Collider collision)
    {
        showParking = false;
    }
    /// <summary>
    /// After a 3 second pause, hides the fill image, moves this zone to the stage-2 pose and swaps
    /// gameObjects 0 for 1. Seven seconds later it swaps 1 for 2 and saves stage 2.
    /// </summary>
    IEnumerator ShowFirstStageCutScene()
    {
        yield return new WaitForSeconds(3f);
        gamePlayController.ObjectiveText(5.2f);
        parkingImage.fillAmount = 0f;
        parkingImage.gameObject.SetActive(false);
        gameObjects[0].SetActive(false);
        gameObjects[1].SetActive(true);
        transform.localPosition = new Vector3(-917.9f, 19.33f, -43.1f);
        transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
        yield return new WaitForSeconds(7f);
        gameObjects[1].SetActive(false);
        gameObjects[2].SetActive(true);
        PlayerPrefs.SetInt("level5StageNumber",2);
        Debug.Log("Time is3: " + Time.time);

    }
}
