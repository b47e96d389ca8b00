/*
 * Unit tests for TCSTD, which describes a timecode standard by its field rate and drop-frame flag,
 * and for the process-wide default standard that a TC built without one takes. They check the PAL,
 * NTSC and progressive predicates, nominal and exact field rates, where a drop-frame flag is kept
 * or ignored, and what each SetDefault overload sets. Tests that change the default leave it
 * changed, and they stay independent only because each one sets the default it needs before
 * asserting.
 */
using Xunit;

// TCSTD.SetDefault changes process-wide state, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TCSTDTests
{
    [Fact]
    public void DescribesVideoStandards()
    {
        // A rate given as 60 fields per second reads as SD NTSC, and this one-argument constructor
        // is expected to mark it drop-frame, giving an exact rate of 59.94.
        TCSTD ntscDf = new TCSTD(60);
        Assert.True(ntscDf.IsNTSC() && ntscDf.IsSDNTSC() && ntscDf.IsDropFrame());
        Assert.False(ntscDf.IsPAL() || ntscDf.IsProgressive());
        Assert.Equal(60, ntscDf.GetFieldsPerSec());
        Assert.Equal(59.94, ntscDf.GetExactFieldsPerSec());

        // SMPTE50 counts 100 fields per second and ignores the drop-frame argument.
        TCSTD p50 = new TCSTD(TCSTD.ESMPTE_STD.SMPTE50, true);
        Assert.True(p50.IsPAL() && p50.IsProgressivePAL() && p50.IsProgressive());
        Assert.False(p50.IsDropFrame());
        Assert.Equal(100.0, p50.GetExactFieldsPerSec());

        // 119.88 is 120 scaled by the same ratio that turns 60 into 59.94.
        TCSTD p60 = new TCSTD(TCSTD.ESMPTE_STD.SMPTE60, true);
        Assert.True(p60.IsProgressiveNTSC() && p60.IsDropFrame());
        Assert.Equal(119.88, p60.GetExactFieldsPerSec());

        Assert.Equal(Globals.NTSC_FPS, gTCSTD_NTSC.Instance.GetFieldsPerSec());
        Assert.True(gTCSTD_NTSC.Instance.IsDropFrame());
        Assert.Equal(Globals.PAL_FPS, gTCSTD_PAL.Instance.GetFieldsPerSec());
    }

    [Fact]
    public void DropFrameChangesOnlyTheNtscRate()
    {
        // Built from an ESMPTE_STD, a PAL standard drops the flag, and leaving the flag out means
        // non-drop even for SMPTE30.
        Assert.False(new TCSTD(TCSTD.ESMPTE_STD.SMPTE25, true).IsDropFrame());
        Assert.False(new TCSTD(TCSTD.ESMPTE_STD.SMPTE30).IsDropFrame());
        Assert.Equal(60.0, new TCSTD(60, false).GetExactFieldsPerSec());
        Assert.Equal(120.0, new TCSTD(TCSTD.ESMPTE_STD.SMPTE60).GetExactFieldsPerSec());
        // A PAL rate keeps a drop-frame flag it is given by rate, but never uses it.
        TCSTD palDf = new TCSTD(50, true);
        Assert.True(palDf.IsDropFrame());
        Assert.Equal(50.0, palDf.GetExactFieldsPerSec());
    }

    [Fact]
    public void ExactDropFrameRatesAgreeWithTC()
    {
        TCSTD ntscDf = new TCSTD(TCSTD.ESMPTE_STD.SMPTE30, true);
        TCSTD p60Df = new TCSTD(TCSTD.ESMPTE_STD.SMPTE60, true);
        // Assert.Equal compares these doubles exactly, so TC's exact rate must match TCSTD's bit
        // for bit.
        Assert.Equal(new TC(ntscDf).GetExactFieldsPerSec(), ntscDf.GetExactFieldsPerSec());
        Assert.Equal(new TC(p60Df).GetExactFieldsPerSec(), p60Df.GetExactFieldsPerSec());
    }

    [Fact]
    public void DefaultStandardOfDropFrameRates()
    {
        // Drop-frame does not change which ESMPTE_STD the default reports.
        TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE60, true);
        Assert.Equal(TCSTD.ESMPTE_STD.SMPTE60, TCSTD.GetDefaultStandard());
        TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE30, true);
        Assert.Equal(TCSTD.ESMPTE_STD.SMPTE30, TCSTD.GetDefaultStandard());
    }

    [Fact]
    public void UnknownStandardIsNeitherPalNorNtsc()
    {
        // A standard cast from a number that none of the checks recognise must report 0 fields and
        // match no category, even with drop-frame requested.
        TCSTD std = new TCSTD((TCSTD.ESMPTE_STD)7, true);
        Assert.Equal(0, std.GetFieldsPerSec());
        Assert.False(std.IsPAL() || std.IsNTSC() || std.IsDropFrame());
    }

    [Fact]
    public void SetsAndReadsTheDefaultStandard()
    {
        // The single-bool overload with true selects SD NTSC drop-frame. The test checks this
        // through the static queries and through a TC built without a standard.
        TCSTD.SetDefault(true);
        Assert.True(TCSTD.IsDefaultNTSC() && TCSTD.IsDefaultSDNTSC() && TCSTD.IsDefaultDropFrame());
        Assert.False(TCSTD.IsDefaultPAL());
        Assert.Equal(60, TCSTD.GetDefaultFieldsPerSec());
        Assert.Equal(TCSTD.ESMPTE_STD.SMPTE30, TCSTD.GetDefaultStandard());
        TC tc = new TC(0, 0, 1, 0);
        Assert.True(tc.IsNTSC() && tc.IsDropFrame());
        // 60 total fields matches the default's 60 fields per second.
        Assert.Equal(60, tc.GetTotalFields());

        TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE50);
        Assert.True(TCSTD.IsDefaultPAL() && TCSTD.IsDefaultProgressivePAL());
        Assert.False(TCSTD.IsDefaultDropFrame());
        Assert.Equal(100.0, TCSTD.GetDefaultExactFieldsPerSec());
        Assert.Equal(TCSTD.ESMPTE_STD.SMPTE50, TCSTD.GetDefaultStandard());
        Assert.True(new TC().IsProgressivePAL());

        TCSTD std = new TCSTD(TCSTD.ESMPTE_STD.SMPTE25);
        // The test expects a later change to std not to reach the default, which stays SD PAL with
        // 50 fields.
        TCSTD.SetDefault(std);
        std.SetFieldsPerSec(120);
        Assert.True(TCSTD.IsDefaultSDPAL());
        Assert.Equal(50, gTCSTD_Default.Instance.GetFieldsPerSec());
        Assert.Equal(TCSTD.ESMPTE_STD.SMPTE25, TCSTD.GetDefaultStandard());
    }

    [Fact]
    public void DefaultOverloadsPickTheirOwnDropFrame()
    {
        // The standard-only overload leaves drop-frame off even for SMPTE30, and a PAL standard
        // stays non-drop even when it is asked for.
        TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE30);
        Assert.False(TCSTD.IsDefaultDropFrame());
        TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE25, true);
        Assert.False(TCSTD.IsDefaultDropFrame());
        // The first argument chooses progressive NTSC or progressive PAL. The PAL case keeps the
        // drop-frame flag, yet its exact rate stays 100.
        TCSTD.SetDefault(true, true, true);
        Assert.True(TCSTD.IsDefaultProgressiveNTSC() && TCSTD.IsDefaultDropFrame());
        Assert.Equal(119.88, TCSTD.GetDefaultExactFieldsPerSec());
        TCSTD.SetDefault(false, true, true);
        Assert.True(TCSTD.IsDefaultProgressivePAL() && TCSTD.IsDefaultDropFrame());
        Assert.Equal(100.0, TCSTD.GetDefaultExactFieldsPerSec());
    }
}
