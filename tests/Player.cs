using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the host as a player would: typed commands in, printed lines out.</summary>
public sealed class Player : IDisposable
{
    public readonly string File = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();
    public GameHost Host;
    readonly int seed;

    /// <summary>Saved progress to start from, as KEY=value (ints) or KEY='text'.</summary>
    public Player(params string[] saved) : this(1, saved) { }

    public Player(int seed, params string[] saved)
    {
        this.seed = seed;
        System.IO.File.WriteAllLines(File, saved.Select(s =>
        {
            string[] kv = s.Split('=', 2);
            return kv[1].StartsWith("'") ? $"{kv[0]}\tstring\t{kv[1].Trim('\'')}" : $"{kv[0]}\tint\t{kv[1]}";
        }));
        Host = new GameHost(File, seed, output);
    }

    /// <summary>A second start of the app on the same saved progress.</summary>
    public void Relaunch() => Host = new GameHost(File, seed, output);

    /// <summary>Tips already seen, so that a run is not stopped by them.</summary>
    public static readonly string[] Seasoned = { "HELP_BLOCKROT=1", "HELP_FUELSYSTEM=1", "HELP_AUTOMAKE=1", "HELPAUTO_TIMEROFF=1" };

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Do(params string[] lines)
    {
        int start = output.ToString().Length;
        foreach (string line in lines) Host.Execute(line);
        return output.ToString().Substring(start);
    }

    /// <summary>The line of `show` that starts with the given label.</summary>
    public string Show(string label) =>
        Do("show").Split('\n').Select(l => l.TrimEnd('\r')).First(l => l.StartsWith(label + ":"));

    public string Menu() => Do("wait 3.5");
    public string Run() => Do("wait 3.5", "tap Play", "wait 2.5");

    /// <summary>Plays for the given seconds, turning the nearest blocks open as they come.</summary>
    public string Drive(float seconds, bool refuel = true)
    {
        string printed = "";
        for (float t = 0; t < seconds && !Host.Quit; t += 0.35f)
        {
            var blocks = GameHost.BlocksAhead();
            Camera cam = BlockRaycaster.Instance.Maincam;
            int closed = blocks.Take(3).ToList().FindIndex(r =>
                Math.Round(r.transform.parent.localEulerAngles.z) % 360 != 0 && cam.WorldToScreenPoint(r.transform.position).z > 0);
            bool low = refuel && GameManager.instance.Fuel_Gauge.value < 0.35f && UserRecord.GetFuelTank() > 0;
            printed += Do(closed >= 0 ? $"tap block {closed + 1}" : low ? "press FuelBtn" : "wait 0", "wait 0.35");
        }
        return printed;
    }

    /// <summary>Lets the train run on untended until the game-over panel shows.</summary>
    public string GameOver()
    {
        string printed = "";
        for (int i = 0; i < 120 && !GameManager.instance.Gameoverpanel.activeSelf; i++) printed += Do("wait 0.5");
        return printed;
    }

    public void Dispose() => System.IO.File.Delete(File);
}
