/*
 * Lists the three joystick kinds matching the Fixed, Floating and Dynamic classes.
 */
namespace Joystick_Pack.Scripts.Joysticks
{
    public enum JoystickType
    {
        Fixed,
        Floating,
        Dynamic
    }
}
