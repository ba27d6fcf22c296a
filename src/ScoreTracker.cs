//* @file                   ScoreTracker.cs
//* @brief                  This class is used to Track Player Score.               
//* @date                   20-Aug-2018

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class is used to Track Player Score.
/// </summary>
public class ScoreTracker : MonoBehaviour
{
    #region Public Variables

    /// <summary>
    /// reference of score text object to display score.
    /// </summary>
    public Text ScoreText;

    [SerializeField]
    private Text HighScoreText;

    [SerializeField]
    private Image ScoreBgImage;

    [SerializeField]
    private Color NormalScoreColor;

    [SerializeField]
    private Color HighScoreColor;
    # endregion

    #region Private Variables

    /// <summary>
    /// Store score of player.
    /// </summary>
    private int score;

    /// <summary>
    /// Store highest score of player.
    /// </summary>
    private int highScore;

    /// <summary>
    /// This is single ton instance of current class.
    /// </summary>
    public static ScoreTracker Instance;

    public bool IsHighScore;

    #endregion

    #region Public Properties

    /// <summary>
    /// Property to get score from locals variables.
    /// </summary>
    /// <value> score.</value>
    public int Score
    {
        get
        {
            return score;
        }
        //We have implemented Property behind this to get score and this is setter of that propert
        set
        {
            // The setter raises the displayed high score at once but does not save it. Only
            // UpdateLeaderboard writes PlayerPrefs.
            score = value;
            // Display score of player as string value.
            ScoreText.text = score.ToString();
            // The comparison is strict, so matching the current high score does not update it.
            if (highScore < score)
            {
                highScore = score;
                HighScoreText.text = highScore.ToString();
            }
        }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Call this function to Update Leaderboard.
    /// </summary>
    public void UpdateLeaderboard()
    {
        // This compares with the saved value, not highScore, because the Score setter has already
        // raised highScore during play.
        if (PlayerPrefs.GetInt("HighScore", 0) < score)
        {
            PlayerPrefs.SetInt("HighScore", score);
            DebugLogger.LogDebug("Posting to leaderboard" + score, string.Empty, null);
            // A score is posted only when it sets a new saved record. This needs a
            // GooglePlayGamesManager in the scene, or Instance is null.
            GooglePlayGamesManager.Instance.PostScoreToLeaderboard(score);
            SetHighScoreBGColor(true);
            IsHighScore = true;
        }
    }
    #endregion

    #region Private Methods

    private void Awake()
    {
        // The instance that awoke last becomes Instance.
        Instance = this;
        if (!PlayerPrefs.HasKey("HighScore"))
        {
            // This seeds the saved high score with 0 on first launch.
            PlayerPrefs.SetInt("HighScore", 0);
        }
        ScoreText.text = "0";
        highScore = PlayerPrefs.GetInt("HighScore");
        HighScoreText.text = highScore.ToString();
    }

    public void SetHighScoreBGColor(bool isHighScore)
    {
        if (isHighScore)
        {
            ScoreBgImage.color = HighScoreColor;
        }
        else
        {
            ScoreBgImage.color = NormalScoreColor;
        }
    }

    /// <summary>
    /// Call this function to Reset Score text.
    /// </summary>
    public void ResetScoreText()
    {
        // This writes the field directly, bypassing the setter, so the high score text and
        // background color are left unchanged.
        score = 0;
        ScoreText.text = score.ToString();
        IsHighScore = false;
    }
    #endregion
}
