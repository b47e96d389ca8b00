using System;

/// <summary>
/// Class TCSTD
/// </summary>
public class TCSTD
{
    // ---------------------------------------------------
    // TCSTD PUBLIC ENUMERATIONS
    // ---------------------------------------------------

    /// <summary>
    /// Enum ESMPTE_STD
    /// </summary>
    public enum ESMPTE_STD
    {
        /// <summary> PAL NON-DROP </summary>
        SMPTE25 = 0,

        /// <summary> NTSC NON-DROP or DROP </summary>
        SMPTE30,

        /// <summary> Progresive PAL NON-DROP </summary>
        SMPTE50,

        /// <summary> Progresive NTSC NON-DROP, DROP </summary>
        SMPTE60
    };

    // ---------------------------------------------------
    // TCSTD PRIVATE VARIABLES
    // ---------------------------------------------------
    private int m_nFieldsPerSec;
    /// <summary>
    /// For PAL rates, drop frame is stored but ignored: GetExactFieldsPerSec applies it only when
    /// IsNTSC is true.
    /// </summary>
    private bool m_bDropFrame;
    
    // ---------------------------------------------------
    // TCSTD PUBLIC METHODS
    // ---------------------------------------------------
    public void SetFieldsPerSec( int nFieldsPerSec )
    {
        m_nFieldsPerSec = nFieldsPerSec;
    }
    public int GetFieldsPerSec()
    {
        return m_nFieldsPerSec ;
    }
    /// <summary>
    /// Gives the true rate for NTSC drop-frame: 59.94 interlaced and 119.88 progressive. Every
    /// other combination returns the nominal integer rate.
    /// </summary>
    public double GetExactFieldsPerSec()
    {
        if (IsProgressive())
        {
            return (IsNTSC() && IsDropFrame()) ? 119.88 : m_nFieldsPerSec;
        }
        else
        {
            return ((IsNTSC() && IsDropFrame()) ? 59.94 : m_nFieldsPerSec);
        }
    }

    public void SetDropFrame( bool bDropFrame )
    {
        m_bDropFrame = bDropFrame;
    }
    public bool GetDropFrame()
    {
        return m_bDropFrame ;
    }

    public bool IsPAL() 
    {
        // PAL is recognised only at 50 or 100. Any other rate is neither PAL nor NTSC.
        return ( m_nFieldsPerSec == Globals.PAL_FPS || m_nFieldsPerSec == Globals.PROGRESSIVE_PAL_FPS );
    }
    public bool IsNTSC() 
    {
        return ( m_nFieldsPerSec == Globals.NTSC_FPS || m_nFieldsPerSec == Globals.PROGRESSIVE_NTSC_FPS );
    }
    public bool IsSDPAL() 
    {
        return ( m_nFieldsPerSec == Globals.PAL_FPS );
    }
    public bool IsSDNTSC() 
    {
        return ( m_nFieldsPerSec == Globals.NTSC_FPS );
    }
    public bool IsProgressivePAL() 
    {
        return ( m_nFieldsPerSec == Globals.PROGRESSIVE_PAL_FPS );
    }
    public bool IsProgressiveNTSC() 
    {
        return ( m_nFieldsPerSec == Globals.PROGRESSIVE_NTSC_FPS );
    }
    public bool IsProgressive()
    {
        return ( m_nFieldsPerSec == Globals.PROGRESSIVE_PAL_FPS || m_nFieldsPerSec == Globals.PROGRESSIVE_NTSC_FPS );
    }
    public bool IsDropFrame() 
    { 
        return m_bDropFrame; 
    }

    // ---------------------------------------------------
    // TCSTD CONSTRUCTION / DESTRUCTION
    // ---------------------------------------------------
    public TCSTD(int nFieldsPerSec) : this(nFieldsPerSec, true)
    {
        
    }
    public TCSTD(int nFieldsPerSec, bool bDropFrame)
    {
        SetFieldsPerSec(nFieldsPerSec);
        SetDropFrame(bDropFrame);
    }
    public TCSTD( ESMPTE_STD std ) : this(std, false)
    {

    }
    /// <summary>
    /// PAL standards always force drop frame off, whatever argument is passed. An enum value
    /// outside the four cases leaves the rate at 0 and drop frame false.
    /// </summary>
    public TCSTD( ESMPTE_STD std, bool bDropFrame )
    {
        switch ( std )
        {
        case ESMPTE_STD.SMPTE25:
            SetFieldsPerSec(Globals.PAL_FPS);
            SetDropFrame(false);
            break;
        case ESMPTE_STD.SMPTE30:
            SetFieldsPerSec(Globals.NTSC_FPS);
            SetDropFrame(bDropFrame);
            break;
        case ESMPTE_STD.SMPTE50:
            SetFieldsPerSec(Globals.PROGRESSIVE_PAL_FPS);
            SetDropFrame(false);
            break;
        case ESMPTE_STD.SMPTE60:
            SetFieldsPerSec(Globals.PROGRESSIVE_NTSC_FPS);            
            SetDropFrame(bDropFrame);
            break;
        }
    }
    
