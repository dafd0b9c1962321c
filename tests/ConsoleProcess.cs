using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// Test helper: the built console stand-in (stubs/Console) started as a process on a free loopback port
// (discovery and link on the same number, as the app's Companion.MGSVGZ_PORT), playing the given script
// lines, with the keys of the server stand-in's state file; killed on Dispose.
public sealed class ConsoleProcess : IDisposable
{
	public readonly int Port;
	readonly string folder;
	readonly Process process;
	readonly List<string> commands = new List<string>();
	readonly List<string> log = new List<string>();

	public ConsoleProcess(string state_path, params string[] script)
	{
		var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
		string console = Path.Combine(output.Parent.Parent.Parent.Parent.FullName, "stubs", "Console", "bin", output.Parent.Name, output.Name);

		folder = Path.Combine(Path.GetTempPath(), "console-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		string script_path = Path.Combine(folder, "script.txt");
		File.WriteAllLines(script_path, script);
		Port = FreePort();

		var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = folder };
		start.ArgumentList.Add(Path.Combine(console, "ConsoleStandIn.dll"));
		start.ArgumentList.Add("--script");
		start.ArgumentList.Add(script_path);
		start.Environment["STUB_CONSOLE_UDP_PORT"] = Port.ToString();
		start.Environment["STUB_CONSOLE_TCP_PORT"] = Port.ToString();
		start.Environment["STUB_SERVER_STATE"] = state_path;
		process = new Process { StartInfo = start };
		process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (commands) commands.Add(e.Data); };
		process.ErrorDataReceived += (sender, e) => { if (e.Data != null) lock (log) { log.Add(e.Data); Monitor.PulseAll(log); } };
		process.Start();
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
		if (!WaitForLog("[console] listening"))
		{
			Dispose();
			throw new InvalidOperationException("console stand-in did not start:\n" + string.Join("\n", Log));
		}
	}

	// The commands it received from the app, one decrypted JSON a line.
	public string[] Commands { get { lock (commands) return commands.ToArray(); } }

	// Its log: the start line, discovery, link, each script line sent.
	public string[] Log { get { lock (log) return log.ToArray(); } }

	// Waits until a log line starts with start; false if the process ends first (or after a minute).
	public bool WaitForLog(string start)
	{
		var clock = Stopwatch.StartNew();
		lock (log)
		{
			while (!log.Any(l => l.StartsWith(start)))
			{
				if (process.HasExited || clock.Elapsed > TimeSpan.FromMinutes(1)) return false;
				Monitor.Wait(log, TimeSpan.FromSeconds(1));
			}
		}
		return true;
	}

	// A port free for both TCP and UDP on loopback.
	public static int FreePort()
	{
		while (true)
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			try
			{
				new UdpClient(new IPEndPoint(IPAddress.Loopback, port)).Dispose();
				return port;
			}
			catch (SocketException)
			{
			}
		}
	}

	public void Dispose()
	{
		try { if (!process.HasExited) process.Kill(); process.WaitForExit(); } catch (InvalidOperationException) { }
		process.Dispose();
		Directory.Delete(folder, true);
	}
}
