/*
 * Sends the joystick's horizontal axis to the player's MovementScript every frame.
 */
using UnityEngine;

public class JoystickInput : MonoBehaviour
{
    public Joystick_Pack.Scripts.Base.Joystick joystick;

    private MovementScript movement;

    private void OnEnable() {
        movement = GameObject.FindGameObjectWithTag("Player").GetComponent<MovementScript>();
    }

    private void Update()
    {
       // Doubling and then clamping reaches full speed at half tilt: 0.5 gives 1, and 0.25 gives
       // 0.5.
       float motion = Mathf.Clamp(joystick.Horizontal * 2, -1f, 1f);
        movement.MovementFunction(motion);
    }
}
