//* @file                   HeyZapAdManager.cs
//* @brief                  Shows ads through Heyzap.
//* @date                   13-Dec-2026

using Heyzap;

/// <summary>
/// Shows ads through Heyzap.
/// </summary>
public class HeyZapAdManager : AdsNetworkBase
{
    /// <summary>
    /// Hides the Heyzap banner.
    /// </summary>
    public static void HideBanner()
    {
        HZBannerAd.Hide();
    }
}
