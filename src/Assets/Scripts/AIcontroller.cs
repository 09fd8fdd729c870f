/*
 * Steers a computer paddle toward the object tagged Ball at every physics step and plays a sound
 * when they collide. Awake finds the ball once. Update finds it again whenever the reference is
 * lost, so the chase resumes after a new ball spawns.
 */
using UnityEngine;

public class AIcontroller : MonoBehaviour
{
    public float movementSpeed = 5f;
    public float minXPosition = 0.89f;
    public Transform target;
    public Transform target2;
    public AudioSource puck;

    private Rigidbody2D rb;

    private void Awake()
    {
        target = GameObject.FindGameObjectWithTag("Ball").GetComponent<Transform>();
        rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        if (target)
        {
            Vector2 direction = ((Vector2)target.position - rb.position).normalized;
            // The velocity always has magnitude movementSpeed and points at the ball, so the
            // paddle moves at a steady speed and does not ease in.
            rb.velocity = direction * movementSpeed;

            Vector2 position = rb.position;
            // This keeps the paddle at or to the right of minXPosition. For example, an x of 0.5
            // becomes 0.89.
            position.x = Mathf.Max(position.x, minXPosition);
            rb.position = position;
        }
        else
        {
            rb.velocity = Vector2.zero;
        }
        
    }

    private void Update()
    {
        if (target == null)
        {
            GameObject ball = GameObject.FindGameObjectWithTag("Ball");
            if (ball)
            {
                target = ball.GetComponent<Transform>();
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ball"))
        {
            puck.Play();
        }
    }

}
