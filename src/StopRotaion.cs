/*
 * Records the starting world rotation and restores it after each frame's updates, so the object
 * never visibly turns.
 */
using UnityEngine;

public class StopRotaion : MonoBehaviour
{

    private Quaternion iniRot;

    // Use this for initialization
    void Start()
    {
        iniRot = transform.rotation;
    }

    void LateUpdate()
    {
       transform.rotation = iniRot;
    }
}
