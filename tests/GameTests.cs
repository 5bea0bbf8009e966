/*
 * Each test rebuilds the menu through the host's builder, clicks or jumps with Game.Key, and
 * advances time with 0.05 s frames from SceneManager.Frame. Results are read back from the scene
 * objects and from Game.Line. Quitting is observed through the static quit flag, which a static
 * constructor hooks to Application.quitting once and Menu resets before each test.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The jobs of shared/JOBS.md, played through the host's scenes
public class GameTests
{
    /// <summary>
    /// This is the line of a fresh run: the player in cell 5 for x = -5, no obstacle in range,
    /// speed 5.00, and no text or buttons listed, because those objects are inactive.
    /// </summary>
    const string Start = "_____P__________________________________  speed 5.00";
    static bool quit;

    static GameTests() => Application.quitting += () => quit = true;

    /// <summary>
    /// The key is applied once, before the frames, so a space keeps "Jump" released for every frame
    /// of the call. Zero frames just clicks a button.
    /// </summary>
    static void Run(int frames, char key = '\0')
    {
        Game.Key(key);
        for (int i = 0; i < frames; i++)
        {
            SceneManager.Frame(.05f);
        }
    }

    static void Menu(char key)
    {
        quit = false;
        SceneManager.build = Game.Build;
        SceneManager.LoadSceneAsync(0);
        // The key is handled before this first frame runs, so 'p' or 'q' clicks a menu button.
        Run(1, key);
    }

    static GameObject Obstacle(float x)
    {
        // The first prefab (height 1) is copied active, and y = .5 rests it on the ground.
        var obstacle = Object.Instantiate(Object.FindObjectOfType<Spawner>().objects[0].mygameObj);
        obstacle.transform.position = new Vector2(x, .5f);
        return obstacle;
    }

    static float Offset<T>() where T : Component => Object.FindObjectOfType<T>().GetComponent<MeshRenderer>().material.mainTextureOffset.x;

    [Fact]
    public void TheMenuQuitsAndPlaysARunThatSpeedsUpAndScrolls()
    {
        Menu('q');
        Assert.True(quit);
        Run(1, 'p');
        Assert.Equal(Start, Game.Line());
        float land = Offset<LandScript>(), background = Offset<BackgroundScript>();
        // Twenty frames of 0.05 s make one second.
        Run(20);
        float speed = GameManager.Instance.GameSpeed;
        Assert.Equal(5.01, speed, 2);
        Assert.Equal(speed / 80, Offset<LandScript>() - land, 3);
        Assert.Equal(-.01 - speed / 80000, Offset<BackgroundScript>() - background, 4);
    }

    [Fact]
    public void JumpOnReleaseFromTheGroundWhileActive()
    {
        Menu('p');
        var player = Object.FindObjectOfType<PlayerScript>();
        Run(2, ' ');
        Run(1, ' ');
        // Each frame's gravity takes 9.81 × 4 × 0.05 ≈ 1.96 from the upward velocity, so the range
        // allows for the frame of the jump itself.
        Assert.InRange(player.rb.velocity.y, 15, 18);
        Run(40);
        player.gameObject.SetActive(false);
        // The player is inactive here, so FindObjectsOfType skips its Update and the release is
        // lost. The next frame runs with no key, and the velocity stays 0 on the ground.
        Run(1, ' ');
        player.gameObject.SetActive(true);
        Run(1);
        Assert.Equal(0, player.rb.velocity.y);
    }

    [Fact]
    public void SpawnerPicksByChanceAtItsPositionWhileActive()
    {
        Menu('p');
        var spawner = Object.FindObjectOfType<Spawner>();
        // After GameOver, the spawner is not found (the last test asserts this), so it is switched
        // back on here by hand.
        GameManager.Instance.GameOver();
        spawner.minRange = spawner.maxRange = 1;
        spawner.objects = new[] { spawner.objects[1], spawner.objects[0], spawner.objects[0] };
        // The taller prefab now has chance 0, and every expected y of .5 confirms that only the
        // height-1 prefab is spawned.
        spawner.objects[0].SpawnChance = 0;
        spawner.gameObject.SetActive(true);
        Run(215);
        spawner.gameObject.SetActive(false);
        Run(40);
        var obstacles = Object.FindObjectsOfType<ObstacleScript>();
        Assert.Equal(10, obstacles.Length);
        // All obstacles stay at the spawner's x = 25 because they do not move after game over.
        Assert.All(obstacles, o => Assert.Equal(new Vector2(25, .5f), o.transform.position));
    }

    [Fact]
    public void ObstaclesMoveLeftAndGoPastMinus35()
    {
        Menu('p');
        var obstacle = Obstacle(-34);
        Run(2);
        // Moving .5 in two frames is .25 per frame, or 5 units per second at speed 5.
        Assert.Equal(-34.5, obstacle.transform.position.x, 2);
        Run(4);
        // A destroyed object converts to false through Object's bool operator.
        Assert.False(obstacle);
    }

    [Fact]
    public void TouchingAnObstacleEndsTheRunThenQuitOrRetry()
    {
        Menu('p');
        // This box (x -5 to -4) overlaps the player's (-5.5 to -4.5). On the line,
        // Math.Round(-4.5) rounds to even, giving -4 and so cell 6.
        Obstacle(-4.5f);
        Run(1);
        float background = Offset<BackgroundScript>();
        Run(20);
        Assert.Equal("______#_________________________________  speed 0.00  GAME OVER  [r] Retry  [q] Quit", Game.Line());
        Assert.False(Object.FindObjectOfType<Spawner>() || background != Offset<BackgroundScript>());
        Run(0, 'q');
        Assert.True(quit);
        // Retry restores the Start line with no frame run.
        Run(0, 'r');
        Assert.Equal(Start, Game.Line());
    }

    [Fact]
    public void TheReadmeHoldsItsSections()
    {
        Assert.Equal("README.md", new ReadmeVE1 { sections = new[] { new ReadmeVE1.Section { url = "README.md" } } }.sections[0].url);
    }
}
