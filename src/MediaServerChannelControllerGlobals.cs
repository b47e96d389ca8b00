/*
 * Holds the shared defaults and data shapes of a media server channel controller: thread timings
 * and priority, update flags, timecode, play mode and timer settings, status and video format
 * strings, six record classes and the enumerations their fields use. Four of the record classes
 * have a Clear method that their constructor calls, so a new instance holds -1 in any mark or
 * position and an unknown or none member in its enum fields instead of the field initializer
 * values. SClipAttributes also splits its stored clip path: GetPath finds the folder part, GetBin
 * builds on GetPath to take the last folder name, and GetName takes the final segment.
 */
using System;
using System.Threading;

/// <summary>
/// Defines global constants and classes for use with MediaServerChannelController.
/// </summary>
public class MediaServerChannelControllerGlobals
{
    // default settings for thread polling intervals, affinities
    public const int DEFAULT_UPDATE_THREAD_POLLING_INTERVAL = 50;
    public  const int UPDATE_THREAD_STOPPING_TIMEOUT = 5000;
    public  const int DEFAULT_WORKER_THREAD_POLLING_INTERVAL = 10;
    /// <summary>
    /// ThreadPriority.Highest is the top value of the managed System.Threading.ThreadPriority
    /// scale.
    /// </summary>
    public  const System.Threading.ThreadPriority DEFAULT_WORKER_THREAD_PRIORITY = ThreadPriority.Highest;
    public  const int DEFAULT_WORKER_THREAD_AFFINITY = 0;
    public  const int DEFAULT_WORKER_THREAD_STOPPING_TIMEOUT = 5000;
    
    // default settings for Update flags
    public const bool DEFAULT_UPDATE_TIMECODE_FLAG = true;
    /// <summary>
    /// Apart from the timecode flag above, every update flag and the auto-reconnect flag start
    /// disabled.
    /// </summary>
    public const bool DEFAULT_UPDATE_POSITION_FLAG = false;
    public const bool DEFAULT_UPDATE_STATUS_FLAG = false;
    public const bool DEFAULT_UPDATE_STORAGE_FLAG = false;
    public const bool DEFAULT_UPDATE_MOVIE_FLAG = false;
    public const bool DEFAULT_AUTO_RECONNECT_FLAG = false;
    
    // additional default settings
    public const MediaServerChannelControllerGlobals.ETimecodeSource DEFAULT_TIMECODE_SOURCE = MediaServerChannelControllerGlobals.ETimecodeSource.TC_LTC;
    public const int UNGANG_NUMBER = -1;
    public const string DEFAULT_CURRENT_BIN = "default";
    public const bool DEFAULT_EE_MODE = true;
    public const MediaServerChannelControllerGlobals.EPlayMode DEFAULT_PLAY_MODE = MediaServerChannelControllerGlobals.EPlayMode.PM_PLAYNORMAL;
    public const int DEFAULT_TIMER_INTERVAL = 40;
    public const bool DEFAULT_THROTTLE_COMMANDS = false;
    public const bool DEFAULT_REFERENCE_SYNC = false;
    public const int DEFAULT_REFERENCE_SYNC_LATENCY = 0;
    public const bool DEFAULT_DETECT_BROKEN_TIMECODE = true;
    public const int DEFAULT_UPDATE_COUNTER = 2;
    
    // default strings for status
    public const string IDLE_STATUS = "Idle";
    public const string CUEINGRECORD_STATUS = "CueingRecord";
    public const string CUEINGPLAY_STATUS = "CueingPlay";
    public const string CUERECORD_STATUS = "CueRecord";
    public const string CUEPLAY_STATUS = "CuePlay";
    public const string CUESTART_STATUS = "CueStart";
    public const string CUEEND_STATUS = "CueEnd";
    public const string RECORD_STATUS = "Record";
    public const string PLAY_STATUS = "Play";
    public const string PLAYREVERSE_STATUS = "PlayReverse";
    public const string PLAYSTART_STATUS = "PlayStart";
    public const string PLAYEND_STATUS = "PlayEnd";
    public const string JOG_STATUS = "Jog";
    public const string JOGREVERSE_STATUS = "JogReverse";
    public const string SHUTTLE_STATUS = "Shuttle";
    public const string SHUTTLEREVERSE_STATUS = "ShuttleReverse";
    public const string STOP_STATUS = "Stop";
    public const string EJECT_STATUS = "Eject";

