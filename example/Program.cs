// The start, doing the editor's part: it builds the Menu and Game scenes in code and sets the
// scripts' fields, then plays frames from typed lines.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A Player box at (-5, 0) gets a solid 1×1 collider and a trigger at its feet that spans y -0.6 to
/// -0.4 relative to its centre. The Ground's top is at -0.5, so the body rests on the Ground while
/// the feet trigger overlaps it.
/// </summary>
public static class Program
{
    /// <summary>
    /// Loads the Menu scene, then answers each typed line with what is shown after it, until
    /// ReadLine gives null at the end of input.
    /// </summary>
    public static void Main()
    {
        Load("Menu");
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Play(line));
    }

    /// <summary>
    /// Both builders are registered again on every call, and LoadScene clears the shared object
    /// list before it runs the named builder.
    /// </summary>
    public static void Load(string scene)
    {
        // The Menu scene is one object named Menu that holds a MainMenu and a Text reading Play.
        // The assignment's value is dropped because the builder is an Action.
        SceneManager.builders["Menu"] = () => new GameObject("Menu").AddComponent<MainMenu>().gameObject.AddComponent<Text>().text = "Play";
        SceneManager.builders["Game"] = BuildGame;
        SceneManager.LoadScene(scene);
    }

    // Plays a line such as "space 0.3" at 50 frames a second and tells what is shown.
    public static string Play(string line)
    {
        var parts = line.Split(' ');
        // A line needs exactly two words, a known verb and a float. Anything else plays no frame
        // and returns the usage text.
        if (parts.Length != 2 || !"play restart space w none".Split(' ').Contains(parts[0]) || !float.TryParse(parts[1], out var seconds))
            return "lines: play|restart|space|w|none SECONDS";
        // Only space and w parse as a KeyCode, with case ignored. Play, restart and none leave
        // pressed false, so they send no key.
        var pressed = Enum.TryParse(parts[0], true, out KeyCode key);
        // Find skips inactive objects, so play does nothing once the Menu is gone, and restart
        // does nothing without an active GameLogic.
        if (parts[0] == "play") GameObject.Find("Menu")?.GetComponent<MainMenu>().GameStart();
        if (parts[0] == "restart") GameObject.Find("GameLogic")?.GetComponent<GameLogicScript>().Restart();
        // The key counts as down only in the first frame, because each frame clears Input.down
        // after the scripts run. With zero frames it stays set into the next line's first frame.
        if (pressed) Input.down.Add(key);
        // 1/50 s, rounded up so that 50 frames make a whole second in the scripts' float timers.
        for (int frame = 0; frame < Math.Round(seconds * 50); frame++)
            Engine.Frame(0.020000013f);
        // The release is added after this line's frames, so only the next line's first frame sees
        // it. For example, "space 0.3" plays 15 frames between press and release.
        if (pressed) Input.up.Add(key);

        // The result lists every non-null Text of an active object, then the name and position of
        // each active object with a collider. Prefabs are out of the list and never appear.
        // Example: "0 | Player (-5.00, 0.00) | Ground (7.88, -1.00)".
        var shown = GameObject.scene.Where(g => g.activeSelf);
        return string.Join(" | ", shown.Select(g => g.GetComponent<Text>()?.text).OfType<string>().Concat(shown
            .Where(g => g.GetComponent<Collider2D>() != null).Select(g => $"{g.name} ({g.transform.position.x:0.00}, {g.transform.position.y:0.00})")));
    }

    static void BuildGame()
    {
        var player = Box("Player", -5, 0, 1, 1, "Untagged");
        var feet = player.AddComponent<Collider2D>();
        (feet.offset, feet.size, feet.isTrigger) = (new(0, -0.5f), new(0.8f, 0.2f), true);
        var body = player.AddComponent<Rigidbody2D>();
        // Each frame lowers the vertical speed by 9.81 × 8 × 0.02 ≈ 1.57.
        body.gravityScale = 8;
        var script = player.AddComponent<PlayerScript>();
        var floor = player.AddComponent<FloorDetectionScript>();
        // Fields are matched by exact name against the scripts' declarations.
        Set(script, ("floorScript", floor), ("rb", body), ("Player", player));
        Set(floor, ("Player", player));
        Set(player.AddComponent<CoinCollectorScript>(), ("player", player), ("script", script));

        // Its end passes the player at 4.5 s, after the first platforms.
        Box("Ground", 8, -1, 28, 1, "Floor").AddComponent<LevelMovement>();

        var spawner = new GameObject("GroundSpawner");
        // The tests find each new platform and coin at x 10, the spawner's x.
        spawner.transform.position = new(10, 0);
        var spawnScript = spawner.AddComponent<GroundSpawnScript>();
        string[] prefabs = { "GroundTypeOne", "GroundTypeTwo", "GroundTypeThree", "Coin" };
        for (int i = 0; i < 4; i++)
        {
            // The platforms are 4, 6 and 8 wide; the coin is a 0.5 square tagged Coin.
            var prefab = i < 3 ? Box(prefabs[i], 0, 0, 4 + 2 * i, 1, "Floor") : Box("Coin", 0, 0, 0.5f, 0.5f, "Coin");
            // Only the coin is a trigger; the platforms stay solid so the player can land on them.
            prefab.GetComponent<Collider2D>().isTrigger = i == 3;
            prefab.AddComponent<LevelMovement>();
            // Once out of the scene, a template runs no script, takes no physics step, is not
            // found by Find and is not shown. Instantiate still copies its components after the
            // Transform, LevelMovement included.
            GameObject.scene.Remove(prefab);
            Set(spawnScript, (prefabs[i], prefab));
        }

        var points = new GameObject("Points");
        var panel = new GameObject("GameOverScreen");
        var gameOver = panel.AddComponent<GameOver>();
        // The panel's one Text serves both as GameOver's pointsText and as GameLogicScript's
        // bestScore. While the panel is hidden, that text is not shown, the panel's scripts don't
        // run and Find cannot see it.
        gameOver.pointsText = panel.AddComponent<Text>();
        panel.SetActive(false);
        var logic = new GameObject("GameLogic");
        Set(logic.AddComponent<GameLogicScript>(), ("myText", points.AddComponent<Text>()), ("Player", player),
            ("bestScore", gameOver.pointsText), ("groundSpawner", spawner), ("script", script), ("GameOverScreen", panel), ("Points", points));
        Set(logic.AddComponent<GameControl>(), ("GameOver", gameOver), ("script", script));
    }

    static GameObject Box(string name, float x, float y, float width, float height, string tag)
    {
        var box = new GameObject(name) { tag = tag };
        box.transform.position = new(x, y);
        box.AddComponent<Collider2D>().size = new(width, height);
        return box;
    }

    // Sets the scripts' fields, private [SerializeField] ones too, as the editor does.
    static void Set(object script, params (string field, object value)[] fields)
    {
        // GetField finds a private field only if the script's own class declares it. A name it
        // cannot find gives null, and SetValue then throws NullReferenceException.
        foreach (var (field, value) in fields)
            script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
    }
}
