/*
 * When an object named polySurface22 enters the trigger, shows the mud and grows its y scale by 3
 * every 0.01 s until it reaches 211.4251. After 0.8 s more, it shows the second stage object,
 * hides the first, and swaps the joystick for the other controller.
 */
using UnityEngine;
using System.Collections;

public class SandDropScriptLevel6 : MonoBehaviour
{
    public GameObject[] stageNo;

    public GameObject joyStickControl;

    public GameObject mud;

    public GameObject rccController;

    bool mudInside = false;

    void OnTriggerEnter(Collider col)
    {
        Debug.Log("Collider Enter");
        Debug.Log("Collider Exit");
        Debug.Log("coll name: " + col.gameObject.name);

        if (col.gameObject.name == "polySurface22" )
        {
            mud.SetActive(true);
            mudInside = true;
            StartCoroutine(mudInsideStart());

        }

    }

    IEnumerator mudInsideStart()
    {

        yield return new WaitForSeconds(0.01f);

        Debug.Log("mud2.transform.localScale.y: " + mud.transform.localScale.y);

        if (mudInside)
        {
            // Each growth step starts a new coroutine and exits. From 200, four steps reach 212,
            // passing the limit.
            if (mud.transform.localScale.y < 211.4251)
            {
                Debug.Log("Val1 is: " + mud.transform.localScale.y);
                Debug.Log("Val is: " + (mud.transform.localScale.y - 0.5f));
                mud.transform.localScale = new Vector3(mud.transform.localScale.x, mud.transform.localScale.y + 3f, mud.transform.localScale.z);
                StartCoroutine(mudInsideStart());
                yield break;
            }
        }

        // Only the pass that finds the limit reached gets here, after the growth chain has
        // stopped.
        if (mudInside)
        {
            if (mud.transform.localScale.y >= 211.4251)
            {
                yield return new WaitForSeconds(0.8f);
                stageNo[1].SetActive(true);

                joyStickControl.SetActive(false);
                rccController.SetActive(true);
                stageNo[0].SetActive(false);
            }
        }

    }
}
