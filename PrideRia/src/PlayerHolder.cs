using PrideRia.Domain.Audio.Amphion;

/// <summary>
/// Holds the single player instance
/// </summary>
internal sealed class PlayerHolder
{
    /// <summary>
    /// All members are static, so every caller shares one player and one default key.
    /// </summary>
    public PlayerHolder()
    {
    }

    /// <summary>
    /// Sample rate of the player
    /// </summary>
    internal static int SampleRate = 48000;

    /// <summary>
    /// The default key of this player
    /// </summary>
    internal static string DefaultKey = ResourceStrings.GetString(-782295468);
    private static AmphionPlayer player = null;

    /// <summary>
    /// Determine if the specified name is the default key
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    public static bool IsDefaultKey(string a)
    {
        return a == DefaultKey;
    }

    /// <summary>
    /// Resolve a key for the given names; no key is resolved
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static string ResolveKey(string a, string b)
    {
        // Always returns null whatever names are given.
        return null;
    }

    /// <summary>
    /// Return the default key
    /// </summary>
    /// <returns></returns>
    public static string GetDefaultKey()
    {
        return DefaultKey;
    }

    /// <summary>
    /// Instanciate player root object and return it
    /// </summary>
    /// <returns></returns>
    public static AmphionPlayer CreatePlayer()
    {
        if (player != null)
        {
            player.Dispose();
        }
        player = new AmphionPlayer();
        return player;
    }

    /// <summary>
    /// Dispose player
    /// </summary>
    public static void ReleasePlayer()
    {
        // Setting the field to null lets a later CreatePlayer or ReleasePlayer skip the dispose
        // step.
        if (player != null)
        {
            player.Dispose();
            player = null;
        }
    }
}
