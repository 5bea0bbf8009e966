// The host: builds the scenes of the build settings in code and plays them in the terminal.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Each pass sleeps 50 ms, reads at most one key without blocking and passes '\0' when none is
    /// waiting, runs one 0.05 s frame, then redraws the status line. The leading \r returns to the
    /// start of the same console line, and padding to 90 characters blanks anything a longer
    /// earlier line left behind. The loop ends only when Application.quitting fires.
    /// </summary>
    static void Main()
    {
        bool running = true;
        Application.quitting += () => running = false;
        // The builder must be set before the first load, because LoadSceneAsync calls it straight
        // away.
        SceneManager.build = Build;
        SceneManager.LoadSceneAsync(0);
        while (running)
        {
            System.Threading.Thread.Sleep(50);
            Key(System.Console.KeyAvailable ? System.Console.ReadKey(true).KeyChar : '\0');
            SceneManager.Frame(.05f);
            System.Console.Write(("\r" + Line()).PadRight(90));
        }
    }

    // 0: the start menu; 1: the game
    public static void Build(int index)
    {
        // Any index other than 0 builds the game scene.
        if (index == 0)
        {
            var menu = new GameObject().AddComponent<StartGameScript>();
            Button("[p] Play", menu.PlayGame);
            Button("[q] Quit", menu.QuitGame);
            return;
        }
        var manager = new GameObject().AddComponent<GameManager>();
        manager.textMeshProUGUI = new GameObject().AddComponent<TextMeshProUGUI>();
        manager.textMeshProUGUI.text = "GAME OVER";
        manager.retryButton = Button("[r] Retry", manager.StartGame);
        manager.quitButton = Button("[q] Quit", manager.QuitGame);
        var ground = Box(0, -.5f, 80, 1);
        // The player's layerMask below is 1 << 8 = 256, so its ground check matches only colliders
        // on this layer.
        ground.layer = 8;
        ground.AddComponent<Collider2D>();
        ground.AddComponent<LandScript>();
        Box(0, 5, 80, 20).AddComponent<BackgroundScript>();
        var player = Box(-5, .5f, 1, 1).AddComponent<PlayerScript>();
        player.gameObject.AddComponent<Collider2D>();
        player.rb = player.gameObject.AddComponent<Rigidbody2D>();
        player.rb.gravityScale = 4;
        // The parent is set before the position in this initializer so that the setter stores an
        // offset: (-5, 0) minus the player's (-5, .5) gives a local (0, -.5), the bottom edge of
        // the player's unit box, which then follows the player.
        player.transForm = new Transform { parent = player.transform, position = new Vector3(-5, 0) };
        player.layerMask = 1 << ground.layer;
        var spawner = new GameObject().AddComponent<Spawner>();
        spawner.transform.position = new Vector3(25, 0);
        spawner.objects = new[] { Obstacle(1, .5f), Obstacle(1.5f, .3f) };
    }

    /// <summary>
    /// Key matches a button by the second character of its name, so "[p] Play" answers to 'p'.
    /// </summary>
    static Button Button(string name, System.Action onClick)
    {
        var button = new GameObject { name = name }.AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    static GameObject Box(float x, float y, float width, float height)
    {
        // localScale holds the width and height, which Collider2D uses as the box size.
        var box = new GameObject { transform = new Transform { position = new Vector3(x, y), localScale = new Vector3(width, height) } };
        box.AddComponent<MeshRenderer>();
        return box;
    }

    // An inactive prefab
    static Spawner.SpawnableObjects Obstacle(float height, float chance)
    {
        // A centre at height / 2 puts the bottom at y = 0, the top of the ground box (centre -.5,
        // height 1).
        var obstacle = Box(0, height / 2, 1, height);
        obstacle.tag = "Obstacle";
        obstacle.AddComponent<Collider2D>().isTrigger = true;
        obstacle.AddComponent<ObstacleScript>();
        // Inactive objects are skipped by FindObjectsOfType, so the prefab itself is neither drawn
        // nor hit; Instantiate makes active copies.
        obstacle.SetActive(false);
        return new Spawner.SpawnableObjects { mygameObj = obstacle, SpawnChance = chance };
    }

    // Jump, or click a shown button
    public static void Key(char key)
    {
        // Space sets "Jump" and any other input clears it, so a release lasts only until the next
        // Key call, which in Main is one frame.
        Input.released = key == ' ' ? "Jump" : null;
        foreach (var button in Object.FindObjectsOfType<Button>().Where(b => b.gameObject.name[1] == key))
        {
            button.onClick();
        }
    }

    // x = -10 to 29: # an obstacle, P the player, ^ in the air
    public static string Line()
    {
        // Cell index = round(x) + 10, so the player at x = -5 fills cell 5 and the spawner's x =
        // 25 falls in cell 35. Obstacles are drawn first, so the player overwrites an obstacle in
        // the same cell.
        var track = new string('_', 40).ToCharArray();
        foreach (var b in Object.FindObjectsOfType<ObstacleScript>().Concat<MonoBehaviour>(Object.FindObjectsOfType<PlayerScript>()))
        {
            int i = (int)System.Math.Round(b.transform.position.x) + 10;
            if (i >= 0 && i < 40)
            {
                track[i] = b is ObstacleScript ? '#' : b.transform.position.y > 1 ? '^' : 'P';
            }
        }
        var manager = GameManager.Instance;
        // A null or destroyed manager gives "MENU". Only texts and buttons on active objects are
        // listed, so hidden ones leave no trace.
        return (manager ? new string(track) + $"  speed {manager.GameSpeed:0.00}" : "MENU")
            + string.Concat(Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => "  " + t.text))
            + string.Concat(Object.FindObjectsOfType<Button>().Select(b => "  " + b.gameObject.name));
    }
}
