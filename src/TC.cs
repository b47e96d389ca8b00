using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;

/// <summary>
/// Timecode packed into one 32-bit word. The low 24 bits (TIMECODE_MASK) hold a field count from
/// midnight, and the top nibble (FLAGS_MASK) holds the invalid, NTSC, drop-frame and progressive
/// flags. Bits 24-27 are never set by the field arithmetic. A full day fits in 24 bits: 86400 * 120
/// = 10,368,000 is below 16,777,215.
/// </summary>
public class TC
{ 
    /// <summary>
    /// Decodes one packed BCD byte; only the low 8 bits are read. For example, 0x45 gives 4 * 10 +
    /// 5 = 45.
    /// </summary>
    static uint BCD2DEC(uint x) {     
      return ((0x000000F0 & x) >> 4) * 10 + (0x0000000F & x) ; 
   }
   
   /// <summary>
   /// Encodes 0..99 as two BCD nibbles; for example, 45 gives (4 &lt;&lt; 4) + 5 = 0x45. Values of
   /// 100 or more spill into the next nibble.
   /// </summary>
   static uint DEC2BCD(uint x) {     
      return ((x / 10) << 4) + x % 10 ; 
   }
   
   static uint RoundUp(double dbl) {
        return System.Convert.ToUInt32(Math.Ceiling(dbl)); 
   }
   
   static uint Drop(uint uNonDropFieldCount){
      return RoundUp(uNonDropFieldCount * 29.97/30);
   }
   
   static uint Undrop(uint uDropFieldCount){
       return RoundUp(uDropFieldCount * 30/29.97); 
   }

   private void SetVal(int uVal)
   {
      SetVal((uint)uVal);
   }

   /// <summary>
   /// Replaces the count while keeping the existing flag nibble. The caller must pass a count that
   /// fits in TIMECODE_MASK, because any higher bits are ORed into the word unmasked.
   /// </summary>
   private void SetVal(uint uVal)
   {
      m_uTC = uVal | (m_uTC & FLAGS_MASK);
   }

   private uint GetVal()
   {
      return m_uTC & TIMECODE_MASK;
   }

   #region Constructors

   /// <summary>
   /// Construct an empty timecode, STD is set to the default
   /// </summary>
   public TC() 
      : this(gTCSTD_Default.Instance) 
   {
   }

   /// <summary>
   /// Construct an empty timecode within the given STD
   /// </summary>
   /// <param name="rStd"></param>
   public TC(TCSTD rStd)
   {
      // Only the standard flags are set; the count starts at 0 and the invalid bit starts clear,
      // so a new timecode is valid.
      m_uTC = (rStd.IsNTSC() ? NTSC_MASK : 0) |
         (rStd.IsDropFrame() ? DROPFRAME_MASK : 0) |
         (rStd.IsProgressive() ? PROGRESSIVE_MASK : 0);
   }

   /// <summary>
   /// Construct a timecode with the specifed time, STD is set to the default
   /// </summary>
   public TC(UInt32 uHour, UInt32 uMin, UInt32 uSec, UInt32 uFields)
      : this(uHour, uMin, uSec, uFields, gTCSTD_Default.Instance)
   {
   }

   /// <summary>
   /// Construct a timecode with the specified time
   /// </summary>
   public TC(UInt32 uHour, UInt32 uMin, UInt32 uSec, UInt32 uFields, TCSTD rStd)
   {
      m_uTC = (rStd.IsNTSC() ? NTSC_MASK : 0) |
         (rStd.IsDropFrame() ? DROPFRAME_MASK : 0) |
         (rStd.IsProgressive() ? PROGRESSIVE_MASK : 0);
      // The flags must be set before Assign, because Assign reads the field rate and drop-frame
      // flag from them.
      Assign((int)uHour, (int)uMin, (int)uSec, (int)uFields);
   }

   /// <summary>
   /// Construct a timecode from the specified string, STD is set to the default
   /// </summary>
   /// <param name="lpszHMSf">String value to parse</param>
   public TC(string lpszHMSf) 
      : this(lpszHMSf, true)
   {
   }

   /// <summary>
   /// Construct a timecode from the specified string, STD is set to the default
   /// </summary>
   /// <param name="lpszHMSf">String value to parse</param>
   /// <param name="bUseField">Field number parsed, else ignore and return 0</param>
   public TC(string lpszHMSf, bool bUseField)
      : this(lpszHMSf, bUseField, true)
   {
   }

   /// <summary>
   /// Construct a timecode with the specified time
   /// </summary>
   public TC(string lpszHMSf, bool bUseField, bool bDuration)
      : this(lpszHMSf, bUseField, bDuration, gTCSTD_Default.Instance)
   {
   }

   /// <summary>
   /// Construct a timecode from the specified string
   /// </summary>
   /// <param name="lpszHMSf">String value to parse</param>
   /// <param name="bUseField">Field number parsed, else ignore and return 0</param>
   public TC(string lpszHMSf, bool bUseField, bool bDuration, TCSTD rStd)
   {
      m_uTC = (rStd.IsNTSC() ? NTSC_MASK : 0) |
         (rStd.IsDropFrame() ? DROPFRAME_MASK : 0) |
         (rStd.IsProgressive() ? PROGRESSIVE_MASK : 0);
      // Assign parses through the static Format, and it clears the valid bit if parsing fails.
      Assign(lpszHMSf, bUseField, bDuration);
   }

   public TC(TC rTC)
   {
      // Copies the whole word, so the flags, including validity, come with the value.
      m_uTC = rTC.m_uTC;
   }

   /// <summary>
   /// Construct a timecode with the specified time, STD is set to the default
   /// </summary>
   public TC(int nFieldCount)
      : this(nFieldCount, gTCSTD_Default.Instance)
   {
   }

   /// <summary>
   /// Construct a timecode with the specified time
   /// </summary>
   public TC(int nFieldCount, TCSTD rStd)
   {
      m_uTC = (rStd.IsNTSC() ? NTSC_MASK : 0) |
         (rStd.IsDropFrame() ? DROPFRAME_MASK : 0) |
         (rStd.IsProgressive() ? PROGRESSIVE_MASK : 0);
      // The field count is wrapped into one day; see Assign(int, bool).
      Assign(nFieldCount, rStd.IsDropFrame());
   }

   /// <summary>
   /// Construct a timecode with the specified time, STD is set to the default
   /// </summary>
   public TC(int nFieldCount, bool bDropFrameCount)
      : this(nFieldCount, bDropFrameCount, gTCSTD_Default.Instance)
   {
   }

   /// <summary>
   /// Construct a timecode with the specified time
   /// </summary>
   public TC(int nFieldCount, bool bDropFrameCount, TCSTD rStd)
   {
      m_uTC = (rStd.IsNTSC() ? NTSC_MASK : 0) |
         (rStd.IsDropFrame() ? DROPFRAME_MASK : 0) |
         (rStd.IsProgressive() ? PROGRESSIVE_MASK : 0);
      Assign(nFieldCount, bDropFrameCount);
   }

