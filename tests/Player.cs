using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the host as a player would: typed commands in, printed lines out.</summary>
public sealed class Player : IDisposable
{
    public readonly string File = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();
    public GameHost Host;

    /// <summary>Saved progress to start from, as KEY=value (ints) or KEY='text'.</summary>
    public Player(params string[] saved) : this(1, saved) { }

    public Player(int seed, params string[] saved)
    {
        System.IO.File.WriteAllLines(File, saved.Select(s =>
        {
            string[] kv = s.Split('=', 2);
            return kv[1].StartsWith("'") ? $"{kv[0]}\tstring\t{kv[1].Trim('\'')}" : $"{kv[0]}\tint\t{kv[1]}";
        }));
        Host = new GameHost(File, seed, output);
    }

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
    public string Drive(float seconds)
    {
        string printed = "";
        for (float t = 0; t < seconds && !Host.Quit; t += 0.35f)
        {
            var blocks = GameHost.BlocksAhead();
            int closed = blocks.Take(3).ToList().FindIndex(r => Math.Round(r.transform.parent.localEulerAngles.z) % 360 != 0);
            printed += Do(closed >= 0 ? $"tap block {closed + 1}" : "wait 0", "wait 0.35");
        }
        return printed;
    }

    public void Dispose() => System.IO.File.Delete(File);
}
