/*
 * A joystick that behaves as the JoystickType it is set to: fixed in place, floating to the touch,
 * or dynamic, dragging its background past the move threshold.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Joystick_Pack.Scripts.Base;

namespace Joystick_Pack.Scripts.Joysticks
{
    public class VariableJoystick : Joystick
    {
        [SerializeField] private float moveThreshold = 1;
        [SerializeField] private JoystickType joystickType = JoystickType.Fixed;

        protected override void Start()
        {
            // A negative threshold set in the inspector is turned positive, so Dynamic still drags
            // the background only past that distance.
            moveThreshold = Mathf.Abs(moveThreshold);
            base.Start();
            // Only a Fixed joystick shows its background from the start. Floating and Dynamic ones
            // show it at a press.
            background.gameObject.SetActive(joystickType == JoystickType.Fixed);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (joystickType != JoystickType.Fixed)
            {
                // Centering the background on the touch before the base drag code runs makes the
                // first offset zero, so a press reads no input.
                background.anchoredPosition = ScreenPointToAnchoredPosition(eventData.position);
                background.gameObject.SetActive(true);
            }
            base.OnPointerDown(eventData);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            if (joystickType != JoystickType.Fixed)
                background.gameObject.SetActive(false);
            base.OnPointerUp(eventData);
        }

        protected override void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
        {
            if (joystickType == JoystickType.Dynamic && magnitude > moveThreshold)
            {
                // The background moves only by the overshoot past the threshold. With magnitude
                // 1.5, threshold 1, direction (1, 0) and radius (50, 50), it moves (25, 0), and
                // the base then limits the input to that direction.
                Vector2 difference = normalised * (magnitude - moveThreshold) * radius;
                background.anchoredPosition += difference;
            }
            base.HandleInput(magnitude, normalised, radius, cam);
        }
    }
}
