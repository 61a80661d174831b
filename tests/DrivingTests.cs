using EVP;
using UnityEngine;
using Xunit;

public class DrivingTests : EngineTest
{
    [Fact]
    public void VehicleHookup_Level1DrivesPlayerOthersPlayer2()
    {
        foreach (var (level, tag) in new[] { (1, "player"), (4, "player2") })
        {
            Restart(level);
            var player = Vehicle("player").target;
            var player2 = Vehicle("player2").target;
            // cvsi is compared before any frame runs, so it must already be set when the object
            // goes active.
            var input = Add<GamePlayManager>("Hookup", m => m.gameObject.AddComponent<CustomVehicleStandardInput>())
                .GetComponent<CustomVehicleStandardInput>();
            Assert.Same(input, CustomVehicleStandardInput.cvsi);

            PlayerLoop.Frame();
            // Level 1 expects the vehicle tagged player, and level 4 expects the one tagged
            // player2.
            Assert.Same(tag == "player" ? player : player2, input.target);
        }
    }

    [Fact]
    public void OnScreenButtons_DriveSteerBrakeAndResetTheVehicle()
    {
        var scene = Load(1);
        PlayerLoop.Frame();
        var buttons = scene.inputManager;
        var dozer = scene.player.transform;

        buttons.inputRace(1);
        PlayerLoop.Run(1f);
        // Throttle adds 5 × 0.02 = 0.1 units/s per frame, so about 50 frames give about 5 units/s.
        // The distance is about 0.002 × (1 + … + 50) ≈ 2.5 along x.
        Assert.InRange(scene.vehicle.speed, 4f, 6f);
        Assert.InRange(dozer.position.x, 2f, 3f);
        // The offset equals twice Time.time: 51 frames make 1.02 s, so it reads 2.04.
        Assert.Equal(Time.time * 2f, scene.player.GetComponent<MeshRenderer>().sharedMaterial.mainTextureOffset.y, 3);

        buttons.inputSteer(1);
        PlayerLoop.Run(0.5f);
        // The steer turns 40 °/s × 0.02 = 0.8° a frame, so 25 frames add 20° to the starting 90°,
        // giving about 110°.
        Assert.InRange(dozer.rotation.eulerAngles.y, 105f, 115f);
        buttons.inputSteer(0);
        buttons.inputRace(0);

        buttons.handBreakInput(1);
        PlayerLoop.Run(1f);
        // The handbrake removes 0.2 units/s a frame, so the roughly 7.5 units/s left after
        // steering stops in about 38 of the 50 frames. The clamp at zero then makes the result
        // exactly 0.
        Assert.Equal(0f, scene.vehicle.speed);
        buttons.handBreakInput(0);

        dozer.rotation = Quaternion.Euler(30f, 100f, 15f);
        Input.Press(KeyCode.Return);
        // Two frames with Return held give one key-down frame. The reset keeps only the 100° yaw
        // and zeroes pitch, roll and velocity.
        PlayerLoop.Run(0.04f);
        Input.Release(KeyCode.Return);
        Assert.Equal(0f, dozer.rotation.eulerAngles.x, 3);
        Assert.Equal(0f, dozer.rotation.eulerAngles.z, 3);
        Assert.Equal(100f, dozer.rotation.eulerAngles.y, 3);
        Assert.Equal(0f, scene.player.GetComponent<Rigidbody>().velocity.magnitude);
    }

    [Fact]
    public void ContinuousForwardAndReverse_BrakesBeforeChangingDirection()
    {
        var scene = Load(1);
        PlayerLoop.Frame();
        var buttons = scene.inputManager;
        var vehicle = scene.vehicle;
        buttons.inputRace(1);
        PlayerLoop.Run(0.5f);
        buttons.inputRace(0);

        buttons.inputReverse(1);
        PlayerLoop.Frame();
        Assert.True(scene.lights.activeSelf);
        // Reverse while still rolling forward first brakes instead of throttling back, and the
        // reverse lights come on within the frame.
        Assert.Equal((0f, 1f), (vehicle.throttleInput, vehicle.brakeInput));
        PlayerLoop.Run(1f);
        Assert.Equal((-1f, 0f), (vehicle.throttleInput, vehicle.brakeInput));
        // Braking at 0.2 a frame stops the roughly 2.5 units/s in about 13 frames. Most of the
        // second is left to reverse at 0.1 a frame, well past -1.
        Assert.True(vehicle.speed < -1f);

        buttons.inputReverse(0);
        // The lights go off on release itself, before any frame runs.
        Assert.False(scene.lights.activeSelf);
        buttons.inputRace(1);
        PlayerLoop.Frame();
        Assert.Equal((0f, 1f), (vehicle.throttleInput, vehicle.brakeInput));
        PlayerLoop.Run(1f);
        Assert.Equal((1f, 0f), (vehicle.throttleInput, vehicle.brakeInput));
    }

