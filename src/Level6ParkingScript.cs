/*
 * Runs a vehicle's park-and-unload sequence. Entering one of three parking planes fills a progress
 * image, and a full image hides that plane, switches to the unload camera and freezes the
 * rigidbody. unloadMud then shrinks the container load and tilts the container down in small steps
 * while the matching dropped-mud object widens, then tilts it back up. parkingNumber, set when
 * parking finishes, picks which dropped-mud object grows, so parking must complete before
 * unloading. After the third unload a final camera shows and the complete panel appears eight
 * seconds later; before that, control returns to the player.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Level6ParkingScript : MonoBehaviour
{

    public Camera[] vehicleCamera;

    public GameObject controlButton;

    public Transform mudContainer;

    public Image parkingImage;

    public Image unloadMudImage;

    public GameObject[] parkingPlane;

    public GameObject completeLevelPanelCanvas;

    public GameObject[] dropedMud;

    public GameObject containerMud;

    /// <summary>
    /// True while the vehicle is inside a parking plane; the fill loop checks it on every pass.
    /// </summary>
    bool showParking = false;

    float parkingFilledValue = 0f;

    public GameObject totalMudRollCompletedText;

    bool startRotation = false;

    /// <summary>
    /// One-based index of the last plane parked in; stays 0 until the first parking completes.
    /// </summary>
    int parkingNumber = 0;

    /// <summary>
    /// Counts unloadMud calls; reaching 3 ends the level.
    /// </summary>
    int parkingCompleted=0;

    bool startContainerDown = false;

    /// <summary>
    /// Recursive fill loop: each pass waits 0.06 s and adds 0.01, so a full fill takes about 100
    /// passes, roughly 6 s in the plane.
    /// </summary>
    IEnumerator showParkingImage(int parkNum)
    {
        parkingImage.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.06f);

        if (showParking && parkingImage.fillAmount < 1f)
        {
            parkingImage.fillAmount += 0.01f;
            StartCoroutine(showParkingImage(parkNum));


        }
        else if (showParking && parkingImage.fillAmount == 1f)
        {
            // The zero-based plane index becomes one-based: ParkingPlane_2 gives parkingNumber 3,
            // which later selects dropedMud[2] and parkingPlane[2].
            parkNum = parkNum + 1;
            parkingNumber = parkNum;
            showParking = false;
            Debug.Log("Parking Complete");
            Debug.Log("parkNum is:" + parkNum);
            yield return new WaitForSeconds(0.1f);
            parkingPlane[parkNum - 1].SetActive(false);

            parkingImage.fillAmount = 0f;
            parkingImage.gameObject.SetActive(false);
            controlButton.SetActive(false);
            vehicleCamera[0].gameObject.SetActive(false);
            vehicleCamera[1].gameObject.SetActive(true);
           
            unloadMudImage.gameObject.SetActive(true);

            // A kinematic body stops physics from moving the vehicle while it unloads.
            gameObject.GetComponent<Rigidbody>().isKinematic = true;
        }

        // Leaving the trigger clears showParking, so the next pass resets the fill to zero and the
        // chain ends without starting another.
        if (!showParking)
        {
            parkingImage.fillAmount = 0f;
        }
    }

    void OnTriggerEnter(Collider collision)
    {
        Debug.Log("Enter in colltion");
        string collName = collision.name;
        if (collName == "ParkingPlane_0" || collName == "ParkingPlane_1" || collName == "ParkingPlane_2")
        {
            showParking = true;
            // The digit after the underscore is the plane index, so ParkingPlane_1 passes 1.
            StartCoroutine(showParkingImage(System.Convert.ToInt32(collName.Split('_')[1])));
        }
    }

    void OnTriggerExit(Collider collision)
    {
        // Any collider leaving stops the fill, whichever one it is.
        showParking = false;
    }

    public void unloadMud()
    {
        parkingCompleted++;
        startRotation = true;
        // Each unload shrinks the container load by 20, 30 and 20 on x, y and z.
        containerMud.transform.localScale = new Vector3(containerMud.transform.localScale.x-20f, containerMud.transform.localScale.y-30f, containerMud.transform.localScale.z-20f);
        StartCoroutine(unloadMudCoroutine());
    }

    IEnumerator unloadMudCoroutine()
    {
        Debug.Log("Coroutine start");
        unloadMudImage.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.02f);

        Vector3 angle = mudContainer.localEulerAngles;
        float x = angle.x;
        float y = angle.y;
        float z = angle.z;

        // The angle is truncated to an int for the range checks below; the float x is still used
        // to step the rotation.
        int angleX = (int)x;

        Debug.Log("angleX is: "+angleX);

        if (startRotation)
        {
            // Tilt loop: 0.5 degrees per 0.02 s pass while the truncated angle stays above 320.
            // Starting from 359, it takes about 77 passes, roughly 1.5 s.
            if (angleX > 320f)
            {
                mudContainer.localEulerAngles = new Vector3(x - 0.5f,y,z);
                // Mud appears and widens by 0.0009 on x only once the truncated angle drops below
                // 350.
                if (angleX < 350)
                {
                    dropedMud[parkingNumber - 1].SetActive(true);
                    dropedMud[parkingNumber - 1].transform.localScale = new Vector3(dropedMud[parkingNumber - 1].transform.localScale.x + 0.0009f, dropedMud[parkingNumber - 1].transform.localScale.y, dropedMud[parkingNumber -1].transform.localScale.z);
                }
               
                StartCoroutine(unloadMudCoroutine());
            }
            else if (startRotation)
            {
                // Tilt is finished: after 0.5 s the driving camera returns and the raising loop
                // starts.
                yield return new WaitForSeconds(0.5f);
                vehicleCamera[0].gameObject.SetActive(true);
                vehicleCamera[1].gameObject.SetActive(false);
                startContainerDown = true;
                StartCoroutine(containerDownCoroutine());
            }
        }
    }

    IEnumerator containerDownCoroutine()
    {
        Debug.Log("Coroutine start");
        unloadMudImage.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.02f);

        Vector3 angle = mudContainer.localEulerAngles;
        float x = angle.x;
        float y = angle.y;
        float z = angle.z;

        int angleX = (int)x;

        Debug.Log("angleX is: " + angleX);

        if (startContainerDown)
        {
            // Raising loop: it adds 0.5 per pass, and an int angle of 0 also ends it, because 360
            // reads back from localEulerAngles as 0.
            if (angleX < 360f && angleX != 0)
            {
                Debug.Log("X iss: " + x + 0.5f);
                Debug.Log("Mathf iss: " + Mathf.Clamp(x + 0.5f,300,356));
                // The clamp is only a threshold test: when x is 355.6, x + 0.5 is 356.1, which
                // clamps to 356, so x is set to 360; the next pass then reads 0 and stops.
                if (Mathf.Clamp(x + 0.5f, 300, 356) == 356)
                {
                    mudContainer.localEulerAngles = new Vector3(360, y, z);
                }
                else
                {
                    mudContainer.localEulerAngles = new Vector3(x + 0.5f, y, z);
                }


                StartCoroutine(containerDownCoroutine());
            }
            else if (startContainerDown)
            {
                startRotation = false;
                
                // The container rests at 359 rather than 360 (which reads as 0), so the next
                // unload's tilt test, 359 > 320, passes.
                mudContainer.localEulerAngles = new Vector3(359, y, z);

                yield return new WaitForSeconds(0.5f);

                // The third unload ends the level; earlier ones unfreeze the vehicle and give the
                // controls back.
                if (parkingCompleted == 3)
                {
                    vehicleCamera[0].gameObject.SetActive(false);
                    vehicleCamera[1].gameObject.SetActive(false);
                    vehicleCamera[2].gameObject.SetActive(true);
                    yield return new WaitForSeconds(8f);
                    completeLevelPanelCanvas.SetActive(true);
                }
                else
                {
                    gameObject.GetComponent<Rigidbody>().isKinematic = false;
                    controlButton.SetActive(true);
                }



                startContainerDown = false;
            }
        }


    }

}
