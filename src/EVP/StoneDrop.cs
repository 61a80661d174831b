/*
 * A collision zone for the rock level that completes once both "Rock1" and "Rock2" have hit it,
 * and fails when the object tagged "player" hits it. OnCollisionEnter sets the flags and Update
 * checks them every frame. onceTimeShowAdd limits the interstitial ad to one showing per instance
 * across both outcomes. The failure branch picks a panel by level, and on level 2 stage 2 with a
 * saved checkpoint it reloads the scene instead of showing the failure panel.
 */
using UnityEngine;
using EVP;
using UnityEngine.SceneManagement;

namespace EVP
{
    public class StoneDrop : MonoBehaviour
    {
        public GameObject completeLevel;
        public GameObject gameObjectFailLevelCanvas1;
        public GameObject gameObjectFailLevelCanvas2;

        bool onceTimeShowAdd = false;

        /// <summary>
        /// Once set these stay true, so completion stays triggered for the rest of the scene.
        /// </summary>
        bool rock1Collide;
        bool rock2Collide;

        // Update is called once per frame
        void Update()
        {
            if (rock1Collide && rock2Collide)
            {
                Debug.Log("Level Complete");
               completeLevel.SetActive(true);
                if (!onceTimeShowAdd)
                {
                    ConsoliAds.Instance.ShowInterstitial(2);
                    ConsoliAds.Instance.LogScreen("GameCompleted...");
                    // Forcing the handbrake through the shared input holds the car after
                    // completion.
                    CustomVehicleStandardInput.cvsi.handbrakeValue = 1;
                    onceTimeShowAdd = true;
                }
            }

        }

        void OnCollisionEnter(Collision collision)
        {
            Debug.Log("OnCollisionEnter");
            // Rocks are recognised by object name and are checked before the player tag.
            if(collision.gameObject.name == "Rock1")
            {
                Debug.Log("Rock1 Collide");
                rock1Collide = true;
            }else if(collision.gameObject.name == "Rock2")
            {
                rock2Collide = true;
                Debug.Log("Rock2 Collide");
            }
            else if(collision.gameObject == GameObject.FindWithTag("player"))
            {
                int levelNo = PlayerPrefs.GetInt("levelNumber");
                Debug.Log("Level No is: " + levelNo);
                if (levelNo == 2)
                {
                    int stageNo = PlayerPrefs.GetInt("level2StageNumber");
                    Debug.Log("stageNo No is: " + stageNo);
                    if(stageNo == 2)
                    {
                        int cpNo = PlayerPrefs.GetInt("level2CheckPoint");
                        // Checkpoint 0 means none was reached, so the failure panel shows.
                        // Otherwise the scene reloads with the stage and checkpoint keys still
                        // saved.
                        if(cpNo == 0)
                        {
                            gameObjectFailLevelCanvas2.SetActive(true);
                        }
                        else
                        {
                            SceneManager.LoadScene("FirstScene");
                        }
                    }
                    else
                    {
                        gameObjectFailLevelCanvas2.SetActive(true);
                    }
                }

                else if(levelNo == 5)
                {
                    gameObjectFailLevelCanvas2.SetActive(true);

                    // Showing the ad here sets the flag, so the shared ad block below is skipped
                    // on this branch.
                    if (!onceTimeShowAdd)
                    {
                        ConsoliAds.Instance.ShowInterstitial(2);
                        ConsoliAds.Instance.LogScreen("GameFailed...");
                        onceTimeShowAdd = true;
                    }
                }
                else
                {
                    gameObjectFailLevelCanvas1.SetActive(true);
                    CustomVehicleStandardInput.cvsi.handbrakeValue = 1;
                }

                // Covers every other failure branch, still at most once per instance.
                if (!onceTimeShowAdd)
                {
                    ConsoliAds.Instance.ShowInterstitial(2);
                    ConsoliAds.Instance.LogScreen("GameFailed...");
                    onceTimeShowAdd = true;
                }

            }
        }
    }
}