   #endregion

    #region Masks

      public const UInt32 INVALID_MASK      = 0x80000000;
      public const UInt32 NTSC_MASK         = 0x40000000;
      public const UInt32 DROPFRAME_MASK    = 0x20000000;
      public const UInt32 FLAGS_MASK        = 0xF0000000; 
      public const UInt32 TIMECODE_MASK     = 0x00FFFFFF; //Timecode mask 24 Bit
      public const UInt32 PROGRESSIVE_MASK  = 0x10000000;

    #endregion

   private UInt32 m_uTC;

   #region Conversion

   /// <summary>
   /// Convert internal structure to combined value
   /// </summary>
   public UInt32 ToValue()
   {
      return m_uTC;
   }

   /// <summary>
   /// Convert from combined value to internal structure
   /// </summary>
   public void FromValue(UInt32 dwVal)
   {
      m_uTC = dwVal;
   }

   /// <summary>
   /// Is current timecode valid?
   /// </summary> 
   public bool IsValid()
   {
      return (m_uTC & INVALID_MASK) == 0;
   }

   /// <summary>
   /// Set the validness of this timecode
   /// </summary>
   public void SetValid(bool bValid)
   {
      if (bValid)
         m_uTC &= ~INVALID_MASK;
      else
         m_uTC |= INVALID_MASK;
   }

   /// <summary>
   /// Get hour count
   /// </summary>
   public int GetHour()
   {
      // Hours come from the exact rate. At NTSC drop-frame one hour is 3600 * 59.94 = 215,784
      // fields, not 216,000.
      return (int)(GetVal() / (3600*GetExactFieldsPerSec()));
   }

   /// <summary>
   /// Get minute count
   /// </summary>
   public int GetMinute()
   {
      // In drop-frame, every minute not divisible by ten is shorter. Minutes 0, 10, ..., 50 have
      // 60 * 60 = 3600 fields, the others (int)(60 * 59.94) = 3596. The walk subtracts whole
      // minutes until the remainder no longer holds the next one.
      if (IsDropFrame())
      {
         // The remainder is the field offset within the current hour.
         int nNonDropFieldCount = (int)(GetVal() - GetHour() * Globals.MINUTES_PER_HOUR * Globals.SECONDS_PER_MINUTE * GetExactFieldsPerSec());
         int nMin = 0;
         for (int x = 0; x < Globals.MINUTES_PER_HOUR; x++)
         {
            int nMinuteFields;
            switch (x)
            {
               case 0:
               case 10:
               case 20:
               case 30:
               case 40:
               case 50:
                  nMinuteFields = Globals.SECONDS_PER_MINUTE * GetFieldsPerSec();
                  break;
               default:
                  nMinuteFields = (int)(Globals.SECONDS_PER_MINUTE * GetExactFieldsPerSec());
                  break;
            };
            if (nNonDropFieldCount < nMinuteFields)
               break;
            nMin++;
            nNonDropFieldCount -= nMinuteFields;
         }
         return nMin;
      }
      else
         return (int)((GetVal() / (Globals.SECONDS_PER_MINUTE * GetExactFieldsPerSec()))) % Globals.MINUTES_PER_HOUR;
   }

   /// <summary>
   /// Get seconds count
   /// </summary>
   public int GetSecond()
   {
      // Uses the same minute walk as GetMinute. Inside a short minute the first second loses the
      // dropped fields, so the seconds are counted with that first second shortened.
      if (IsDropFrame())
      {
         int nNonDropFieldCount = (int)(GetVal() - GetHour() * Globals.MINUTES_PER_HOUR * Globals.SECONDS_PER_MINUTE * GetExactFieldsPerSec());
         int nMin = 0;
         for (int x = 0; x < Globals.MINUTES_PER_HOUR; x++)
         {
            int nMinuteFields;
            switch (x)
            {
               case 0:
               case 10:
               case 20:
               case 30:
               case 40:
               case 50:
                  {
                     nMinuteFields = Globals.SECONDS_PER_MINUTE * GetFieldsPerSec();
                     break;
                  }
               default:
                  {
                     nMinuteFields = (int)(Globals.SECONDS_PER_MINUTE * GetExactFieldsPerSec());
                     break;
                  }
            }
            if (nNonDropFieldCount < nMinuteFields)
               break;
            nMin++;
            nNonDropFieldCount -= nMinuteFields;
         }
         switch (nMin)
         {
            case 0:
            case 10:
            case 20:
            case 30:
            case 40:
            case 50:
               {
                  // Ten-minute marks keep every field, so seconds are a plain division.
                  return nNonDropFieldCount / GetFieldsPerSec();
               }
            default:
               {
                  int nSecOffset = 0;
                  for (int x = 0; x < Globals.SECONDS_PER_MINUTE; x++)
                  {
                     // The fields dropped per short minute: 60 * 60 - 3596 = 4
                     // for NTSC interlaced. So second 0 holds 60 - 4 = 56 fields.
                     int nDroppedFields = Globals.SECONDS_PER_MINUTE * GetFieldsPerSec() - (int)(Globals.SECONDS_PER_MINUTE * GetExactFieldsPerSec());
                     int nSecondFields = GetFieldsPerSec();
                     if (x == 0)
                        nSecondFields -= nDroppedFields;

                     if (nNonDropFieldCount < nSecondFields)
                        break;
                     nSecOffset++;
                     nNonDropFieldCount -= nSecondFields;
                  }
                  return nSecOffset;
               }
         }
      }
      else
         return ((int)GetVal() / (int)(GetExactFieldsPerSec())) % Globals.SECONDS_PER_MINUTE;
   }

