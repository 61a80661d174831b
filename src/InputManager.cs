/*
 * Forwards UI button values to the selected entry of Cars. The default index is the level number;
 * level 7 uses 2, or 3 once the saved level-2 stage is 2. selectedCar is public and is switched to
 * 3 by the level-2 parking cut-scene. The reverse button also drives a lights object when car 1 is
 * selected. startRolling scrolls rend1's texture and restarts itself for as long as isRolling is
 * true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EVP;

public class InputManager : MonoBehaviour
{

    public CustomVehicleStandardInput[] Cars;
    public GameObject lights;
    public Renderer rend1;
    public Renderer rend2;

    public Rigidbody car;
    int levelNumber;
    public int selectedCar;
    bool isRolling = false;

    public float scrollSpeed = 2f;

    // Use this for initialization
    void Start()
    {
        levelNumber = PlayerPrefs.GetInt("levelNumber", 1);
        selectedCar = levelNumber;
        Debug.Log("Level no is: " + levelNumber);
        Debug.Log("Selected car is: " + selectedCar);


        int l2SN = PlayerPrefs.GetInt("level2StageNumber");
        Debug.Log("l2SN is: " + l2SN);
        if (levelNumber == 7)
        {
            selectedCar = 2;
            Debug.Log("l2SN is: " + l2SN);
            if (l2SN == 2)
            {
                selectedCar = 3;
            }
        }
    }


    public void inputRace(int a)
    {
        Debug.Log("selectedCar is: "+ selectedCar);
        Cars[selectedCar].racePressed(a);
    }

    public void inputReverse(int a)
    {
        Cars[selectedCar].reversePressed(a);
        // For car 1 the lights follow the reverse button: on for 1, off for any other value.
        if (selectedCar == 1)
        {

            if (a == 1)
            {
                lights.SetActive(true);
            }
            else
            {
                lights.SetActive(false);
            }
        }
    }


    IEnumerator startRolling(int val)
    {
        // The tiny wait only delays the step to a later frame.
        yield return new WaitForSeconds(0.00001f);
        float offset = Time.time * scrollSpeed * val;
        rend1.sharedMaterial.mainTextureOffset = new Vector2(0, offset);

        Debug.Log("Car velocity.x: " + car.velocity.x);
        Debug.Log("Car velocity.y: " + car.velocity.y);
        Debug.Log("Car velocity.z: " + car.velocity.z);
        if (isRolling)
        {
            // Each repeat starts a new coroutine instead of looping, so it stops as soon as
            // isRolling is false when a step runs.
            StartCoroutine(startRolling(val));
        }
    }



    public void inputSteer(int a)
    {
        Cars[selectedCar].steerPressed(a);
    }

    public void handBreakInput(int a)
    {
        Cars[selectedCar].handBreakPressed(a);
    }
}
