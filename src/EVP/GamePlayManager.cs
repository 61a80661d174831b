/*
 * At Start, picks the vehicle tagged "player" for level 1, or "player2" for any other level,
 * including a missing key read as 0. It then makes that vehicle the target of the shared
 * CustomVehicleStandardInput.
 */
using UnityEngine;
namespace EVP
{
    public class GamePlayManager : MonoBehaviour
    {
        public GameObject go;
        public int levelNumber;

        // Use this for initialization
        void Start()
        {

            levelNumber = PlayerPrefs.GetInt("levelNumber");
            Debug.Log("level numbner: " + levelNumber);
            GameObject obj;
            if (levelNumber == 1)
            {
                Debug.Log("enter in 1");
                obj = GameObject.FindWithTag("player");
            }
            else
            {
                Debug.Log("enter in 2");
                obj = GameObject.FindWithTag("player2");
            }

            Debug.Log("enter in 2");

            // Relies on cvsi having been set in Awake, which runs before Start for objects active
            // when the scene loads.
            CustomVehicleStandardInput.cvsi.target = obj.GetComponent<VehicleController>();
        }

    }
}
