//* @file                   AdsNetworkBase.cs
//* @brief                  Base class of the ad networks.
//* @date                   13-Dec-2026

using UnityEngine;

/// <summary>
/// Base class of the ad networks.
/// </summary>
public class AdsNetworkBase : MonoBehaviour
{
    /// <summary>
    /// Set once the player has bought the removal of ads.
    /// </summary>
    public static bool DisableAds;
}
