using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;

// Test helper: the built server stand-in (stubs/Server) started as a process on a free loopback port,
// with its own copy of the shipped state.json (changed first by `edit`, if given); killed on Dispose.
// Point the app at it with Environment.SetEnvironmentVariable("UNITY_HOST_REDIRECT", server.Host).
public sealed class ServerProcess : IDisposable
{
	public readonly int Port;
	public readonly string StatePath;
	readonly string folder;
	readonly Process process;
	readonly List<string> lines = new List<string>();

	public string Host { get { return "127.0.0.1:" + Port; } }

	// What the server has printed so far: its start line, then one line a request, decrypted.
	public string[] Log { get { lock (lines) return lines.ToArray(); } }

	public ServerProcess(Action<JsonObject> edit = null)
	{
		// tests/bin/<configuration>/<framework>/ beside stubs/Server/bin/<configuration>/<framework>/
		var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
		string server = Path.Combine(output.Parent.Parent.Parent.Parent.FullName, "stubs", "Server", "bin", output.Parent.Name, output.Name);

		folder = Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		StatePath = Path.Combine(folder, "state.json");
		var state = JsonNode.Parse(File.ReadAllText(Path.Combine(server, "state.json"))).AsObject();
		if (edit != null) edit(state);
		File.WriteAllText(StatePath, state.ToJsonString());

		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();

		var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = folder };
		start.ArgumentList.Add(Path.Combine(server, "Server.dll"));
		start.ArgumentList.Add("--port");
		start.ArgumentList.Add(Port.ToString());
		start.Environment["STUB_SERVER_STATE"] = StatePath;
		var started = new ManualResetEventSlim();
		process = new Process { StartInfo = start };
		DataReceivedEventHandler read = (sender, e) =>
		{
			if (e.Data == null) { started.Set(); return; }
			lock (lines) lines.Add(e.Data);
			if (e.Data.StartsWith("server stand-in on")) started.Set();
		};
		process.OutputDataReceived += read;
		process.ErrorDataReceived += (sender, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
		process.Start();
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();

		// It prints its start line once it listens; an end of output first means it stopped.
		started.Wait(TimeSpan.FromMinutes(1));
		if (process.HasExited || !Array.Exists(Log, l => l.StartsWith("server stand-in on")))
		{
			Dispose();
			throw new InvalidOperationException("server stand-in did not start:\n" + string.Join("\n", Log));
		}
	}

	public void Dispose()
	{
		try { if (!process.HasExited) process.Kill(); process.WaitForExit(); } catch (InvalidOperationException) { }
		process.Dispose();
		Directory.Delete(folder, true);
	}
}
