// Stand-in for the phone's vibrator plugin (Vibration): there is no device here, so it records each
// call, for a host or a test to read.
using System.Collections.Generic;

public static class Vibration
{
    /// <summary>Each vibration asked for: its length in milliseconds (-1 for the default length), or its pattern.</summary>
    public static readonly List<long[]> calls = new List<long[]>();

    public static void Vibrate() => calls.Add(new long[] { -1 });

    public static void Vibrate(long milliseconds) => calls.Add(new[] { milliseconds });

    public static void Vibrate(long[] pattern, int repeat) => calls.Add(pattern);
}