   public int GetField()
   {
      // Field within the second, following the same drop-frame walk as GetSecond. The dropped
      // field numbers 0..nDroppedFields-1 never appear at the start of a short minute.
      if (IsDropFrame())
      {
         int nNonDropFieldCount = (int)(GetVal() - GetHour() * Globals.MINUTES_PER_HOUR * Globals.SECONDS_PER_MINUTE * GetExactFieldsPerSec());
         int nMin =0;
         for (int x = 0; x < Globals.MINUTES_PER_HOUR; x++)
         {
            int nMinuteFields;
            switch (x)
            {
               case 0:
               case 10:
               case 20:
               case 30:
               case 40:
               case 50:
                  {
                     nMinuteFields = Globals.SECONDS_PER_MINUTE * GetFieldsPerSec();
                     break;
                  }
               default:
                  {
                     nMinuteFields = (int)(Globals.SECONDS_PER_MINUTE * GetExactFieldsPerSec());
                     break;
                  }
            }
            if (nNonDropFieldCount < nMinuteFields)
               break;
            nMin++;
            nNonDropFieldCount -= nMinuteFields;
         }
         switch (nMin)
         {
            case 0:
            case 10:
            case 20:
            case 30:
            case 40:
            case 50:
               {
                  // Ten-minute marks need no adjustment, so the field is the plain remainder.
                  return nNonDropFieldCount % GetFieldsPerSec();
               }
            default:
               {
                  int nSecOffset = 0;
                  for (int x = 0; x < Globals.SECONDS_PER_MINUTE; x++)
                  {
                     int nDroppedFields = 0;
                     if (x == 0)
                     {
                        nDroppedFields = Globals.SECONDS_PER_MINUTE * GetFieldsPerSec() - (int)(Globals.SECONDS_PER_MINUTE * GetExactFieldsPerSec());
                        // Past the shortened first second, the walk continues with full seconds.
                        if (nNonDropFieldCount >= GetFieldsPerSec() - nDroppedFields)
                        {
                           nNonDropFieldCount -= GetFieldsPerSec() - nDroppedFields;
                           nSecOffset++;
                           continue;
                        }
                        // Otherwise the dropped fields 0 to nDroppedFields-1 come before it.
                        return nNonDropFieldCount + nDroppedFields;
                     }
                     if (nNonDropFieldCount < GetFieldsPerSec())
                        break;
                     nNonDropFieldCount -= GetFieldsPerSec();
                     nSecOffset++;
                  }
                  return nNonDropFieldCount;
               }
         }
      }
      else
         return (int)((GetVal()) % GetFieldsPerSec());
   }

   public int GetFrame()
   {
      // Two fields make one frame; for example, field 37 is frame 18.
      return GetField() / 2;
   }

   /// <summary>
   /// Get total field count
   /// </summary>
   public int GetFieldCount()
   {
      return GetTotalFields();
   }

   /// <summary>
   /// Get total field count
   /// </summary>
   public int GetTotalFields()
   {
      return (int)GetVal();
   }

   public double GetTotalSeconds()
   {
      // Seconds are measured at the exact rate; for example, 215,784 fields at 59.94 is 3600 s.
      return GetVal() / GetExactFieldsPerSec();
   }

   public double GetExactTotalSeconds()
   {
      return GetVal() / GetExactFieldsPerSec();
   }

   /// <summary>
   /// Decompose timecode into hour, minute, second, frame and field
   /// </summary>
   public void Decompose(out UInt32 ruHour, out UInt32 ruMin, out UInt32 ruSec, out UInt32 ruField)
   {
      ruHour = (uint)GetHour();
      ruMin = (uint)GetMinute();
      ruSec = (uint)GetSecond();
      ruField = (uint)GetField();
   }
   #region SMPTE Specific

   /// <summary>
   /// Get EBU ( SMPTE 3 byte format )
   /// </summary>
   public UInt32 GetTimecode()
   {  
      // Packs one byte per unit as hour, minute, second, field, with the field count (not the
      // frame) in the low byte. AssignTC reads this layout back.
      uint hour = (uint)GetHour();
      uint min = (uint)GetMinute();
      uint sec = (uint)GetSecond();
      uint field = (uint)GetField();
      return (hour << 24) +
         (min << 16) +
         (sec << 8) +
         field;
   }

   /// <summary>
   /// Get BCD(Binary coded decimal)
   /// </summary>
   public UInt32 GetBCDTimecode()
   {
      uint hour = (uint)GetHour();
      uint min = (uint)GetMinute();
      uint sec = (uint)GetSecond();
      uint field = (uint)GetField();

      // The low byte holds the frame (field >> 1), since two BCD digits hold at most 99.
      // AssignBCDTC doubles it back, so the odd field is lost on a round trip.
      return (DEC2BCD(hour) << 24) +
      (DEC2BCD(min) << 16) +
      (DEC2BCD(sec)  << 8) +
      DEC2BCD(field >> 1);
   }
   #endregion

   #endregion

   #region Attributes

   /// <summary>
   /// Is this an PAL timecode ?
   /// </summary>
   public bool IsPAL()
   {
      return ((m_uTC & NTSC_MASK) == 0);
   }

   /// <summary>
   /// Is this an NTSC timecode ?
   /// </summary>
   public bool IsNTSC()
   {
      return ((m_uTC & NTSC_MASK) != 0);
   }

   /// <summary>
   /// Is this an SD/PAL timecode ?
   /// </summary>
   public bool IsSDPAL()
   {
      return IsPAL() && !IsProgressive();
   }

   /// <summary>
   /// Is this an SD/NTSC timecode ?
   /// </summary>
   public bool IsSDNTSC()
   {
      return IsNTSC() && !IsProgressive();
   }

   /// <summary>
   /// Is this a progressive PAL timecode ?
   /// </summary>
   public bool IsProgressivePAL()
   {
      return IsPAL() && IsProgressive();
   }

   /// <summary>
   /// Is this a progressive NTSC timecode ?
   /// </summary>
   public bool IsProgressiveNTSC()
   {
      return IsNTSC() && IsProgressive();
   }

   /// <summary>
   /// Is this an progressive standard timecode ?
   /// </summary>
   public bool IsProgressive()
   {
      return ((m_uTC & PROGRESSIVE_MASK) != 0);
   }

   /// <summary>
   /// Is this an drop frame timecode ?
   /// </summary>
   public bool IsDropFrame()
   {
      return ((m_uTC & DROPFRAME_MASK) != 0);
   }

   /// <summary>
   /// Get fields per second, an integer value
   /// </summary>
   public int GetFieldsPerSec()
   {
      if (IsProgressive())
      {
         // Progressive standards count two units per frame here too, so 60p gives 120 and 50p
         // gives 100.
         return IsNTSC() ? Globals.PROGRESSIVE_NTSC_FPS : Globals.PROGRESSIVE_PAL_FPS;
      }
      else
      {
         return IsNTSC() ? Globals.NTSC_FPS : Globals.PAL_FPS;
      }
   }

   /// <summary>
   /// Get fields per day, an integer value
   /// </summary>
   public int GetFieldsPerDay()
   {
      // With PAL interlaced this is 86400 * 50 = 4,320,000. With NTSC drop-frame it is (int)(86400
      // * 59.94) = 5,178,816.
      return (int)(86400* GetExactFieldsPerSec());
   }

   /// <summary>
   /// Get fields per second, an exact value
   /// </summary>
   public double GetExactFieldsPerSec()
   {
      if (IsProgressive())
      {
         if (IsNTSC())
         {
            // Only NTSC has a drop-frame rate; PAL ignores the drop-frame flag.
            return IsDropFrame() ? 119.88 : Globals.PROGRESSIVE_NTSC_FPS;
         }
         else
         {
            return Globals.PROGRESSIVE_PAL_FPS;
         }
      }
      else
      {
         if (IsNTSC())
         {
            return IsDropFrame() ? 29.97 * 2 : Globals.NTSC_FPS;
         }
         else
         {
            return Globals.PAL_FPS;
         }
      }
   }

   public int GetExactFieldsPerDay()
   {
      return (int)(86400* GetExactFieldsPerSec());
   }

   #endregion // Attributes

   #region Operations

