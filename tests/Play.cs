using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the start of example/, with a data folder of its own, and plays
/// commands as a user types them.
/// </summary>
static class Play
{
    public static string NewDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        return folder;
    }

    /// <summary>
    /// A fresh start in a new data folder, then the commands; returns what the start printed.
    /// </summary>
    public static string Run(params string[] commands)
    {
        NewDataFolder();
        return Again(commands);
    }

    /// <summary>
    /// A start in the data folder of the last one.
    /// </summary>
    public static string Again(params string[] commands)
    {
        StringWriter output = new StringWriter();
        Game.Start(output);
        return More(output, commands);
    }

    static StringWriter current;

    public static string More(StringWriter output, params string[] commands)
    {
        current = output;
        int before = output.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            Game.Run(command);
        }
        return output.ToString();
    }

    /// <summary>
    /// What the start prints for the commands given after the ones already played.
    /// </summary>
    public static string Then(params string[] commands)
    {
        int before = current.GetStringBuilder().Length;
        More(current, commands);
        return current.ToString().Substring(before);
    }
}