    [Fact]
    public void Buttons_ReachTheCarOfTheLevelAndStage()
    {
        // Each case gives the level, the stage, the Cars index the race button must drive and the
        // index the hydraulic buttons must drive.
        foreach (var (level, stage, car, hydraulicCar) in new[] { (4, 2, 4, 4), (7, 1, 2, 7), (7, 2, 3, 7), (2, 2, 2, 3) })
        {
            Restart(level, "level2StageNumber", stage);
            var cars = new CustomVehicleStandardInput[8];
            // Eight separate untagged vehicles, so throttle sent to a wrong index shows up as a 1
            // in the wrong slot.
            for (int i = 0; i < cars.Length; i++)
                cars[i] = Vehicle();
            var buttons = Add<InputManager>("game", m => m.Cars = cars);
            var hydraulics = Add<HidrolicInputManager>("hydraulics", m => m.Cars = cars);
            PlayerLoop.Frame();

            buttons.inputRace(1);
            PlayerLoop.Run(1f);
            for (int i = 0; i < cars.Length; i++)
                Assert.Equal(i == car ? 1f : 0f, cars[i].target.throttleInput);
            var track = cars[car].car1Renderer.sharedMaterial.mainTextureOffset.y;
            Assert.Equal(Time.time * 2f, track, 3);
            buttons.inputRace(0);

            hydraulics.inputSteer(1);
            hydraulics.handBreakInput(1);
            hydraulics.inputReverse(1);
            hydraulics.inputRace(1);
            PlayerLoop.Run(1f);
            var target = cars[hydraulicCar].target;
            Assert.Equal((1f, 1f), (target.steerInput, target.handbrakeInput));
            // Race and reverse are both held, so only a non-zero throttle is required, not its
            // sign.
            Assert.NotEqual(0f, target.throttleInput);
        }
    }

    [Fact]
    public void Belt_ScrollsAbove1UnitPerSecondWithItsSignFromZ()
    {
        // Each case gives the level, the body's velocity, the material expected to scroll and the
        // factor on twice Time.time. Level 2's diagonal case expects no scroll.
        var cases = new[] { (1, new Vector3(0, 0, 2), 0, -1f), (1, new Vector3(-2, 0, 0), 0, 1f), (5, new Vector3(0, 0, 2), 1, 1f), (3, new Vector3(0, 0, -2), 1, 1f), (2, new Vector3(0.9f, 0, -0.9f), 0, 0f) };
        foreach (var (level, velocity, material, sign) in cases)
        {
            Restart(level);
            var belt = Add<UpdateCarBelt>("Belt", b =>
            {
                b.gameObject.AddComponent<Rigidbody>().velocity = velocity;
                b.car1Renderer = b.gameObject.AddComponent<MeshRenderer>();
                b.car1Renderer.sharedMaterials = new[] { new Material(), new Material() };
            });
            PlayerLoop.Run(0.5f);
            // After 25 frames Time.time is 0.5, so the scrolling material reads sign × 1.0, and
            // the other material must stay at 0.
            Assert.Equal(sign * Time.time * 2f, belt.car1Renderer.sharedMaterials[material].mainTextureOffset.y, 3);
            Assert.Equal(0f, belt.car1Renderer.sharedMaterials[1 - material].mainTextureOffset.y);
        }
    }

    [Fact]
    public void DirectionPointer_TurnsTowardItsTargetAtItsSpeed()
    {
        var target = Make("Target");
        target.transform.position = new Vector3(10f, 0f, 0f);
        var pointer = Add<TargetDirectionPoint>("Pointer", p => { p.target = target.transform; p.speed = 1f; });

        PlayerLoop.Run(0.5f);
        // At 1 rad/s, 0.5 s turns 0.5 rad ≈ 28.6°, still short of the 90° toward the target on +x.
        Assert.Equal(0.5f * 180f / System.MathF.PI, pointer.transform.rotation.eulerAngles.y, 1);
        PlayerLoop.Run(1.5f);
        // By 2 s it could turn 2 rad, more than π/2, so it rests exactly on the target's
        // direction.
        Assert.Equal(90f, pointer.transform.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void RotationLock_PutsBackTheStartRotationAfterTheUpdates()
    {
        // Without the lock, FixedUpdate would turn the object 0.8° a frame (speed 5 × cos 30° ≈
        // 4.3 > 0.1), reaching 70° after 50 frames. Reading 30° shows StopRotaion puts the
        // rotation back.
        var locked = Add<StopRotaion>("Locked", s => s.transform.rotation = Quaternion.Euler(0f, 30f, 0f));
        var vehicle = locked.gameObject.AddComponent<Rigidbody>();
        var turning = locked.gameObject.AddComponent<VehicleController>();
        turning.steerInput = 1f;
        vehicle.velocity = new Vector3(0f, 0f, 5f);

        PlayerLoop.Run(1f);
        Assert.Equal(30f, locked.transform.rotation.eulerAngles.y, 3);
    }
}