    // default strings for supported formats
    public const string Format525_29_97Hz_2To1 = "Format525_29_97Hz_2To1";
    public const string Format625_25Hz_2To1 = "Format625_25Hz_2To1";
    public const string Format720_59_94Hz_1To1 = "Format720_59_94Hz_1To1";
    public const string Format720_50Hz_1To1 = "Format720_50Hz_1To1";
    public const string Format1080_29_97Hz_2To1 = "Format1080_29_97Hz_2To1";
    public const string Format1080_25Hz_2To1 = "Format1080_25Hz_2To1";

    /// <summary>
    /// Class SClipAttributes
    /// </summary>
    public class SClipAttributes
    {
        /// <summary>
        /// Full clip path that GetPath, GetBin and GetName parse; it has no initializer and Clear
        /// leaves it alone, so it stays null until assigned and those methods throw a
        /// NullReferenceException before then.
        /// </summary>
        public string strClip;
        public TC tcStart = new TC();
        public TC tcEnd = new TC();
        public int nDuration = 0;
        public int nMovieSize = 0;
        /// <summary>
        /// The 0 initializers for the marks, compression and format are replaced at once by the
        /// constructor's Clear, so after construction the marks read -1 and both enums read their
        /// unknown member.
        /// </summary>
        public int nMarkin = 0;
        public int nMarkout = 0;
        public uint uVideoTracks = 0;
        public uint uAudioTracks = 0;
        public System.DateTime dtModified = new System.DateTime();
        public System.DateTime dtCreated = new System.DateTime();
        public MediaServerChannelControllerGlobals.EVideoCompression eCompression = 0;
        public MediaServerChannelControllerGlobals.EVideoFormat eFormat = 0;
        public bool bUnderConstruction = false;
        public bool bReadyToPlay = false;

        public SClipAttributes()
        {
            Clear();
        }

        /// <summary>
        /// Resets only the marks, compression, format and the two flags; the path, timecodes,
        /// duration, movie size, track counts and both dates keep their current values.
        /// </summary>
        public void Clear()
        {
            nMarkin = -1;
            nMarkout = -1;
            eCompression = EVideoCompression.VC_UNKNOWN_COMPRESSION;
            eFormat = EVideoFormat.VF_UNKNOWN_FORMAT;
            bUnderConstruction = false;
            bReadyToPlay = false;
        }
        /// <summary>
        /// Returns the text up to and including the last '/', and looks for '\\' only when there is
        /// no '/' at all, so "x/y\\z" gives "x/" and "bin\\clip" gives "bin\\". A name with neither
        /// separator gives an empty string.
        /// </summary>
        public string GetPath()
        {
            int end = strClip.LastIndexOf('/');
            if (end != -1)
            {
                return strClip.Substring(0, end + 1);
            }

            end = strClip.LastIndexOf('\\');
            if (end != -1)
            {
                return strClip.Substring(0, end + 1);
            }
            return "";
        }
        public string GetBin()
        {
            // The path from GetPath keeps its trailing separator, so it is trimmed before the
            // search. A path with no other separator is the bin itself.
            string path = GetPath().TrimEnd('/', '\\');
            // For "root/bin/clip" the trimmed path is "root/bin", which yields "bin"; for "clip"
            // the path is empty and so is the result.
            int end = path.LastIndexOf('/');
            if (end != -1)
            {
                return path.Substring(end + 1);
            }

            end = path.LastIndexOf('\\');
            if (end != -1)
            {
                return path.Substring(end + 1);
            }
            return path;
        }
        /// <summary>
        /// Takes the text after the last '/', or after the last '\\' when there is no '/', so
        /// "x/y\\z" gives "y\\z" and "clip" is returned whole.
        /// </summary>
        public string GetName()
        {
            string name = strClip;
            int end = name.LastIndexOf('/');
            if (end != -1)
            {
                name = name.Substring(end + 1);
            }
            else
            {
                end = strClip.LastIndexOf('\\');
                if (end != -1)
                {
                    name = name.Substring(end + 1);
                }
            }
            return name;
        }
    }
    /// <summary>
    /// Class SEventInfo
    /// </summary>
    public class SEventInfo
    {
        /// <summary>
        /// The event type starts as ET_NONE through Clear. GetTypeStr gives it as text.
        /// </summary>
        public MediaServerChannelControllerGlobals.EServerEventType eType;

