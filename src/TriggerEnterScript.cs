/*
 * Exposes a target object field and declares an empty trigger-enter handler.
 */
using UnityEngine;

public class TriggerEnterScript : MonoBehaviour
{

    public GameObject target;

    void OnTriggerEnter(Collider col)
    {
    }
}
