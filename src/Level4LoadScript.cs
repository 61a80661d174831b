/*
 * Sets up level 4's first stage: it shows objective 4, enables the joystick panel and stage 0, and
 * disables the rccController object and stage 1.
 */
using UnityEngine;

public class Level4LoadScript : MonoBehaviour
{
    public GameObject joyStickPanel;
    public GameObject[] stageNo;
    public GameObject rccController;
    public EVP.GamePlayController gamePlayController;

    void Start()
    {
        gamePlayController.ObjectiveText(4f);
        rccController.SetActive(false);
        joyStickPanel.SetActive(true);
        stageNo[0].SetActive(true);
        stageNo[1].SetActive(false);
    }

}
