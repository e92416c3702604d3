using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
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
		Program.Start();
	}

	/// <summary>One host command (`method arg…`), then frames until nothing is pending; answers what the host prints.</summary>
	public string Do(string _line) {
		List<string> words = Program.Split(_line);
		string result = Program.Run(words[0], words.GetRange(1, words.Count - 1));
		EngineLoop.RunUntilIdle();
		return result;
	}

	/// <summary>
	/// A new user's first steps: the presentation page, sign-up with an organization, the e-mail code the
	/// server printed; ends on the organization's page.
	/// </summary>
	public void SignUp(string _email = "ann@club.org", string _org = "Surf Club", string _sportGroup = "soccer") {
		Do("onNext");
		Do("onSignUp");
		Do("setFormValue name \"Ann Lee\"");
		Do("setFormValue email " + _email);
		Do("setFormValue password secret1");
		Do("setFormValue password_confirm secret1");
		Do("setFormValue org_name \"" + _org + "\"");
		Do("setFormValue org_sport " + _sportGroup);
		Do("onFormSubmit");
		Do("setFormValue code " + PrintedCode("e-mail", _email));
		Do("onFormSubmit");
	}

	/// <summary>A call of the backend protocol, as test data set up beside the program; answers the reply.</summary>
	public JSONObject Call(string _action, string _json) {
		using (HttpClient http = new HttpClient()) {
			HttpResponseMessage reply = http.PostAsync(Server.Url + "api/" + _action, new StringContent(_json, Encoding.UTF8, "application/json")).Result;
			return new JSONObject(reply.Content.ReadAsStringAsync().Result);
		}
	}

	/// <summary>Stores an object on the server as other users or devices would; the JSON may use single quotes.</summary>
	public void Seed(string _type, string _values) {
		Xunit.Assert.Equal(0, (int)Call("create", ("{'type':'" + _type + "','values':" + _values + "}").Replace('\'', '"'))["error"].n);
	}

	/// <summary>The id of the organization that SignUp created.</summary>
	public string OrgId() { return Call("list", "{\"type\":\"organizations\"}")["data"]["items"][0]["id"].str; }

	/// <summary>Sets these flags ("is_light", "use_tours"…) on the organization as the admin tool does, then relaunches.</summary>
	public void SetOrgFlags(params string[] _flags) {
		Call("update", "{\"type\":\"organizations\",\"id\":\"" + OrgId() + "\",\"values\":{\"" + string.Join("\":\"1\",\"", _flags) + "\":\"1\"}}");
		Launch();
	}

	/// <summary>Stores a 16×16 picture on the server under images/_path, as an upload from another device would.</summary>
	public void PutImage(string _path) {
		using (HttpClient http = new HttpClient()) {
			http.PutAsync(Server.Url + "images/" + _path, new ByteArrayContent(new Texture2D(16, 16).EncodeToJPG())).Wait();
		}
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
