/// <summary>
/// Plugin state kept across scene loads: ads started, ads removed, the pending reward granted, and
/// the player's consent.
/// </summary>
public static class PluginsInitialization
{
    public static bool isPluginInitialized;
    public static bool isRemoveAds;
    public static bool isRewarded;
    public static bool isConsent;
}
