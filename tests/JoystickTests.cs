/*
 * Drives the two custom joystick components with pointer events and checks three things: the axes
 * they publish through CnInputManager, where the base and stick images sit, and how the arm and
 * bucket transforms turn as PlayerLoop advances. Build lays out a touch zone with base and stick
 * images, sets the joystick fields and only then activates the zone; every test starts from that
 * rig. The numbers show a stick range of 50: an offset of 30 reads 0.6 and anything past 50 is
 * clamped to 1.
 */
using System;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class JoystickTests : EngineTest
{
    /// <summary>
    /// The joystick is held as dynamic so one set of field and method names serves both joystick
    /// classes.
    /// </summary>
    class Rig
    {
        public dynamic joystick;
        public GameObject zone;
        public RectTransform basePlate, stick;
        public Transform arm, bucket;
    }

    /// <summary>
    /// Each image starts at anchored position (100, 100), the spot base and stick return to on
    /// release.
    /// </summary>
    static RectTransform Image(string name, GameObject parent)
    {
        var image = new GameObject(name, typeof(RectTransform));
        image.transform.parent = parent.transform;
        image.AddComponent<Image>();
        ((RectTransform)image.transform).anchoredPosition = new Vector2(100f, 100f);
        return (RectTransform)image.transform;
    }

    /// <summary>Builds the joystick as the game lays it out on an overlay canvas, then enables it.</summary>
    static Rig Build(Type type, Action<dynamic> settings = null)
    {
        var rig = new Rig { zone = new GameObject("TouchZone", typeof(RectTransform)) };
        rig.zone.SetActive(false);
        rig.joystick = rig.zone.AddComponent(type);
        rig.basePlate = Image("Base", rig.zone);
        rig.stick = Image("Stick", rig.zone);
        rig.joystick.JoystickBase = rig.basePlate.GetComponent<Image>();
        rig.joystick.Stick = rig.stick.GetComponent<Image>();
        rig.joystick.TouchZone = (RectTransform)rig.zone.transform;
        rig.joystick.mainTransform = rig.arm = Make("Arm").transform;
        rig.joystick.angleRotation = rig.bucket = Make("Bucket").transform;
        settings?.Invoke(rig.joystick);
        rig.zone.SetActive(true);
        PlayerLoop.Frame();
        return rig;
    }

    /// <summary>
    /// Only the position of the event is set.
    /// </summary>
    static PointerEventData At(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
    static float Horizontal => CnInputManager.GetAxis("Horizontal");
    static float Vertical => CnInputManager.GetAxis("Vertical");

    [Fact]
    public void Joysticks_TurnTheArmWhilePushedPast08UntilRelease()
    {
        foreach (var type in new[] { typeof(CustomSimpleJoystick1), typeof(CustomSimpleJoystick2) })
        {
            PlayerLoop.Reset();
            var rig = Build(type, j => j.HideOnRelease = true);
            // The two classes turn different transforms, so the assertions pick the expected one
            // by type.
            bool first = type == typeof(CustomSimpleJoystick1);
            Assert.False(rig.basePlate.gameObject.activeSelf || rig.stick.gameObject.activeSelf);

            rig.joystick.OnPointerDown(At(120f, 100f));
            Assert.True(rig.basePlate.gameObject.activeSelf && rig.stick.gameObject.activeSelf);
            Assert.Equal(new Vector2(120f, 100f), rig.basePlate.anchoredPosition);
            // The finger is 30 past the base at 120, which reads 30 / 50 = 0.6. That is below 0.8,
            // and both rotations stay at identity.
            rig.joystick.OnDrag(At(150f, 100f));
            Assert.Equal(0.6f, Horizontal, 4);
            Assert.Equal(0f, Vertical);
            PlayerLoop.Run(0.2f);
            Assert.Equal(Quaternion.identity, rig.arm.rotation);
            Assert.Equal(Quaternion.identity, rig.bucket.rotation);

            rig.joystick.OnDrag(At(190f, 100f));
            rig.joystick.OnDrag(At(190f, 100f));
            Assert.Equal(1f, Horizontal);
            PlayerLoop.Run(0.5f);
            // Full right input turns the arm about world y for CustomSimpleJoystick1 but the
            // bucket about local x for CustomSimpleJoystick2, by about one degree in half a
            // second.
            var sideways = first ? rig.arm.rotation.eulerAngles.y : rig.bucket.localEulerAngles.x;
            Assert.InRange(sideways, 0.9f, 1.1f);
            Assert.Equal(Quaternion.identity, first ? rig.bucket.rotation : rig.arm.rotation);

            // The base has followed to x 140, so this finger is (0, -60) away from it: clamped to
            // 50 straight down, it reads (0, -1).
            rig.joystick.OnDrag(At(140f, 40f));
            Assert.Equal((0f, -1f), (Horizontal, Vertical));
            PlayerLoop.Run(0.5f);
            Assert.InRange((first ? rig.bucket : rig.arm).localEulerAngles.x, 0.9f, 1.1f);

            // Release zeroes both axes, sends base and stick back to (100, 100), hides them
            // because HideOnRelease is set, and stops all turning.
            rig.joystick.OnPointerUp(At(140f, 40f));
            Assert.Equal((0f, 0f), (Horizontal, Vertical));
            Assert.Equal(new Vector2(100f, 100f), rig.basePlate.anchoredPosition);
            Assert.Equal(new Vector2(100f, 100f), rig.stick.anchoredPosition);
            Assert.False(rig.basePlate.gameObject.activeSelf || rig.stick.gameObject.activeSelf);
            var (arm, bucket) = (rig.arm.rotation, rig.bucket.rotation);
            PlayerLoop.Run(0.5f);
            Assert.Equal((arm, bucket), (rig.arm.rotation, rig.bucket.rotation));
        }
    }

    [Fact]
    public void Stick_StaysWithinRange_BaseFollowsOnlyWhenItMovesWithTheFinger()
    {
        var rig = Build(typeof(CustomSimpleJoystick1));
        rig.joystick.OnPointerDown(At(120f, 100f));
        rig.joystick.OnDrag(At(190f, 100f));
        // The finger went 70 past the press point but the stick reaches only 50, so the base is
        // dragged 20 along to x 140. Returning to 150 then reads 10 / 50 = 0.2.
        Assert.Equal(new Vector2(140f, 100f), rig.basePlate.anchoredPosition);
        Assert.Equal(new Vector2(190f, 100f), rig.stick.anchoredPosition);
        rig.joystick.OnDrag(At(150f, 100f));
        Assert.Equal(0.2f, Horizontal, 4);

        // With MoveBase off the base stays at the press point and the stick is clamped 50 above
        // it.
        rig = Build(typeof(CustomSimpleJoystick2), j => j.MoveBase = false);
        rig.joystick.OnPointerDown(At(120f, 100f));
        rig.joystick.OnDrag(At(120f, 180f));
        Assert.Equal(new Vector2(120f, 100f), rig.basePlate.anchoredPosition);
        Assert.Equal(new Vector2(120f, 150f), rig.stick.anchoredPosition);
        Assert.Equal(1f, CnInputManager.GetAxis("Vertical"));

        // With SnapsToFinger off the press leaves the base at its laid-out (100, 100) and puts
        // only the stick under the finger.
        rig = Build(typeof(CustomSimpleJoystick1), j => j.SnapsToFinger = false);
        rig.joystick.OnPointerDown(At(130f, 100f));
        Assert.Equal(new Vector2(100f, 100f), rig.basePlate.anchoredPosition);
        Assert.Equal(new Vector2(130f, 100f), rig.stick.anchoredPosition);
    }

    [Fact]
    public void AxisConstraint_PinsTheOtherAxis_AndDisablingUnregistersTheAxes()
    {
        // Horizontal-only movement drops the 60 of vertical drag. The stick stays at y 100, the
        // renamed Boom axis reads 30 / 50 = 0.6 and Bucket reads 0.
        var rig = Build(typeof(CustomSimpleJoystick2), j => { j.JoystickMoveAxis = ControlMovementDirection.Horizontal; j.HorizontalAxisName = "Boom"; j.VerticalAxisName = "Bucket"; });
        rig.joystick.OnPointerDown(At(100f, 100f));
        rig.joystick.OnDrag(At(130f, 160f));
        Assert.Equal(new Vector2(130f, 100f), rig.stick.anchoredPosition);
        Assert.Equal(0.6f, CnInputManager.GetAxis("Boom"), 4);
        Assert.Equal(0f, CnInputManager.GetAxis("Bucket"));
        PlayerLoop.Run(0.5f);
        Assert.Equal(Quaternion.identity, rig.arm.rotation);

        // Deactivating the zone makes the Boom axis read 0 again.
        rig.zone.SetActive(false);
        Assert.Equal(0f, CnInputManager.GetAxis("Boom"));
    }
}
