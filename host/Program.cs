// The start: a short player that loads the main scene, runs frames and takes commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads the main scene and runs frames. Each line of standard input is `method arg…`: a click on the button wired
/// to that public method of the open popup, else of the current screen's view, else of its controller, else of the
/// menu or the top bar. After each command it runs frames until nothing is pending and prints the current screen,
/// the open popup and the texts of the active objects. `quit` ends it.
/// </summary>
public static class Program {
	public static int Main(string[] _args) {
		Start();
		Console.Write(Render());
		string line;
		while ((line = Console.ReadLine()) != null) {
			List<string> words = Split(line);
			if (words.Count == 0) continue;
			if (words[0] == "quit") break;
			Console.WriteLine("> " + line.Trim());
			Console.WriteLine(Run(words[0], words.GetRange(1, words.Count - 1)));
			EngineLoop.RunUntilIdle();
			Console.Write(Render());
		}
		return 0;
	}

	/// <summary>The program's start: registers the scenes of this build and loads the main scene (a new launch on the same data).</summary>
	public static void Start() {
		EngineLoop.Reset();
		EngineLoop.RegisterScene(BSMainScene.SCENE_NAME, BSMainScene.Build);
		// Plain stand-in: the crew apps' launcher scene ("event crew") is another program of the same build, so its
		// scene is blank; the scenes only the launcher opens stay unregistered.
		EngineLoop.RegisterScene(BSAdminAppUI.APP_TYPE_LAUNCHER, delegate { });
		EngineLoop.LoadScene(BSMainScene.SCENE_NAME);
		EngineLoop.RunUntilIdle();
	}

	/// <summary>Whether the main scene (and so its UI) is loaded; "event crew" replaces it with the launcher scene.</summary>
	static bool IsMainSceneLoaded() {
		return EngineLoop.LoadedScenes().Contains(BSMainScene.SCENE_NAME);
	}

	/// <summary>Words separated by spaces; "double quotes" keep spaces inside a word ("" is an empty word).</summary>
	public static List<string> Split(string _line) {
		List<string> words = new List<string>();
		StringBuilder word = null;
		bool quoted = false;
		foreach (char c in _line.Trim()) {
			if (c == '"') {
				quoted = !quoted;
				if (word == null) word = new StringBuilder();
			} else if (c == ' ' && !quoted) {
				if (word != null) words.Add(word.ToString());
				word = null;
			} else {
				if (word == null) word = new StringBuilder();
				word.Append(c);
			}
		}
		if (word != null) words.Add(word.ToString());
		return words;
	}

	/// <summary>The objects a command may reach, in the order they are tried.</summary>
	static List<object> Targets() {
		List<object> targets = new List<object>();
		if (!IsMainSceneLoaded()) return targets;
		ISUIController ui = ISUIController.Instance;
		ISPopupModule popup = OpenPopup();
		if (popup != null) {
			targets.Add(popup);
			return targets;
		}
		string code = ui.getCurrentScreenName();
		foreach (ISUIScreenView view in ui.GetComponentsInChildren<ISUIScreenView>(true)) {
			if (view.gameObject.name == code) targets.Add(view);
		}
		ISUIScreenController ctrl = ui.findScreen(code);
		if (ctrl != null) targets.Add(ctrl);
		targets.Add(ui.GetComponentInChildren<BSMenuView>(true));
		targets.Add(ui.GetComponentInChildren<BSTopBarView>(true));
		return targets;
	}

	static ISPopupModule OpenPopup() {
		ISPopupModule open = null;
		foreach (ISPopupModule popup in ISUIController.Instance.GetComponentsInChildren<ISPopupModule>(true)) {
			if (popup.isOpen()) open = popup;
		}
		return open;
	}

