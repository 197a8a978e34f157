/*
 * A joystick that appears where the touch lands, hides on release, and drags its background along
 * when the handle is pushed beyond the move threshold.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Joystick_Pack.Scripts.Base;

namespace Joystick_Pack.Scripts.Joysticks
{
    public class DynamicJoystick : Joystick
    {
        [SerializeField] private float moveThreshold = 1;
        public float MoveThreshold { get { return moveThreshold; } set { moveThreshold = Mathf.Abs(value); } }

        protected override void Start()
        {
            // Passing the serialized value through the setter makes a negative inspector value
            // positive before use.
            MoveThreshold = moveThreshold;
            base.Start();
            background.gameObject.SetActive(false);
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            background.anchoredPosition = ScreenPointToAnchoredPosition(eventData.position);
            background.gameObject.SetActive(true);
            base.OnPointerDown(eventData);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            background.gameObject.SetActive(false);
            base.OnPointerUp(eventData);
        }

        protected override void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
        {
            if (magnitude > moveThreshold)
            {
                // The background moves by the overshoot: threshold 1 and magnitude 1.4 shift it
                // 0.4 times radius along the drag direction.
                Vector2 difference = normalised * (magnitude - moveThreshold) * radius;
                background.anchoredPosition += difference;
            }
            base.HandleInput(magnitude, normalised, radius, cam);
        }
    }
}
