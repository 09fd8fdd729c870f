/*
 * Counts a goal when the ball hits this post. It then turns the post red for one second, and one
 * second after that asks GameManager for a new ball.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class GoalPost : MonoBehaviour
{
    /// <summary>
    /// A value of 1 credits player one and 2 credits player two. Any other value plays the sound
    /// and colour change without scoring.
    /// </summary>
    [SerializeField] private int postno;
    [SerializeField] private GameManager gm;
    public AudioSource goal;
    private SpriteRenderer sprite;

    private void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ball"))
        {
            if (postno == 1)
            {
                gm.p1scored();
            }

            if (postno == 2)
            {
                gm.p2scored();
            }
            goal.Play();
            sprite.color = Color.red;
            Invoke("moveon", 1f);
            // The ball is destroyed, so the manager and the AI find the next one by its tag.
            Destroy(collision.gameObject);
        }
    }

    private void moveon()
    {
        sprite.color = Color.white;
        Invoke("spawner", 1f);
    }

    private void spawner()
    {
        gm.SpawnNewBall();
    }

}
