/*
 * Each frame shows the player's score and keeps the highest score seen. When the player is at y of
 * -4 or below, it destroys the player and switches to the game-over screen. Restart reloads the
 * Game scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GameLogicScript : MonoBehaviour
{
    [SerializeField] private Text myText;
    [SerializeField] private GameObject Player;
    [SerializeField] private Text bestScore;
    public GameObject groundSpawner;
    public PlayerScript script;
    /// <summary>
    /// Highest score seen in this scene; it starts at zero again whenever Restart reloads the
    /// scene.
    /// </summary>
    private float BestScore;
    public GameObject GameOverScreen;
    public GameObject Points;
    
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        float score = script.playerScore;
        myText.text = script.playerScore.ToString();

        if (score > BestScore)
        {
            BestScore = score;
        }
        else
        {
            return;
        }
        if(Player.transform.position.y <= -4)
        {
            Destroy(Player);
            Debug.Log(BestScore);
            GameOver();
        }
        
    }
    /// <summary>
    /// Writes the best score into its label, stops new ground appearing by deactivating the
    /// spawner, shows the game-over screen and hides the live points display.
    /// </summary>
    public void GameOver()
    {
        bestScore.text = "Your Best Score is: " + BestScore.ToString();
        groundSpawner.SetActive(false);
        GameOverScreen.SetActive(true);
        Points.SetActive(false);
    }

    public void Restart()
    {
        SceneManager.LoadScene("Game");
    }
}