   /// <summary>
   /// Given an integer value of field count, assign a valid time value to this timecode
   /// </summary>
   public void Assign(int nFieldCount, bool bDropFrameCount)
   {
      // Wraps the count into one day. A negative count gets one day added first; for example, -100
      // at PAL gives 4,319,900.
      int nMax = GetExactFieldsPerDay();
      if (nFieldCount >= nMax)
         nFieldCount %= nMax;
      else if (nFieldCount < 0)
      {
         nFieldCount += nMax;
         nFieldCount %= nMax;
      }
      SetVal((uint)nFieldCount);
   }

   /// <summary>
   /// Assign values into values
   /// </summary>
   public void Assign(UInt32 nHour, UInt32 nMin, UInt32 nSec, UInt32 nField)
   {
      Assign((int)nHour, (int)nMin, (int)nSec, (int)nField);
   }
   public void Assign(Int32 nHour, Int32 nMin, Int32 nSec, Int32 nField)
   {
      // Normalises the carries upward: 60 seconds make a minute and 60 minutes make an hour.
      // Negative parts are not normalised.
      while (nField >= GetFieldsPerSec())
      {
         nSec++;
         nField -= GetFieldsPerSec();
      }
      while (nSec >= Globals.SECONDS_PER_MINUTE)
      {
         nMin++;
         nSec -= Globals.SECONDS_PER_MINUTE;
      }
      int nHourOffset = 0;
      while (nMin >= Globals.MINUTES_PER_HOUR)
      {
         nHourOffset++;
         nMin -= Globals.MINUTES_PER_HOUR;
      }
      // The hour carry is applied only if the result stays below 24; otherwise the extra hours are
      // discarded.
      if ((nHour + nHourOffset) < Globals.HOURS_PER_DAY)
         nHour += nHourOffset;
      // Whole hours always use the exact rate, so drop-frame hours line up with GetHour.
      uint uFields = (uint) (nHour * Globals.MINUTES_PER_HOUR * Globals.SECONDS_PER_MINUTE * GetExactFieldsPerSec());
      if (IsDropFrame())
      {
         // Adds each full minute before nMin, with the same long and short minute lengths that
         // GetMinute walks.
         for (int i=0; i < nMin; i++)
         {
            switch (i)
            {
               case 0:
               case 10:
               case 20:
               case 30:
               case 40:
               case 50:
                  {
                     uFields += (uint)(Globals.SECONDS_PER_MINUTE * GetFieldsPerSec());
                     break;
                  }
               default:
                  {
                     uFields += (uint)(Globals.SECONDS_PER_MINUTE * GetExactFieldsPerSec());
                     break;
                  }
            }                     
         }
         switch (nMin)
         {
            case 0:
            case 10:
            case 20:
            case 30:
            case 40:
            case 50:
               {
                  uFields += (uint)(nSec * GetFieldsPerSec());
                  uFields += (uint)(nField);
               }
               break;
            default:
               {
                  // In a short minute, second 0 holds FieldsPerSec - nDroppedFields fields. So S
                  // seconds plus F fields add 56 + (S - 1) * 60 + F at NTSC interlaced.
                  int nDroppedFields = Globals.SECONDS_PER_MINUTE * GetFieldsPerSec() - (int)(Globals.SECONDS_PER_MINUTE * GetExactFieldsPerSec());
                  if (nSec > 0)
                  {
                     uFields += (uint)(GetFieldsPerSec() - nDroppedFields);
                     uFields += (uint)((nSec - 1) * GetFieldsPerSec());
                     uFields += (uint)(nField);
                  }
                  else
                  {
                     // In second 0 of a short minute, fields below nDroppedFields were dropped and
                     // add nothing.
                     if (nField >= nDroppedFields)
                        uFields += (uint)(nField - nDroppedFields);
                  }
               }
               break;
         }
      }
      else
      {
         uFields += (uint)(nMin * Globals.SECONDS_PER_MINUTE * GetExactFieldsPerSec());
         uFields += (uint)(nSec * GetExactFieldsPerSec());
         uFields += (uint)(nField);
      }

      SetVal(uFields);
   }

   /// <summary>
   /// Assign value according to an SMPTE timecode
   /// </summary>
   public void AssignTC(UInt32 uTC)
   {
      // Reads the byte layout written by GetTimecode. The masks limit hours to 5 bits, and minutes,
      // seconds and fields to 7.
      Assign((int)((uTC >> 24) & 0x0000001F),
         (int)((uTC >> 16) & 0x0000007F),
         (int)((uTC >> 8) & 0x0000007F),
         (int)(uTC & 0x0000007F));
   }

   /// <summary>
   /// Assign value according to a BCD timecode
   /// </summary>
   /// <param name="uBCDTC"></param>
   public void AssignBCDTC(UInt32 uBCDTC)
   {
      // Reads the layout written by GetBCDTimecode. The frame byte is masked to 7 bits, decoded,
      // and doubled back into an even field.
      Assign((int)BCD2DEC((uBCDTC >> 24) & 0x0000003F),
         (int)BCD2DEC((uBCDTC >> 16) & 0x0000007F),
         (int)BCD2DEC((uBCDTC >> 8) & 0x0000007F),
         ((int)BCD2DEC(uBCDTC & 0x0000007F)) << 1);
   }

   /// <summary>
   /// Assign timecode with a string and set validness to true
   /// </summary>
   /// <param name="lpszHMSf">String value to parse</param>
   /// <returns>is the assigned value valid ?</returns>
   public bool Assign(string lpszHMSf)
   {
      return Assign(lpszHMSf, true, false);
   }

