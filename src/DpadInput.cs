/*
 * Turns the press and release events of the two d-pad buttons into a horizontal input. That input
 * goes every frame to the player's MovementScript, which is found by the "Player" tag on enable.
 */
using UnityEngine;

public class DpadInput : MonoBehaviour
{
    private MovementScript movement;

    
    private bool leftDown;
    private bool rightDown;

    private void OnEnable() 
    {
        movement = GameObject.FindGameObjectWithTag("Player").GetComponent<MovementScript>();        
    }

    public void LeftDown() 
    {
        leftDown = true;
    }

    public void LeftUp() 
    {
        leftDown = false;
    }

    public void RightDown() 
    {
        rightDown = true;
    }

    public void RightUp() 
    {
        rightDown = false;
    }

    private void Update() 
    {
        // Holding both buttons cancels out to 0; left alone gives -1 and right alone gives +1.
        float motion = 0.0f;

        if (leftDown) {
            motion--;
        }
        if (rightDown) {
            motion ++;
        }

        movement.MovementFunction(motion);
    }
}
