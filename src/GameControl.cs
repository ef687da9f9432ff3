/*
 * Copies the player's current score into the game-over display when GameOverScreen is called.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
    public GameOver GameOver;
    public PlayerScript script;
    int maxPoints;
    public void GameOverScreen()
    {
        maxPoints = script.playerScore;
        GameOver.ScoreCount(maxPoints);
    }
}