   /// <summary>
   /// Assign timecode with a string and set validness to true
   /// </summary>
   /// <param name="lpszHMSf">String value to parse</param>
   /// <param name="bUseField">Field number parsed, else ignore and return 0</param>
   /// <returns>is the assigned value valid ?</returns>
   public bool Assign(string lpszHMSf, bool bUseField, bool bDuration)
   {
      string strFormatted;
      // Format normalises the input to the fixed layout "HH:MM:SS?FF". The code below reads digits
      // at positions 0-1, 3-4, 6-7 and 9-10, with the field separator at position 8.
      if (!TC.Format(lpszHMSf, out strFormatted, bDuration, bUseField))
      {
         // If formatting fails, the count is zeroed and the value is marked invalid. The flags are
         // kept.
         SetVal(0);
         SetValid(false);
         return false;
      }
      SetValid(true);

      UInt32 uFields;
      char[] acStr = new char[2];
      // Field
      acStr[0] = strFormatted[9];
      acStr[1] = strFormatted[10];
      string strDigits = new string(acStr);
      int nField;
      Int32.TryParse(strDigits, out nField);
      // For progressive input, '.' and ',' mark the even field and ':' and ';' the odd one. The
      // frame number is doubled to a field index before the frame-to-field doubling below.
      if (IsProgressive())
      {
         if (bUseField)
         {
            if (strFormatted[8] == '.' || strFormatted[8] == ',')
            {
               nField *= 2;
            }
            else
               if (strFormatted[8] == ':' || strFormatted[8] == ';')
               {
                  nField *= 2;
                  nField++;
               }
         }
      }
      // The frame digits become a field count: frame 12 becomes field 24.
      nField *= 2;

      uFields = (uint)nField;
      if (uFields >= GetFieldsPerSec())
         SetValid(false);
      if (!IsProgressive())
      {
         // For interlaced input, a ':' before the frame digits selects the odd (second) field.
         if (bUseField)
            if (strFormatted[8] == ':')
            {
               uFields++;
               nField++;
            }
      }
      // Second
      int nFieldsPerSec = (int)GetExactFieldsPerSec();
      acStr[0] = strFormatted[6];
      acStr[1] = strFormatted[7];
      strDigits = new string(acStr);
      int iSec;
      Int32.TryParse(strDigits, out iSec);
      uFields += (uint)(iSec * nFieldsPerSec);
      if (!IsProgressive())
      {
         // The separators must be ':' or '.' for an interlaced value to stay valid.
         if (iSec > Globals.SECONDS_PER_MINUTE ||
            (strFormatted[5] != ':' && strFormatted[5] != '.'))
            SetValid(false);
      }
      // Minute
      acStr[0] = strFormatted[3];
      acStr[1] = strFormatted[4];
      strDigits = new string(acStr);
      int iMin;
      Int32.TryParse(strDigits, out iMin);
      uFields += (uint)(iMin * nFieldsPerSec * Globals.SECONDS_PER_MINUTE);
      if (!IsProgressive())
      {
         if (iMin >= Globals.MINUTES_PER_HOUR ||
            (strFormatted[2] != ':' && strFormatted[2] != '.'))
            SetValid(false);
      }
      // Hour
      acStr[0] = strFormatted[0];
      acStr[1] = strFormatted[1];
      strDigits = new string(acStr);
      int iHour;
      Int32.TryParse(strDigits, out iHour);
      uFields += (uint)(iHour * nFieldsPerSec * Globals.MINUTES_PER_HOUR * Globals.SECONDS_PER_MINUTE);
      if (iHour >= Globals.HOURS_PER_DAY)
         SetValid(false);
      // Not Using Field
      Assign(iHour, iMin, iSec, nField);
      return IsValid();
   }               
   
   /// <summary>
   /// Assign timecode value with another structure
   /// </summary>
   public void Assign(TC rTC)
   {
      m_uTC = rTC.m_uTC;
   }

   /// <summary>
   /// Clear all fields
   /// </summary>
   public void Clear()
   { 
      SetVal(0);
   }

   /// <summary>
   /// Is this timecode null ?
   /// </summary>
   public bool IsNull()
   {
      // Looks only at the count; a zero count with the invalid flag set also reports null.
      return GetVal() == 0;
   }

   #endregion // Operations

   #region Output

   /// <summary>
   /// Output to a string
   /// </summary>
   public void ToString(out string rStr)
   {
      ToString(out rStr, true);
   }

   /// <summary>
   /// Output to a string
   /// </summary>
   public void ToString(out string rStr, bool bUseField)
   {
      // An invalid timecode formats as an empty string.
      rStr = "";
      if (!IsValid())
      {
         rStr = "";
         return;
      }
      // For interlaced video the low bit of the field count selects the separator: ':' for the odd
      // field and '.' for the even one. Assign(string) reads these separators back the same way.
      uint nField = bUseField ? (m_uTC & 0x01) : 0;
      uint nHour = (uint)GetHour();
      uint nMin = (uint)GetMinute();
      uint nSec = (uint)GetSecond();
      uint nFrame = (uint)GetFrame();
      if (IsProgressive())
      {      
         if (bUseField)
         {            
            var bOdd = false;
            if ((nFrame % 2)!= 0)
                bOdd = true;

            // For progressive video a "frame" here is two units, so it is halved again, and its
            // parity picks the separator. With drop-frame, ';' is odd and ',' is even; without it,
            // ':' is odd and '.' is even.
            nFrame = nFrame / 2;
            if (bOdd)
            {
                  rStr = IsDropFrame() ? string.Format("{0:00}:{1:00}:{2:00};{3:00}",nHour, nMin, nSec, nFrame) : string.Format("{0:00}:{1:00}:{2:00}:{3:00}",nHour, nMin, nSec, nFrame);
            }
            else
                  rStr = IsDropFrame() ? string.Format("{0:00}:{1:00}:{2:00},{3:00}",nHour, nMin, nSec, nFrame) : string.Format("{0:00}:{1:00}:{2:00}.{3:00}",nHour, nMin, nSec, nFrame);
         }
         else
         {
            rStr = IsDropFrame() ? string.Format("{0:00}:{1:00}:{2:00},{3:00}",nHour, nMin, nSec, nFrame) : string.Format("{0:00}:{1:00}:{2:00}.{3:00}",nHour, nMin, nSec, nFrame);
         }         
      }
      else
         rStr = (nField != 0) ? string.Format("{0:00}:{1:00}:{2:00}:{3:00}",nHour, nMin, nSec, nFrame) : string.Format("{0:00}:{1:00}:{2:00}.{3:00}",nHour, nMin, nSec, nFrame);
   }

   /// <summary>
   /// Output to a string
   /// </summary>
   public override string ToString()
   {
      return ToString(true);
   }

   /// <summary>
   /// Output to a string
   /// </summary>
   public string ToString(bool bUseField)
   {
      string str;
      ToString(out str, bUseField);
      return str;
   }

   /// <summary>
   /// Output to a shorten string
   /// </summary>
   public string ToShortString()
   {
      return ToShortString(true);
   }

   /// <summary>
   /// Output to a shorten string
   /// </summary>
   public string ToShortString(bool bUseField)
   {
      // An invalid value gives the placeholder "--:--".
      if (!IsValid())
         return "--:--";
      return string.Format("{0:00}:{1:00}", GetHour(), GetMinute());
   }

   #endregion // Output

   #region Conversions
   /// <summary>
   /// Convert to PAL standard TC
   /// </summary>
   public void ToPAL()
   {
      ToPAL(true);
   }

   /// <summary>
   /// Convert to PAL standard TC
   /// </summary>
   public void ToPAL(bool bAdjust)
   {
      if (IsNTSC())
      {
         if (bAdjust)
         {
            UInt32 uHour, uMin, uSec, uField;
            // The value is split into its parts under the NTSC rules and rebuilt under PAL with
            // the same wall-clock digits. The field is clamped to the last field PAL allows.
            Decompose(out uHour, out uMin, out uSec, out uField);

            if (IsProgressive())
            {
               if (uField >= Globals.PROGRESSIVE_PAL_FPS)
                  uField = Globals.PROGRESSIVE_PAL_FPS - 1;
            }
            else
            {
               if (uField >= Globals.PAL_FPS)
                  uField = Globals.PAL_FPS - 1;
            }

            // The NTSC bit must be cleared before Assign, because Assign reads the rate from the
            // flags.
            m_uTC &= ~NTSC_MASK;
            Assign((int)uHour, (int)uMin, (int)uSec, (int)uField);
         }
         else
            m_uTC &= ~NTSC_MASK;
      }
   }

