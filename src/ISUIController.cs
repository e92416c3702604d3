using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene-wide UI controller. Its Awake boots the app (initAwake, createApplication,
/// createScreenControllers, finishAwake); it keeps the registry of screen controllers by screen
/// code, opens one screen at a time with a history of ISUIScreenHit entries, routes the generic
/// popups by name and instantiates the prefabs held by the scene's "prefabs" object.
/// </summary>
public abstract class ISUIController : ISSingleton
{
	/// <summary>
	/// Kinds of prefab createGameObject is asked for.
	/// </summary>
	public enum PrefabType
	{
		ListItem,
		Div,
		Separator
	};

	/// <summary>
	/// Stack of visited screens (most recent on top).
	/// </summary>
	public class ScreenHistory
	{
		protected List<ISUIScreenHit> __hits = new List<ISUIScreenHit>();

		public int Count
		{
			get { return __hits.Count; }
		}

		public void push(ISUIScreenHit _hit)
		{
			__hits.Add(_hit);
		}

		/// <summary>
		/// Removes and returns the top entry; null when empty.
		/// </summary>
		public ISUIScreenHit pop()
		{
			if (__hits.Count == 0)
			{
				return null;
			}
			ISUIScreenHit hit = __hits[__hits.Count - 1];
			__hits.RemoveAt(__hits.Count - 1);
			return hit;
		}

		/// <summary>
		/// The top entry; null when empty.
		/// </summary>
		public ISUIScreenHit peek()
		{
			if (__hits.Count == 0)
			{
				return null;
			}
			return __hits[__hits.Count - 1];
		}

		public void clear()
		{
			__hits.Clear();
		}
	}

	public const string PREFABS_HOLDER = "prefabs";

	public static ISUIController Instance;

	protected ISApplication __app;
	protected ISUIScreenController __currentScreen;
	protected Dictionary<string, object> __currentParams = new Dictionary<string, object>();
	protected ScreenHistory __history = new ScreenHistory();
	protected Dictionary<string, ISUIScreenController> __screens = new Dictionary<string, ISUIScreenController>();
	protected Transform __prefabsHolder;

	public static ISUIController GetInstance()
	{
		return Instance;
	}

	//--------------------------------------------------------------------------
	// Boot
	//--------------------------------------------------------------------------

	/// <summary>
	/// The order is forced: each step uses the previous step's result.
	/// </summary>
	protected virtual void Awake()
	{
		Instance = this;
		if (GetComponent<ISEventProcessor>() == null)
		{
			gameObject.AddComponent<ISEventProcessor>();
		}
		initAwake();
		__app = createApplication();
		createScreenControllers();
		finishAwake();
	}

	protected virtual void initAwake()
	{
	}

	protected abstract ISApplication createApplication();

	protected virtual void createScreenControllers()
	{
	}

	protected virtual void finishAwake()
	{
	}

	//--------------------------------------------------------------------------
	// Registry and views
	//--------------------------------------------------------------------------

	public void addScreenController(ISUIScreenController _ctrl)
	{
		if (_ctrl == null)
		{
			return;
		}
		string code = _ctrl.getScreenCode();
		if (__screens.ContainsKey(code))
		{
			Debug.LogWarning("[UI] Screen registered twice: " + code);
		}
		__screens[code] = _ctrl;
	}

	/// <summary>
	/// The registered controller of that screen code, or null.
	/// </summary>
	public ISUIScreenController findScreen(string _code)
	{
		ISUIScreenController ctrl = null;
		if (_code != null)
		{
			__screens.TryGetValue(_code, out ctrl);
		}
		return ctrl;
	}

	/// <summary>
	/// The view of a screen: the scene's ISUIScreenView whose object is named by the screen code;
	/// null when there is none.
	/// </summary>
	public ISUIScreenView findScreenView(string _code)
	{
		if (string.IsNullOrEmpty(_code))
		{
			return null;
		}
		ISUIScreenView[] views = GetComponentsInChildren<ISUIScreenView>(true);
		for (int i = 0; i < views.Length; i++)
		{
			if (views[i].gameObject.name == _code)
			{
				return views[i];
			}
		}
		return null;
	}

	/// <summary>
	/// The screen shown now, or null before the first one.
	/// </summary>
	public ISUIScreenController getCurrentScreen()
	{
		return __currentScreen;
	}

	public string getCurrentScreenName()
	{
		if (__currentScreen == null)
		{
			return "";
		}
		return __currentScreen.getScreenCode();
	}

	public bool isScreenOpen(string _code)
	{
		return __currentScreen != null && __currentScreen.getScreenCode() == _code;
	}

	//--------------------------------------------------------------------------
	// Navigation
	//--------------------------------------------------------------------------

	/// <summary>
	/// Opens a screen once the current one agrees to close (canClose answers later, so the switch
	/// happens on a later frame when a screen is open). The current screen goes to the history
	/// first when _addCurrentToHistory. The params dictionary becomes the screen's stored params
	/// (never null). _b4 and _b5 are kept for the callers and unused.
	/// </summary>
	public void showScreen(string _code, Dictionary<string, object> _params = null, bool _addCurrentToHistory = true, bool _b4 = false, bool _b5 = false, bool _forceReload = false)
	{
		ISUIScreenController ctrl = findScreen(_code);
		if (ctrl == null)
		{
			Debug.LogError("[UI] Unknown screen: " + _code);
			return;
		}
		if (__currentScreen == null)
		{
			switchToScreen(ctrl, _params, _addCurrentToHistory, _forceReload);
			return;
		}
		__currentScreen.canClose(delegate (bool _ok)
		{
			if (_ok)
			{
				switchToScreen(ctrl, _params, _addCurrentToHistory, _forceReload);
			}
		});
	}

	protected void switchToScreen(ISUIScreenController _ctrl, Dictionary<string, object> _params, bool _addCurrentToHistory, bool _forceReload)
	{
		// The history override reads the current screen, so the push comes before the switch.
		if (_addCurrentToHistory && __currentScreen != null)
		{
			addScreenToHistory(__currentScreen, __currentParams);
		}
		hideCurrentScreen();
		__currentScreen = _ctrl;
		__currentParams = (_params != null) ? _params : new Dictionary<string, object>();
		_ctrl.open(__currentParams, _forceReload);
	}

	protected void hideCurrentScreen()
	{
		if (__currentScreen != null)
		{
			__currentScreen.hideScreen(false);
		}
	}

	public virtual void addScreenToHistory(ISUIScreenController _screen, Dictionary<string, object> _params = null, string _extraParam = "", Dictionary<string, string> _ids = null)
	{
		if (_screen == null)
		{
			return;
		}
		__history.push(new ISUIScreenHit(_screen, _params, _extraParam, _ids));
	}

	public bool hasHistory()
	{
		return __history.Count > 0;
	}

	public void clearHistory()
	{
		__history.clear();
	}

	/// <summary>
	/// Drops the history top when it is that screen.
	/// </summary>
	public void popHistoryIfScreen(string _code)
	{
		ISUIScreenHit hit = __history.peek();
		if (hit != null && hit.getScreenCode() == _code)
		{
			__history.pop();
		}
	}

	/// <summary>
	/// Back: once the current screen agrees to close, pops the history top, merges the return
	/// values into its params and shows it again (showScreenFromHistory). _idFromCallback is kept
	/// for the callers and unused.
	/// </summary>
	public void gotoPreviousScreen(string _idFromCallback = "", Dictionary<string, object> _overrideParams = null)
	{
		Action<bool> back = delegate (bool _ok)
		{
			if (!_ok)
			{
				return;
			}
			ISUIScreenHit hit = __history.pop();
			if (hit == null || hit.getScreen() == null)
			{
				Debug.LogWarning("[UI] No previous screen");
				return;
			}
			if (_overrideParams != null)
			{
				Dictionary<string, object> p = hit.getParams();
				foreach (KeyValuePair<string, object> pair in _overrideParams)
				{
					p[pair.Key] = pair.Value;
				}
			}
			showScreenFromHistory(hit);
		};
		if (__currentScreen == null)
		{
			back(true);
		}
		else
		{
			__currentScreen.canClose(back);
		}
	}

	/// <summary>
	/// Makes the entry's screen current with its stored params and opens it on the next drain of
	/// the event queue, so that overrides can restore their state (selected ids) after calling
	/// the base and before the screen's openRaw runs.
	/// </summary>
	protected virtual void showScreenFromHistory(ISUIScreenHit _hit)
	{
		hideCurrentScreen();
		__currentScreen = _hit.getScreen();
		__currentParams = _hit.getParams();
		ISEventProcessor.QueueEvent<ISUIScreenHit>(openFromHistory, _hit);
	}

	/// <summary>
	/// Deferred part of showScreenFromHistory; skipped when another screen was opened meanwhile.
	/// </summary>
	protected void openFromHistory(ISUIScreenHit _hit)
	{
		if (__currentScreen != _hit.getScreen())
		{
			return;
		}
		__currentScreen.open(__currentParams, false);
	}

	/// <summary>
	/// Adds or replaces a value in the current screen's stored params (null allowed).
	/// </summary>
	public void updateCurrentScreenParamsValue(string _key, object _value)
	{
		__currentParams[_key] = _value;
	}

	/// <summary>
	/// Adds or replaces a value in the params of the screen a back would return to.
	/// </summary>
	public void updatePreviousScreenParamsValue(string _key, object _value)
	{
		ISUIScreenHit hit = __history.peek();
		if (hit != null)
		{
			hit.getParams()[_key] = _value;
		}
	}

	//--------------------------------------------------------------------------
	// Popups
	//--------------------------------------------------------------------------

	/// <summary>
	/// Top-bar codes "popup_*"; subclasses route them.
	/// </summary>
	public virtual void showPopup(string _code, Dictionary<string, object> _params = null)
	{
	}

	/// <summary>
	/// Opens the generic popup whose getName() is the code, with title, icon and can_close added
	/// to its params.
	/// </summary>
	public void openPopup(string _code, string _title, Dictionary<string, object> _params, string _icon = "", bool _canClose = true)
	{
		ISPopupModule popup = findGenericPopup(_code);
		if (popup == null)
		{
			Debug.LogError("[UI] Unknown popup: " + _code);
			return;
		}
		if (_params == null)
		{
			_params = new Dictionary<string, object>();
		}
		_params["title"] = _title;
		_params["icon"] = _icon;
		_params["can_close"] = _canClose;
		popup.show(_params);
	}

	protected ISPopupModule findGenericPopup(string _code)
	{
		ISPopupModule[] popups = GetComponentsInChildren<ISPopupModule>(true);
		for (int i = 0; i < popups.Length; i++)
		{
			if (popups[i].getName() == _code)
			{
				return popups[i];
			}
		}
		return null;
	}

	/// <summary>
	/// The open generic popup, if any; subclasses check their own popups first.
	/// </summary>
	protected virtual ISPopupModule getOpenedPopup()
	{
		ISPopupModule[] popups = GetComponentsInChildren<ISPopupModule>(true);
		for (int i = 0; i < popups.Length; i++)
		{
			if (!string.IsNullOrEmpty(popups[i].getName()) && popups[i].isOpen())
			{
				return popups[i];
			}
		}
		return null;
	}

	public bool isPopupOpen()
	{
		return getOpenedPopup() != null;
	}

	/// <summary>
	/// Hides the generic popups; subclasses hide their own.
	/// </summary>
	protected virtual void hideAll(bool _cleanUp = false)
	{
		ISPopupModule[] popups = GetComponentsInChildren<ISPopupModule>(true);
		for (int i = 0; i < popups.Length; i++)
		{
			if (!string.IsNullOrEmpty(popups[i].getName()))
			{
				popups[i].hide();
			}
		}
	}

	public virtual void openHelp()
	{
	}

	/// <summary>
	/// Shown before another scene loads; there is no splash picture, the popups are closed.
	/// </summary>
	protected void showSplashscreen()
	{
		hideAll(false);
	}

	//--------------------------------------------------------------------------
	// Loading
	//--------------------------------------------------------------------------

	public virtual void startLoading()
	{
	}

	public virtual void stopLoading()
	{
	}

	/// <summary>
	/// Shows a loading status, then always calls the callback (queued, after the status is shown).
	/// </summary>
	public virtual void setLoadingStatus(string _txt, Action _callback, bool _translate = true)
	{
		ISEventProcessor.QueueEvent(_callback);
	}

	//--------------------------------------------------------------------------
	// Helpers
	//--------------------------------------------------------------------------

	public string localize(string _key)
	{
		return ISLocalization.Localize(_key);
	}

	/// <summary>
	/// An active copy, under _parent, of the template named _prefab in the scene's "prefabs"
	/// object; null when there is no such template.
	/// </summary>
	public GameObject createGameObject(string _prefab, PrefabType _type, GameObject _parent)
	{
		if (__prefabsHolder == null)
		{
			__prefabsHolder = transform.Find(PREFABS_HOLDER);
		}
		if (__prefabsHolder == null || string.IsNullOrEmpty(_prefab))
		{
			return null;
		}
		Transform template = __prefabsHolder.Find(_prefab);
		if (template == null)
		{
			return null;
		}
		GameObject go;
		if (_parent != null)
		{
			go = Instantiate(template.gameObject, _parent.transform);
		}
		else
		{
			go = Instantiate(template.gameObject);
		}
		go.name = _prefab;
		go.SetActive(true);
		return go;
	}
}
