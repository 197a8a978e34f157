/*
 * Choices of axis a joystick may use: both, horizontal only or vertical only.
 */
namespace Joystick_Pack.Scripts.Base
{
    public enum AxisOptions
    {
        Both,
        Horizontal,
        Vertical
    }
}
