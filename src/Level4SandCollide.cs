/*
 * When an object named "Cube" leaves this trigger, it shows mud and starts a coroutine that lowers
 * mud2 step by step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level4SandCollide : MonoBehaviour
{
    public GameObject mud, mud2;
    private bool mudInside = false;
    void OnTriggerEnter(Collider col)
    {
        Debug.Log("Collider Enter");

    }
    void OnTriggerExit(Collider col)
    {
        Debug.Log("Collider Exit");
        Debug.Log("coll name: " + col.gameObject.name);

        if(col.gameObject.name == "Cube")
        {
            mud.SetActive(true);
            mudInside = true;
             StartCoroutine(mudInsideStart());
        }
       
     
    }
     /// <summary>
     /// Every 0.09 seconds, lowers mud2 by 0.09 local units and restarts while its y is above
     /// -1.47. Example: starting from y = 0, the sixteenth step reaches -1.44, which is still above
     /// the limit, so a seventeenth step ends at -1.53 and the chain stops.
     /// </summary>
     IEnumerator mudInsideStart()
        {
    yield return new WaitForSeconds(0.09f);
        Debug.Log("mud2.transform.localPosition.y: " + mud2.transform.localPosition.y);
        if(mudInside)
        {
              if(mud2.transform.localPosition.y > -1.47)
        {
            Debug.Log("Val1 is: " + mud2.transform.localPosition.y);
            Debug.Log("Val is: " + (mud2.transform.localPosition.y - 0.5f));
            mud2.transform.localPosition = new Vector3(mud2.transform.localPosition.x, mud2.transform.localPosition.y - 0.09f, mud2.transform.localPosition.z);
            
            StartCoroutine(mudInsideStart());
        }

        }
      
        }
}
