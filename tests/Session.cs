using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Xunit;

/// <summary>
/// The example started as a child process with its own save folder and http_proxy on loopback,
/// driven one command at a time.
/// </summary>
sealed class Session : IDisposable
{
	public const string NoProxy = "http://127.0.0.1:9";

	readonly Process m_process;
	readonly BlockingCollection<string> m_lines = new BlockingCollection<string>();
	public readonly StringBuilder All = new StringBuilder();
	public readonly string SaveFolder;

	public Session(string a_saveFolder = null, string a_proxy = NoProxy, string a_events = null, string a_sceneOn = null, bool a_paid = false)
	{
		SaveFolder = a_saveFolder ?? NewSaveFolder();
		string folder = AppContext.BaseDirectory;
		ProcessStartInfo start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", Path.Combine(folder, "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		start.Environment["XDG_CONFIG_HOME"] = SaveFolder;
		start.Environment["http_proxy"] = a_proxy;
		start.Environment["HTTP_PROXY"] = a_proxy;
		start.Environment["no_proxy"] = string.Empty;
		start.Environment["NO_PROXY"] = string.Empty;
		start.Environment["DOTNET_STARTUP_HOOKS"] = Path.Combine(folder, "Tests.dll");
		start.Environment["TEST_PAID"] = a_paid ? "1" : "0";
		start.Environment["TEST_EVENTS"] = a_events ?? string.Empty;
		start.Environment["TEST_SCENE_ON"] = a_sceneOn ?? string.Empty;
		m_process = Process.Start(start);
		m_process.OutputDataReceived += (s, e) => { if (e.Data != null) m_lines.Add(e.Data); else m_lines.CompleteAdding(); };
		m_process.ErrorDataReceived += (s, e) => { if (e.Data != null) m_lines.Add("stderr: " + e.Data); };
		m_process.BeginOutputReadLine();
		m_process.BeginErrorReadLine();
		Sync(null);
	}

	public static string NewSaveFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "heist-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	/// <summary>Runs one command and returns what it printed.</summary>
	public string Do(string a_command)
	{
		m_process.StandardInput.WriteLine(a_command);
		return Sync(a_command);
	}

	/// <summary>Reads what was printed up to the echo of a "wait 0" that marks the end.</summary>
	string Sync(string a_command)
	{
		m_process.StandardInput.WriteLine("wait 0");
		StringBuilder output = new StringBuilder();
		string line;
		while (m_lines.TryTake(out line, 30000))
		{
			All.AppendLine(line);
			if (line == "> wait 0")
				return output.ToString();
			if (line != "> " + a_command)
				output.AppendLine(line);
		}
		throw new Exception("The game stopped answering. So far:\n" + All);
	}

	/// <summary>Runs half seconds of game time until show prints the text; returns all printed meanwhile.</summary>
	public string Until(string a_text, float a_seconds = 60f)
	{
		StringBuilder output = new StringBuilder();
		for (float t = 0f; t <= a_seconds; t += 0.5f)
		{
			string shown = Do("show");
			output.Append(shown);
			if (shown.Contains(a_text))
				return output.ToString();
			output.Append(Do("wait 0.5"));
		}
		throw new Exception("No '" + a_text + "' within " + a_seconds + " s. Printed:\n" + All);
	}

	/// <summary>Plays from the title to the death: Play, then holds the touch.</summary>
	public string PlayUntilKilled()
	{
		Do("click Play Button");
		Do("wait 0.1");
		return Do("press Touch Area") + Until("Screen: Kill Screen");
	}

	/// <summary>Waits for the continue panel and ends the run there; returns what the end printed.</summary>
	public string EndRun()
	{
		Until("Continue Button");
		return Do("click End Game Button");
	}

	/// <summary>The scores that the spied "Score Changed" events carried, in order.</summary>
	public static int[] Scores(string a_output)
	{
		return a_output.Split('\n').Where(l => l.StartsWith("event Score Changed: ")).Select(l => int.Parse(l.Substring(21))).ToArray();
	}

	public static Hashtable SaveData(string a_folder)
	{
		using (FileStream stream = File.OpenRead(Path.Combine(a_folder, "heist-runner", "data.std")))
			return (Hashtable)new BinaryFormatter().Deserialize(stream);
	}

	public void Dispose()
	{
		m_process.StandardInput.Close();
		if (!m_process.WaitForExit(30000))
			m_process.Kill();
	}

	public static int Count(string a_text, string a_part)
	{
		return a_text.Split('\n').Count(l => l.Contains(a_part));
	}
}
