/*
 * Relays Input System callbacks to the MovementScript on the same object. Move passes the action's
 * float value as horizontal motion, and Jump triggers a jump.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class KeyboardMovement : MonoBehaviour
{

    private MovementScript movementScript;

    // Start is called before the first frame update
    void Start()
    {
        movementScript = GetComponent<MovementScript>();
    }

    public void Move(InputAction.CallbackContext context) 
    {
        movementScript.MovementFunction(context.ReadValue<float>());
    }

    public void Jump()
    {
        movementScript.Jump();
    }
}
