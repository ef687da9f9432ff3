/*
 * Drives the game the way the start does: each test loads a scene through Load, plays typed lines
 * with Play, then checks the static scene list, the player's components or the returned text.
 * Every test begins with a Load, which clears the shared scene list before building. The helpers
 * find a game whose first platform brings a coin, put that coin on the player, or play until the
 * game-over panel is active.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;
using static UnityEngine.GameObject;

// The tests load the start's scenes and play its typed lines.
public class GameTests
{
    /// <summary>
    /// Find sees only active objects, so these give null, or throw, once the player is gone.
    /// </summary>
    static GameObject Player => Find("Player");
    static float Rising => Player.GetComponent<Rigidbody2D>().velocity.y;
    static bool Grounded => Player.GetComponent<FloorDetectionScript>().isGrounded;
    /// <summary>
    /// Single throws unless exactly one platform clone is in the scene, so it is read only between
    /// spawns.
    /// </summary>
    static GameObject Platform => scene.Single(g => g.name.StartsWith("GroundType"));

    static string Start(string scene, params string[] lines)
    {
        Load(scene);
        // ToList plays every line in order, since LastOrDefault over a Select on an array may run
        // only the last selector. No lines give null.
        return lines.Select(Play).ToList().LastOrDefault();
    }

    // New games until the first platform comes with a coin, one time in five.
    static GameObject GameWithCoin()
    {
        // With one chance in five per game, all 200 tries fail with chance 0.8^200, about 4e-20.
        for (int game = 0; game < 200; game++)
        {
            Start("Game", "none 1");
            if (Find("Coin") is GameObject coin) return coin;
        }
        throw new Exception("no coin");
    }

    // Puts the coin where both of the player's boxes meet it.
    static void Touch(GameObject coin)
    {
        // The 0.5 box sits 0.3 below the player's centre and spans -0.55 to -0.05, so it meets the
        // body (down to -0.5) and the feet (-0.6 to -0.4). Two frames let the contact register.
        coin.transform.position = Player.transform.position + new Vector2(0, -0.3f);
        Play("none 0.04");
    }

    static string PlayToGameOver()
    {
        Load("Game");
        // The loop checks once a second, for at most 200 seconds; "none 0" then only reports what
        // is shown.
        for (int second = 0; second < 200 && Find("GameOverScreen") == null; second++) Play("none 1");
        return Play("none 0");
    }

    [Fact]
    public void PlayLoadsTheGameAtTheNextFrame()
    {
        Start("Menu", "play 0");
        Assert.Null(Player);
        Play("none 0.02");
        Assert.NotNull(Player);
    }

    [Fact]
    public void ScoreRisesEachSecondAndPointsShowsIt()
    {
        // The 50th frame turns 0 into 1, and 100 more frames give 3.
        Assert.StartsWith("0 |", Start("Game", "none 0.98"));
        Assert.StartsWith("1 |", Play("none 0.02"));
        Assert.StartsWith("3 |", Play("none 2"));
    }

    [Theory]
    [InlineData("space 0.02")]
    [InlineData("w 0.02")]
    public void JumpsOnlyFromTheGroundAndAnEarlyReleaseHalvesIt(string key)
    {
        // One grounded frame comes before the press. The release frame must at least halve the
        // rise. In the air, the press and its release each add only a frame of gravity, about
        // -1.57.
        Start("Game", "none 0.02", key);
        var rising = Rising;
        Assert.InRange(rising, 20, 24);
        Play("none 0.02");
        Assert.InRange(Rising, 0, rising / 2);
        Play("none 0.2");
        var falling = Rising;
        Play(key);
        var step = Rising - falling;
        Play("none 0.02");
        Assert.InRange(step, -2, -1);
        Assert.Equal(falling + 2 * step, Rising, 3);
    }

    [Fact]
    public void GroundedFollowsTheFloorAndNotACoin()
    {
        Touch(GameWithCoin());
        Assert.True(Grounded);
        Play("space 0.1");
        Assert.False(Grounded);
        var coin = GameWithCoin();
        Play("space 0.1");
        Touch(coin);
        Assert.False(Grounded);
    }

    [Fact]
    public void ACoinScoresFiveOnceAndGoesButTheFloorScoresNothing()
    {
        var coin = GameWithCoin();
        var script = Player.GetComponent<PlayerScript>();
        // After one second the score is 1; the coin adds 5 and is taken out.
        Assert.Equal(1, script.playerScore);
        Touch(coin);
        Assert.Equal(6, script.playerScore);
        Assert.False(coin.activeInHierarchy);
    }

    [Fact]
    public void EachSecondAPlatformComesSometimesWithACoinAbove()
    {
        var coin = GameWithCoin().transform.position;
        var platform = Platform.transform.position;
        // The second platform must come on the 50th frame after the first, not earlier.
        Assert.Equal(new Vector3(10, platform.y + 1.2f), coin);
        Assert.InRange(platform.y, -4, 3);
        Play("none 0.98");
        Assert.NotNull(Platform);
        Play("none 0.02");
        Assert.Equal(2, scene.Count(g => g.name.StartsWith("GroundType")));
    }

    [Fact]
    public void PlatformsAndCoinsScrollAndGoOnlyAtMinusTwenty()
    {
        var coin = GameWithCoin();
        var platform = Platform;
        // The asserts need 6 units a second, from 10 to 4. At -19.76 the platform is still there;
        // three frames later, at -20.12, it is gone.
        Play("none 1");
        Assert.Equal(4, platform.transform.position.x, 3);
        Assert.Equal(4, coin.transform.position.x, 3);
        Play("none 3.96");
        Assert.True(platform.activeInHierarchy);
        Play("none 0.06");
        Assert.False(platform.activeInHierarchy);
    }

    [Fact]
    public void AFallEndsTheGameAndShowsTheBestScore()
    {
        // Debug.Log writes to Console, so the captured log must equal the shown best score.
        var log = new StringWriter();
        Console.SetOut(log);
        var shown = PlayToGameOver();
        Assert.StartsWith($"Your Best Score is: {log.ToString().Trim()} |", shown);
        Assert.Null(Player);
        Assert.Null(Find("Points"));
        Assert.Null(Find("GroundSpawner"));
    }

    [Fact]
    public void RestartBeginsANewGame()
    {
        PlayToGameOver();
        // One frame after the restart, the Ground has moved 0.12 from x 8.
        Assert.Equal("0 | Player (-5.00, 0.00) | Ground (7.88, -1.00)", Play("restart 0.02"));
    }

    [Fact]
    public void GameOverScreenShowsTheHiddenPanel()
    {
        Start("Game", "none 1");
        Find("GameLogic").GetComponent<GameControl>().GameOverScreen();
        Assert.Contains(" | Your Best Score is: 1 | ", Play("none 0"));
    }
}
