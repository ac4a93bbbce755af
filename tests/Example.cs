using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>
/// Runs the example as a user does: its own process in a folder, commands typed on standard input.
/// </summary>
static class Example
{
    public const string levelOneStarted = "load 1;LevelButton0 loadLevel;wait 0.04;";

    public static string folder() => Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// Runs the commands (separated by ';') and returns what the example printed.
    /// </summary>
    public static string run(string folder, string commands, bool noFill = false)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        start.WorkingDirectory = folder;
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        if (noFill) start.Environment["ADS_NO_FILL"] = "1";
        using Process p = Process.Start(start);
        p.StandardInput.Write(commands.Replace(';', '\n') + "\n");
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output;
    }

    /// <summary>
    /// Splits the output at each `show`: entry 0 is what came before the first, each other entry
    /// is one listing (time scale first) and the lines printed after it, trimmed.
    /// </summary>
    public static string[][] shows(string output) =>
        output.Split("timeScale ").Select(s => s.Split('\n').Select(l => l.Trim()).ToArray()).ToArray();
}