        /// <summary>
        /// Source and destination start empty and are not touched by Clear.
        /// </summary>
        public string strSource = "";
        public string strDestination = "";

        public SEventInfo()
        {
            Clear();
        }

        public void Clear()
        {
            eType = EServerEventType.ET_NONE;
        }
        /// <summary>
        /// ET_REMOVE is reported as "Delete"; ET_NONE and any integer cast to the enum that matches
        /// no member both give "Unknown".
        /// </summary>
        public string GetTypeStr()
        {
            string str;
            switch (eType)
            {
                case EServerEventType.ET_ADD:
                    str = "Add";
                    break;
                case EServerEventType.ET_UPDATE:
                    str = "Update";
                    break;
                case EServerEventType.ET_REMOVE:
                    str = "Delete";
                    break;
                case EServerEventType.ET_RENAME:
                    str = "Rename";
                    break;
                case EServerEventType.ET_NONE:
                default:
                    str = "Unknown";
                    break;
            }
            return str;
        }
    }
    public class STimelineMovieInfo
    {
        public string strMovie;
        /// <summary>
        /// Holds EMediaTracks bit flags, so several tracks combine with |, e.g. MT_VIDEO |
        /// MT_AUDIO1 gives 0x03.
        /// </summary>
        public MediaServerChannelControllerGlobals.EMediaTracks eTracks;
        public int nMarkin;
        public int nMarkout;
        public int nDuration;
        public int nStartPos;
        public int nEndPos;

        public STimelineMovieInfo()
        {
            Clear();
        }

        /// <summary>
        /// Marks and positions of -1 and a duration of 0 mark an unset entry; strMovie keeps its
        /// value.
        /// </summary>
        public void Clear()
        {
            eTracks = EMediaTracks.MT_NONE;
            nMarkin = -1;
            nMarkout = -1;
            nDuration = 0;
            nStartPos = -1;
            nEndPos = -1;
        }
    }
    public class SEditAttributes
    {
        public string strEditID;
        public string strClip;
        public int nStartPos;
        public int nDuration;
        public int nMarkin;
        public int nMarkout;

        public SEditAttributes()
        {
            Clear();
        }

        /// <summary>
        /// Like the other Clear methods this leaves the text fields, here strEditID and strClip,
        /// unchanged.
        /// </summary>
        public void Clear()
        {
            nStartPos = -1;
            nDuration = 0;
            nMarkin = -1;
            nMarkout = -1;
        }
    }
    /// <summary>
    /// Unlike the classes above it has no Clear or parameterless constructor, so every instance
    /// gets its name and positions from the caller and the -1 initializers are always overwritten.
    /// </summary>
    public class PlaylistClip
    {
        public string ClipName = "";
        public int StartPos = -1;
        public int EndPos = -1;

        public PlaylistClip(string clipName, int startPos, int endPos)
        {
            ClipName = clipName;
            StartPos = startPos;
            EndPos = endPos;
        }
    }
    public class SynclistClip
    {
        public string ClipName = "";
        public TC MarkIn = new TC(0);
        public TC MarkOut = new TC(0);

        /// <summary>
        /// Leaves ClipName empty and both marks as built by new TC(0).
        /// </summary>
        public SynclistClip() {}

        public SynclistClip(string clipName, TC markIn, TC markOut)
        {
            ClipName = clipName;
            MarkIn = markIn;
            MarkOut = markOut;
        }
    }

    // print enumerations
    public enum XfrOpState
    {
        XFR_ST_QUE   = 0,   /// <summary> In the queue    </summary>
        XFR_ST_ACTIVE,          /// <summary> Active          </summary>
        XFR_ST_ERROR,           /// <summary> Error encountered </summary>
        XFR_ST_DONE,            /// <summary> Complete; no error </summary>
        XFR_ST_ABORT,           /// <summary> Interrupted     </summary>
        XFR_ST_LAST
    };

