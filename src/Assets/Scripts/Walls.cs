/*
 * Plays the audio source of the object tagged Awall whenever the ball hits this wall. Start
 * replaces any source assigned in the inspector.
 */
using UnityEngine;

public class Walls : MonoBehaviour
{
    public AudioSource audio;

    private void Start()
    {
        audio = GameObject.FindGameObjectWithTag("Awall").GetComponent<AudioSource>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Ball"))
        {
            audio.Play();
        }
    }
}