    // ---------------------------------------------------
    // TCSTD PUBLIC STATIC METHODS
    // ---------------------------------------------------
    public static void SetDefault(bool bNTSC)
    {
        SetDefault(bNTSC, true);
    }

    /// <summary>
    /// Call before using any other TCSTD apis to set the Default video standard
    /// </summary>
    /// <param name="bNTSC"> NTSC standard or PAL standard </param>
    /// <param name="bDropFrame"> Drop Frame (only valid for NTSC standard)</param>
    public static void SetDefault(bool bNTSC, bool bDropFrame)
    {
        SetDefault(bNTSC, bDropFrame, false);
    }

    /// <summary>
    /// Call before using any other TCSTD apis to set the Default video standard
    /// </summary>
    /// <param name="bNTSC"> NTSC standard or PAL standard </param>
    /// <param name="bDropFrame"> Drop Frame (only valid for NTSC standard)</param>
    /// <param name="bProgressive"> to use with progressive formats</param>
    public static void SetDefault(bool bNTSC, bool bDropFrame, bool bProgressive)
    {
        if (bProgressive)
        {
            // Here drop frame is stored even for PAL. Only the ESMPTE_STD overloads force it to
            // false.
            gTCSTD_Default.Instance.SetFieldsPerSec(bNTSC ? Globals.PROGRESSIVE_NTSC_FPS : Globals.PROGRESSIVE_PAL_FPS);
            gTCSTD_Default.Instance.SetDropFrame(bDropFrame);
        }
        else
        {
            gTCSTD_Default.Instance.SetFieldsPerSec(bNTSC ? Globals.NTSC_FPS : Globals.PAL_FPS);
            gTCSTD_Default.Instance.SetDropFrame(bDropFrame);
        }
    }

    /// <summary>
    /// Call before using any other TCSTD apis to set the Default video standard
    /// </summary>
    /// <param name="std"> SMPTE standard </param>
    public static void SetDefault(ESMPTE_STD std)
    {
        // The enum overload defaults drop frame to false, unlike the bool overload, which defaults
        // it to true.
        SetDefault(std, false);
    }

    /// <summary>
    /// Call before using any other TCSTD apis to set the Default video standard
    /// </summary>
    /// <param name="std"> SMPTE standard </param>
    /// <param name="bDropFrame"> Drop Frame (only valid for NTSC standard)</param>
    public static void SetDefault(ESMPTE_STD std, bool bDropFrame)
    {
        switch (std)
        {
            case ESMPTE_STD.SMPTE25:
                gTCSTD_Default.Instance.SetFieldsPerSec(Globals.PAL_FPS);
                gTCSTD_Default.Instance.SetDropFrame(false);
                break;
            case ESMPTE_STD.SMPTE30:
                gTCSTD_Default.Instance.SetFieldsPerSec(Globals.NTSC_FPS);
                gTCSTD_Default.Instance.SetDropFrame(bDropFrame);
                break;
            case ESMPTE_STD.SMPTE50:
                gTCSTD_Default.Instance.SetFieldsPerSec(Globals.PROGRESSIVE_PAL_FPS);
                gTCSTD_Default.Instance.SetDropFrame(false);
                break;
            case ESMPTE_STD.SMPTE60:
                gTCSTD_Default.Instance.SetFieldsPerSec(Globals.PROGRESSIVE_NTSC_FPS);
                gTCSTD_Default.Instance.SetDropFrame(bDropFrame);
                break;
        }
    }

