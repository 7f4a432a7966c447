using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

/// <summary>
/// The Unity player's part: makes the first scene's boot object and drives the frame loop, paced
/// to real time, until the program is stopped or for the seconds given on the command line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : float.PositiveInfinity;
        new GameObject("Framework4Unity").AddComponent<Framework4Unity>();
        Stopwatch clock = Stopwatch.StartNew();
        while (Time.time < seconds && !PlayerLoop.QuitRequested)
        {
            PlayerLoop.RunFrame();
            int ahead = (int)(Time.time * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
            {
                Thread.Sleep(ahead);
            }
        }
    }
}