   /// <summary>
   /// Convert an NTSC standard TC
   /// </summary>
   public void ToNTSC()
   {
      ToNTSC(true);
   }

   /// <summary>
   /// Convert an NTSC standard TC
   /// </summary>
   public void ToNTSC(bool bAdjust)
   {
      if (IsPAL())
      {
         if (bAdjust)
         {
            uint uHour, uMin, uSec, uField;
            Decompose(out uHour, out uMin, out uSec, out uField); 
            // The NTSC bit must be set before Assign, so the same digits are laid out at the NTSC
            // rate.
            m_uTC |= NTSC_MASK;
            Assign((int)uHour, (int)uMin, (int)uSec, (int)uField);
         }
         else
            m_uTC |= NTSC_MASK;
      }
   }

   /// <summary>
   /// Convert the TC to reference standard
   /// </summary>
   public void Convert(TCSTD rRefStandard)
   {
      TC tcRef = new TC(rRefStandard);
      Convert(tcRef);
   }
   /// <summary>
   /// Convert the TC to reference standard
   /// </summary>
   public void Convert(TC rRefStandard)
   {
      // Rescales whole seconds and keeps the field offset, capped at the target rate. For example,
      // NTSC 60 to PAL 50: 125 fields is 2 s plus 5, giving 105.
      int nRefFieldsPerSec = rRefStandard.GetFieldsPerSec();
      uint uFields = GetVal();

      if (nRefFieldsPerSec != GetFieldsPerSec())
      {
         int nRemainder;
         int nDiv = Math.DivRem((int)uFields, GetFieldsPerSec(), out nRemainder);
         uFields = (uint)nDiv * (uint)nRefFieldsPerSec;
         uFields += (uint)((nRemainder >= nRefFieldsPerSec) ? nRefFieldsPerSec : nRemainder);
      }
      // All four flags are taken from the reference, including its valid bit.
      m_uTC = (rRefStandard.m_uTC & FLAGS_MASK) | uFields;
   }
   public void SetDropFrame(bool bDropFrame)
   {
      SetDropFrame(bDropFrame, true);
   }

   /// <summary>
   /// Only the flag changes; the count is not re-laid out, so bAdjust has no effect here.
   /// </summary>
   public void SetDropFrame(bool bDropFrame, bool bAdjust)
   {
      if (bDropFrame)
      {
         m_uTC |= DROPFRAME_MASK;
      }
      else
      {
         m_uTC &= ~DROPFRAME_MASK;
      }
   }
   #endregion // Conversions

   #region Operators
   /// <summary>
   /// Add a field count to this timecode value
   /// </summary>
   public void Add(int nFields)
   {
      // Negative amounts are delegated, so the code below only handles a forward wrap.
      if (nFields < 0)
      {
         Subtract(-nFields);
         return;
      }
      uint dwFields = (uint)(GetVal() + nFields);
      // Wraps at most once, so nFields is expected to be under one day.
      if ((int)dwFields >= GetFieldsPerDay())
         dwFields -= (uint)GetFieldsPerDay();

      SetVal(dwFields);
   }

   /// <summary>
   /// Substract a field count from this timecode value
   /// </summary>
   public void Subtract(int nFields)
   {
      if (nFields < 0)
      {
         Add(-nFields);
         return;
      }
      // An underflow wraps the unsigned value. Read as int it is negative, and one day is added
      // back.
      uint dwFields = (uint)(GetVal() - nFields);
      if ((int)dwFields < 0)
         dwFields += (uint)GetFieldsPerDay();

      SetVal(dwFields);
   }

   /// <summary>
   /// Add other timecode value into this one
   /// </summary>
   public void Add(TC rTC)
   {
      uint dwFields;
      // When the NTSC flags differ, the operand is first rescaled into this timecode's standard.
      if (((m_uTC ^ rTC.m_uTC) & NTSC_MASK) != 0)
      {
         TC tmp = new TC(rTC);
         tmp.Convert(this);
         dwFields = GetVal () + tmp.GetVal();
      }
      else
      {
         dwFields = GetVal() + rTC.GetVal();
      }
      // The sum wraps at the exact day length.
      if ((int)dwFields >= GetExactFieldsPerDay())
         dwFields -= (uint)GetExactFieldsPerDay();

      SetVal(dwFields);
   }

   /// <summary>
   /// Substract other timecode value into this one
   /// </summary>
   public void Subtract(TC rTC)
   {

      uint dwFields;
      if (((m_uTC ^ rTC.m_uTC) & NTSC_MASK) != 0)
      {
         TC tmp = new TC(rTC);
         tmp.Convert(this);
         dwFields = GetVal() - tmp.GetVal();
      }
      else
      {
         dwFields = GetVal() - rTC.GetVal();
      }
      if ((int)dwFields < 0)
         dwFields += (uint)GetExactFieldsPerDay();

      SetVal(dwFields);
   }

   /// <summary>
   /// Negate this timecode value
   /// </summary>
   public void Negate()
   {
      // The result is x - x - x, which wraps to one day minus x. For example, 100 fields at PAL
      // gives 4,319,900.
      TC tmp = new TC(this);
      Subtract(tmp);
      Subtract(tmp);
   }

   /// <summary>
   /// Returns whether the object is equal to this instance (value)
   /// </summary>
   public override bool Equals(Object obj)
   {
      if (!(obj is TC))
         return false;
      TC rTC = obj as TC;
      // Compares with the == operator, which converts between standards.
      return this == rTC;
   }

   public override int GetHashCode()
   {
      // Hashes whole seconds and the field offset, with an offset of PAL_FPS or more taken as the
      // next second, because == caps the offset at the lower rate when it converts. Timecodes that
      // are equal after a standard conversion therefore hash alike.
      int nRemainder;
      int nSec = Math.DivRem((int)GetVal(), GetFieldsPerSec(), out nRemainder);
      return (nRemainder < Globals.PAL_FPS) ? nSec * Globals.PAL_FPS + nRemainder :
         (nSec + 1) * Globals.PAL_FPS;
   }

   public static TC operator +(TC c1, int nFields)
   {
      TC rTmp = new TC(c1);
      rTmp.Add(nFields);
      return rTmp;
   }

   public static TC operator -(TC c1, int nFields)
   {
      TC rTmp = new TC(c1);
      rTmp.Subtract(nFields);
      return rTmp;
   }

   public static TC operator +(TC c1, TC c2)
   {
      TC rTmp = new TC(c1);
      rTmp.Add(c2);
      return rTmp;
   }

   public static TC operator -(TC c1, TC c2)
   {
      TC rTmp = new TC(c1);
      rTmp.Subtract(c2);
      return rTmp;
   }

