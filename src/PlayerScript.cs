/*
 * Lets the player jump while grounded and ends the game when it touches an object tagged Obstacle.
 */
using UnityEngine;


public class PlayerScript : MonoBehaviour
{
    public Rigidbody2D rb;

    public Transform transForm;

    public float legRadius = 0.2f;

    public float PowerOfjump = 19.6f;

    public LayerMask layerMask;

    private void OnEnable()
    {
        // JumpLogic reschedules itself with zero delay, so it keeps polling input while the object
        // is enabled, and OnDisable cancels the loop.
        Invoke(nameof(JumpLogic), 0f);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void JumpLogic()
    {
        // The jump fires when the button is released, and only if a circle of legRadius around
        // transForm overlaps the layerMask layers.
        if (Input.GetButtonUp("Jump") && OnGround())
        {
            rb.velocity = new Vector2(0, PowerOfjump);
        }

        Invoke(nameof(JumpLogic), 0f);
    }

    bool OnGround()
    {
        return Physics2D.OverlapCircle(transForm.position, legRadius, layerMask);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Obstacle"))
        {
            Debug.Log("made a collision");
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Obstacle"))
        {
            Debug.Log("On Collision");
            GameManager.Instance.GameOver();
        }
    }
}
