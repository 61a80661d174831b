/*
 * Tracks which of fourteen road segments the car has painted. Entering a PainterRoad trigger whose
 * name ends in _n enables renderer n and sets flag n. Once all fourteen flags are set, checked on
 * that entry or on a later trigger exit, levelComplete freezes the car and switches cameras after
 * one second. Four seconds later it shows the complete panel, logs the screen and requests an
 * interstitial. Entering a painter road also hides the target direction marker.
 */
using UnityEngine;
using System.Collections;

public class RoadPaintScript : MonoBehaviour
{

    public GameObject[] camera;

    public Rigidbody car;
    public MeshRenderer targetDirection;

    public GameObject levelCompletePanel;

    /// <summary>
    /// Indexed by the number after the underscore in each painter road trigger's name.
    /// </summary>
    public MeshRenderer[] painterRoadPlane;

    /// <summary>
    /// One flag per segment 0 to 13; each only changes from false to true.
    /// </summary>
    bool paint0 = false;
    bool paint1 = false;
    bool paint2 = false;
    bool paint3 = false;
    bool paint4 = false;
    bool paint5 = false;
    bool paint6 = false;
    bool paint7 = false;
    bool paint8 = false;
    bool paint9 = false;
    bool paint10 = false;
    bool paint11 = false;
    bool paint12 = false;
    bool paint13 = false;
    /// <summary>
    /// Set when completion starts, so levelComplete runs only once.
    /// </summary>
    bool levelCompleteShow = false;
    bool targetDirectHide = false;

    void OnTriggerEnter(Collider col)
    {
        Debug.Log("col.tag is:" + col.tag);

        if (col.tag == "PainterRoad")
        {
            if (!targetDirectHide)
            {
                targetDirection.enabled = false;
                targetDirectHide = false;
            }
            Debug.Log("col.name is:" + col.name);
            // The index is the text after the first underscore, so RoadPaint_7 enables
            // painterRoadPlane[7]. A name with no underscore leaves Split with one part, and [1]
            // throws.
            int planeIndex = System.Convert.ToInt32(col.name.Split('_')[1]);
            painterRoadPlane[planeIndex].enabled = true;

            // Indexes above 13 still enable their renderer but set no flag.
            switch (planeIndex)
            {
                case 0:
                    {
                        paint0 = true;
                        break;
                    }
                case 1:
                    {
                        paint1 = true;
                        break;
                    }
                case 2:
                    {
                        paint2 = true;
                        break;
                    }
                case 3:
                    {
                        paint3 = true;
                        break;
                    }
                case 4:
                    {
                        paint4 = true;
                        break;
                    }
                case 5:
                    {
                        paint5 = true;
                        break;
                    }
                case 6:
                    {
                        paint6 = true;
                        break;
                    }
                case 7:
                    {
                        paint7 = true;
                        break;
                    }
                case 8:
                    {
                        paint8 = true;
                        break;
                    }
                case 9:
                    {
                        paint9 = true;
                        break;
                    }
                case 10:
                    {
                        paint10 = true;
                        break;
                    }
                case 11:
                    {
                        paint11 = true;
                        break;
                    }
                case 12:
                    {
                        paint12 = true;
                        break;
                    }
                case 13:
                    {
                        paint13 = true;
                        break;
                    }
            }

            // Repeat entries are harmless: flags never go back to false, and levelCompleteShow
            // blocks a second start.
            if (paint0 == true && paint1 == true && paint2 == true && paint3 == true && paint4 == true && paint5 == true && paint6 == true && paint7 == true && paint8 == true && paint9 == true && paint10 == true && paint11 == true && paint12 == true && paint13 == true && levelCompleteShow==false)
            {
                StartCoroutine(levelComplete());
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        // Repeated here so completion also fires on exit; levelCompleteShow turns true as soon as
        // completion starts, so it starts once.
        if (paint0 == true && paint1 == true && paint2 == true && paint3 == true && paint4 == true && paint5 == true && paint6 == true && paint7 == true && paint8 == true && paint9 == true && paint10 == true && paint11 == true && paint12 == true && paint13 == true && levelCompleteShow == false)
        {
            StartCoroutine(levelComplete());
        }
    }

    IEnumerator levelComplete()
    {

        // This is set before the first yield, so another trigger in the same frame cannot start a
        // second copy.
        levelCompleteShow = true;

        yield return new WaitForSeconds(1f);
        car.isKinematic = true;
        camera[0].SetActive(false);
        camera[1].SetActive(true);

        // The panel and ad come 4 s after the camera switch, 5 s after completion.
        yield return new WaitForSeconds(4f);

        levelCompletePanel.SetActive(true);
        ConsoliAds.Instance.ShowInterstitial(2);
        ConsoliAds.Instance.LogScreen("level win...");
    }
}
