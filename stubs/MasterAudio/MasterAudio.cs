// Stand-in for the Master Audio library: there is no sound device here, so it keeps the list of
// sounds playing and prints each start and stop. Nothing tells when a one-shot ends, so every
// sound stays listed until it is stopped.
using System;
using System.Collections.Generic;

namespace DarkTonic.MasterAudio;

public static class MasterAudio
{
    public static readonly List<string> playing = new();

    public static void PlaySound(string sType, float pitch = 1)
    {
        playing.Add(sType);
        Console.WriteLine($"sound: play {sType} at pitch {pitch}");
    }

    public static void StopAllOfSound(string sType)
    {
        playing.RemoveAll(s => s == sType);
        Console.WriteLine($"sound: stop {sType}");
    }
}