   /// <summary>
   /// Comparisons use the whole word, flags included. A difference in the invalid, drop-frame or
   /// progressive bit therefore changes the result even when the counts match.
   /// </summary>
   public static bool operator ==(TC c1, TC c2)
   {
      if (c1 is null || c2 is null)
         return c1 is null && c2 is null;
      // When the NTSC flags differ, c2 is rescaled into c1's standard; the copy takes c1's flags.
      if (((c1.m_uTC ^ c2.m_uTC) & NTSC_MASK) != 0)
      {
         TC tmp = new TC(c2);
         tmp.Convert(c1);
         return c1.m_uTC == tmp.m_uTC;
      }
      else
         return c1.m_uTC == c2.m_uTC;
   }

   public static bool operator !=(TC c1, TC c2)
   {
      return !(c1 == c2);
   }

   public static bool operator <=(TC c1, TC c2)
   {

      if (((c1.m_uTC ^ c2.m_uTC) & NTSC_MASK) != 0)
      {
         TC tmp = new TC(c2);
         tmp.Convert(c1);
         return c1.m_uTC <= tmp.m_uTC;
      }
      else
         return c1.m_uTC <= c2.m_uTC;
   }

   public static bool operator >=(TC c1, TC c2)
   {

      if (((c1.m_uTC ^ c2.m_uTC) & NTSC_MASK) != 0)
      {
         TC tmp = new TC(c2);
         tmp.Convert(c1);
         return c1.m_uTC >= tmp.m_uTC;
      }
      else
         return c1.m_uTC >= c2.m_uTC;
   }

   public static bool operator <(TC c1, TC c2)
   {

      if (((c1.m_uTC ^ c2.m_uTC) & NTSC_MASK) != 0)
      {
         TC tmp = new TC(c2);
         tmp.Convert(c1);
         return c1.m_uTC < tmp.m_uTC;
      }
      else
         return c1.m_uTC < c2.m_uTC;
   }

   public static bool operator >(TC c1, TC c2)
   {

      if (((c1.m_uTC ^ c2.m_uTC) & NTSC_MASK) != 0)
      {
         TC tmp = new TC(c2);
         tmp.Convert(c1);
         return c1.m_uTC > tmp.m_uTC;
      }
      else
         return c1.m_uTC > c2.m_uTC;
   }

   /// <summary>
   /// Hit test
   /// </summary>
   public bool HitTest(TC tcIn, TC tcOut)
   {
      // Tests the half-open range [tcIn, tcOut). When tcOut is before tcIn, the range wraps past
      // midnight and is tested in two parts.
      if (tcOut >= tcIn)
      {
         if ((this >= tcIn) && (this < tcOut))
            return true;
      }
      else
      {
         if ((this >= tcIn) && GetVal() < GetFieldsPerDay())
            return true;
         if ((GetVal() >= 0) && (this < tcOut))
            return true;
      }
      return false;
   }
   #endregion // Operators

   #region Static Methods

