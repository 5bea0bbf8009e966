/*
 * Holds the shared game state in a static instance: a game speed that grows every frame while the
 * component is enabled, and a background factor read by the scrolling background. StartGame and
 * GameOver switch the player, spawner and end-screen UI between play and end states, and the
 * player's obstacle trigger calls GameOver.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }
    public float InitialGameSpeed = 5f;
    public float GameSpeedIncrease = .01f;
    public float GameSpeed { get; private set; }
    public float BackgroundCheck { get; private set; }

    private Spawner spawner;
    private PlayerScript playerScript;
    public TextMeshProUGUI textMeshProUGUI;
    public Button retryButton;
    public Button quitButton;

    private void Awake()
    {
        // This is the Validation of a singleton
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(Instance);
        }
    }

    private void OnDestroy()
    {
        DestroyImmediate(Instance);
    }

    private void Start()
    {
        // The player and spawner are looked up here, so StartGame cannot run before Start has.
        playerScript = FindObjectOfType<PlayerScript>();
        spawner = FindObjectOfType<Spawner>();

        StartGame();
    }

    private void Update()
    {
        UpdateGameSpeed();
    }

    public void StartGame()
    {
        GameSpeed = InitialGameSpeed;
        enabled = true;
        playerScript.gameObject.SetActive(true);
        spawner.gameObject.SetActive(true);
        textMeshProUGUI.gameObject.SetActive(false);
        retryButton.gameObject.SetActive(false);
        quitButton.gameObject.SetActive(false);
        BackgroundCheck = 1f;

        // Obstacles left from an earlier round are removed so a retry begins with an empty track.
        foreach (ObstacleScript o in FindObjectsOfType<ObstacleScript>())
        {
            Destroy(o.gameObject);
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void GameOver()
    {
        GameSpeed = 0f;
        playerScript.gameObject.SetActive(false);
        spawner.gameObject.SetActive(false);
        textMeshProUGUI.gameObject.SetActive(true);
        quitButton.gameObject.SetActive(true);
        retryButton.gameObject.SetActive(true);
        BackgroundCheck = 0f;
        // Disabling the component stops Update, so GameSpeed stays at zero until StartGame enables
        // it again.
        enabled = false;
    }

    private void UpdateGameSpeed()
    {
        GameSpeed += GameSpeedIncrease * Time.deltaTime;
    }
}
