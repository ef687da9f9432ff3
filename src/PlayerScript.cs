/*
 * Adds one point per second of play. The player jumps with Space or W, but only while the floor
 * sensor reports ground.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    private float jumpForce = 24f;
    public FloorDetectionScript floorScript;

    [SerializeField] private Rigidbody2D rb;
    public GameObject Player;
    public int playerScore;
    float Timer = 0.0f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Timer += Time.deltaTime;
        // True once Timer reaches 1, after which Timer restarts from zero, so the score gains one
        // point per second.
        if ((int)Timer == 1)
        {
            Timer = 0.0f;
            playerScore = playerScore + 1;
        }
        if((Input.GetKeyDown(KeyCode.Space) && floorScript.isGrounded == true) || (Input.GetKeyDown(KeyCode.W) && floorScript.isGrounded == true))
        {
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
        }

        // Releasing the key while still rising halves upward speed, so a short tap gives a lower
        // jump than holding the key.
        if(Input.GetKeyUp(KeyCode.Space) && rb.velocity.y > 0f || Input.GetKeyUp(KeyCode.W) && rb.velocity.y > 0f)
        {
            rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * 0.5f);
        }
    }
}
