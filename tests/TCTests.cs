/*
 * Exercises the TC timecode type and its TCSTD standards with xUnit facts. A timecode is built
 * from hours, minutes, seconds and fields, from a field count or from text, then read back as
 * parts, totals, text or packed SMPTE words. Counts are fields: PAL takes 50 per second, NTSC 60
 * and the 60p standard 120, and every count wraps at one day. Facts that build timecodes without a
 * standard, including from text, call TCSTD.SetDefault first because those timecodes take the
 * default standard.
 */
using Xunit;

public class TCTests
{
    static readonly TCSTD Pal = new TCSTD(TCSTD.ESMPTE_STD.SMPTE25);
    static readonly TCSTD Ntsc = new TCSTD(TCSTD.ESMPTE_STD.SMPTE30, false);
    /// <summary>
    /// NtscDf and P60Df pass true, and IsDropFrame confirms that NtscDf counts drop frame.
    /// </summary>
    static readonly TCSTD NtscDf = new TCSTD(TCSTD.ESMPTE_STD.SMPTE30, true);
    static readonly TCSTD P60 = new TCSTD(TCSTD.ESMPTE_STD.SMPTE60, false);
    static readonly TCSTD P60Df = new TCSTD(TCSTD.ESMPTE_STD.SMPTE60, true);

