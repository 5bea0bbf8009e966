/*
 * Moves the obstacle left by GameSpeed units per second and destroys it once it is past x -35.
 */
using UnityEngine;

public class ObstacleScript : MonoBehaviour
{
    private float speedfixer;

    void Update()
    {
        transform.position += Vector3.left * GameManager.Instance.GameSpeed * Time.deltaTime;

        if (transform.position.x < -35f)
        {
            Destroy(gameObject);
        }
    }
}
