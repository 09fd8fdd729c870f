/*
 * Provides the same mouse dragging for the right paddle, limited to x at or above 0.89, which is
 * AIcontroller's default minXPosition. This paddle plays no hit sound.
 */
using UnityEngine;

public class PluckController2 : MonoBehaviour
{
    private bool isBeingDragged;
    private Rigidbody2D rb;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.gravityScale = 0f;
        // The drag setting slows the paddle after a collision pushes it, because the script moves
        // it only while it is dragged.
        rb.drag = 3; 
    }

    private void OnMouseDown()
    {
        isBeingDragged = true;
        rb.velocity = Vector2.zero;
        rb.angularVelocity = 0;
        
    }

    private void OnMouseDrag()
    {
        if (!isBeingDragged)
            return;
        Vector3 mousePosition = Input.mousePosition;
        mousePosition.z = -Camera.main.transform.position.z;
        Vector2 worldPosition = Camera.main.ScreenToWorldPoint(mousePosition);
        
        // Points left of 0.89 are dropped rather than clamped.
        if (worldPosition.x < 0.89f)
            return;

        rb.MovePosition(worldPosition);
    }

    private void OnMouseUp()
    {
        isBeingDragged = false;
    }
}
