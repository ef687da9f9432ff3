using UnityEngine;

/// <summary>
/// Sits on the player and awards coin pickups to the player's score, so script must reference the
/// PlayerScript whose score is shown.
/// </summary>
public class CoinCollectorScript : MonoBehaviour
{
    [SerializeField] GameObject player;
    [SerializeField] PlayerScript script;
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
        if(collision.gameObject.CompareTag("Coin") == true)
        {
            // Each coin is worth five points, and destroying it right away stops a second trigger
            // from scoring it again.
            script.playerScore = script.playerScore + 5;
            Destroy(collision.gameObject);
        }
    }
}
