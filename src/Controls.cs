/*
 * The game's input actions, as the Input System generates them from the action asset: one map,
 * CatchCandy, with a horizontal axis, jump, wipe and pause, bound to the keyboard.
 */
using UnityEngine.InputSystem;

public class Controls
{
    public CatchCandyActions CatchCandy { get; } = new CatchCandyActions();

    public void Enable()
    {
        CatchCandy.Enable();
    }

    public void Disable()
    {
        CatchCandy.Disable();
    }

    public class CatchCandyActions
    {
        /// <summary>
        /// A -1..1 axis: A and the left arrow push it negative, D and the right arrow positive.
        /// </summary>
        public InputAction MoveHorizontal { get; } = new InputAction("MoveHorizontal", InputActionType.Value);
        public InputAction Jump { get; } = new InputAction("Jump", InputActionType.Button, "<Keyboard>/space");
        public InputAction UseWipe { get; } = new InputAction("UseWipe", InputActionType.Button, "<Keyboard>/e");
        public InputAction PauseGame { get; } = new InputAction("PauseGame", InputActionType.Button, "<Keyboard>/escape");

        public CatchCandyActions()
        {
            MoveHorizontal.AddCompositeBinding("1DAxis")
                .With("Negative", "<Keyboard>/a")
                .With("Positive", "<Keyboard>/d");
            MoveHorizontal.AddCompositeBinding("1DAxis")
                .With("Negative", "<Keyboard>/leftArrow")
                .With("Positive", "<Keyboard>/rightArrow");
        }

        public void Enable()
        {
            MoveHorizontal.Enable();
            Jump.Enable();
            UseWipe.Enable();
            PauseGame.Enable();
        }

        public void Disable()
        {
            MoveHorizontal.Disable();
            Jump.Disable();
            UseWipe.Disable();
            PauseGame.Disable();
        }
    }
}
