/*
 * Turns raw horizontal and vertical input into a velocity each frame, then applies it during the
 * physics step through Rigidbody2D.MovePosition.
 */
using UnityEngine;

public class HeroC : MonoBehaviour
{
    public float speed;
    private Rigidbody2D rb;
    private Vector2 moveVelocity;
    

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        
    }

    private void Update()
    {
        Vector2 moveInput = new Vector2(Input.GetAxisRaw("Horizontal"),Input.GetAxisRaw("Vertical"));
        // Diagonal input is not normalized, so diagonal movement runs at about 1.41 times speed.
        moveVelocity = moveInput * speed;     
    }

    private void FixedUpdate()
    {
        rb.MovePosition(rb.position + moveVelocity * Time.fixedDeltaTime);
    }
    
}
