/*
 * Checks the fixed, floating, dynamic and variable joysticks from the joystick pack. Each test
 * builds a small UI hierarchy, drives simulated touches, and reads back the axis values and where
 * the background sits. Stick builds each stick in a fresh launch and stores that stick's
 * background in a shared static field, which the asserts then read. A test that builds two sticks
 * therefore checks only the newest one.
 */
using Host;
using Joystick_Pack.Scripts.Base;
using Joystick_Pack.Scripts.Joysticks;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class JoystickTests
    {
        /// <summary>
        /// Overwritten by every Stick call, so after a second call in one test the asserts read
        /// only the second stick's background.
        /// </summary>
        static RectTransform background;

        /// A joystick whose area starts at (100, 100) on screen, its 200-wide background at (100, 100) in it.
        static T Stick<T>(params object[] fields) where T : Joystick
        {
            Launch();
            GameObject area = Kit.UI("Area", null);
            ((RectTransform)area.transform).anchoredPosition = new Vector2(100, 100);
            // The background is nested in the area, so its anchor sits at screen (200, 200): the
            // area's (100, 100) plus its own (100, 100). The fixed-stick touches start at that
            // point.
            GameObject bg = Kit.UI("Background", area);
            background = (RectTransform)bg.transform;
            background.sizeDelta = new Vector2(200, 200);
            background.anchoredPosition = new Vector2(100, 100);
            T stick = area.Add<T>(fields);
            // The handle is the background's only child, which is why the fixed-stick test reads
            // it back as GetChild(0).
            Kit.Wire(stick, "background", background, "handle", Kit.UI("Handle", bg).transform);
            Do("wait 0.05");
            return stick;
        }

        [Fact]
        public void FixedJoystickFollowsTheDragWithinItsAxesAndDeadZone()
        {
            var stick = Stick<FixedJoystick>("deadZone", 0.2f, "axisOptions", AxisOptions.Horizontal);
            // The drag offset is (50, 60), and half the 200-wide background gives a radius of 100,
            // so the raw input is (0.5, 0.6). The horizontal-only axis zeroes the vertical value,
            // and 0.5 clears the 0.2 dead zone.
            Do("touch down 200 200", "touch drag 250 260");
            Assert.Equal((0.5f, 0f), (stick.Horizontal, stick.Vertical));
            // An offset of 300 is three radii, and the input is clamped to a length of 1.
            Do("touch drag 500 200");
            Assert.Equal(1f, stick.Horizontal);
            // An offset of 10 gives 0.1, which is below the 0.2 dead zone, so the axis reads 0.
            Do("touch drag 210 200");
            Assert.Equal(0f, stick.Horizontal);
            // Releasing resets the input to zero and puts the handle back at the centre.
            Do("touch drag 150 200", "touch up 150 200");
            Assert.Equal(0f, stick.Horizontal);
            Assert.Equal(Vector2.zero, ((RectTransform)background.GetChild(0)).anchoredPosition);
        }

        [Fact]
        public void FloatingAndDynamicJoysticksAppearWhereTouched()
        {
            var floating = Stick<FloatingJoystick>();
            Assert.False(background.gameObject.activeSelf);
            // A floating stick's background appears only on touch. It is placed at the touch point
            // minus the area's origin: (400, 300) − (100, 100) = (300, 200).
            Do("touch down 400 300");
            Assert.True(background.gameObject.activeSelf);
            Assert.Equal(new Vector2(300, 200), background.anchoredPosition);
            // Moving up 100 is exactly one radius, so Vertical reaches 1.
            Do("touch drag 400 400");
            Assert.Equal(1f, floating.Vertical);
            Do("touch up 400 400");
            Assert.False(background.gameObject.activeSelf);

            var dynamic = Stick<DynamicJoystick>();
            // The drag is 140 to the right, which is 40 past the radius of 100. The dynamic
            // background follows by those 40 to (340, 200), and Horizontal stays at 1.
            Do("touch down 400 300", "touch drag 540 300");
            Assert.Equal(new Vector2(340, 200), background.anchoredPosition);
            Assert.Equal(1f, dynamic.Horizontal);
        }

        [Fact]
        public void VariableJoystickBehavesAsItsTypeAndDrivesTheExample()
        {
            // Set to the Dynamic type, the variable stick hides its background until touched and
            // then follows the drag, matching the dynamic-stick numbers above.
            var variable = Stick<VariableJoystick>("joystickType", JoystickType.Dynamic);
            Assert.False(background.gameObject.activeSelf);
            Do("touch down 400 300", "touch drag 540 300");
            Assert.Equal(new Vector2(340, 200), background.anchoredPosition);
            var body = variable.gameObject.AddComponent<Rigidbody>();
            // The example script reads the held-right stick each frame and pushes the rigidbody.
            // After 0.1 s the body moves along x only.
            variable.gameObject.Add<Joystick_Pack.Examples.JoystickPlayerExample>("speed", 10f, "variableJoystick", variable, "rb", body);
            Do("wait 0.1");
            Assert.True(body.velocity.x > 0.5f);
            Assert.Equal(0f, body.velocity.z);

            // Set to the Fixed type, the background is visible before any touch, keeps its place
            // during a drag, and stays visible after release.
            var fixedOne = Stick<VariableJoystick>("joystickType", JoystickType.Fixed);
            Assert.True(background.gameObject.activeSelf);
            Do("touch down 200 200", "touch drag 200 150", "touch up 200 150");
            Assert.Equal(new Vector2(100, 100), background.anchoredPosition);
            Assert.True(background.gameObject.activeSelf);
        }
    }
}
