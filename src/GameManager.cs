//* @file                   GameManager.cs
//* @brief                  This class runs the board: moves, merges, new tiles and game over.
//* @date                   13-Dec-2026

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Direction in which the tiles slide.
/// </summary>
public enum MoveDirection
{
    Left,
    Right,
    Up,
    Down
}

/// <summary>
/// This class runs the board: moves, merges, new tiles and game over.
/// </summary>
public class GameManager : MonoBehaviour
{
    #region Public Variables

    /// <summary>
    /// The 16 cells of the board, row by row from the top left.
    /// </summary>
    public Text[] Cells;

    public GameObject GameOverPanel;

    /// <summary>
    /// The game's buttons, hidden while a screenshot is taken.
    /// </summary>
    public GameObject GameUI;

    public GameObject IAPButton;

    # endregion

    #region Private Variables

    private const int Size = 4;

    private readonly int[,] tiles = new int[Size, Size];

    private bool isGameOver;

    #endregion

    public static GameManager Instance
    {
        get
        {
            return FindObjectOfType<GameManager>();
        }
    }

    public bool EnableSound { get; set; } = true;

    void Start()
    {
        NewGame();
    }

    #region Public Methods

    /// <summary>
    /// Clears the board and the score and puts two tiles.
    /// </summary>
    public void NewGame()
    {
        System.Array.Clear(tiles);
        isGameOver = false;
        GameOverPanel.SetActive(false);
        ScoreTracker.Instance.ResetScoreText();
        ScoreTracker.Instance.SetHighScoreBGColor(false);
        AddTile();
        AddTile();
        ShowBoard();
    }

    /// <summary>
    /// Slides every tile that way; equal tiles that meet merge once into their sum, which is scored.
    /// A move that changed the board adds a tile; when no move is left the game is over.
    /// </summary>
    public void Move(MoveDirection direction)
    {
        if (isGameOver)
        {
            return;
        }

        bool changed = false;
        int gained = 0;
        for (int line = 0; line < Size; line++)
        {
            Queue<int> values = new Queue<int>();
            for (int index = 0; index < Size; index++)
            {
                if (Tile(direction, line, index) != 0)
                {
                    values.Enqueue(Tile(direction, line, index));
                }
            }

            for (int index = 0; index < Size; index++)
            {
                int value = values.Count > 0 ? values.Dequeue() : 0;
                if (values.Count > 0 && values.Peek() == value)
                {
                    value += values.Dequeue();
                    gained += value;
                }
                ref int tile = ref Tile(direction, line, index);
                changed |= tile != value;
                tile = value;
            }
        }

        if (!changed)
        {
            return;
        }

        ScoreTracker.Instance.Score += gained;
        SoundManager.Instance.PlayAudioClip("move", 0);
        AddTile();
        ShowBoard();
        if (!CanMove())
        {
            isGameOver = true;
            GameOverPanel.SetActive(true);
            ScoreTracker.Instance.UpdateLeaderboard();
        }
    }

    /// <summary>
    /// Hides or shows the game's buttons.
    /// </summary>
    public void EnableUI(bool enable)
    {
        GameUI.SetActive(enable);
    }

    /// <summary>
    /// Hides the remove-ads button once ads are disabled.
    /// </summary>
    public void UpdateIAPButtonState()
    {
        IAPButton.SetActive(!AdsNetworkBase.DisableAds);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// The tile at index of a line, counted from the edge the tiles slide to.
    /// </summary>
    private ref int Tile(MoveDirection direction, int line, int index)
    {
        switch (direction)
        {
            case MoveDirection.Left:
                return ref tiles[line, index];
            case MoveDirection.Right:
                return ref tiles[line, Size - 1 - index];
            case MoveDirection.Up:
                return ref tiles[index, line];
            default:
                return ref tiles[Size - 1 - index, line];
        }
    }

    private bool CanMove()
    {
        for (int row = 0; row < Size; row++)
        {
            for (int column = 0; column < Size; column++)
            {
                int value = tiles[row, column];
                if (value == 0 ||
                    (column + 1 < Size && value == tiles[row, column + 1]) ||
                    (row + 1 < Size && value == tiles[row + 1, column]))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Puts a 2, now and then a 4, on an empty cell.
    /// </summary>
    private void AddTile()
    {
        List<int> empty = new List<int>();
        for (int cell = 0; cell < Size * Size; cell++)
        {
            if (tiles[cell / Size, cell % Size] == 0)
            {
                empty.Add(cell);
            }
        }
        int chosen = empty[Random.Range(0, empty.Count)];
        tiles[chosen / Size, chosen % Size] = Random.value < 0.1f ? 4 : 2;
    }

    private void ShowBoard()
    {
        for (int cell = 0; cell < Size * Size; cell++)
        {
            int value = tiles[cell / Size, cell % Size];
            Cells[cell].text = value == 0 ? string.Empty : value.ToString();
        }
    }

    #endregion
}