   public static bool Format(string instrTimecode, out string strTimecode)
   {
      return Format(instrTimecode, out strTimecode, true);
   }
   public static bool Format(string instrTimecode, out string strTimecode, bool bDuration)
   {
      return Format(instrTimecode, out strTimecode, bDuration, false);
   }
   public static bool Format(string instrTimecode, out string strTimecode, bool bDuration, bool bUseField)
   {
      // Normalises free-form input to "HH:MM:SS?FF" and reports whether it forms a valid timecode.
      // A null string throws a NullReferenceException.
      string strMainTimecode = instrTimecode;
      strTimecode = "";
      int nLen = strMainTimecode.Length;
      if (nLen == 0)
      {
         strMainTimecode = "";
         return false;
      }
      // Accepts 1 to 11 characters, made only of digits and the separators . : ; ,.
      if (nLen > 11)
      {
         strMainTimecode = "";
         return false;
      }
      for (int x = 0; x < nLen; x++)
      {
         char cStrVal = strMainTimecode[x];
         switch (cStrVal)
         {
            case '.':
            case ':':
            case ';':
            case ',':
               break;
            default:
               {
                  if (cStrVal < '0' || cStrVal > '9')
                  {
                     strMainTimecode = "";
                     return false;
                  }
                  break;
               }
         }
      }
      bool bOddField = false;
      // End With ":" or "."
      if (gTCSTD_Default.Instance.IsProgressive())
      {
         if (bUseField)
         {
            var cLast = strMainTimecode[nLen - 1];
            if (cLast == ':' || cLast == ';' || cLast == ',' || cLast == '.')
            {
               strMainTimecode += "0";
               nLen++;
            }
            char cSecondLast = '\0';
            if (nLen > 1)
               cSecondLast = strMainTimecode[nLen - 2];
            char cThirdLast = '\0';
            if (nLen > 2)
               cThirdLast = strMainTimecode[nLen - 3];
            if (cSecondLast == ':' || cSecondLast == ';' || cThirdLast == ':' || cThirdLast == ';')
            {
               bOddField = true;
            }

         }
      }
      // From here on, every separator is ':'.
      strMainTimecode = strMainTimecode.Replace('.', ':');
      strMainTimecode = strMainTimecode.Replace(';', ':');
      strMainTimecode = strMainTimecode.Replace(',', ':');
      // A trailing separator means a field value of 0.
      if (strMainTimecode[strMainTimecode.Length - 1] == ':')
      {
         strMainTimecode += "0";
         nLen++;
      }
      //Begin with ":"
      if (strMainTimecode.Length > 0)
      {
         // A leading ':' is stripped.
         if (strMainTimecode[0] == ':')
            strMainTimecode = strMainTimecode.Substring(strMainTimecode.Length - (nLen - 1));
      }
      List<string> strlst = new List<string>();
      string strLongNumString = "";
      // Whitespace control characters are removed by splitting on them and joining the pieces.
      strlst.AddRange(strMainTimecode.Split(new Char[] { '\t', '\r', '\n', '\f' }, StringSplitOptions.RemoveEmptyEntries));
      foreach (string str in strlst)
      {
         strLongNumString += str;
      }
      strlst.Clear();
      strlst.AddRange(strLongNumString.Split(new char[] { ':' }));
      if (strlst.Count == 0)
      {
         strMainTimecode = "";
         return false;
      }
      // Plain digits with no separator.
      if (strlst.Count == 1) // Number Only
      {
         if (bDuration) // true as duration
         {
            int nFrames;
            Int32.TryParse(strlst[0], out nFrames);
            // A bare number read as a duration counts frames; for example, 50 at PAL becomes 100
            // fields, which is 00:00:02.00.
            TC rTCDuration = new TC(nFrames * 2);
            if (rTCDuration.IsValid())
            {
               strTimecode = rTCDuration.ToString(bUseField);
               return true;
            }
            strMainTimecode = "";
            return false;
         }
         else
         {
            int nField = 0;
            int nSec = 0;
            int nMin = 0;
            int nHour = 0;
            int nLengthMainTimecode = strMainTimecode.Length;
            // Otherwise the digits are read right to left in pairs as frames, seconds, minutes and
            // hours. For example, "12345" gives 1 min, 23 s, frame 45.
            if (nLengthMainTimecode <= 2)
            {
               Int32.TryParse(strMainTimecode, out nField);
            }
            else if (nLengthMainTimecode <= 4)
            {
               string strField = strMainTimecode.Substring(strMainTimecode.Length - 2);
               string strSec = strMainTimecode.Substring(0, nLengthMainTimecode - 2);
               Int32.TryParse(strField, out nField);
               Int32.TryParse(strSec, out nSec);
            }
            else if (nLengthMainTimecode <= 6)
            {
               string strField = strMainTimecode.Substring(strMainTimecode.Length - 2);
               string strSec = strMainTimecode.Substring(strMainTimecode.Length - 4);
               strSec = strSec.Substring(0, 2);
               string strMin = strMainTimecode.Substring(0, nLengthMainTimecode - 4);
               Int32.TryParse(strField, out nField);
               Int32.TryParse(strSec, out nSec);
               Int32.TryParse(strMin, out nMin);
            }
            else
            {
               string strField = strMainTimecode.Substring(strMainTimecode.Length - 2);
               string strSec = strMainTimecode.Substring(strMainTimecode.Length - 4);
               strSec = strSec.Substring(0, 2);

               string strMin = strMainTimecode.Substring(strMainTimecode.Length - 6);
               strMin = strMin.Substring(0, 2);

               string strHour = strMainTimecode.Substring(0, nLengthMainTimecode - 6);
               Int32.TryParse(strField, out nField);
               Int32.TryParse(strSec, out nSec);
               Int32.TryParse(strMin, out nMin);
               Int32.TryParse(strHour, out nHour);
            }
            // For progressive default standards, the frame number becomes a half-frame index, and
            // the half-second marker adds one.
            if (gTCSTD_Default.Instance.IsProgressive())
            {
               if (bUseField)
               {
                  nField *= 2;
                  if (bOddField)
                     nField += 1;
               }
            }
            TC rTCExactFrame = new TC();
            // A frame number beyond one second is carried into seconds; for example, frame 30 at
            // 50 fields/s gives 1 s and frame 5.
            if ((nField * 2) >= rTCExactFrame.GetTotalFields())
            {
               int nFrame = nField % (rTCExactFrame.GetFieldsPerSec() / 2);
               int nFieldOverlap = nField / (rTCExactFrame.GetFieldsPerSec()/2);
               nField = nFrame;
               nSec += nFieldOverlap;
            }
            int nFieldTmp = (nField * 2);
            Trace.WriteLine(string.Format("tc(nHour[{0}], nMinute[{1}], nSecond[{2}], nFrame[{3}] @ nField[{4}]", nHour, nMin, nSec, nField, nFieldTmp));
            TC rTC = new TC((uint)nHour, (uint)nMin, (uint)nSec, (uint)nFieldTmp);
            if (rTC.IsValid() && nHour < Globals.HOURS_PER_DAY)
            {
               strTimecode = rTC.ToString(bUseField);
               return true;
            }
            strMainTimecode = "";
            return false;
         }
      }
      int nFieldVal = 0;
      int nSecVal = 0;
      int nMinVal = 0;
      int nHourVal = 0;
      // Four groups give H:M:S:F, and fewer groups fill from the right. With more than four
      // groups, only the last four are used.
      if (strlst.Count == 4)
      {
         Int32.TryParse(strlst[0], out nHourVal);
         Int32.TryParse(strlst[1], out nMinVal);
         Int32.TryParse(strlst[2], out nSecVal);
         Int32.TryParse(strlst[3], out nFieldVal);
      }
      else if (strlst.Count == 3)
      {
         Int32.TryParse(strlst[0], out nMinVal);
         Int32.TryParse(strlst[1], out nSecVal);
         Int32.TryParse(strlst[2], out nFieldVal);
      }
      else if (strlst.Count == 2)
      {
         Int32.TryParse(strlst[0], out nSecVal);
         Int32.TryParse(strlst[1], out nFieldVal);
      }
      else if (strlst.Count == 1)
      {
         Int32.TryParse(strlst[0], out nFieldVal);
      }
      else if (strlst.Count > 4)
      {
         int nArr = strlst.Count;
         Int32.TryParse(strlst[nArr - 4], out nHourVal);
         Int32.TryParse(strlst[nArr - 3], out nMinVal);
         Int32.TryParse(strlst[nArr - 2], out nSecVal);
         Int32.TryParse(strlst[nArr - 1], out nFieldVal);
      }
      else
      {
         strTimecode = "";
         return false;
      }

      if (gTCSTD_Default.Instance.IsProgressive())
      {
         if (bUseField)
         {
            nFieldVal *= 2;
            if (bOddField)
               nFieldVal += 1;
         }
      }
      TC rTCExactSec = new TC();
      if ((nFieldVal * 2) >= rTCExactSec.GetTotalFields())
      {
         int nFrame = nFieldVal % (rTCExactSec.GetFieldsPerSec()/2);
         int nFieldOverlap = nFieldVal / (rTCExactSec.GetFieldsPerSec()/2);
         nFieldVal = nFrame;
         nSecVal += nFieldOverlap;
      }

      // Frames are doubled into fields and laid out in the default standard; an hour of 24 or more
      // is refused.
      TC rTCtmp = new TC((uint)nHourVal, (uint)nMinVal, (uint)nSecVal, (uint)(nFieldVal * 2));
      if (rTCtmp.IsValid() && nHourVal < Globals.HOURS_PER_DAY)
      {
         strTimecode = rTCtmp.ToString(bUseField);
         return true;
      }
      strMainTimecode = "";
      return false;
   }

   public TC FromTC(UInt32 uTC, TCSTD rStd)
   {
      TC rTC = new TC(rStd);
      rTC.AssignTC(uTC);
      return rTC;
   }

   public TC FromBCDTC(UInt32 uBCDTC, TCSTD rStd)
   {
      TC rTC = new TC(rStd);
      rTC.AssignBCDTC(uBCDTC);
      return rTC;
   }

   /// <summary>
   /// Calculate the duration from start and end point
   /// </summary>
   public TC Span(TC rtcStart, TC rtcEnd)
   {
      // When the end is before the start, the span wraps through midnight as end + (day - start).
      if (rtcEnd >= rtcStart)
         return rtcEnd - rtcStart;
      TC tmp = new TC(rtcStart);
      tmp.Negate();
      return rtcEnd + tmp;
   }
   /// <summary>
   /// Create & reset field count
   /// </summary>
   public TC CreateInvalidTC()
   {
      // Starts from a zero count in the default standard with the invalid flag set.
      TC rTC = new TC();
      rTC.SetValid(false);
      return rTC;
   }
   #endregion

}
