/*
 * The on-screen joystick every joystick derives from. A press starts a drag; a drag turns the
 * finger's offset from the background's centre, in units of the background's radius, into the
 * input, kept to the axes AxisOptions allows. HandleInput zeroes it inside the dead zone, limits it
 * to the unit circle, and the handle follows. Release zeroes the input and recentres the handle.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Joystick_Pack.Scripts.Base
{
    public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        public float Horizontal { get { return input.x; } }
        public float Vertical { get { return input.y; } }

        [SerializeField] private float handleRange = 1;
        [SerializeField] private float deadZone = 0;
        [SerializeField] private AxisOptions axisOptions = AxisOptions.Both;

        [SerializeField] protected RectTransform background = null;
        [SerializeField] private RectTransform handle = null;

        private RectTransform baseRect = null;
        private Camera cam;
        private Vector2 input = Vector2.zero;

        protected virtual void Start()
        {
            baseRect = GetComponent<RectTransform>();
            handle.anchoredPosition = Vector2.zero;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            OnDrag(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 radius = background.sizeDelta / 2;
            input = (ScreenPointToAnchoredPosition(eventData.position) - background.anchoredPosition) / radius;
            if (axisOptions == AxisOptions.Horizontal)
                input = new Vector2(input.x, 0f);
            else if (axisOptions == AxisOptions.Vertical)
                input = new Vector2(0f, input.y);
            HandleInput(input.magnitude, input.normalized, radius, cam);
            handle.anchoredPosition = input * radius * handleRange;
        }

        protected virtual void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
        {
            if (magnitude > deadZone)
            {
                if (magnitude > 1)
                    input = normalised;
            }
            else
                input = Vector2.zero;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            input = Vector2.zero;
            handle.anchoredPosition = Vector2.zero;
        }

        /// <summary>
        /// The joystick's area lies on a screen-space canvas, one unit a pixel, with its
        /// bottom-left corner at its own anchored position; the background is placed from there.
        /// </summary>
        protected Vector2 ScreenPointToAnchoredPosition(Vector2 screenPosition)
        {
            return screenPosition - baseRect.anchoredPosition;
        }
    }
}
