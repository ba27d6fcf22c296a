// Stand-in for the Heyzap ads SDK's banner: it keeps whether the banner has been hidden. No ad service is here.
namespace Heyzap;

public static class HZBannerAd
{
    public static bool Hidden { get; set; }

    public static void Hide()
    {
        Hidden = true;
        System.Console.WriteLine("Heyzap banner hidden");
    }
}
