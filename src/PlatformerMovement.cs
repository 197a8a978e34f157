/*
 * Moves a 2D character sideways from the MoveHorizontal input during physics steps. It jumps when
 * Jump starts, but only if a downward box cast finds ground. The input actions are enabled and
 * disabled together with this component.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PlatformerMovement : MonoBehaviour
{
    public float speed;
    [SerializeField] float jumpHeight = 5;

    Vector3 movement;

    [SerializeField] Rigidbody2D rb;

    [SerializeField] LayerMask _groundCheckLayers;

    private Controls _controls;

    private bool movementDisabled = false;

    private Collider2D _collider;

    private void Awake()
    {
        _controls = new();
        _collider = GetComponent<Collider2D>();
        _controls.CatchCandy.Jump.started += Jump;
    }

    void OnEnable()
    {
        _controls.Enable();
    }

    void OnDisable()
    {
        _controls.Disable();
    }

    /// <summary>
    /// Replaces only the vertical velocity and keeps the horizontal speed. The jump is ignored in
    /// the air or after game over.
    /// </summary>
    void Jump(InputAction.CallbackContext context)
    {
        if (IsGrounded() && !GameManager.Instance.GameOver)
            rb.velocity = new Vector2(rb.velocity.x, jumpHeight);
    }

    private void FixedUpdate()
    {
        MovementFunction();
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so speed is in units per second.
    /// Example: input 1 with speed 5 at a .02 step moves the character .1 units.
    /// </summary>
    void MovementFunction()
    {
        float moveInput = _controls.CatchCandy.MoveHorizontal.ReadValue<float>();
        transform.Translate(new Vector2(moveInput * speed * Time.deltaTime, 0));

        movement = movement * speed * Time.deltaTime;
        transform.position += movement;
    }

    /// <summary>
    /// Casts a box about 91% of the collider's size (size divided by 1.1) 0.11 units downward
    /// against the ground layers; any hit counts as grounded.
    /// </summary>
    bool IsGrounded()
    {
        bool _grounded = Physics2D.BoxCast(_collider.bounds.center, _collider.bounds.size / 1.1f, 0f, Vector2.down, .11f, _groundCheckLayers);
        return _grounded;
    }
}