    [Fact]
    public void BuildsATimecode()
    {
        TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE25);
        // 1:02:03 is 3723 seconds; at 50 fields per second that is 186150, plus field 4 gives
        // 186154.
        Assert.Equal(186154, new TC(1, 2, 3, 4).GetTotalFields());
        // A drop-frame hour loses four fields in 54 of its 60 minutes, so 216000 − 216 = 215784.
        Assert.Equal(215784, new TC(1, 0, 0, 0, NtscDf).GetTotalFields());
        // A PAL day is 4320000 fields, so −100 wraps to 4319900 and 4320100 wraps back to 100.
        Assert.Equal(4319900, new TC(-100).GetTotalFields());
        Assert.Equal(100, new TC(4320100, false).GetTotalFields());
        TC tc = new TC(Pal);
        tc.Assign(2, 0, 0, 0);
        Assert.Equal(360000, tc.GetTotalFields());
        tc.Assign(0u, 0u, 1u, 2u);
        Assert.Equal(52, tc.GetTotalFields());
        tc.Assign(250, false);
        Assert.Equal(250, tc.GetTotalFields());
        // Assigning another TC takes its standard too, so tc becomes NTSC drop frame.
        tc.Assign(new TC(7, NtscDf));
        Assert.True(tc.IsNTSC() && tc.IsDropFrame());
        // Clear empties the value but keeps the standard.
        tc.Clear();
        Assert.True(tc.IsNull() && tc.IsNTSC());
    }

    [Fact]
    public void NtscDropFrameMinutesAreShortButEveryTenthIsWhole()
    {
        // Minute 0 is whole, so minute 1 starts at 3600; second 1 of minute 1 is 3600 + 60 − 4 =
        // 3656.
        Assert.Equal(3600, new TC(0, 1, 0, 0, NtscDf).GetTotalFields());
        Assert.Equal(3656, new TC(0, 1, 1, 0, NtscDf).GetTotalFields());
        // Nine short minutes lose 36 fields, giving 35964; minute 10 is whole, so its second 1
        // adds a full 60.
        Assert.Equal(35964, new TC(0, 10, 0, 0, NtscDf).GetTotalFields());
        Assert.Equal(36024, new TC(0, 10, 1, 0, NtscDf).GetTotalFields());
        // The dropped fields 0-3 of a short minute take no count; fields 4-59 each take one.
        Assert.Equal(3600, new TC(0, 1, 0, 4, NtscDf).GetTotalFields());
        Assert.Equal(3654, new TC(0, 1, 0, 58, NtscDf).GetTotalFields());
        // Count 3602 is two past the minute's first kept field 4, so it is field 6, frame 3, even
        // and written with '.'; 3655 is field 59, frame 29, odd and written with ':'.
        Assert.Equal("00:01:00.03", new TC(3602, NtscDf).ToString());
        Assert.Equal("00:01:00:29", new TC(3655, NtscDf).ToString());
    }

    [Fact]
    public void AssignCarriesUpwardButNeverPastTheLastHour()
    {
        // 59 seconds plus 50 fields carries one second into the next minute.
        TC tc = new TC(0, 0, 59, 50, Pal);
        Assert.Equal("00:01:00.00", tc.ToString());
        // 23 hours and 60 minutes reads back as 23:00:00.00, not midnight.
        tc.Assign(23, 60, 0, 0);
        Assert.Equal("23:00:00.00", tc.ToString());
    }

    [Fact]
    public void TakesATimecodeApart()
    {
        TC tc = new TC(1, 2, 3, 37, Pal);
        uint uHour, uMin, uSec, uField;
        // The out values give fields, not frames; GetFrame halves the field, so 37 becomes 18.
        tc.Decompose(out uHour, out uMin, out uSec, out uField);
        Assert.Equal(new uint[] { 1, 2, 3, 37 }, new uint[] { uHour, uMin, uSec, uField });
        Assert.Equal(new int[] { 1, 2, 3, 37, 18 },
            new int[] { tc.GetHour(), tc.GetMinute(), tc.GetSecond(), tc.GetField(), tc.GetFrame() });
        // 186150 + 37 = 186187, and 186187 / 50 gives 3723.74 seconds.
        Assert.Equal(186187, tc.GetTotalFields());
        Assert.Equal(186187, tc.GetFieldCount());
        Assert.Equal(3723.74, tc.GetTotalSeconds(), 6);
        Assert.Equal(50, tc.GetFieldsPerSec());
        Assert.Equal(50.0, tc.GetExactFieldsPerSec());
        Assert.Equal(4320000, tc.GetFieldsPerDay());
        Assert.Equal(4320000, tc.GetExactFieldsPerDay());
        Assert.True(tc.IsPAL() && tc.IsSDPAL());
        Assert.False(tc.IsNTSC() || tc.IsProgressive() || tc.IsDropFrame());
    }

    [Fact]
    public void DropFrameAndProgressiveTimecodesComeApartAtTheirOwnRates()
    {
        // 215784 is one hour and 3656 is one minute and one second, so the extra 1 lands on field
        // 1.
        TC df = new TC(215784 + 3656 + 1, NtscDf);
        Assert.Equal(new int[] { 1, 1, 1, 1 }, new int[] { df.GetHour(), df.GetMinute(), df.GetSecond(), df.GetField() });
        // 24 × 215784.
        Assert.Equal(5178816, df.GetFieldsPerDay());
        // 215784 fields over 3600 seconds is 59.94 per second, the exact drop-frame rate.
        Assert.Equal(3600.0, new TC(215784, NtscDf).GetExactTotalSeconds(), 6);
        // 60p counts 120 fields per second: 120 + 119 = 239, and frame 59 is field 119 halved.
        TC p60 = new TC(0, 0, 1, 119, P60);
        Assert.True(p60.IsProgressiveNTSC());
        Assert.Equal(239, p60.GetTotalFields());
        Assert.Equal(new int[] { 1, 119, 59 }, new int[] { p60.GetSecond(), p60.GetField(), p60.GetFrame() });
    }

    [Fact]
    public void ParsesTypedTimecodeText()
    {
        TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE25);
        // Text frame 4 lands on field 8, giving 186150 + 8, four more than new TC(1, 2, 3, 4),
        // whose last part is fields.
        Assert.Equal(186158, new TC("01:02:03:04").GetTotalFields());
        // '.', ';' and ',' separate parts as ':' does.
        Assert.Equal("01:02:03.04", new TC("1.2;3,4").ToString());
        // Shorter text fills from the right: three parts are minutes, seconds and frames, two are
        // seconds and frames, and one is frames, so 50 frames is 2 seconds.
        Assert.Equal("00:02:03.04", new TC("2:03:04").ToString());
        Assert.Equal("00:00:03.04", new TC("3:04").ToString());
        Assert.Equal("00:00:02.00", new TC("50").ToString());
        TC tc = new TC(Pal);
        // Digits without separators are read in pairs from the right.
        Assert.True(tc.Assign("1020304"));
        Assert.Equal("01:02:03.04", tc.ToString());
        string str;
        // Format rewrites the text with two-digit parts and reports success.
        Assert.True(TC.Format("10:0:5:3", out str));
        Assert.Equal("10:00:05.03", str);
    }

    [Fact]
    public void RefusesEmptyLongOrNonDigitText()
    {
        TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE25);
        // Empty text, a three-digit part and letters all fail.
        foreach (string text in new string[] { "", "00:00:00:000", "12:ab" })
        {
            string str;
            Assert.False(TC.Format(text, out str));
            Assert.Equal("", str);
            Assert.False(new TC(text).IsValid());
        }
        TC tc = new TC(100, Pal);
        // A failed Assign drops the old value 100, leaving the timecode null and invalid.
        Assert.False(tc.Assign("1 2"));
        Assert.True(tc.IsNull() && !tc.IsValid());
    }

    [Fact]
    public void ParsedFramesCarryButHoursStopBelow24()
    {
        TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE25);
        // 1 second plus 30 frames at 25 per second carries to 2 seconds and 5 frames.
        Assert.Equal("00:00:02.05", new TC("00:00:01:30").ToString());
        // With five parts the first is dropped.
        Assert.Equal("02:03:04.05", new TC("1:2:3:4:5").ToString());
        Assert.False(new TC("24:00:00:00").IsValid());
    }

    [Fact]
    public void ProgressiveTextMarksTheOddHalfFrame()
    {
        TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE60);
        // In 60p, text frames count 30 per second: frame 10 with ':' is the odd 60p frame 21,
        // field 42, so 120 + 42 = 162; with '.' it is frame 20, field 40, giving 160.
        Assert.Equal(162, new TC("00:00:01:10").GetTotalFields());
        Assert.Equal(160, new TC("00:00:01.10").GetTotalFields());
        Assert.Equal("00:00:01:10", new TC(162, P60).ToString());
        Assert.Equal("00:00:01.10", new TC(160, P60).ToString());
        // Drop-frame 60p writes ';' and ',' where the others write ':' and '.'.
        Assert.Equal("00:00:01;10", new TC(162, P60Df).ToString());
        Assert.Equal("00:00:01,10", new TC(160, P60Df).ToString());
        // An interlaced timecode takes the odd field that the text marks.
        Assert.Equal(81, new TC("00:00:01:10", true, false, Ntsc).GetTotalFields());
    }

    [Fact]
    public void ShowsATimecodeAsText()
    {
        TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE25);
        TC tc = new TC(0, 0, 1, 5, Pal);
        // Field 5 is odd frame 2, written with ':'; passing false writes '.'.
        Assert.Equal("00:00:01:02", tc.ToString());
        Assert.Equal("00:00:01.02", tc.ToString(false));
        // ToValue gives the field count, 55 here.
        Assert.Equal(55u, tc.ToValue());
        TC invalid = tc.CreateInvalidTC();
        Assert.True(invalid.IsNull() && !invalid.IsValid());
        Assert.Equal("", invalid.ToString());
        Assert.Equal("--:--", invalid.ToShortString());
        // SetValid(true) makes the null timecode print as zero.
        invalid.SetValid(true);
        Assert.Equal("00:00:00.00", invalid.ToString());
        // The masks carry standard and validity beside the count: NTSC_MASK | 60 reads as one NTSC
        // second, and INVALID_MASK gives empty text.
        tc.FromValue(TC.NTSC_MASK | 60);
        Assert.True(tc.IsNTSC());
        Assert.Equal("00:00:01.00", tc.ToString());
        tc.FromValue(TC.INVALID_MASK | 60);
        Assert.Equal("", tc.ToString());
    }

    [Fact]
    public void PacksAndUnpacksSmpteWords()
    {
        TC tc = new TC(1, 2, 3, 37, Pal);
        // The plain word keeps one byte per part, with fields in binary (37 = 0x25); the BCD word
        // writes frame 18 as decimal digits.
        Assert.Equal(0x01020325u, tc.GetTimecode());
        Assert.Equal(0x01020318u, tc.GetBCDTimecode());
        Assert.Equal(186187, tc.FromTC(0x01020325, Pal).GetTotalFields());
        // BCD holds only frames, so reading it back gives the even field 36 and 186186, one less.
        Assert.Equal(186186, tc.FromBCDTC(0x01020318, Pal).GetTotalFields());
        TC other = new TC(Pal);
        other.AssignTC(0x01020325);
        Assert.Equal(186187, other.GetTotalFields());
        other.AssignBCDTC(0x01020318);
        Assert.Equal(186186, other.GetTotalFields());
    }

    [Fact]
    public void SmpteWordsGiveTheTimecodeBackInEveryStandard()
    {
        Assert.Equal("21:00:00.22", new TC(Pal).FromBCDTC(0x21000022, Pal).ToString());
        TCSTD[] astd = { Pal, Ntsc, NtscDf, new TCSTD(TCSTD.ESMPTE_STD.SMPTE50), P60, P60Df };
        foreach (TCSTD std in astd)
        {
            // −1 is the last field of the day in each standard; the plain word restores the exact
            // count, and BCD restores the parts down to the frame.
            TC tc = new TC(-1, std);
            Assert.Equal(tc.GetTotalFields(), tc.FromTC(tc.GetTimecode(), std).GetTotalFields());
            TC bcd = tc.FromBCDTC(tc.GetBCDTimecode(), std);
            Assert.Equal(new int[] { 23, 59, 59, tc.GetFrame() },
                new int[] { bcd.GetHour(), bcd.GetMinute(), bcd.GetSecond(), bcd.GetFrame() });
        }
    }

    [Fact]
    public void ACountOfOneDayWrapsToMidnight()
    {
        // 4320000 is one PAL day, so it wraps to zero.
        Assert.Equal("00:00:00.00", new TC(4320000, Pal).ToString());
    }

    [Fact]
    public void ShortTextShowsHoursAndMinutes()
    {
        Assert.Equal("01:02", new TC(1, 2, 3, 4, Pal).ToShortString());
        Assert.Equal("01:00", new TC(1, 0, 0, 0, NtscDf).ToShortString());
        Assert.Equal("01:02", new TC(1, 2, 3, 4, P60).ToShortString());
    }

    [Fact]
    public void ChangesATimecodesStandard()
    {
        TC tc = new TC(1, 0, 0, 0, Pal);
        // ToNTSC keeps the time by default: one hour becomes 3600 × 60 = 216000.
        tc.ToNTSC();
        Assert.True(tc.IsNTSC());
        Assert.Equal(216000, tc.GetTotalFields());
        tc = new TC(0, 0, 1, 55, Ntsc);
        // The parts carry over as 1 second and field 55; PAL's last field is 49, and the result is
        // 50 + 49 = 99.
        tc.ToPAL();
        Assert.True(tc.IsPAL());
        Assert.Equal(99, tc.GetTotalFields());
        // 125 NTSC fields are 2 seconds and field 5, giving PAL 100 + 5 = 105, then 60p 2 × 120 +
        // 5 = 245.
        tc = new TC(125, Ntsc);
        tc.Convert(Pal);
        Assert.True(tc.IsPAL());
        Assert.Equal(105, tc.GetTotalFields());
        tc.Convert(new TC(P60));
        Assert.True(tc.IsProgressiveNTSC());
        Assert.Equal(245, tc.GetTotalFields());
        tc.SetDropFrame(true);
        Assert.True(tc.IsDropFrame());
        Assert.Equal(245, tc.GetTotalFields());
    }

    [Fact]
    public void ChangingStandardWithoutAdjustKeepsTheCount()
    {
        TC tc = new TC(1, 0, 0, 0, Pal);
        // With false the count 180000 stays and is read at 60 per second, which is 3000 seconds or
        // 50 minutes; back in PAL it is an hour again.
        tc.ToNTSC(false);
        Assert.Equal("00:50:00.00", tc.ToString());
        tc.ToPAL(false);
        Assert.Equal("01:00:00.00", tc.ToString());
    }

    [Fact]
    public void TimecodeArithmeticWrapsAtMidnight()
    {
        TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE25);
        Assert.Equal("23:59:50.00", (new TC("00:00:10:00") - new TC("00:00:20:00")).ToString());
        // 4319990 + 20 = 4320010 wraps to 10 fields, which is frame 5.
        Assert.Equal("00:00:00.05", (new TC(23, 59, 59, 40) + 20).ToString());
        Assert.Equal("00:00:30.00", (new TC(1000) + new TC(500)).ToString());
        Assert.Equal("00:00:09.00", (new TC(500) - 50).ToString());
        TC tc = new TC(100);
        tc.Negate();
        Assert.Equal(4319900, tc.GetTotalFields());
        // Span measures forward from the first to the second across midnight: 23:59:50 to 00:00:10
        // is 20 seconds.
        Assert.Equal("00:00:20.00", tc.Span(new TC("23:59:50:00"), new TC("00:00:10:00")).ToString());
        Assert.Equal("00:00:30.12", tc.Span(new TC("10:00:00:00"), new TC("10:00:30:12")).ToString());
    }

    [Fact]
    public void ArithmeticTakesNegativeCountsAndOtherStandards()
    {
        TC tc = new TC(0, Pal);
        // −50 wraps to 4319950; subtracting −100 adds 100, and 4320050 wraps to 50.
        tc.Add(-50);
        Assert.Equal(4319950, tc.GetTotalFields());
        tc.Subtract(-100);
        Assert.Equal(50, tc.GetTotalFields());
        // A TC of another standard is added as time: 120 NTSC fields are 2 seconds, or 100 PAL
        // fields, and the result stays PAL.
        tc.Add(new TC(120, Ntsc));
        Assert.Equal(150, tc.GetTotalFields());
        // 240 NTSC fields are 4 seconds, or 200 PAL fields, and 150 − 200 wraps.
        tc.Subtract(new TC(240, Ntsc));
        Assert.Equal(4319950, tc.GetTotalFields());
        Assert.True(tc.IsPAL());
    }

    [Fact]
    public void ComparesTimecodes()
    {
        TC a = new TC(100, Pal);
        TC b = new TC(200, Pal);
        Assert.True(a < b && a <= b && b > a && b >= a && a != b);
        Assert.False(a > b || a >= b || b < a || b <= a || a == b);
        Assert.True(a == new TC(100, Pal));
        Assert.True(a.Equals(new TC(100, Pal)));
        Assert.False(a.Equals("00:00:02.00"));
        Assert.Equal(new TC(100, Pal).GetHashCode(), a.GetHashCode());
        // Comparison is by time across standards: 100 PAL fields and 120 NTSC fields are both 2
        // seconds.
        Assert.True(a == new TC(120, Ntsc));
        Assert.True(a < new TC(121, Ntsc) && a != new TC(121, Ntsc));
        Assert.True(a != null && !(a == null));
    }

    [Fact]
    public void HitTestIsHalfOpenAndWrapsPastMidnight()
    {
        TC tc10 = new TC(10, 0, 0, 0, Pal);
        TC tc11 = new TC(11, 0, 0, 0, Pal);
        TC tc23 = new TC(23, 0, 0, 0, Pal);
        TC tc01 = new TC(1, 0, 0, 0, Pal);
        // The range includes its start and excludes its end.
        Assert.True(new TC(10, 30, 0, 0, Pal).HitTest(tc10, tc11));
        Assert.True(tc10.HitTest(tc10, tc11));
        Assert.False(tc11.HitTest(tc10, tc11));
        // An end earlier than the start runs the range through midnight, so 23:00 to 01:00 holds
        // 23:30 and 00:30 but not 10:00.
        Assert.True(new TC(23, 30, 0, 0, Pal).HitTest(tc23, tc01));
        Assert.True(new TC(0, 30, 0, 0, Pal).HitTest(tc23, tc01));
        Assert.False(tc10.HitTest(tc23, tc01));
    }
}
