/*
 * Moves the player sideways and handles jumping through public methods called from input code. It
 * uses a Rigidbody2D, plus a box cast below the collider to check for ground. Horizontal speed
 * scales with GameManager's gameSpeed, and the sprite faces the direction of travel when the
 * equipped cosmetic allows flipping. Both sideways movement and jumps stop once the game is over.
 */
using UnityEngine;

public class MovementScript : MonoBehaviour
{
    public float speed;
    private Vector3 movement;
    [SerializeField]
    private Rigidbody2D rb;

    [SerializeField]
    private LayerMask _groundCheckLayers;

    private Controls _controls;
    private Collider2D _collider;
    [SerializeField]
    private float jumpHeight = 5f;

    private CosmeticSwitcher cosmeticSwitcher;

    private void Awake()
    {
        // The input wrapper is created in Awake so that OnEnable and OnDisable can switch it on
        // and off.
        _controls = new Controls();
        _collider = GetComponent<Collider2D>();
        cosmeticSwitcher = GetComponent<CosmeticSwitcher>();
    }

    private void OnEnable()
    {
        _controls.Enable();
    }

    private void OnDisable()
    {
        _controls.Disable();
    }



    public void Jump()
    {
        // A jump sets the upward velocity to jumpHeight and counts toward GameManager.jumps, which
        // is added to totalJumps when the game ends.
        if (IsGrounded() && !GameManager.Instance.GameOver == true)
        {
            rb.velocity = new Vector2(rb.velocity.x, jumpHeight);
            GameManager.Instance.jumps++;
        }
    }

    public float moveHorizontal;
    public float deadzone;
    public float sensitivity;
    public void MovementFunction(float moveHorizontal)
    {
        if (GameManager.Instance.GameOver == true)
        {
            rb.velocity = new Vector2(0, rb.velocity.y);
            return;
        }

        // Velocity is input times speed times gameSpeed: input 1, speed 2 and gameSpeed 3.75 give
        // 7.5 units per second, while vertical velocity is kept.
        rb.velocity = new Vector2(moveHorizontal * (speed * GameManager.Instance.gameSpeed), rb.velocity.y);

        movement = movement * speed * Time.deltaTime;

        transform.position += movement;

        // Input times its own sign is its absolute value, so flipping only happens beyond 0.2 in
        // either direction. Scale x becomes -1 for left and 1 for right. This reads cosmeticItem,
        // which CosmeticSwitcher fills in its Start.
        if (moveHorizontal * Mathf.Sign(moveHorizontal) > 0.2f)
        {
            if (cosmeticSwitcher.cosmeticItem.flippable)
            {
                transform.localScale = new Vector2(Mathf.Sign(moveHorizontal), 1);
            }
        }
    }
    private bool IsGrounded()
    {
        // Casts a box the size of the collider 0.1 units down against the ground layers. The hit
        // converts to true when something was struck.
        RaycastHit2D raycastHit2D = Physics2D.BoxCast(_collider.bounds.center, _collider.bounds.size, 0f, Vector2.down, .1f, _groundCheckLayers);
        return raycastHit2D;
    }
}
