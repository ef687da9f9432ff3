/*
 * Activates its own object and writes the given score into the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public Text pointsText;

    public void ScoreCount(int Score)
    {

        gameObject.SetActive(true);
        pointsText.text = "Your Best Score is: " + Score.ToString();

    }
}