    // command enumerations
    public enum EChannelStatus
    {
        /// <summary>
        /// CS_UNKNOWN sits at -1, below the known states that run from 0 to 8.
        /// </summary>
        CS_IDLE = 0,
        CS_CUEING = 1,
        CS_CUED = 2,
        CS_RECORD = 3,
        CS_PLAY = 4,
        CS_JOG = 5,
        CS_SHUTTLE = 6,
        CS_STOP = 7,
        CS_EJECT = 8,
        CS_UNKNOWN = -1
    };
    // serverevents
    public enum EServerEventType
    {
        ET_ADD = 0,
        ET_UPDATE = 1,
        ET_REMOVE = 2,
        ET_RENAME = 3,
        /// <summary>
        /// ET_NONE is the value SEventInfo.Clear assigns.
        /// </summary>
        ET_NONE = 4
    };
    public enum EServerType
    {
        ST_PROFILE = 0,
        ST_MSERIES = 1
    };
    public enum EMediaTracks
    {
        /// <summary>
        /// Each member is a separate bit, so MT_ALL is 0x0F and a track set is tested with &amp;,
        /// e.g. (eTracks &amp; MT_AUDIO2) != 0.
        /// </summary>
        MT_NONE = 0x00,
        MT_VIDEO = 0x01,
        MT_AUDIO1 = 0x02,
        MT_AUDIO2 = 0x04,
        MT_TIMECODE = 0x08,
        MT_ALL = (MT_VIDEO | MT_AUDIO1 | MT_AUDIO2 | MT_TIMECODE)
    };
    // other globals
    public enum GangType
    {
        /// <summary>
        /// Members without explicit values continue from the previous one, giving Real 0,
        /// Artificial 1 and None 2.
        /// </summary>
        Real = 0,
        Artificial,
        None
    };
    public enum EVideoCompression
    {
        VC_JPEG = 0,
        VC_MPEG1,
        VC_MPEG2,
        VC_MPEG_HD,
        VC_DV25,
        VC_DV50,
        VC_IMX30,
        VC_IMX40,
        VC_IMX50,
        /// <summary>
        /// -1 lies outside the 0 to 8 range of the named compressions and is what
        /// SClipAttributes.Clear assigns.
        /// </summary>
        VC_UNKNOWN_COMPRESSION = -1
    };
    public enum EVideoFormat
    {
        VF_PAL = 0,
        VF_NTSC,
        VF_SECAM,
        VF_MAC,
        /// <summary>
        /// -1 is what SClipAttributes.Clear assigns before a real format is known.
        /// </summary>
        VF_UNKNOWN_FORMAT = -1
    };
    public enum ELTCTimerMode
    {
        /// <summary>
        /// TM_LTC is also declared in ETimerMode; C# scopes enum members to their type, so each is
        /// written qualified, such as ETimerMode.TM_LTC.
        /// </summary>
        TM_LTC,
        TM_ANCLTC
    };
    public enum EPlayMode
    {
        /// <summary>
        /// DEFAULT_PLAY_MODE uses PM_PLAYNORMAL, which has value 2 here.
        /// </summary>
        PM_PLAYLIMITED = 0,
        PM_PLAYLOOP,
        PM_PLAYNORMAL
    };
    public enum ETimerMode
    {
        TM_LTC,
        TM_Timer,
        TM_VITC,
        TM_TOD
    };
    public enum ETimecodeSource
    {
        /// <summary>
        /// TC_LTC at 0 is also DEFAULT_TIMECODE_SOURCE.
        /// </summary>
        TC_LTC = 0,       /// <summary> Longitudinal Timecode (LTC) </summary>
        TC_VITC,          /// <summary> Vertical Interval Timecode (VITC) </summary>
        TC_GEN,           /// <summary> Generator Timecode </summary>
        TC_TOD,           /// <summary> Time of Day "clock" </summary>
        TC_ANC_VITC,      /// <summary> Anc VITC </summary>
        TC_ANC_LTC,       /// <summary> Anc LTC </summary>
        TC_None           /// <summary> No Timecode </summary>
    };
    public enum EInputAspectRatio
    {
        AR_None = 0,	/// <summary> No aspect ratio   </summary>
        AR_16x9,	    /// <summary> Aspect ratio 16x9 </summary>
        AR_4x3,		    /// <summary> Aspect ratio 4x3  </summary>
        AR_14x9		    /// <summary> Aspect ratio 14x9 </summary>
    };
    public enum LogType
    {
        /// <summary>
        /// Values rise from OFF at 0 to VERBOSE at 4.
        /// </summary>
        OFF = 0,
        ERROR,
        WARNING,
        INFO,
        VERBOSE
    };
};
