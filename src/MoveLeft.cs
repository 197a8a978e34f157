using UnityEngine;

public class MoveLeft : MonoBehaviour
{
    Rigidbody2D rb;
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        rb.MovePosition(rb.position - new Vector2(3 * Time.deltaTime, 0));
    }
}
