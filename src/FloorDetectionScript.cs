using UnityEngine;

/// <summary>
/// Tracks whether the feet trigger currently overlaps anything tagged Floor; PlayerScript only
/// allows a jump while this is true.
/// </summary>
public class FloorDetectionScript : MonoBehaviour
{
    [SerializeField] GameObject Player;
    public bool isGrounded;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("Floor") == true)
        {
            isGrounded = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Floor") == true)
        {
            // Leaving any Floor collider clears the flag, so walking off a platform edge disables
            // jumping.
            isGrounded = false;
        }
    }

}
