/*
 * When a collider named "polySurface22" enters this trigger, the mud object is shown and its y
 * scale grows until it reaches 302.2581. Level 4 then switches from stage 0 to stage 1 and from
 * the joystick control to the rccController object, undoing the start-up state that
 * Level4LoadScript sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SandDropScript : MonoBehaviour
{
    public GameObject[] stageNo;
    public GameObject joyStickControl;
    public GameObject mud;
    public GameObject rccController;
    private bool mudInside = false;
    void OnTriggerEnter(Collider col)
    {
        Debug.Log("Collider Enter");

        Debug.Log("Collider Exit");
        Debug.Log("coll name: " + col.gameObject.name);

        if (col.gameObject.name == "polySurface22")
        {
            mud.SetActive(true);
            mudInside = true;
           
            StartCoroutine(mudInsideStart());
        }


    }
    public EVP.GamePlayController gamePlayController;

    /// <summary>
    /// Every 0.01 seconds the y scale grows by 3.7. Example: from 0, step 81 reaches 299.7 and step
    /// 82 reaches 303.4, which ends the growth.
    /// </summary>
    IEnumerator mudInsideStart()
    {
        yield return new WaitForSeconds(0.01f);
        Debug.Log("mud2.transform.localScale.y: " + mud.transform.localScale.y);
        if (mudInside)
        {

            if (mud.transform.localScale.y < 302.2581)
            {
                Debug.Log("Val1 is: " + mud.transform.localScale.y);
                Debug.Log("Val is: " + (mud.transform.localScale.y - 0.5f));
                mud.transform.localScale = new Vector3(mud.transform.localScale.x, mud.transform.localScale.y + 3.7f, mud.transform.localScale.z);
                StartCoroutine(mudInsideStart());
                // Ending here means the finish check below runs only in the step that finds the
                // scale already at or past the limit.
                yield break;
            }

        }

        if (mudInside)
        {
            if (mud.transform.localScale.y >= 302.2581)
            {
                // After a 0.8 second pause, shows objective 4.2, activates stage 1 with the
                // rccController object, and disables the joystick control and stage 0.
                yield return new WaitForSeconds(0.8f);
                gamePlayController.ObjectiveText(4.2f);
                stageNo[1].SetActive(true);
                joyStickControl.SetActive(false);
                rccController.SetActive(true);
                stageNo[0].SetActive(false);
            }
        }

    }

}
