/*
 * Sets the starting state when the scene loads: the controller is off, the joystick panel is shown
 * and stage one is active.
 */
using UnityEngine;

public class Level6LoadScript : MonoBehaviour
{
    public GameObject joyStickPanel;
    public GameObject[] stageNo;
    public GameObject rccController;
    // Use this for initialization
    void Start()
    {
        rccController.SetActive(false);

        joyStickPanel.SetActive(true);
        stageNo[0].SetActive(true);
        stageNo[1].SetActive(false);
    }
}
