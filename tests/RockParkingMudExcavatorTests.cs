/*
 * Exercises the level scripts for rocks, road-side failure, level 2 checkpoints and parking, mud
 * clearing and excavator loading. Most tests build only the objects a script needs with Make and
 * Add and wire its fields in the setup lambda. They then feed trigger and collision events with
 * Enter, Exit or SendMessage and advance PlayerLoop by seconds. Timings are asserted as windows:
 * objective texts are read 1.6 seconds after a load script starts, and fill or scale values are
 * checked between bounds mid-way and exactly at the end. Saved progress is read back through
 * PlayerPrefs keys such as level2StageNumber and level2CheckPoint.
 */
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RockParkingMudExcavatorTests : EngineTest
{
    [Fact]
    public void Rocks_ArrowsFollowAndBothRocksOffTheRoadCompleteTheLevel()
    {
        var scene = Load(1);
        // Each arrow sits 4.3261833 above its rock at the same x and z, so rock2 at (3, 1, 4) puts
        // arrow2 at (3, 1 + 4.3261833, 4).
        scene.rock2.transform.localPosition = new Vector3(3f, 1f, 4f);
        PlayerLoop.Run(1.6f);
        Assert.Equal("MOVE THE ROCKS AND THROW THEM OF THE ROAD", scene.objectiveText.text);
        Assert.Equal(new Vector3(3f, 5.3261833f, 4f), scene.arrow2.transform.localPosition);
        Assert.Equal(new Vector3(0f, 4.3261833f, 0f), scene.arrow1.transform.localPosition);

        // One rock over the road side is not enough. The second completes the level within a
        // second, logs one interstitial with argument 2 and sets the shared input's handbrake to
        // 1.
        scene.roadSide.SendMessage("OnCollisionEnter", new Collision(scene.rock1));
        PlayerLoop.Frame();
        Assert.False(scene.completePanel.activeSelf);
        scene.roadSide.SendMessage("OnCollisionEnter", new Collision(scene.rock2));
        PlayerLoop.Run(1f);
        Assert.True(scene.completePanel.activeSelf);
        Assert.Equal(1, Printed("ShowInterstitial(2)"));
        Assert.Equal(1, CustomVehicleStandardInput.cvsi.handbrakeValue);
    }

    [Fact]
    public void PlayerHittingTheRoadSide_FailsByLevel_OrReloadsAtTheCheckpoint()
    {
        // Tuples are (level, level2StageNumber, level2CheckPoint, expected result). Only level 2
        // at stage 2 with checkpoint 1 reloads FirstScene. Level 1 shows the first fail canvas and
        // the other cases show the second.
        var cases = new[] { (1, 0, 0, "Fail1"), (5, 0, 0, "Fail2"), (2, 1, 1, "Fail2"), (2, 2, 0, "Fail2"), (2, 2, 1, "FirstScene") };
        foreach (var (level, stage, checkpoint, result) in cases)
        {
            Restart(level, "level2StageNumber", stage);
            PlayerPrefs.SetInt("level2CheckPoint", checkpoint);
            string loaded = null;
            SceneManager.sceneLoaded += (next, mode) => loaded = next.name;
            var player = Vehicle("player");
            var fail1 = Make("Fail1", false);
            var fail2 = Make("Fail2", false);
            var drop = Add<StoneDrop>("RoadSide", d => { d.gameObjectFailLevelCanvas1 = fail1; d.gameObjectFailLevelCanvas2 = fail2; });
            int asked = Printed("ShowInterstitial(2)");

            // A collision with anything other than the player changes nothing.
            drop.gameObject.SendMessage("OnCollisionEnter", new Collision(Make("Barrel")));
            Assert.False(fail1.activeSelf || fail2.activeSelf);
            // The player hits twice but the interstitial count rises by one only. The handbrake is
            // pulled only on level 1.
            drop.gameObject.SendMessage("OnCollisionEnter", new Collision(player.gameObject));
            drop.gameObject.SendMessage("OnCollisionEnter", new Collision(player.gameObject));
            Assert.Equal(result, fail1.activeSelf ? "Fail1" : fail2.activeSelf ? "Fail2" : loaded);
            Assert.Equal(level == 1 ? 1 : 0, player.handbrakeValue);
            Assert.Equal(asked + 1, Printed("ShowInterstitial(2)"));
        }
    }

    [Fact]
    public void Level2_ResumesTheSavedStageAndCheckpoint_CheckpointsStoreTheirNumber()
    {
        var flag = Make("Flag");
        var animator = flag.AddComponent<Animator>();
        animator.enabled = false;
        // Both checkpoints share one flag. Entering CP2 saves 2 and enables the flag's animator,
        // while Gate saves 0.
        var cp2 = Add<CheckPointValueUpdate>("CP2", c => c.checkPoint = flag);
        var gate = Add<CheckPointValueUpdate>("Gate", c => c.checkPoint = flag);
        Enter(cp2, Other("Truck"));
        Assert.Equal((2, true), (PlayerPrefs.GetInt("level2CheckPoint"), animator.enabled));
        Enter(gate, Other("Truck"));
        Assert.Equal(0, PlayerPrefs.GetInt("level2CheckPoint"));

        foreach (var stage in new[] { 1, 2 })
        {
            // Checkpoint 2 is saved in both runs. Only the stage number differs, and it picks the
            // stage object, the objective text and whether Level2LoadScript moves the parking
            // plane and truck.
            PlayerLoop.Reset();
            PlayerPrefs.SetInt("level2StageNumber", stage);
            PlayerPrefs.SetInt("level2CheckPoint", 2);
            var controller = Controller();
            var stages = Make("Stage", 2, false);
            var parking = Make("Parking");
            var vehicle = Make("Truck");
            Add<Level2LoadScript>("Load", l => { l.stages = stages; l.parkingPlane = parking; l.playerVehicle = vehicle; l.gamePlayController = controller; });
            PlayerLoop.Run(1.6f);
            Assert.Equal((stage == 1, stage == 2), (stages[0].activeSelf, stages[1].activeSelf));
            Assert.Equal(stage == 1 ? "PARK THE PLOWER ONTO THE TRAILER" : "TRANSPORT THE TRUCK TO THE CITY", controller.objectiveText.text);
            // Stage 1 leaves parking and truck where they are; stage 2 moves both to fixed
            // coordinates.
            Assert.Equal(stage == 1 ? Vector3.zero : new Vector3(-625.63f, 24.23f, 151.29f), parking.transform.localPosition);
            Assert.Equal(stage == 1 ? Vector3.zero : new Vector3(-553.56f, 24.23f, 82.58f), vehicle.transform.localPosition);
        }
    }

    /// <summary>
    /// Sets up level 2 stage 1 for the trailer. It saves level 7 with checkpoint 1 and makes four
    /// car slots, of which only 2 and 3 hold vehicles. It also makes three stage objects with the
    /// first shown, and turns on only the second control canvas.
    /// </summary>
    static (Level2ParkingScript, Image, GameObject[], GameObject, CustomVehicleStandardInput[], GameObject) Parking()
    {
        PlayerPrefs.SetInt("levelNumber", 7);
        PlayerPrefs.SetInt("level2StageNumber", 1);
        PlayerPrefs.SetInt("level2CheckPoint", 1);
        // Slots 0 and 1 stay null. The tests read only indexes 2 and 3, and selectedCar becomes 3
        // at stage 2.
        var cars = new[] { null, null, Vehicle(), Vehicle() };
        var game = Add<InputManager>("game", m => m.Cars = cars).gameObject;
        var image = Make("ParkingImage", false).AddComponent<Image>();
        image.fillAmount = 0f;
        var objects = Make("Stage", 3, false);
        objects[0].SetActive(true);
        var canvases = Make("Canvases");
        Make("Controls0", false, canvases);
        Make("Controls1", true, canvases);
        var complete = Make("Complete", false);
        var parking = Add<Level2ParkingScript>("Trailer", p =>
        {
            (p.parkingImage, p.game, p.gameObjects, p.canvases, p.completeLevelPanelCanvas2) = (image, game, objects, canvases, complete);
            p.gamePlayController = Controller();
        });
        PlayerLoop.Frame();
        return (parking, image, objects, canvases, cars, complete);
    }

    [Fact]
    public void Parking_FullOnStage1PlaysTheCutScene_FullOnStage2CompletesTheLevel()
    {
        var (parking, image, objects, canvases, cars, complete) = Parking();
        var truck = Other("Truck");
        Enter(parking, truck);
        // The fill runs from 0 to full in a little over 4 seconds. It is between 0.3 and 0.7 at 2
        // seconds and reaches 1 by 4.3, when car 2's handbrake is set.
        PlayerLoop.Run(2f);
        Assert.InRange(image.fillAmount, 0.3f, 0.7f);
        PlayerLoop.Run(2.3f);
        Assert.Equal((1f, 1), (image.fillAmount, cars[2].handbrakeValue));

        // Three seconds later the handbrake is off, the bar is hidden and the second stage object
        // replaces the first.
        PlayerLoop.Run(3f);
        Assert.Equal(0, cars[2].handbrakeValue);
        Assert.False(image.gameObject.activeSelf);
        Assert.Equal((false, true), (objects[0].activeSelf, objects[1].activeSelf));

        // After 7 more seconds stage 2 begins. The trailer moves to (-625.63, 25.2, 151.29), stage
        // number 2 is saved, car 3 is selected and the control canvases swap.
        PlayerLoop.Run(7f);
        Assert.Equal((false, true), (objects[1].activeSelf, objects[2].activeSelf));
        Assert.Equal(new Vector3(-625.63f, 25.2f, 151.29f), parking.transform.localPosition);
        Assert.Equal(2, PlayerPrefs.GetInt("level2StageNumber"));
        Assert.Equal(3, parking.game.GetComponent<InputManager>().selectedCar);
        Assert.Equal((true, false), (canvases.transform.GetChild(0).gameObject.activeSelf, canvases.transform.GetChild(1).gameObject.activeSelf));
        PlayerLoop.Run(1.6f);
        Assert.Equal("TRANSPORT THE TRUCK TO THE CITY", parking.gamePlayController.objectiveText.text);

        // Leaving and entering again restarts the fill. On stage 2 a full bar shows the complete
        // panel and clears the saved stage and checkpoint to 0.
        Exit(parking, truck);
        Enter(parking, truck);
        PlayerLoop.Run(4.5f);
        Assert.True(complete.activeSelf);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("level2StageNumber"), PlayerPrefs.GetInt("level2CheckPoint")));
    }

    [Fact]
    public void Parking_LeavingEmptiesTheBar()
    {
        var (parking, image, objects, _, _, _) = Parking();
        var truck = Other("Truck");
        Enter(parking, truck);
        PlayerLoop.Run(2f);
        // Leaving after 2 seconds drops the fill to 0 within 0.1 seconds, and with the truck gone
        // the stage does not advance in 10 more seconds.
        Exit(parking, truck);
        PlayerLoop.Run(0.1f);
        Assert.Equal(0f, image.fillAmount);
        PlayerLoop.Run(10f);
        Assert.True(objects[0].activeSelf);
    }

    /// <summary>
    /// Builds three mud patches and three arrows, all shown, and two stage objects with only the
    /// first shown. It also adds a Rigidbody to the dozer, which the tests read once all mud is
    /// cleared.
    /// </summary>
    static (SandColliderDetection, Text, GameObject[], GameObject[], GameObject[], GameObject) Mud()
    {
        var text = Make("Count").AddComponent<Text>();
        var (patches, arrows, stages) = (Make("Mud", 3, true), Make("Arrow", 3, true), Make("Stage", 2, false));
        stages[0].SetActive(true);
        var complete = Make("Complete", false);
        var dozer = Add<SandColliderDetection>("Dozer", s =>
        {
            (s.mudClearText, s.mudParent, s.arrows, s.stages, s.levelCompletePanel) = (text, patches, arrows, stages, complete);
            s.rigidBody = s.gameObject.AddComponent<Rigidbody>();
        });
        return (dozer, text, patches, arrows, stages, complete);
    }

    [Fact]
    public void MudClearing_EachPatchNarrowsUntilCleared_ThreeCompleteTheLevel()
    {
        var controller = Controller();
        var label = Make("MudLabel", false);
        Add<Level3LoadScript>("Load", l => { l.totalMudCompletedLabelObject = label; l.gamePlayController = controller; });
        var (dozer, text, patches, arrows, stages, complete) = Mud();
        PlayerLoop.Run(1.6f);
        Assert.Equal("CLEAR THE MUD FROM SITE", controller.objectiveText.text);
        Assert.True(label.activeSelf);

        for (int n = 1; n <= 3; n++)
        {
            // A patch is worked only while the dozer is inside both the zone named road mud n and
            // the patch named road mud - 0n.
            var (zone, patch) = (Other("road mud" + n), Other("road mud - 0" + n));
            Enter(dozer, zone);
            Enter(dozer, patch);
            // After 0.3 seconds the patch has narrowed to between 0.4 and 0.8 of its x scale while
            // its arrow and the count are unchanged. By 1.3 seconds the arrow is off and the count
            // reads n/3.
            PlayerLoop.Run(0.3f);
            Assert.InRange(patches[n - 1].transform.localScale.x, 0.4f, 0.8f);
            Assert.True(arrows[n - 1].activeSelf);
            Assert.Equal(n - 1 + "/3", text.text);
            PlayerLoop.Run(1f);
            Assert.False(arrows[n - 1].activeSelf);
            Assert.Equal(n + "/3", text.text);
            Exit(dozer, patch);
            Exit(dozer, zone);
        }
        // Clearing the third patch switches stages and makes the dozer kinematic. ShowsAfter is
        // then given the complete panel and 6.9 seconds.
        Assert.Equal((false, true), (stages[0].activeSelf, stages[1].activeSelf));
        Assert.True(dozer.rigidBody.isKinematic);
        ShowsAfter(complete, 6.9f);
    }

    [Fact]
    public void MudClearing_NeedsTheZoneAndThePatch_AndACleanedPatchCountsOnce()
    {
        var (dozer, text, patches, _, _, _) = Mud();
        var (zone, patch) = (Other("road mud1"), Other("road mud - 01"));
        // The zone alone, and then the patch alone, leave the first patch at full scale 1.
        Enter(dozer, zone);
        PlayerLoop.Run(1f);
        Exit(dozer, zone);
        Enter(dozer, patch);
        PlayerLoop.Run(1f);
        Assert.Equal(1f, patches[0].transform.localScale.x);

        // Entering the zone while still inside the patch counts it. Leaving and re-entering the
        // cleaned patch keeps the count at 1/3.
        Enter(dozer, zone);
        PlayerLoop.Run(1.6f);
        Assert.Equal("1/3", text.text);
        Exit(dozer, patch);
        Enter(dozer, patch);
        PlayerLoop.Run(1.6f);
        Assert.Equal("1/3", text.text);
    }

    [Fact]
    public void ExcavatorLoading_BucketFillsTheTruckThenDrivingTakesOver()
    {
        var controller = Controller();
        var (joysticks, stages, driving) = (Make("Joysticks", false), Make("Stage", 2, true), Make("Driving"));
        // Level4LoadScript starts with the joystick panel on, the driving object off and stage 0
        // shown.
        Add<Level4LoadScript>("Load", l => { (l.joyStickPanel, l.stageNo, l.rccController, l.gamePlayController) = (joysticks, stages, driving, controller); });
        var (mud, mud2, load) = (Make("BucketMud", false), Make("PileMud"), Make("TruckLoad", false));
        var pile = Add<Level4SandCollide>("Pile", c => (c.mud, c.mud2) = (mud, mud2));
        var truck = Add<SandDropScript>("Truck", d => { (d.stageNo, d.joyStickControl, d.mud, d.rccController, d.gamePlayController) = (stages, joysticks, load, driving, controller); });
        PlayerLoop.Run(1.6f);
        Assert.Equal("PUT THE MUD IN  DUMP TRUCK", controller.objectiveText.text);
        Assert.Equal((true, false, true, false), (joysticks.activeSelf, driving.activeSelf, stages[0].activeSelf, stages[1].activeSelf));

        // Leaving the pile with the object named Cube fills the bucket at once and lowers the pile
        // to a y between -1.56 and -1.47 over 2 seconds.
        Exit(pile, Other("Cube"));
        Assert.True(mud.activeSelf);
        PlayerLoop.Run(2f);
        Assert.InRange(mud2.transform.localPosition.y, -1.56f, -1.47f);

        // Touching the truck with polySurface22 shows its load, which grows to a y scale of about
        // 302 to 306 by 1.7 seconds. By 2.5 seconds the joysticks give way to driving and stage 1.
        Enter(truck, Other("polySurface22"));
        Assert.True(load.activeSelf);
        PlayerLoop.Run(1.7f);
        Assert.InRange(load.transform.localScale.y, 302.2581f, 306f);
        Assert.True(joysticks.activeSelf);
        PlayerLoop.Run(0.8f);
        Assert.Equal((false, true, false, true), (joysticks.activeSelf, driving.activeSelf, stages[0].activeSelf, stages[1].activeSelf));
        PlayerLoop.Run(1.6f);
        Assert.Equal("TAKE THE MATERIAL TO THE SITE", controller.objectiveText.text);
    }
}
