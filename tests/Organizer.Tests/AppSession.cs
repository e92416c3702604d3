using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The program as a user runs it: the backend stand-in in-process on a free loopback port with a fresh data
/// folder, the main scene loaded by the host's start, and commands given as the host takes them.
/// </summary>
public class AppSession : IDisposable {
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "bsorg_" + Guid.NewGuid().ToString("N"));
	public BSServerStandIn Server;
	readonly StringWriter __console = new StringWriter();
	readonly TextWriter __stdout = Console.Out;

	public AppSession() {
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Console.SetOut(__console);
		Server = BSServerStandIn.Start(Path.Combine(Folder, "server"), "http://127.0.0.1:" + port + "/");
		Environment.SetEnvironmentVariable("BS_SERVER_URL", Server.Url);
		Environment.SetEnvironmentVariable("BS_DATA_PATH", Path.Combine(Folder, "app"));
		Launch();
	}

	/// <summary>(Re)starts the program on the same data: a new launch.</summary>
	public void Launch() {
		EngineLoop.Reset();
		EngineLoop.RegisterScene(BSMainScene.SCENE_NAME, BSMainScene.Build);
		EngineLoop.LoadScene(BSMainScene.SCENE_NAME);
		EngineLoop.RunUntilIdle();
	}

	/// <summary>One host command (`method arg…`), then frames until nothing is pending; answers what the host prints.</summary>
	public string Do(string _line) {
		List<string> words = Program.Split(_line);
		string result = Program.Run(words[0], words.GetRange(1, words.Count - 1));
		EngineLoop.RunUntilIdle();
		return result;
	}

	public string Screen { get { return ISUIController.Instance.getCurrentScreenName(); } }
	public string Render() { return Program.Render(); }

	/// <summary>The last code the server stand-in printed for that e-mail ("e-mail code" or "recovery code").</summary>
	public string PrintedCode(string _kind, string _email) {
		MatchCollection m = Regex.Matches(__console.ToString(), Regex.Escape(_kind + " code for " + _email + ": ") + "(\\S+)");
		return m.Count == 0 ? null : m[m.Count - 1].Groups[1].Value;
	}

	public void Dispose() {
		EngineLoop.Reset();
		Server.Stop();
		Console.SetOut(__stdout);
		try { Directory.Delete(Folder, true); } catch (IOException) { }
	}
}
