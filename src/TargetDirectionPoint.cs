/*
 * Turns this object toward target each frame by at most speed radians per second.
 */
using UnityEngine;

public class TargetDirectionPoint : MonoBehaviour
{
    public Transform target;
    public float speed;

    void LateUpdate()
    {
        Vector3 direction = target.position - transform.position;
        // E.g. speed 2 at 60 fps turns at most about 0.033 rad per frame. A magnitude delta of 0
        // keeps the unit length of forward.
        float singleStep = speed * Time.deltaTime;
        Vector3 newDirection = Vector3.RotateTowards(transform.forward, direction, singleStep, 0.0f);
        Debug.DrawRay(transform.position, newDirection, Color.red);
        transform.rotation = Quaternion.LookRotation(newDirection);
    }
}
