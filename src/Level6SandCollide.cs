/*
 * When an object named Cube leaves this trigger, it shows the mud and two cube objects. It then
 * lowers mud2's local y by 0.004 every 0.099 seconds, as long as y is above -0.04.
 */
using UnityEngine;
using System.Collections;

public class Level6SandCollide : MonoBehaviour
{

    public GameObject cube1;

    public GameObject cube2;

    public GameObject mud;

    public GameObject mud2;

    bool mudInside = false;

    void OnTriggerEnter(Collider col)
    {
        Debug.Log("Collider Enter");
    }

    void OnTriggerExit(Collider col)
    {
        Debug.Log("Collider Exit");
        Debug.Log("coll name: " + col.gameObject.name);

        // Matching is on the exact object name, so any other object leaving only logs.
        if (col.gameObject.name=="Cube")
        {
            mud.SetActive(true);
            mudInside = true;
            StartCoroutine(mudInsideStart());

            cube1.SetActive(true);
            cube2.SetActive(true);

        }

    }

    IEnumerator mudInsideStart()
    {

        yield return new WaitForSeconds(0.099f);

        Debug.Log("mud2.transform.localPosition.y: "+mud2.transform.localPosition.y);

        if (mudInside)
        {
            // Each step schedules the next as a new coroutine. Starting from y -0.03, three steps
            // reach -0.042, which ends the chain.
            if (mud2.transform.localPosition.y > -0.04)
            {
                Debug.Log("Val1 is: " + mud2.transform.localPosition.y);
                Debug.Log("Val is: " + (mud2.transform.localPosition.y-0.5f));
                mud2.transform.localPosition = new Vector3(mud2.transform.localPosition.x, mud2.transform.localPosition.y - 0.004f, mud2.transform.localPosition.z);
                StartCoroutine(mudInsideStart());

            }
        }

    }
}
