using System;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// File dialogs: the path is asked through the app's text-input popup, the start path as default.
/// </summary>
public static class BSFileExplorer
{
	public static void OpenFileWindow(string _startPath, Action<bool, string> _callback, string[] _extensions)
	{
		askPath("file_explorer_open_title", _startPath, _callback, null);
	}

	public static void SaveFileWindow(string _startPath, string _defaultName, Action<bool, string> _callback, string[] _extensions)
	{
		string _ext = (_extensions != null && _extensions.Length > 0) ? _extensions[0] : "";
		string _default = Path.Combine(_startPath == null ? "" : _startPath, _defaultName + (_ext == "" ? "" : "." + _ext));
		askPath("file_explorer_save_title", _default, _callback, _ext);
	}

	/// <summary>
	/// A save path without extension gets the first one; a cancel or an empty path answers false.
	/// </summary>
	static void askPath(string _title, string _default, Action<bool, string> _callback, string _saveExt)
	{
		BSDataFieldDescriptor _field = BSDataFieldDescriptor.CreateText("value", "file_explorer_path", "", BSFormField.Type.StandardText, InputField.ContentType.Standard, false, _default == null ? "" : _default);
		BSAppUI.GetInstance().popupInputText(_title, _field, false, delegate(bool _ok, string _path)
		{
			if (!_ok || string.IsNullOrEmpty(_path))
			{
				_callback(false, "");
				return;
			}
			if (!string.IsNullOrEmpty(_saveExt) && Path.GetExtension(_path) == "")
			{
				_path += "." + _saveExt;
			}
			_callback(true, _path);
		});
	}
}
