// Stand-in for the video player plugin (VideoWalkthroughPlugin): no video plays here; each address
// it was given is recorded, for a host or a test to read.
using System.Collections.Generic;

public static class VideoWalkthroughPlugin
{
    /// <summary>The addresses of the videos shown, in order.</summary>
    public static readonly List<string> shown = new List<string>();

    public static void Show(string url) => shown.Add(url);
}
