/*
 * A joystick hidden until touched, which then appears centered on the touch point and hides again
 * on release; this class never moves it during a drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Joystick_Pack.Scripts.Base;

namespace Joystick_Pack.Scripts.Joysticks
{
    public class FloatingJoystick : Joystick
    {
        /// <summary>
        /// Hidden only after the base setup has run, so it shows just on touch.
        /// </summary>
        protected override void Start()
        {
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
    }
}
