using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the start of example/, as a user does, each start with a data folder of
/// its own.
/// </summary>
static class Play
{
    static StringWriter output;
    static string folder;
    static StringWriter errors;

    /// <summary>
    /// Starts the game (in a new data folder, unless it is a second start) and returns what the
    /// start printed.
    /// </summary>
    public static string Start(bool sameFolder = false)
    {
        if (!sameFolder)
        {
            if (folder != null)
            {
                Directory.Delete(folder, true);
            }
            folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        }
        output = new StringWriter();
        errors = new StringWriter();
        Console.SetError(errors);
        Game.Start(output);
        return output.ToString();
    }

    /// <summary>
    /// Runs the commands and returns what the start printed for them; a script that throws fails
    /// the test.
    /// </summary>
    public static string Run(params string[] commands)
    {
        int before = output.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            Game.Run(command);
        }
        Assert.DoesNotContain("Exception", errors.ToString());
        return output.ToString().Substring(before);
    }

    /// <summary>
    /// Shows the cards from the given column on, in one row, and waits until they are read.
    /// </summary>
    public static string Row(int column, int row, params string[] cards)
    {
        for (int i = 0; i < cards.Length; i++)
        {
            Run("show " + cards[i] + " " + (column + i) + " " + row);
        }
        return Run("wait 1.5");
    }

    /// <summary>
    /// The captions shown in that output, joined by spaces.
    /// </summary>
    public static string Captions(string printed)
    {
        return string.Join(" ", printed.Split('\n').Where(line => line.StartsWith("caption: ") && line.Trim() != "caption:").Select(line => line.Substring(9).Trim()));
    }
}
