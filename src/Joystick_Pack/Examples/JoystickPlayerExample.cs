/*
 * Each physics step turns the joystick's vertical and horizontal values into a direction on the
 * ground plane and adds it to the rigidbody as a velocity change scaled by speed and
 * fixedDeltaTime.
 */
using UnityEngine;
using Joystick_Pack.Scripts.Joysticks;

namespace Joystick_Pack.Examples
{
    public class JoystickPlayerExample : MonoBehaviour
    {
        public float speed;
        public VariableJoystick variableJoystick;
        public Rigidbody rb;
        
        public void FixedUpdate()
        {
            Vector3 direction = Vector3.forward * variableJoystick.Vertical + Vector3.right * variableJoystick.Horizontal;
            rb.AddForce(direction * speed * Time.fixedDeltaTime, ForceMode.VelocityChange);
        }
    }
}
