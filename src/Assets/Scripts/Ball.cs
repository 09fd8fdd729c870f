/*
 * Holds the ball at a fixed speed once it is first set moving, and can freeze and later restore
 * its motion for pausing.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    public float constantSpeed = 10f;
    private bool isPlucked = false;

    private Vector2 lastvelocity;

    private Rigidbody2D rb;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
        rb.velocity = Vector2.zero;
    }

    private void Update()
    {
        // The ball rests until something gives it speed. After that, each frame rescales its
        // velocity to constantSpeed, so (3,4) becomes (6,8).
        if (!isPlucked)
        {
            if(rb.velocity.magnitude > 0)
            {
                isPlucked = true;
            }
        }
        else
        {
            if (rb.velocity.magnitude != constantSpeed)
            {
                rb.velocity = rb.velocity.normalized * constantSpeed;
            }
        }
    }

    public void pauseball()
    {
        lastvelocity = rb.velocity;
        // A zero vector normalizes to zero, so Update leaves a paused ball still.
        rb.velocity = Vector2.zero;
    }

    public void Unpause()
    {
        rb.velocity = lastvelocity;
    }
}
