using UnityEngine;

/// <summary>
/// Scrolls platforms and coins left at a fixed speed and removes them once off screen.
/// </summary>
public class LevelMovement : MonoBehaviour
{
    private float moveSpeed = 6;
    private float deadZone = -20f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the speed at 6 units per second whatever the frame rate.
        transform.position = transform.position + Vector3.left * moveSpeed * Time.deltaTime;

        // At x -20 the object is destroyed; one spawned at x 10 lives about 5 seconds.
        if(transform.position.x <= deadZone)
        {
            Destroy(gameObject);
        }
    }
}
