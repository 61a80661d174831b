/*
 * Forwards UI button values to one entry of Cars. The entry is chosen at Start as the level
 * number, or as index 3 when the level is 2 and the saved level-2 stage is 2.
 */
using UnityEngine;
using EVP;

public class HidrolicInputManager : MonoBehaviour
{

    public CustomVehicleStandardInput[] Cars;

    int levelNumber;
    public int selectedCar;

    // Use this for initialization
    void Start()
    {
        levelNumber = PlayerPrefs.GetInt("levelNumber", 1);
        // The level number is used directly as the index, so level 1 drives Cars[1] and Cars must
        // have at least levelNumber + 1 entries.
        selectedCar = levelNumber;
        Debug.Log("Level no is: " + levelNumber);
        Debug.Log("Selected car is: " + selectedCar);


        int l2SN = PlayerPrefs.GetInt("level2StageNumber");
        Debug.Log("l2SN is: "+ l2SN);
        if (levelNumber == 2)
        {
            Debug.Log("l2SN is: " + l2SN);
            if (l2SN == 2)
            {
                selectedCar = 3;
            }
        }
    }

    /// <summary>
    /// Each handler passes the value on unchanged to the selected car, which applies it in its next
    /// FixedUpdate.
    /// </summary>
    public void inputRace(int a)
    {
        Debug.Log("selectedCar is: " + selectedCar);
        Cars[selectedCar].racePressed(a);
    }

    public void inputReverse(int a)
    {
        Cars[selectedCar].reversePressed(a);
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
