/// <summary>
/// Scene build indices, level states, timings and the developer switches.
/// </summary>
public class GameConfig
{
    public const string VERSION = "1.0";
    public const string CREDITS_URL = "https://example.org/credits";

    // Scene build indices; the welcome scene is 0 and the levels follow each other from
    // FIRSTLEVEL_LEVELINDEX on.
    public const int LOADINGSCREEN_LEVELINDEX = 1;
    public const int CHOOSELEVEL_LEVELINDEX = 2;
    public const int TUTORIAL_LEVELINDEX = 3;
    public const int CREDITS_LEVELINDEX = 4;
    public const int QUALIFYSCREEN_LEVELINDEX = 5;
    public const int FIRSTLEVEL_LEVELINDEX = 6;
    public const int NUMLEVELS = 3;

    // Saved level states, compared in this order.
    public const int LEVEL_STATE_LOCKED = 0;
    public const int LEVEL_STATE_NEVERPLAYED = 1;
    public const int LEVEL_STATE_PLAYED = 2;
    public const int LEVEL_STATE_QUALIFY1 = 3;
    public const int LEVEL_STATE_QUALIFY2 = 4;
    public const int LEVEL_STATE_QUALIFY3 = 5;

    public const float FADEOUT_TIME = 1.0f;
    public const float AUTODROP_WARNING_TIME = 3.0f;
    public const float AUTODROP_TIME = 5.0f;
    public const int VASE_TUTORIAL_LIMIT = 3;
    public const float VASE_TUTORIAL_WAIT = 2.0f;

    public const float EGG_START_SPEED = 3.0f;
    /// <summary>
    /// An egg that falls this far below the height it was thrown from breaks.
    /// </summary>
    public const float EGG_BREAK_HEIGHT = 4.0f;
    public const int EGGS_LAYER = 8;

    public static bool ENABLE_DEBUG = false;
    public static bool ENABLE_CHEATS = false;
    public static bool CHEAT_ALWAYS_QUALIFY = false;
    public static bool CHEAT_ALL_LEVELS_UNLOCKED = false;
}
