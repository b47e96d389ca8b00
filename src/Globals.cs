// ---------------------------------------------------
// GLOBAL CLASS DEFINITIONS
// ---------------------------------------------------

/// <summary>
/// Class Globals
/// </summary>
public class Globals
{
    // ---------------------------------------------------
    // GLOBAL CONSTANTS
    // ---------------------------------------------------
    public const int NTSC_FPS = 60;
    public const int PAL_FPS = 50;
    /// <summary>
    /// Progressive rates are double the interlaced ones, 120 and 100; TCSTD classifies a standard
    /// only by comparing its stored rate with these four values, so any other rate fails every
    /// IsPAL, IsNTSC and IsProgressive check.
    /// </summary>
    public const int PROGRESSIVE_NTSC_FPS = 2 * NTSC_FPS;
    public const int PROGRESSIVE_PAL_FPS = 2 * PAL_FPS;
    public const int CMD_LENGTH = 5;
    public const int TOTALCLIPS = 100;
    public const int SECONDS_PER_MINUTE = 60;
    public const int MINUTES_PER_HOUR = 60;
    public const int HOURS_PER_DAY = 24;    
}
