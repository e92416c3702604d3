// Stand-in for the app's backend server: command-line entry point.
using System;
using Microsoft.Extensions.Configuration;

/// <summary>
/// Starts the backend stand-in: `dotnet run --project stubs/Server -- &lt;data folder&gt; [--urls &lt;url&gt;]`.
/// </summary>
public class BSServerProgram
{
	public const string DEFAULT_URL = "http://localhost:5080";

	public static void Main(string[] _args)
	{
		if (_args.Length < 1 || _args[0].StartsWith("-"))
		{
			Console.WriteLine("usage: BSServerStandIn <data folder> [--urls <url>]");
			return;
		}
		string[] _options = new string[_args.Length - 1];
		Array.Copy(_args, 1, _options, 0, _options.Length);
		string _url = new ConfigurationBuilder().AddCommandLine(_options).Build()["urls"];
		if (string.IsNullOrEmpty(_url))
		{
			_url = DEFAULT_URL;
		}
		BSServerStandIn _server = BSServerStandIn.Start(_args[0], _url);
		Console.WriteLine("backend stand-in listening on " + _url + ", data in " + _args[0]);
		_server.waitForShutdown();
	}
}
