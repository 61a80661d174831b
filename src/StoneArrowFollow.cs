/*
 * Shows the level 1 objective at Start and keeps two arrows above the two stones.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class StoneArrowFollow : MonoBehaviour
{

    public GameObject[] stones;
    public GameObject[] arrows;
    public GamePlayController gamePlayController;
    // Use this for initialization
    void Start()
    {
        gamePlayController.ObjectiveText(1f);


    }

    /// <summary>
    /// Runs in LateUpdate so each arrow uses the stone's position after this frame's movement.
    /// </summary>
    void LateUpdate()
    {
        GameObject stone1 = stones[0];
        GameObject stone2 = stones[1];
        
        GameObject arrow1 = arrows[0];
        GameObject arrow2 = arrows[1];


        Vector3 s1 = stone1.transform.localPosition;
        Vector3 s2 = stone2.transform.localPosition;

        // Local positions are copied, so arrows and stones line up only if their parents share a
        // transform. The arrow sits 4.33 units higher.
        arrow1.transform.localPosition = new Vector3(s1.x, s1.y + 4.3261833f, s1.z);
        arrow2.transform.localPosition = new Vector3(s2.x, s2.y + 4.3261833f, s2.z);



    }
}
