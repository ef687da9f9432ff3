using UnityEngine;

public class GameControl : MonoBehaviour
{
    public GameOver GameOver;
    int maxPoints;
    /// <summary>
    /// Shows the game-over panel with the value held in maxPoints.
    /// </summary>
    public void GameOverScreen()
    {
        GameOver.ScoreCount(maxPoints);
    }
}
