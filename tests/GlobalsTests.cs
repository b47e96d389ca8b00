/*
 * Unit tests that fix how the nested record types in MediaServerChannelControllerGlobals behave,
 * and the values of a few global constants. They cover how a clip string splits into path, bin and
 * name, and what Clear resets marks and enums to. They also cover how server event types map to
 * display names, and what defaults and constructor results the timeline, edit, playlist and
 * synclist records have. Each test builds its own objects and reads no default standard, so none
 * depends on another's state.
 */
using Xunit;

public class GlobalsTests
{
    [Fact]
    public void SplitsAClipsPath()
    {
        MediaServerChannelControllerGlobals.SClipAttributes clip = new MediaServerChannelControllerGlobals.SClipAttributes();
        // With forward slashes, the path keeps its trailing separator, the bin is the last folder
        // without it, and the name is what follows.
        clip.strClip = "V:/default/clip1";
        Assert.Equal("V:/default/", clip.GetPath());
        Assert.Equal("default", clip.GetBin());
        Assert.Equal("clip1", clip.GetName());
        // A backslash splits the same way, so both separator kinds are expected to work.
        clip.strClip = "news\\clip2";
        Assert.Equal("news\\", clip.GetPath());
        Assert.Equal("news", clip.GetBin());
        Assert.Equal("clip2", clip.GetName());
        // With no separator, path and bin are both empty and the whole string is the name.
        clip.strClip = "clip3";
        Assert.Equal("", clip.GetPath());
        Assert.Equal("clip3", clip.GetName());
        Assert.Equal("", clip.GetBin());
    }

    [Fact]
    public void ClearingAClipUnsetsMarksAndEnums()
    {
        MediaServerChannelControllerGlobals.SClipAttributes clip = new MediaServerChannelControllerGlobals.SClipAttributes();
        // Non-default values are set first so the asserts show that Clear resets them; nMarkout is
        // never set here but must still read -1 afterwards.
        clip.nMarkin = 10;
        clip.eFormat = MediaServerChannelControllerGlobals.EVideoFormat.VF_NTSC;
        clip.bReadyToPlay = true;
        clip.Clear();
        Assert.Equal(-1, clip.nMarkin);
        Assert.Equal(-1, clip.nMarkout);
        Assert.Equal(MediaServerChannelControllerGlobals.EVideoCompression.VC_UNKNOWN_COMPRESSION, clip.eCompression);
        Assert.Equal(MediaServerChannelControllerGlobals.EVideoFormat.VF_UNKNOWN_FORMAT, clip.eFormat);
        Assert.False(clip.bReadyToPlay);
    }

    [Fact]
    public void NamesAServerEvent()
    {
        MediaServerChannelControllerGlobals.SEventInfo info = new MediaServerChannelControllerGlobals.SEventInfo();
        info.strSource = "bin/a";
        info.strDestination = "bin/b";
        // A freshly built SEventInfo must report Unknown, and Clear must bring it back to that;
        // note that ET_REMOVE maps to Delete, not Remove.
        Assert.Equal("Unknown", info.GetTypeStr());
        info.eType = MediaServerChannelControllerGlobals.EServerEventType.ET_ADD;
        Assert.Equal("Add", info.GetTypeStr());
        info.eType = MediaServerChannelControllerGlobals.EServerEventType.ET_UPDATE;
        Assert.Equal("Update", info.GetTypeStr());
        info.eType = MediaServerChannelControllerGlobals.EServerEventType.ET_REMOVE;
        Assert.Equal("Delete", info.GetTypeStr());
        info.eType = MediaServerChannelControllerGlobals.EServerEventType.ET_RENAME;
        Assert.Equal("Rename", info.GetTypeStr());
        info.Clear();
        Assert.Equal("Unknown", info.GetTypeStr());
    }

    [Fact]
    public void RecordsAndDefaults()
    {
        MediaServerChannelControllerGlobals.STimelineMovieInfo movie = new MediaServerChannelControllerGlobals.STimelineMovieInfo();
        Assert.Equal(MediaServerChannelControllerGlobals.EMediaTracks.MT_NONE, movie.eTracks);
        // Packing the five fields into arrays checks them all in one assertion: marks and
        // positions start at -1 and duration at 0.
        Assert.Equal(new int[] { -1, -1, 0, -1, -1 }, new int[] { movie.nMarkin, movie.nMarkout, movie.nDuration, movie.nStartPos, movie.nEndPos });
        MediaServerChannelControllerGlobals.SEditAttributes edit = new MediaServerChannelControllerGlobals.SEditAttributes();
        edit.nStartPos = 5;
        edit.Clear();
        Assert.Equal(new int[] { -1, 0, -1, -1 }, new int[] { edit.nStartPos, edit.nDuration, edit.nMarkin, edit.nMarkout });
        // The third constructor argument is expected back as EndPos.
        MediaServerChannelControllerGlobals.PlaylistClip playlistClip = new MediaServerChannelControllerGlobals.PlaylistClip("clip1", 10, 20);
        Assert.Equal(20, playlistClip.EndPos);
        TC markIn = new TC(100, gTCSTD_PAL.Instance);
        // Assert.Same checks identity, so SynclistClip must keep the very TC reference it was
        // given. Its parameterless form must leave MarkOut reporting IsNull.
        MediaServerChannelControllerGlobals.SynclistClip synclistClip = new MediaServerChannelControllerGlobals.SynclistClip("clip1", markIn, markIn);
        Assert.Same(markIn, synclistClip.MarkIn);
        Assert.True(new MediaServerChannelControllerGlobals.SynclistClip().MarkOut.IsNull());

        // MT_ALL must be 0x0F, the four low bits set.
        Assert.Equal(0x0F, (int)MediaServerChannelControllerGlobals.EMediaTracks.MT_ALL);
        Assert.Equal(MediaServerChannelControllerGlobals.ETimecodeSource.TC_LTC, MediaServerChannelControllerGlobals.DEFAULT_TIMECODE_SOURCE);
        Assert.Equal(MediaServerChannelControllerGlobals.EPlayMode.PM_PLAYNORMAL, MediaServerChannelControllerGlobals.DEFAULT_PLAY_MODE);
        Assert.Equal("default", MediaServerChannelControllerGlobals.DEFAULT_CURRENT_BIN);
        Assert.Equal("Play", MediaServerChannelControllerGlobals.PLAY_STATUS);
        Assert.Equal(-1, (int)MediaServerChannelControllerGlobals.EChannelStatus.CS_UNKNOWN);
        // ET_NONE is pinned at 4, so it is not the enum's zero value.
        Assert.Equal(4, (int)MediaServerChannelControllerGlobals.EServerEventType.ET_NONE);
        // These rates count fields, which fits TCSTD reporting 120.0 for SMPTE60 and 100.0 for
        // SMPTE50 in its own tests.
        Assert.Equal(120, Globals.PROGRESSIVE_NTSC_FPS);
        Assert.Equal(100, Globals.PROGRESSIVE_PAL_FPS);
        Assert.Equal(24, Globals.HOURS_PER_DAY);
    }
}
