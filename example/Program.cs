/*
 * Reads a standard name and then timecode strings from the command line, and makes the chosen
 * standard the process default before any TC is built. It prints each valid timecode with its
 * parts, then the span from the first valid timecode to the last. Invalid strings are reported and
 * skipped, so they are never an end of the span.
 */
using System;

/// <summary>
/// Example caller: sets the default standard, parses each timecode and prints the span
/// from the first to the last.
/// </summary>
public class Program
{
    public static int Main(string[] args)
    {
        // Without a standard name nothing can run, so the program exits with 1, as it does for an
        // unknown name below.
        if (args.Length < 1)
        {
            Console.WriteLine("usage: example pal|ntsc|ntsc-df|50p|60p timecode...");
            return 1;
        }
        // The standard is set before the loop because the TC objects built there are given no
        // standard of their own.
        switch (args[0])
        {
            case "pal":
                TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE25);
                break;
            // ntsc and ntsc-df differ only in the drop-frame flag passed with SMPTE30.
            case "ntsc":
                TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE30, false);
                break;
            case "ntsc-df":
                TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE30, true);
                break;
            case "50p":
                TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE50);
                break;
            case "60p":
                TCSTD.SetDefault(TCSTD.ESMPTE_STD.SMPTE60);
                break;
            default:
                Console.WriteLine("unknown standard: " + args[0]);
                return 1;
        }
        TC tcFirst = null;
        TC tcLast = null;
        for (int x = 1; x < args.Length; x++)
        {
            TC tc = new TC(args[x]);
            if (!tc.IsValid())
            {
                Console.WriteLine("{0}: invalid", args[x]);
                continue;
            }
            Console.WriteLine("{0}: {1} ({2} h {3} min {4} s {5} frames)", args[x], tc.ToString(),
                tc.GetHour(), tc.GetMinute(), tc.GetSecond(), tc.GetFrame());
            // Only the first valid timecode becomes tcFirst, while tcLast follows every valid one,
            // so a single valid timecode gives a span from itself to itself.
            if (tcFirst is null)
                tcFirst = tc;
            tcLast = tc;
        }
        // Skipped when no argument was valid.
        if (tcFirst is not null)
            Console.WriteLine("span: {0}", tcFirst.Span(tcFirst, tcLast).ToString());
        return 0;
    }
}
