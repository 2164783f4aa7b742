using UnityEngine;

public enum GameState
{
    MainMenu,
    Playing,
    PlayingTutorial,
    Pause,
    GameTutorial,
    Tutorial,
    Win,
    GameOver,
    WaitAfterClose,
    WaitAfterClose2
}

/// <summary>
/// Holds the state of the level being played; the other scripts read and set GameStatus.
/// </summary>
public class GamePlay : MonoBehaviour
{
    public static GamePlay Instance;
    public GameState GameStatus;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        // A closed popup or the +5 moves animation left the game waiting: play resumes.
        if (GameStatus == GameState.WaitAfterClose || GameStatus == GameState.WaitAfterClose2)
        {
            GameStatus = GameState.Playing;
        }
    }
}