    public static ESMPTE_STD GetDefaultStandard()
    {
        int fieldsPerSec = gTCSTD_Default.Instance.GetFieldsPerSec();
        switch (fieldsPerSec)
        {
            case Globals.PAL_FPS:
                return ESMPTE_STD.SMPTE25;

            case Globals.NTSC_FPS:
                return ESMPTE_STD.SMPTE30;

            case Globals.PROGRESSIVE_PAL_FPS:
                return ESMPTE_STD.SMPTE50;

            case Globals.PROGRESSIVE_NTSC_FPS:
                return ESMPTE_STD.SMPTE60;

            // Any rate other than 50, 60, 100 or 120 is reported as SMPTE30.
            default:
                return ESMPTE_STD.SMPTE30;
        }
    }

    public static bool IsDefaultPAL()
    {
        // IsPAL already covers both SD and progressive PAL, so the other two checks never change
        // the result.
        return (gTCSTD_Default.Instance.IsPAL() || gTCSTD_Default.Instance.IsSDPAL() || gTCSTD_Default.Instance.IsProgressivePAL());
    }
    public static bool IsDefaultNTSC()
    {
        return (gTCSTD_Default.Instance.IsNTSC() || gTCSTD_Default.Instance.IsSDNTSC() || gTCSTD_Default.Instance.IsProgressiveNTSC());
    }
    public static bool IsDefaultDropFrame()
    {
        return gTCSTD_Default.Instance.IsDropFrame();
    }
    public static int GetDefaultFieldsPerSec()
    {
        return gTCSTD_Default.Instance.GetFieldsPerSec();
    }
    public static double GetDefaultExactFieldsPerSec()
    {
        return gTCSTD_Default.Instance.GetExactFieldsPerSec();
    }
    /// <summary>
    /// Copies the values into the shared default instance. Later changes to rtcStd do not affect
    /// the default.
    /// </summary>
    public static void SetDefault( TCSTD rtcStd )
    {
        gTCSTD_Default.Instance.SetFieldsPerSec( rtcStd.GetFieldsPerSec() );
        gTCSTD_Default.Instance.SetDropFrame( rtcStd.IsDropFrame() );
    }
    public static bool IsDefaultSDPAL()
    {
        return ( gTCSTD_Default.Instance.IsSDPAL() );
    }
    public static bool IsDefaultSDNTSC() 
    {
        return ( gTCSTD_Default.Instance.IsSDNTSC() );
    }
    public static bool IsDefaultProgressivePAL() 
    {
        return ( gTCSTD_Default.Instance.IsProgressivePAL() );
    }
    public static bool IsDefaultProgressiveNTSC() 
    {
        return ( gTCSTD_Default.Instance.IsProgressiveNTSC() );
    }
};

/// <summary>
/// Singleton class
/// Class gTCSTD_NTSC
/// </summary>
public class gTCSTD_NTSC 
{
    /// <summary>
    /// The NTSC instance is created with drop frame on, because the one-argument constructor is
    /// used. It is shared and mutable, so setters change it for every caller.
    /// </summary>
    private static TCSTD _instance = null;
    private static object syncObject = new object();
    public static TCSTD Instance
    {
        get
        {
            // lock access to ensure only one instance
            lock (syncObject)
            {
                if (_instance == null)
                    _instance = new TCSTD(Globals.NTSC_FPS);
            }
            return _instance;
        }
    }
 };

/// <summary>
/// Singleton class
/// Class gTCSTD_PAL
/// </summary>
public class gTCSTD_PAL
{
    private static TCSTD _instance = null;
    private static object syncObject = new object();
    public static TCSTD Instance
    {
        get
        {
            // lock access to ensure only one instance
            lock (syncObject)
            {
                if (_instance == null)
                    _instance = new TCSTD(Globals.PAL_FPS);
            }
            return _instance;
        }
    }
};

/// <summary>
/// Singleton class
/// Class gTCSTD_Default
/// </summary>
public class gTCSTD_Default
{
    /// <summary>
    /// The default starts as interlaced PAL at 50 fields, with drop frame flagged on but ignored
    /// for PAL, until SetDefault changes it.
    /// </summary>
    private static TCSTD _instance = null;
    private static object syncObject = new object();
    public static TCSTD Instance
    {
        get
        {
            // lock access to ensure only one instance
            lock (syncObject)
            {
                if (_instance == null)
                    _instance = new TCSTD(Globals.PAL_FPS);
            }
            return _instance;
        }
    }
};
