using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// File storage access (the "bucket" is the backend's file service, which takes a PUT of the
/// bytes at bucketUrl + path) and the JSON reading helpers the entities use.
/// </summary>
public class ISAWS
{
	protected static ISAWS __instance;

	/// <summary>
	/// The single instance, created on first use.
	/// </summary>
	public static ISAWS Instance
	{
		get {
			if (__instance == null) {
				__instance = new ISAWS();
			}
			return __instance;
		}
	}

	// ------------------------------------------------------------------------
	// JSON helpers
	// ------------------------------------------------------------------------

	/// <summary>
	/// The value of a field as text: a string as it is, a number in invariant form, a bool as
	/// "1"/"0", an object or array as its JSON text; "" when the field is missing or null.
	/// </summary>
	public static string GetValueFromJSON(JSONObject _json, string _key)
	{
		JSONObject _value = GetField(_json, _key);
		if (_value == null) {
			return "";
		}
		switch (_value.type) {
			case JSONObject.Type.STRING:
				return (_value.str == null) ? "" : _value.str;
			case JSONObject.Type.NUMBER:
				return _value.n.ToString("R", CultureInfo.InvariantCulture);
			case JSONObject.Type.BOOL:
				return _value.b ? "1" : "0";
			case JSONObject.Type.OBJECT:
			case JSONObject.Type.ARRAY:
				return _value.Print();
			default:
				return "";
		}
	}

	/// <summary>
	/// The value of a field as an int (a number, a numeric string, a bool as 1/0), else _default.
	/// </summary>
	public static int GetValueFromJSONToInt(JSONObject _json, string _key, int _default = 0)
	{
		JSONObject _value = GetField(_json, _key);
		if (_value == null) {
			return _default;
		}
		if (_value.type == JSONObject.Type.NUMBER) {
			return (int)Math.Round(_value.n);
		}
		if (_value.type == JSONObject.Type.BOOL) {
			return _value.b ? 1 : 0;
		}
		if (_value.type == JSONObject.Type.STRING) {
			return ISString.ParseInt(_value.str, _default);
		}
		return _default;
	}

	/// <summary>
	/// The value of a field as a float (a number or a numeric string), else _default.
	/// </summary>
	public static float GetValueFromJSONToFloat(JSONObject _json, string _key, float _default = 0f)
	{
		JSONObject _value = GetField(_json, _key);
		if (_value == null) {
			return _default;
		}
		if (_value.type == JSONObject.Type.NUMBER) {
			return (float)_value.n;
		}
		if (_value.type == JSONObject.Type.BOOL) {
			return _value.b ? 1f : 0f;
		}
		if (_value.type == JSONObject.Type.STRING) {
			return ISString.ParseFloat(_value.str, _default);
		}
		return _default;
	}

	/// <summary>
	/// The value of a field; null when the object or the field is missing.
	/// </summary>
	protected static JSONObject GetField(JSONObject _json, string _key)
	{
		return (_json == null) ? null : _json.GetField(_key);
	}

	// ------------------------------------------------------------------------
	// Upload
	// ------------------------------------------------------------------------

	/// <summary>
	/// Uploads the texture as JPEG with an HTTP PUT (UnityWebRequest, run as a coroutine on the UI
	/// controller) to _bucketUrl + _path; the callback gets 0 on
	/// success, else the HTTP status (or -1 when no answer came), through the event queue.
	/// _public asks for a publicly readable file (the file service serves every file).
	/// </summary>
	public void s3_uploadObject(string _bucketUrl, Texture2D _tex, string _path, System.Action<int> _callback, bool _public)
	{
		if (_tex == null || ISUIController.Instance == null) {
			Debug.LogError("ISAWS: nothing to upload to " + _path);
			ISEventProcessor.QueueEvent<int>(_callback, -1);
			return;
		}
		byte[] _bytes = _tex.EncodeToJPG();
		ISUIController.Instance.StartCoroutine(putRaw(BuildURL(_bucketUrl, _path), _bytes, _callback));
	}

	/// <summary>
	/// Joins the bucket address and the object path with exactly one "/".
	/// </summary>
	protected static string BuildURL(string _bucketUrl, string _path)
	{
		string _base = (_bucketUrl == null) ? "" : _bucketUrl;
		string _p = (_path == null) ? "" : _path;
		if (_base.EndsWith("/")) {
			_base = _base.Substring(0, _base.Length - 1);
		}
		if (_p.StartsWith("/")) {
			_p = _p.Substring(1);
		}
		return _base + "/" + _p;
	}

	protected IEnumerator putRaw(string _url, byte[] _bytes, System.Action<int> _callback)
	{
		UnityWebRequest _request = new UnityWebRequest(_url, "PUT");
		_request.uploadHandler = new UploadHandlerRaw(_bytes);
		_request.downloadHandler = new DownloadHandlerBuffer();
		_request.SetRequestHeader("Content-Type", "image/jpeg");
		yield return _request.SendWebRequest();

		int _error = 0;
		if (_request.result != UnityWebRequest.Result.Success) {
			_error = (_request.responseCode > 0) ? (int)_request.responseCode : -1;
			Debug.LogError("ISAWS: upload of " + _url + " failed: " + _request.error);
		}
		ISEventProcessor.QueueEvent<int>(_callback, _error);
	}
}
