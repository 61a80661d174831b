/*
 * Checks the flow through the first scene: which level objects and control canvases Load shows for
 * a saved levelNumber, and how saved stage numbers are kept or reset. It also covers how the
 * controller's next, restart, level-selection, pause and objective calls change PlayerPrefs,
 * Time.timeScale and panel visibility. Tests act only through public controller methods and then
 * read state. The objective test advances PlayerLoop by seconds because the panel appears after a
 * delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameFlowTests : EngineTest
{
    /// <summary>
    /// Reads whether the given child of the canvases object is active. In these tests child 0 goes
    /// with level 4 and child 1 with levels 1 and 7, and neither goes with levelNumber -1.
    /// </summary>
    static bool Controls(FirstScene scene, int child) => scene.canvases.transform.GetChild(child).gameObject.activeSelf;

    [Fact]
    public void LevelSelection_ShowsOnlyTheSavedLevelWithItsControls()
    {
        var scene = Load(4);
        // Level objects are indexed from 0, so saved level 4 shows only index 3 of the seven.
        Assert.Equal(new[] { false, false, false, true, false, false, false }, Active(scene.levels));
        Assert.True(Controls(scene, 0));
        Assert.False(Controls(scene, 1));

        scene = Load(1);
        Assert.True(scene.levels[0].activeSelf);
        Assert.True(Controls(scene, 1));
        Assert.False(Controls(scene, 0));

        // -1, the value GoToLevelSelection saves, shows every level and no controls.
        scene = Load(-1);
        Assert.All(Active(scene.levels), Assert.True);
        Assert.False(Controls(scene, 0) || Controls(scene, 1));
    }

    [Fact]
    public void LevelSelection_RestartsStagesUnlessSavedOnes()
    {
        // Level 7 reads level2StageNumber, where a saved 0 becomes 1 while 2 is kept. Level 3
        // reads level5StageNumber, where 3 is kept and 4 becomes 1.
        var scene = Load(7, "level2StageNumber", 0);
        Assert.Equal(1, PlayerPrefs.GetInt("level2StageNumber"));
        Assert.True(Controls(scene, 1));
        Assert.True(scene.levels[6].activeSelf);

        Load(7, "level2StageNumber", 2);
        Assert.Equal(2, PlayerPrefs.GetInt("level2StageNumber"));

        Load(3, "level5StageNumber", 3);
        Assert.Equal(3, PlayerPrefs.GetInt("level5StageNumber"));
        Load(3, "level5StageNumber", 4);
        Assert.Equal(1, PlayerPrefs.GetInt("level5StageNumber"));
    }

    [Fact]
    public void LevelNavigation_NextRestartAndLevelSelection()
    {
        var scene = Load(6, "level2StageNumber", 2);
        PlayerPrefs.SetInt("level2CheckPoint", 1);
        string loaded = null;
        // Rebuilds the scene objects whenever FirstScene loads, so after RestartGame the variable
        // points at the new scene; loaded keeps the last scene name.
        SceneManager.sceneLoaded += (next, mode) => { loaded = next.name; if (next.name == "FirstScene") scene = FirstScene.Build(); };

        // Pausing first makes each later timeScale assertion show that navigation also resumes
        // time.
        scene.controller.PauseGame(0);
        scene.controller.loadNextLevelScene();
        // Next from level 6 gives 7, resets the level 2 stage to 1 and its checkpoint to 0, and
        // swaps the shown level object from index 5 to 6.
        Assert.Equal(7, PlayerPrefs.GetInt("levelNumber"));
        Assert.Equal(1, PlayerPrefs.GetInt("level2StageNumber"));
        Assert.Equal(0, PlayerPrefs.GetInt("level2CheckPoint"));
        Assert.True(scene.levels[6].activeSelf);
        Assert.False(scene.levels[5].activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Moving on from level 2 resets a saved level5StageNumber of 3 to 1.
        PlayerPrefs.SetInt("levelNumber", 2);
        PlayerPrefs.SetInt("level5StageNumber", 3);
        scene.controller.loadNextLevelScene();
        Assert.Equal(1, PlayerPrefs.GetInt("level5StageNumber"));

        var before = scene;
        scene.controller.PauseGame(0);
        scene.controller.RestartGame();
        // A different scene object shows the scene was rebuilt, and index 2 being active shows
        // level 3 is still current.
        Assert.NotSame(before, scene);
        Assert.True(scene.levels[2].activeSelf);
        Assert.Equal(1f, Time.timeScale);

        scene.controller.PauseGame(0);
        scene.controller.GoToLevelSelection();
        Assert.Equal("MenuScene", loaded);
        Assert.Equal(-1, PlayerPrefs.GetInt("levelNumber"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseAndResume()
    {
        var scene = Load(2);
        scene.controller.PauseGame(0);
        // Pausing uses 0.00001 rather than 0 as the time scale and logs one interstitial request
        // with argument 3.
        Assert.Equal(0.00001f, Time.timeScale);
        Assert.True(scene.pausePanel.activeSelf);
        Assert.Equal(1, Printed("ShowInterstitial(3)"));

        scene.controller.ResumeGame(0);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(scene.pausePanel.activeSelf);
    }

    [Fact]
    public void MissionObjective_ShowsAfterADelayAndClosesToTheInstructionAfterObjective4()
    {
        var scene = Load(4);
        scene.controller.ObjectiveText(4f);
        // The objective panel appears between 1.4 and 1.52 seconds after ObjectiveText.
        PlayerLoop.Run(1.4f);
        Assert.False(scene.objectivePanel.activeSelf);
        PlayerLoop.Run(0.12f);
        Assert.True(scene.objectivePanel.activeSelf);
        Assert.Equal("PUT THE MUD IN  DUMP TRUCK", scene.objectiveText.text);

        // Closing after objective 4 clears the text and opens the instruction image; after
        // objective 5.3 the image stays off.
        scene.controller.CloseObjectiveText();
        Assert.False(scene.objectivePanel.activeSelf);
        Assert.Equal("", scene.objectiveText.text);
        Assert.True(scene.instructionImage.activeSelf);

        scene.instructionImage.SetActive(false);
        scene.controller.ObjectiveText(5.3f);
        PlayerLoop.Run(1.6f);
        Assert.Equal("FLATTEN THE AREA WITH ROADROLLER", scene.objectiveText.text);
        scene.controller.CloseObjectiveText();
        Assert.False(scene.instructionImage.activeSelf);
    }
}
