/*
 * Sets up the scene for the level number saved in PlayerPrefs. It activates only the matching
 * entry of level and one of the first two children of canvases, and seeds the stage keys for
 * levels 7 and 3. Its public methods serve buttons: advancing to the next level, restarting,
 * returning to the menu, pausing and resuming through Time.timeScale, and showing an objective
 * message after a delay. ObjectiveText remembers the level value, so CloseObjectiveText can show
 * the instruction image for level 4. loadNextLevelScene zeroes the stage keys when entering level
 * 7 or 3, and Awake then turns that 0 into stage 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


namespace EVP
{
    public class GamePlayController : MonoBehaviour
    {

        public GameObject[] level;
        public GameObject canvases;
        public GameObject pausePanel;

        // For Mission Objective Text Show
        public GameObject objectiveTextPanel;
        public Text objectiveText;

        // Instruction Image Show
        public GameObject instructionImage;

        private void Awake()
        {
            // Time.timeScale is global and survives scene loads, so a load made while paused would
            // otherwise stay slowed.
            Time.timeScale = 1.0f;

            // Without a default a missing key gives 0, so no index matches 0 - 1 and every level
            // object is deactivated.
            int levelNumber = PlayerPrefs.GetInt("levelNumber");
            Debug.Log("PlayerPrefs levelNumber is: " + levelNumber);

            // -1 is written by GoToLevelSelection; in that case the level objects are left
            // untouched.
            if (levelNumber != -1)
            {
                for (int i = 0; i < level.Length; i++)
                {
                    // Level numbers are 1-based, so level 3 activates level[2].
                    if (i == (levelNumber - 1))
                    {
                        // Canvas child 1 is used for levels 1 and 7 and child 0 for all others;
                        // the 2/4 branch and the final else do the same thing.
                        if (levelNumber == 2 || levelNumber == 4)
                        {
                            canvases.transform.GetChild(0).gameObject.SetActive(true);

                        }
                        else if (levelNumber == 7 || levelNumber == 1)
                        {
                            canvases.transform.GetChild(1).gameObject.SetActive(true);
                        }
                        else
                        {
                            canvases.transform.GetChild(0).gameObject.SetActive(true);

                        }

                        // TO SHOW THE CUT DOWN PART
                        if (levelNumber == 7)
                        {
                            Debug.Log("level2StageNumber is: " + PlayerPrefs.GetInt("level2StageNumber"));
                            // Any stage other than 2 is forced to 1, and the canvases switch to
                            // child 1 only.
                            if (PlayerPrefs.GetInt("level2StageNumber") != 2)
                            {
                                PlayerPrefs.SetInt("level2StageNumber", 1);
                                canvases.transform.GetChild(1).gameObject.SetActive(true);
                                canvases.transform.GetChild(0).gameObject.SetActive(false);
                            }
                        }

                        // TO SHOW THE CUT DOWN PART
                        else if (levelNumber == 3)
                        {
                            Debug.Log("level5StageNumber is: " + PlayerPrefs.GetInt("level5StageNumber"));

                            // Stages 2 and 3 are kept; any other value, including the 0 set on
                            // level entry, becomes 1.
                            if (PlayerPrefs.GetInt("level5StageNumber") != 2 && PlayerPrefs.GetInt("level5StageNumber") != 3)
                            {
                                PlayerPrefs.SetInt("level5StageNumber", 1);
                            }

                        }

                        level[i].SetActive(true);
                    }
                    else
                    {
                        level[i].SetActive(false);
                    }
                }
            }
        }

        public void loadNextLevelScene()
        {
            Time.timeScale = 1.0f;

            // A missing key reads as 0, so the first advance stores level 1.
            int nextLevelNumber = PlayerPrefs.GetInt("levelNumber") + 1;
            PlayerPrefs.SetInt("levelNumber", nextLevelNumber);

            // The stage keys are reset here so that the Awake after the reload starts the new
            // level from its first stage.
            if (nextLevelNumber == 7)
            {
                initializeLevel2PlayerPref();
            }
            else if (nextLevelNumber == 3)
            {
                initializeLevel5PlayerPref();
            }

            // The same scene is reloaded; Awake picks which level to show.
            SceneManager.LoadScene("FirstScene");
        }

        public void initializeLevel2PlayerPref()
        {
            PlayerPrefs.SetInt("level2StageNumber", 0);
            PlayerPrefs.SetInt("level2CheckPoint", 0);
        }

        public void initializeLevel5PlayerPref()
        {
            PlayerPrefs.SetInt("level5StageNumber", 0);
        }

        public void RestartGame()
        {
            Time.timeScale = 1.0f;
            SceneManager.LoadScene("FirstScene");
        }

        public void GoToLevelSelection()
        {

            Time.timeScale = 1.0f;
            // The -1 marker tells Awake to skip level activation if this scene is loaded again.
            PlayerPrefs.SetInt("levelNumber", -1);
            SceneManager.LoadScene("MenuScene");
        }

        public void PauseGame(int index)
        {
            // Near zero rather than zero; ResumeGame and every scene change restore 1.
            Time.timeScale = 0.00001f;

            ConsoliAds.Instance.ShowInterstitial(3);
            ConsoliAds.Instance.LogScreen("GamePaused...");

            Debug.Log("ADMob Calling");

            pausePanel.SetActive(true);
        }

        public void ResumeGame(int index)
        {
            Time.timeScale = 1.0f;
            pausePanel.SetActive(false);
        }

        float globallevNo;

        /// <summary>
        /// The value is kept so CloseObjectiveText can react to level 4.
        /// </summary>
        public void ObjectiveText(float levelNo)
        {
            globallevNo = levelNo;

            StartCoroutine(ObjectiveShowCoroutine(levelNo));

            // WaitForSeconds uses scaled time, so with timeScale at 1 the 1.5 s wait passes at
            // normal speed.
            Time.timeScale = 1.0f;
        }

        IEnumerator ObjectiveShowCoroutine(float levNo)
        {
            yield return new WaitForSeconds(1.5f);
            objectiveTextPanel.SetActive(true);
            // These are exact float comparisons, so callers must pass the same literals, e.g. 2.2f
            // from Level2LoadScript. An unmatched value shows the panel with whatever text it
            // already holds.
            if (levNo == 1f)
            {
                objectiveText.text = "MOVE THE ROCKS AND THROW THEM OF THE ROAD";
            }
            else if (levNo == 2f)
            {
                objectiveText.text = "PARK THE PLOWER ONTO THE TRAILER";
            }
            else if (levNo == 2.2f)
            {
                objectiveText.text = "TRANSPORT THE TRUCK TO THE CITY";
            }
            else if (levNo == 3f)
            {
                objectiveText.text = "CLEAR THE MUD FROM SITE";
            }
            else if (levNo == 4f)
            {
                objectiveText.text = "PUT THE MUD IN  DUMP TRUCK";
            }
            else if (levNo == 4.2f)
            {
                objectiveText.text = "TAKE THE MATERIAL TO THE SITE";
            }
            else if (levNo == 5f)
            {
                objectiveText.text = "PARK THE ROADROLLER ONTO THE TRUCK";
            }
            else if (levNo == 5.2f)
            {
                objectiveText.text = "TRANSPORT THE TRUCK TO THE CITY";
            }
            else if (levNo == 5.3f)
            {
                objectiveText.text = "FLATTEN THE AREA WITH ROADROLLER";
            }
        }

        public void CloseObjectiveText()
        {
            objectiveTextPanel.SetActive(false);
            objectiveText.text = string.Empty;

            // Only the level 4 objective leads into the instruction image.
            if (globallevNo == 4f)
            {
                ShowInstructionImage(true);
            }
        }

        //Instruction Image activate
        public void ShowInstructionImage(bool show)
        {
            instructionImage.SetActive(show);
        }
    }
}
