// Stand-in for the app's backend server: the HTTP side (JSON actions and image files).
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

/// <summary>
/// Stand-in for the app's backend server. Answers `POST api/&lt;action&gt;` with `{"error": int, "data": any}`
/// (HTTP 200) and stores/serves files under `images/`; everything is kept in the data folder.
/// </summary>
public class BSServerStandIn
{
	protected WebApplication __app;
	protected BSServerStore __store;
	protected BSServerAccounts __accounts;
	protected string __imagesFolder;
	protected string __url;

	/// <summary>The address the server listens on, as given to Start.</summary>
	public string Url
	{
		get { return __url; }
	}

	/// <summary>Loads the data folder and starts listening on _url (e.g. http://127.0.0.1:5099/).</summary>
	public static BSServerStandIn Start(string _folder, string _url)
	{
		BSServerStandIn _server = new BSServerStandIn();
		_server.__url = _url;
		_server.__store = new BSServerStore(Path.Combine(_folder, "store"));
		_server.__accounts = new BSServerAccounts(_server.__store);
		_server.__imagesFolder = Path.Combine(_folder, "images");

		WebApplicationBuilder _builder = WebApplication.CreateBuilder(new WebApplicationOptions());
		_builder.Logging.SetMinimumLevel(LogLevel.Warning);
		_builder.WebHost.UseUrls(_url);
		_server.__app = _builder.Build();
		_server.__app.MapPost("/api/{action}", new RequestDelegate(_server.onAction));
		_server.__app.MapPut("/images/{**path}", new RequestDelegate(_server.onPutImage));
		_server.__app.MapGet("/images/{**path}", new RequestDelegate(_server.onGetImage));
		_server.__app.StartAsync().GetAwaiter().GetResult();
		return _server;
	}

	public void Stop()
	{
		__app.StopAsync().GetAwaiter().GetResult();
		__app.DisposeAsync().AsTask().GetAwaiter().GetResult();
	}

	/// <summary>Blocks until the process is asked to stop (Ctrl+C, SIGTERM).</summary>
	public void waitForShutdown()
	{
		__app.WaitForShutdown();
	}

	protected async Task onAction(HttpContext _ctx)
	{
		string _action = (string)_ctx.Request.RouteValues["action"];
		JsonObject _params = null;
		try
		{
			_params = JsonNode.Parse(await new StreamReader(_ctx.Request.Body).ReadToEndAsync()) as JsonObject;
		}
		catch (JsonException)
		{
		}
		int _error = -1;
		JsonNode _data = null;
		if (_params != null)
		{
			lock (__store.Lock)
			{
				_error = runAction(_action, _params, out _data);
			}
		}
		JsonObject _reply = new JsonObject();
		_reply["error"] = _error;
		_reply["data"] = _data;
		_ctx.Response.ContentType = "application/json";
		await _ctx.Response.WriteAsync(_reply.ToJsonString());
	}

	/// <summary>Runs one action of the protocol; returns the error code (0 = success), -1 for an unknown action.</summary>
	protected int runAction(string _action, JsonObject _params, out JsonNode _data)
	{
		switch (_action)
		{
			case "get": return __store.get(_params, out _data);
			case "list": return __store.list(_params, out _data);
			case "create": return __store.create(_params, out _data);
			case "update": return __store.update(_params, out _data);
			case "delete": return __store.delete(_params, out _data);
			case "batch": return __store.batch(_params, out _data);
			case "auth_signUp": return __accounts.signUp(_params, out _data);
			case "auth_signIn": return __accounts.signIn(_params, out _data);
			case "auth_recover": return __accounts.recover(_params, out _data);
			case "account_link": return __accounts.link(_params, out _data);
			case "account_sendCode": return __accounts.sendCode(_params, out _data);
			case "account_verify": return __accounts.verify(_params, out _data);
			case "account_get": return __accounts.get(_params, out _data);
		}
		_data = null;
		return -1;
	}

	protected string imageFile(HttpContext _ctx)
	{
		return Path.Combine(__imagesFolder, (string)_ctx.Request.RouteValues["path"]);
	}

	protected async Task onPutImage(HttpContext _ctx)
	{
		string _file = imageFile(_ctx);
		MemoryStream _body = new MemoryStream();
		await _ctx.Request.Body.CopyToAsync(_body);
		Directory.CreateDirectory(Path.GetDirectoryName(_file));
		File.WriteAllBytes(_file, _body.ToArray());
	}

	/// <summary>Answers the stored file, or the default 8×8 image when there is none.</summary>
	protected async Task onGetImage(HttpContext _ctx)
	{
		string _file = imageFile(_ctx);
		byte[] _bytes = BSServerDefaultImage.Png;
		string _type = "image/png";
		if (File.Exists(_file))
		{
			_bytes = File.ReadAllBytes(_file);
			if (!new FileExtensionContentTypeProvider().TryGetContentType(_file, out _type))
			{
				_type = "application/octet-stream";
			}
		}
		_ctx.Response.ContentType = _type;
		await _ctx.Response.Body.WriteAsync(_bytes);
	}
}
