/*
 * Exercises the level 5 to 7 scripts for the road roller, tipper truck and road painting. As in
 * the other level tests, objects are built with Make and Add, events are fed with Enter and Exit,
 * and PlayerLoop is advanced by seconds before state is read. Level 5 keeps its stage progress in
 * level5StageNumber. Cameras are swapped by activating one of several camera objects. Completion
 * panels, time scale and interstitial counts are checked at the end of each level.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RollerTipperPaintTests : EngineTest
{
    /// <summary>
    /// Makes count inactive camera objects and turns on only the first, the one the scripts switch
    /// away from.
    /// </summary>
    static GameObject[] Cameras(int count)
    {
        var cameras = Make("Camera", count, false);
        cameras[0].SetActive(true);
        return cameras;
    }

    [Fact]
    public void Level5_ResumesTheSavedStage()
    {
        foreach (var stage in new[] { 1, 2, 3 })
        {
            PlayerLoop.Reset();
            PlayerPrefs.SetInt("level5StageNumber", stage);
            var controller = Controller();
            // Every saved stage gives the same parking objective. Stage s shows only stage object
            // s - 1, stage 2 moves the parking plane, and stage 3 hides it and shows the 0/4
            // counter instead.
            var (stages, parking, label) = (Make("Stage", 3, false), Make("Parking"), Label(out var count));
            Add<Level5LoadScript>("Load", l => (l.stages, l.parkingPlane, l.totalMudCompleted, l.gamePlayController) = (stages, parking, label, controller));
            PlayerLoop.Run(1.6f);
            Assert.Equal("PARK THE ROADROLLER ONTO THE TRUCK", controller.objectiveText.text);
            Assert.Equal(Enumerable.Range(1, 3).Select(s => s == stage), Active(stages));
            Assert.Equal(stage == 2 ? new Vector3(-917.9f, 19.33f, -43.1f) : Vector3.zero, parking.transform.localPosition);
            Assert.Equal((stage != 3, stage == 3, stage == 3 ? "0/4" : ""), (parking.activeSelf, label.activeSelf, count.text));
        }
    }

    [Fact]
    public void Level5Parking_Stage1PlaysTheCutScene_Stage2StartsTheRollerStage()
    {
        PlayerPrefs.SetInt("level5StageNumber", 1);
        var image = Make("ParkingImage", false).AddComponent<Image>();
        image.fillAmount = 0f;
        var (objects, label) = (Make("Stage", 4, false), Make("MudLabel", false));
        objects[0].SetActive(true);
        var parking = Add<Level5ParkingScript>("Trailer", p => (p.parkingImage, p.gameObjects, p.totalMudRollCompletedText, p.gamePlayController) = (image, objects, label, Controller()));
        var roller = Other("Roller");
        // Stage 1 fills the bar by 4.3 seconds, and 3 seconds later the second object is shown and
        // the trailer is moved. level5StageNumber becomes 2 only after 5.5 more seconds, when the
        // third object replaces the second.
        Enter(parking, roller);
        PlayerLoop.Run(4.3f);
        Assert.Equal(1f, image.fillAmount);
        PlayerLoop.Run(3f);
        Assert.Equal(new[] { false, true, false, false }, Active(objects));
        Assert.Equal(new Vector3(-917.9f, 19.33f, -43.1f), parking.transform.localPosition);
        PlayerLoop.Run(1.6f);
        Assert.Equal("TRANSPORT THE TRUCK TO THE CITY", parking.gamePlayController.objectiveText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("level5StageNumber"));
        PlayerLoop.Run(5.5f);
        Assert.Equal(new[] { false, false, true, false }, Active(objects));
        Assert.Equal(2, PlayerPrefs.GetInt("level5StageNumber"));

        // Parking again finishes stage 2 within 4.5 seconds. The last object and the counter
        // appear, the trailer object hides itself and stage 3 is saved.
        Exit(parking, roller);
        Enter(parking, roller);
        PlayerLoop.Run(4.5f);
        Assert.Equal(new[] { false, false, false, true }, Active(objects));
        Assert.Equal((true, false, 3), (label.activeSelf, parking.gameObject.activeSelf, PlayerPrefs.GetInt("level5StageNumber")));
        PlayerLoop.Run(1.6f);
        Assert.Equal("FLATTEN THE AREA WITH ROADROLLER", parking.gamePlayController.objectiveText.text);
    }

    [Fact]
    public void Level5Roller_RaisesFourPatches_ThenCompletesTheLevel()
    {
        PlayerPrefs.SetInt("level5StageNumber", 3);
        var (text, patches, arrows, cameras, complete) = (Make("Count").AddComponent<Text>(), Make("Mud", 4, true), Make("Arrow", 4, true), Cameras(2), Make("Complete", false));
        var roller = Add<Level5SandRollerScript>("Roller", r => (r.mudClearText, r.mudParent, r.arrows, r.camera, r.levelCompletePanel) = (text, patches, arrows, cameras, complete));
        // Each patch rises to between 0.0035 and 0.0045 in 2 seconds and to about 0.0072 by 4
        // seconds, when its arrow goes off and the count reads n/4.
        for (int n = 1; n <= 4; n++)
        {
            var patch = Other("road mud - 0" + n);
            Enter(roller, patch);
            PlayerLoop.Run(2f);
            Assert.InRange(patches[n - 1].transform.localPosition.y, 0.0035f, 0.0045f);
            Assert.True(arrows[n - 1].activeSelf);
            if (n == 1)
            {
                // A Sign trigger part-way through the first patch, followed by entering the patch
                // again, still ends at the same height in the same time.
                Enter(roller, Other("Sign"));
                PlayerLoop.Run(0.2f);
                Enter(roller, patch);
            }
            PlayerLoop.Run(2f);
            Assert.InRange(patches[n - 1].transform.localPosition.y, 0.0071f, 0.0073f);
            Assert.Equal((false, n + "/4"), (arrows[n - 1].activeSelf, text.text));
            Exit(roller, patch);
        }
        // After the fourth patch the second camera is used and ShowsAfter is given 6.7 seconds.
        // The saved stage returns to 0 and the time scale is left at the paused value 0.00001.
        Assert.Equal(new[] { false, true }, Active(cameras));
        ShowsAfter(complete, 6.7f);
        Assert.Equal((0, 0.00001f), (PlayerPrefs.GetInt("level5StageNumber"), Time.timeScale));
    }

    [Fact]
    public void TipperLoading_BucketFillsTheTipperThenDrivingTakesOver()
    {
        var (joysticks, stages, driving) = (Make("Joysticks", false), Make("Stage", 2, true), Make("Driving"));
        // Level6LoadScript gets no gameplay controller. One frame later the joysticks and stage 0
        // are on and driving is off.
        Add<Level6LoadScript>("Load", l => (l.joyStickPanel, l.stageNo, l.rccController) = (joysticks, stages, driving));
        var (mud, cube1, cube2, mud2, load) = (Make("BucketMud", false), Make("Cube1", false), Make("Cube2", false), Make("PileMud"), Make("Load", false));
        var pile = Add<Level6SandCollide>("Pile", c => (c.mud, c.cube1, c.cube2, c.mud2) = (mud, cube1, cube2, mud2));
        var tipper = Add<SandDropScriptLevel6>("Tipper", d => (d.stageNo, d.joyStickControl, d.mud, d.rccController) = (stages, joysticks, load, driving));
        PlayerLoop.Frame();
        Assert.Equal((true, false, true, false), (joysticks.activeSelf, driving.activeSelf, stages[0].activeSelf, stages[1].activeSelf));

        // Leaving the pile with Cube shows the bucket mud and both cubes and lowers the pile to
        // about -0.042 in 1.5 seconds.
        Exit(pile, Other("Cube"));
        Assert.Equal((true, true, true), (mud.activeSelf, cube1.activeSelf, cube2.activeSelf));
        PlayerLoop.Run(1.5f);
        Assert.InRange(mud2.transform.localPosition.y, -0.0441f, -0.0399f);

        // The tipper load reaches a y scale of 211.4 to 214.5 by 1.5 seconds. 0.85 seconds later
        // driving replaces the joysticks and stage 1 replaces stage 0.
        Enter(tipper, Other("polySurface22"));
        PlayerLoop.Run(1.5f);
        Assert.InRange(load.transform.localScale.y, 211.4251f, 214.5f);
        Assert.True(joysticks.activeSelf);
        PlayerLoop.Run(0.85f);
        Assert.Equal((false, true, false, true), (joysticks.activeSelf, driving.activeSelf, stages[0].activeSelf, stages[1].activeSelf));
    }

    [Fact]
    public void Tipper_ParksOnEachPlaneAndUnloads_TheThirdUnloadCompletesTheLevel()
    {
        var cameras = Cameras(3);
        var (control, container, planes, complete, dropped, load) = (Make("Controls"), Make("Container"), Make("ParkingPlane_", 3, true), Make("Complete", false), Make("Dropped", 3, false), Make("Load"));
        // The container starts at 359 degrees, the angle it returns to after each unload, and the
        // load starts at scale 100.
        container.transform.localEulerAngles = new Vector3(359f, 0f, 0f);
        load.transform.localScale = new Vector3(100f, 100f, 100f);
        var gauge = Make("Gauge", false).AddComponent<Image>();
        gauge.fillAmount = 0f;
        var unload = Make("Unload", false).AddComponent<Image>();
        var tipper = Add<Level6ParkingScript>("Tipper", t =>
        {
            t.gameObject.AddComponent<Rigidbody>();
            t.vehicleCamera = Array.ConvertAll(cameras, c => c.AddComponent<Camera>());
            (t.controlButton, t.mudContainer, t.parkingImage, t.unloadMudImage) = (control, container.transform, gauge, unload);
            (t.parkingPlane, t.completeLevelPanelCanvas, t.dropedMud, t.containerMud) = (planes, complete, dropped, load);
        });
        var body = tipper.GetComponent<Rigidbody>();

        for (int n = 0; n < 3; n++)
        {
            // Each plane holds for between 5.5 and 6.3 seconds before parking completes. Then the
            // plane and controls hide, the unload button shows, the body turns kinematic and the
            // second camera is used.
            Enter(tipper, Other("ParkingPlane_" + n));
            PlayerLoop.Run(5.5f);
            Assert.True(planes[n].activeSelf);
            PlayerLoop.Run(0.8f);
            Assert.Equal((false, false, true, true), (planes[n].activeSelf, control.activeSelf, unload.gameObject.activeSelf, body.isKinematic));
            Assert.Equal(new[] { false, true, false }, Active(cameras));

            tipper.unloadMud();
            Assert.False(unload.gameObject.activeSelf);
            // 360 is above any localEulerAngles value, so the minimum over 100 frames captures how
            // far the container tips: down to 320 or 321 degrees.
            float lowest = 360f;
            for (int frame = 0; frame < 100; frame++, PlayerLoop.Frame())
                lowest = Math.Min(lowest, container.transform.localEulerAngles.x);
            Assert.InRange(lowest, 320f, 321f);
            // 2.3 seconds later the container is back at 359 and dropped pile n is shown at an x
            // scale of about 1.05.
            PlayerLoop.Run(2.3f);
            Assert.Equal(359f, container.transform.localEulerAngles.x);
            Assert.True(dropped[n].activeSelf);
            Assert.InRange(dropped[n].transform.localScale.x, 1.04f, 1.07f);
            // After the first two unloads driving resumes with the first camera. The third unload
            // leaves the third camera on, shrinks the load to (40, 10, 40) and leads to the
            // complete panel checked with 7.7 seconds.
            if (n < 2)
            {
                Assert.Equal((true, false), (control.activeSelf, body.isKinematic));
                Assert.Equal(new[] { true, false, false }, Active(cameras));
            }
        }
        Assert.Equal(new[] { false, false, true }, Active(cameras));
        Assert.Equal(new Vector3(40f, 10f, 40f), load.transform.localScale);
        ShowsAfter(complete, 7.7f);
    }

    [Fact]
    public void SixPatchRoller_EachPatchSinksAndCountsOnce_AllSixCompleteTheLevel()
    {
        var label = Label(out var text);
        // Level7LoadScript shows the counter at 0/6 after one frame.
        Add<Level7LoadScript>("Load", l => l.totalCompleted = label);
        PlayerLoop.Frame();
        Assert.Equal((true, "0/6"), (label.activeSelf, text.text));
        var (patches, cameras, complete) = (Make("Mud", 6, true), Cameras(2), Make("Complete", false));
        var roller = Add<Level7SandRollerScript>("Roller", r =>
        {
            (r.mudClearText, r.mudParent, r.camera, r.levelCompletePanel) = (text, patches, cameras, complete);
            r.vehicle = r.gameObject.AddComponent<Rigidbody>();
        });
        for (int n = 0; n < 6; n++)
        {
            var patch = Other("roadmud_" + n);
            Enter(roller, patch);
            // Each patch sinks to about -0.0012 in 0.5 seconds and to about -0.0023 by 1.1
            // seconds, when it is counted.
            PlayerLoop.Run(0.5f);
            Assert.InRange(patches[n].transform.localPosition.y, -0.0015f, -0.001f);
            Assert.Equal(n + "/6", text.text);
            PlayerLoop.Run(0.6f);
            Assert.InRange(patches[n].transform.localPosition.y, -0.00237f, -0.0022f);
            Assert.Equal(n + 1 + "/6", text.text);
            // The loop stops after the sixth patch, so that patch is never re-entered before
            // completion is checked.
            if (n == 5)
                break;
            // Leaving and re-entering a sunk patch does not count it again.
            Exit(roller, patch);
            Enter(roller, patch);
            PlayerLoop.Run(0.2f);
            Assert.Equal(n + 1 + "/6", text.text);
            Exit(roller, patch);
        }
        Assert.Equal(new[] { false, true }, Active(cameras));
        Assert.True(roller.vehicle.isKinematic);
        ShowsAfter(complete, 4.85f);
        Assert.Equal(1, Printed("ShowInterstitial(2)"));
    }

    [Fact]
    public void RoadPainting_PaintsEachPlane_CompletesOnceOnlyWhenAll14ArePainted()
    {
        var cameras = Cameras(2);
        var marker = Make("Marker").AddComponent<MeshRenderer>();
        var planes = Array.ConvertAll(Make("Paint", 14, true), p => p.AddComponent<MeshRenderer>());
        Array.ForEach(planes, p => p.enabled = false);
        var complete = Make("Complete", false);
        var painter = Add<RoadPaintScript>("Painter", p =>
        {
            p.car = p.gameObject.AddComponent<Rigidbody>();
            (p.camera, p.targetDirection, p.levelCompletePanel, p.painterRoadPlane) = (cameras, marker, complete, planes);
        });

        // A curb hit leaves plane 13 off and the marker on. The 13 road hits enable their planes
        // and turn the marker off.
        Enter(painter, Other("curb_13"));
        Assert.Equal((false, true), (planes[13].enabled, marker.enabled));
        for (int n = 0; n < 13; n++)
            Enter(painter, Other("road_" + n, "PainterRoad"));
        Assert.Equal(Enumerable.Range(0, 14).Select(n => n < 13), planes.Select(p => p.enabled));
        Assert.False(marker.enabled);
        // With 13 of 14 planes painted, 6 seconds pass without completion and the car stays
        // non-kinematic.
        PlayerLoop.Run(6f);
        Assert.Equal((false, false), (complete.activeSelf, painter.car.isKinematic));

        // Painting the 14th plane freezes the car and switches to the second camera within 1.02
        // seconds. The complete panel and one interstitial request follow 4.5 seconds later.
        Enter(painter, Other("road_13", "PainterRoad"));
        Assert.True(planes[13].enabled);
        PlayerLoop.Run(0.3f);
        Exit(painter, Other("road_12", "PainterRoad"));
        PlayerLoop.Run(0.72f);
        Assert.Equal((true, false), (painter.car.isKinematic, complete.activeSelf));
        Assert.Equal(new[] { false, true }, Active(cameras));
        PlayerLoop.Run(4.5f);
        Assert.Equal((true, 1), (complete.activeSelf, Printed("ShowInterstitial(2)")));
    }
}