	/// <summary>
	/// Calls the first public method of that name and arity, arguments converted to its parameter types.
	/// `part.method arg…` calls it on a part of a target: a public field (a control of the view, e.g.
	/// `m_type.setValue custom`), or `itemN`, the Nth row shown (0-based; e.g. `item1.onSeedClicked 0`).
	/// </summary>
	public static string Run(string _method, List<string> _args) {
		List<object> targets = Targets();
		int dot = _method.IndexOf('.');
		if (dot > 0) {
			targets = Parts(targets, _method.Substring(0, dot));
			_method = _method.Substring(dot + 1);
		}
		foreach (object target in targets) {
			if (target == null) continue;
			foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)) {
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != _method || m.IsGenericMethodDefinition || _args.Count > ps.Length) continue;
				if (ps.Length > _args.Count && !ps[_args.Count].IsOptional) continue;
				object[] values = new object[ps.Length];
				try {
					for (int i = 0; i < ps.Length; i++) {
						values[i] = i < _args.Count ? Convert(_args[i], ps[i].ParameterType) : ps[i].DefaultValue;
					}
				} catch (FormatException) {
					continue;
				}
				try {
					m.Invoke(target, values);
				} catch (TargetInvocationException e) {
					Debug.LogException(e.InnerException);
				}
				return "  (" + target.GetType().Name + "." + _method + ")";
			}
		}
		return "  no such action: " + _method;
	}

	static List<object> Parts(List<object> _targets, string _name) {
		List<object> parts = new List<object>();
		int row = -1;
		bool isRow = _name.StartsWith("item") && int.TryParse(_name.Substring(4), out row);
		foreach (object target in _targets) {
			if (target == null) continue;
			FieldInfo field = target.GetType().GetField(_name, BindingFlags.Public | BindingFlags.Instance);
			if (field != null) parts.Add(field.GetValue(target));
			BSListItem[] rows = isRow && target is Component ? ((Component)target).GetComponentsInChildren<BSListItem>() : new BSListItem[0];
			if (row >= 0 && row < rows.Length) parts.Add(rows[row]);
		}
		return parts;
	}

	static object Convert(string _value, Type _type) {
		if (_type == typeof(string)) return _value;
		if (_type == typeof(int)) return int.Parse(_value, CultureInfo.InvariantCulture);
		if (_type == typeof(float)) return float.Parse(_value, CultureInfo.InvariantCulture);
		if (_type == typeof(bool)) return _value == "1" || _value.ToLowerInvariant() == "true";
		if (_type.IsEnum) {
			try {
				return Enum.Parse(_type, _value, true);
			} catch (ArgumentException) {
				throw new FormatException(_value);
			}
		}
		throw new FormatException(_type.Name);
	}

	/// <summary>The current screen, the open popup and the texts of the active objects, inputs as `name [value]` (the renderer's stand-in).</summary>
	public static string Render() {
		StringBuilder sb = new StringBuilder();
		if (!IsMainSceneLoaded()) return sb.Append("== scene: ").AppendLine(string.Join(", ", EngineLoop.LoadedScenes())).ToString();
		ISUIController ui = ISUIController.Instance;
		ISPopupModule popup = OpenPopup();
		sb.Append("== screen: ").Append(ui.getCurrentScreenName());
		if (popup != null) sb.Append("   popup: ").Append(popup.gameObject.name);
		sb.AppendLine();
		RenderTexts(ui.transform, sb);
		return sb.ToString();
	}

	/// <summary>The options a form dropdown offers, as `(key: label, …)`: what `setFormValue` and `setValue` take.</summary>
	static string Choices(ISDropdown _dropdown) {
		if (_dropdown == null) return "";
		List<string> keys = _dropdown.getKeys();
		StringBuilder sb = new StringBuilder(" (");
		for (int i = 0; i < keys.Count && i < _dropdown.options.Count; i++) sb.Append(i > 0 ? ", " : "").Append(keys[i]).Append(": ").Append(_dropdown.options[i].text);
		return sb.Append(")").ToString();
	}

	static void RenderTexts(Transform _t, StringBuilder _sb) {
		if (!_t.gameObject.activeSelf) return;
		string txt = null;
		InputField input = _t.GetComponent<InputField>();
		Dropdown dropdown = _t.GetComponent<Dropdown>();
		Toggle toggle = _t.GetComponent<Toggle>();
		Text text = _t.GetComponent<Text>();
		if (input != null) txt = _t.name + " [" + input.text + "]";
		else if (dropdown != null && dropdown.value < dropdown.options.Count) txt = _t.name + " [" + dropdown.options[dropdown.value].text + " v]" + Choices(dropdown as ISDropdown);
		else if (toggle != null) txt = _t.name + (toggle.isOn ? " [x]" : " [ ]");
		if (text != null && !string.IsNullOrEmpty(text.text)) txt = txt == null ? text.text : text.text + " " + txt;
		if (!string.IsNullOrEmpty(txt)) _sb.Append("  ").AppendLine(txt.Replace("\n", " "));
		for (int i = 0; i < _t.childCount; i++) RenderTexts(_t.GetChild(i), _sb);
	}
}
