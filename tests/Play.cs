using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Plays the built game as a person would: the start (Hockey.dll beside the tests) in its own
/// process and data folder, a command script on standard input, and what it prints.
/// </summary>
public class Play
{
	public readonly string Data = Path.Combine(Path.GetTempPath(), "hockey-play-" + Guid.NewGuid().ToString("N"));

	/// <summary>Runs the script from the start; env holds "NAME=value" pairs. Returns the output.</summary>
	public string Run(string script, params string[] env)
	{
		var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Hockey.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		info.Environment["HOCKEY_DATA"] = Data;
		foreach (string pair in env)
		{
			info.Environment[pair.Split('=')[0]] = pair.Substring(pair.IndexOf('=') + 1);
		}
		using (Process process = Process.Start(info))
		{
			var output = process.StandardOutput.ReadToEndAsync();
			process.StandardInput.Write(script.Replace("; ", "\n") + "\n");
			process.StandardInput.Close();
			Assert.True(process.WaitForExit(120000), "the player did not end");
			Assert.Equal(0, process.ExitCode);
			return output.Result;
		}
	}

	/// <summary>A value that the game saved in PlayerPrefs, or null.</summary>
	public string Pref(string key)
	{
		string file = Path.Combine(Data, "prefs.txt");
		return File.ReadAllLines(file).Select(line => line.Split('\t')).Where(p => p[1] == key).Select(p => p[2]).FirstOrDefault();
	}

	/// <summary>A line of `look` that shows a widget: its text, sprite, colour, slider value or anchor offset.</summary>
	public static bool Shown(string line) { return Regex.IsMatch(line, "^(label|sprite|colour|slider|anchor) "); }

	/// <summary>The lines of the last `look` in the output.</summary>
	public static string[] LastLook(string output)
	{
		string[] lines = output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
		int end = Array.FindLastIndex(lines, l => l.StartsWith("panels:"));
		int start = end;
		while (start > 0 && Shown(lines[start - 1])) start--;
		return lines.Skip(start).Take(end - start + 1).Concat(lines.Skip(end + 1).TakeWhile(l => l.StartsWith("puck") || l.StartsWith("Player_") || l.StartsWith("paddle "))).ToArray();
	}
}
