using System;

/// <summary>
/// Static configuration of the app: version, server address (env BS_SERVER_URL, default
/// http://localhost:5080/), image URLs and clock.
/// </summary>
public static class BSAppConfig
{
	/// <summary>
	/// Version M.mm.pp build b, as read by BSAppUI.FormatVersionNumber: 100000 = 1.00.00 build 0.
	/// </summary>
	public const int APP_VERSION = 100000;

	public const string DEFAULT_SERVER_URL = "http://localhost:5080/";

	/// <summary>
	/// The backend address, always ending with "/".
	/// </summary>
	public static string GetServerURL()
	{
		string _url = Environment.GetEnvironmentVariable("BS_SERVER_URL");
		if (string.IsNullOrEmpty(_url))
		{
			_url = DEFAULT_SERVER_URL;
		}
		if (!_url.EndsWith("/"))
		{
			_url += "/";
		}
		return _url;
	}

	/// <summary>
	/// URL of an entity image: "{server}images/{entity}/{profile|banner}_{id}.jpg"; a competition's
	/// images are its event's (uploaded under "events"). The cache and size flags change nothing on
	/// the stand-in server.
	/// </summary>
	public static string CreateS3ImageURL(string _id, BSImg.S3Image _image, BSImg.S3Entity _entity, bool _useCache, int _size = -1, bool _noCache = false)
	{
		string _folder = (_entity == BSImg.S3Entity.competition) ? BSImg.S3Entity.events.ToString() : _entity.ToString();
		return GetServerURL() + "images/" + _folder + "/" + _image.ToString() + "_" + _id + ".jpg";
	}

	/// <summary>
	/// Upload bucket for images: the server root (the uploaded keys start with "images/").
	/// </summary>
	public static string GetAWSS3BucketVideoURL()
	{
		return GetServerURL();
	}

	public static DateTime Now()
	{
		return DateTime.Now;
	}

	/// <summary>
	/// Zero leaves the engine's frame rate unchanged.
	/// </summary>
	public static int GetFramerate()
	{
		return 0;
	}
}
