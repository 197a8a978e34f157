/*
 * Adds nothing to Joystick; it uses the base behaviour unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Joystick_Pack.Scripts.Base;

namespace Joystick_Pack.Scripts.Joysticks
{
    public class FixedJoystick : Joystick
    {

    }
}
