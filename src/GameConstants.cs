//* @file                   GameConstants.cs
//* @brief                  This class contains constant variables like APP Constants.        
//* @date                   20-Aug-2018

public sealed class GameConstants
{
    /// <summary>
    /// Initializes a new instance of the <see cref="GameConstants" /> class.
    /// </summary>
    GameConstants()
    {
        // The static key is assigned from the instance constructor, which runs once when the
        // static _instance field is initialized.
        GoogleStorePublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    }

    /// <summary>
    /// Singleton instance for <see cref="GameConstants" /> class.
    /// </summary>
    public static GameConstants Instance
    {
        get
        {
            return _instance;
        }
    }

    public static string HoustonProductId { get; private set; }

    public static string GoogleStorePublicKey { get; private set; }

    private static readonly GameConstants _instance = new GameConstants();
}
