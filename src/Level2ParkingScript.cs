/*
 * A trigger zone that fills a radial image while something stays inside it and, once the image is
 * full, advances level 2. From stage 1 it runs a cut-scene that swaps objects, moves this zone,
 * saves stage 2 and switches input to car 3. From stage 2 it shows the completion panel and clears
 * the level-2 keys. OnTriggerEnter and OnTriggerExit set showParking, and each fill step checks
 * it. The stage is read once on entry and carried through the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level2ParkingScript : MonoBehaviour {
    public Image parkingImage;
    public GameObject completeLevelPanelCanvas1;
    public GameObject completeLevelPanelCanvas2;
    public GameObject game;
    public GameObject[] gameObjects;
    public GameObject canvases;
    bool showParking;
    float parkingFilledValue;
    public EVP.GamePlayController gamePlayController;


    IEnumerator showParkingImage(int stageNo)
    {
        parkingImage.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.03f);

        // Adds 0.01 every 0.03 s, so a full fill takes about 100 steps, roughly 3 s. Each step
        // starts a fresh coroutine.
        if(showParking && parkingImage.fillAmount < 1f)
        {
            parkingImage.fillAmount += 0.01f;
            StartCoroutine(showParkingImage(stageNo));
        }
        else if(showParking && parkingImage.fillAmount ==  1f)
        {
            yield return new WaitForSeconds(0.1f);
            if (stageNo == 1)
            {
                StartCoroutine(ShowFirstStageCutScene());
            }
            else if(stageNo == 2)
            {
                Debug.Log("Level Complete");
                yield return new WaitForSeconds(0.1f);
                parkingImage.fillAmount = 0f;
                parkingImage.gameObject.SetActive(false);
                completeLevelPanelCanvas2.SetActive(true);
                // Both keys are zeroed so the next visit to level 2 starts from scratch.
                PlayerPrefs.SetInt("level2StageNumber", 0);
                PlayerPrefs.SetInt("level2CheckPoint", 0);
            }
        }
        // Leaving the zone resets the fill, so parking must restart from empty.
        if (!showParking)
        {
            parkingImage.fillAmount = 0f;
        }
    }


    void OnTriggerEnter(Collider collision)
    {
        Debug.Log("Enter in colltion");
        int stageNo = PlayerPrefs.GetInt("level2StageNumber");
        Debug.Log("Stage No is: " + stageNo);
        
        showParking = true;
        StartCoroutine(showParkingImage(stageNo));
    }

    void OnTriggerExit(Collider collision)
    {
        showParking = false;
    }

    IEnumerator ShowFirstStageCutScene()
    {
        var inputManager = game.GetComponent<InputManager>();
        // Holds the handbrake for 3 s before the swap, then releases it.
        inputManager.handBreakInput(1);

        yield return new WaitForSeconds(3f);
        inputManager.handBreakInput(0);
        parkingImage.fillAmount = 0f;
        parkingImage.gameObject.SetActive(false);
        gameObjects[0].SetActive(false);
        // gameObjects[1] is shown for 7 s, then replaced by gameObjects[2].
        gameObjects[1].SetActive(true);

        yield return new WaitForSeconds(7f);
        gameObjects[1].SetActive(false);
        // Moves this trigger to the stage-2 parking spot so the next entry completes the level.
        this.transform.localPosition = new Vector3(-625.63f, 25.2f, 151.29f);
        this.transform.localRotation = Quaternion.Euler(new Vector3(179.027f, 96.131f, -1.525879e-05f));
        gamePlayController.ObjectiveText(2.2f);
        gameObjects[2].SetActive(true);
        // Saved so that a reload lands in stage 2.
        PlayerPrefs.SetInt("level2StageNumber", 2);

        // Matches the index InputManager picks for level 7 at stage 2.
        inputManager.selectedCar = 3;
        canvases.transform.GetChild(0).gameObject.SetActive(true);
        canvases.transform.GetChild(1).gameObject.SetActive(false);

        Debug.Log("Time is3: " + Time.time);
    }

}
