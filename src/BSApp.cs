/*
 * Runs the shared app model: init loads the cache, applies the cached sport and judge settings,
 * and queues start() instead of calling it. Every server call goes through request, which runs
 * requestRaw as a coroutine on the UI controller, so setUIController must come before any call.
 * requestRaw turns the HTTP reply into an (error, data) pair. The store helpers (get, list,
 * create, update, delete, batch) build the JSON bodies for it. Public methods hand their results
 * to callers through reply, which queues the callbacks on ISEventProcessor. State shared across
 * calls includes the static name cache, the session flags, the current event and the loaded heat
 * draws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// App model shared by the front ends: server calls over HTTP to the backend (BSAppConfig server
/// address, actions POST api/{action}), the local cache, the session, the current event and its
/// heat draws, the name cache and the form definitions.
/// </summary>
public class BSApp : ISApplication
{
	/// <summary>
	/// Declaration order matters: getFieldsForObject lists sports in this order in its dropdowns,
	/// and StringToSport falls back to the first value, soccer.
	/// </summary>
	public enum Sport { soccer, soccer3, soccer5, soccer7, soccer9, basketball, basketball3, handball, football, football7, footballflag, rugby, rugbyleague, rugby7 }
	/// <summary>
	/// ContextFromSport parses each group name as a LocalizationContext, so every name here must
	/// also exist in LocalizationContext, or Enum.Parse throws.
	/// </summary>
	public enum SportGroup { soccer, basketball, handball, football, rugby }
	/// <summary>
	/// Localization context: one per sport group.
	/// </summary>
	public enum LocalizationContext { soccer, basketball, handball, football, rugby }

	/// <summary>
	/// Replies carry these codes in their "error" field. requestRaw also reports ERROR_UNKNOWN when
	/// the server cannot be reached or the reply has no "error" field.
	/// </summary>
	public const int ERROR_NONE = 0;
	public const int ERROR_UNKNOWN = -1;
	/// <summary>
	/// appUserAdmin_createOrgAndUser retries on this code, and appUserAdmin_checkEmailAndOrg
	/// answers it for an e-mail that already has an account.
	/// </summary>
	public const int ERROR_EXISTS = -2;
	/// <summary>
	/// Bad password, wrong e-mail code, e-mail already confirmed, name taken.
	/// </summary>
	public const int ERROR_BAD_KEY = -3;

	/// <summary>
	/// Set by init, so it points to the last app initialized.
	/// </summary>
	public static BSApp Instance;

	/// <summary>
	/// Names of loaded objects by "type:id" (e.g. "user:abc", "organization:x", "tour_division:y").
	/// </summary>
	protected static Dictionary<string, string> __names = new Dictionary<string, string>();

	/// <summary>
	/// request runs its coroutines on this controller, and startLoading and stopLoading do nothing
	/// while it is null.
	/// </summary>
	protected BSAppUI __ui;
	/// <summary>
	/// Created in init; every cache_ accessor uses it, so init must have run before them.
	/// </summary>
	protected BSCacheMgr __cacheMgr;

	// Session
	protected bool __signedIn = false;
	/// <summary>
	/// Set only by appUserAdmin_verifyEmail, and only when the verified e-mail equals __email.
	/// </summary>
	protected bool __emailConfirmed = false;
	protected string __userId = "";
	/// <summary>
	/// Compared with the verified address in appUserAdmin_verifyEmail.
	/// </summary>
	protected string __email = "";
	/// <summary>
	/// Starts at the built version, so getOnlineVersionNumber has a value before or without
	/// loadOnlineVersion.
	/// </summary>
	protected int __onlineVersion = BSAppConfig.APP_VERSION;

	// Current event, with its divisions
	protected BSEvent __currentEvent;
	/// <summary>
	/// Heat draws (plans of actions) loaded by key: a division id or "template_" + template id.
	/// </summary>
	protected Dictionary<string, BSHeatDrawData> __heatDraws = new Dictionary<string, BSHeatDrawData>();

	//========================================================================
	// Statics
	//========================================================================

	/// <summary>
	/// "" or an unknown name gives the first sport.
	/// </summary>
	public static Sport StringToSport(string _sport)
	{
		try
		{
			// Enum.IsDefined matches names case-sensitively and accepts no numeric text, so
			// "Soccer" or "3" fall through to the default.
			if (!string.IsNullOrEmpty(_sport) && Enum.IsDefined(typeof(Sport), _sport))
			{
				return (Sport)Enum.Parse(typeof(Sport), _sport);
			}
		}
		catch (Exception) {}
		// Fallback for null, empty, unknown or wrong-case names.
		return Sport.soccer;
	}

	public static SportGroup GetGroupFromSport(Sport _sport)
	{
		// Sports not listed, such as soccer3, soccer5 or soccer9, fall to soccer; e.g.
		// footballflag gives football and rugby7 gives rugby.
		switch (_sport)
		{
			case Sport.basketball:
			case Sport.basketball3:
				return SportGroup.basketball;
			case Sport.handball:
				return SportGroup.handball;
			case Sport.football:
			case Sport.football7:
			case Sport.footballflag:
				return SportGroup.football;
			case Sport.rugby:
			case Sport.rugbyleague:
			case Sport.rugby7:
				return SportGroup.rugby;
		}
		return SportGroup.soccer;
	}

	public static LocalizationContext ContextFromSport(Sport _sport)
	{
		// Goes through the group's name: rugby7 gives SportGroup.rugby, then "rugby", then
		// LocalizationContext.rugby.
		return (LocalizationContext)Enum.Parse(typeof(LocalizationContext), GetGroupFromSport(_sport).ToString());
	}

	/// <summary>
	/// "type:id" key of an entity: its object type in snake case ("TourDivision" gives
	/// "tour_division").
	/// </summary>
	protected static string GetObjectKey(BSEntity _entity)
	{
		string _type = _entity.getObjectType();
		StringBuilder _sb = new StringBuilder();
		for (int _i = 0; _i < _type.Length; _i++)
		{
			// The first character never gets an underscore; e.g. type "TourDivision" with id "y"
			// gives "tour_division:y", and "ABC" would give "a_b_c".
			if (char.IsUpper(_type[_i]) && _i > 0)
			{
				_sb.Append('_');
			}
			_sb.Append(char.ToLowerInvariant(_type[_i]));
		}
		// Same "type:id" format that loadNames writes, so names set here and names loaded by type
		// share entries.
		return _sb.ToString() + ":" + _entity.getId();
	}

	public static void SetObjectName(BSEntity _entity)
	{
		// Null entities and entities without an id are skipped; an existing entry for the same key
		// is overwritten.
		if (_entity != null && !string.IsNullOrEmpty(_entity.getId()))
		{
			__names[GetObjectKey(_entity)] = _entity.getName();
		}
	}

	/// <summary>
	/// Stats filters of an object: no screen of this program reads them, so they are not kept.
	/// </summary>
	public static void SetObjectFilters(string _key, BSStatsFilterValues _filters)
	{
	}

	public static string GetTourDivisionFullNameFromCache(string _id)
	{
		string _key = "tour_division:" + _id;
		// Holds the "tour – division" name once loadNames has loaded that division, or the
		// entity's own name if SetObjectName stored it; "" when unknown.
		return __names.ContainsKey(_key) ? __names[_key] : "";
	}

	//========================================================================
	// Life cycle
	//========================================================================

	public void setUIController(ISUIController _ui)
	{
		// A controller that is not a BSAppUI leaves __ui null, so request has no controller to run
		// on and the loading calls do nothing.
		__ui = _ui as BSAppUI;
	}

	/// <summary>
	/// Creates and loads the cache and restores the UI settings. The first screen opens once the
	/// UI has registered its screens (queued start()).
	/// </summary>
	public virtual void init()
	{
		Instance = this;
		__cacheMgr = createCacheMgr();
		// The cache must be loaded before the sport and judge settings are read from it in the
		// next two steps.
		__cacheMgr.init();
		// The UI context follows the cached sport; an empty or unknown value gives soccer.
		BSAppUI.RefreshUIContext(StringToSport(__cacheMgr.getSelectedSport()));
		refreshUIConfig();
		ISEventProcessor.QueueEvent(new Action(start));
	}

	/// <summary>
	/// Subclasses can return their own cache manager; init calls init() on it right after.
	/// </summary>
	protected virtual BSCacheMgr createCacheMgr()
	{
		return new BSCacheMgr();
	}

	/// <summary>
	/// Opens the first screen.
	/// </summary>
	protected virtual void start()
	{
	}

	public override void onScreenOpened(string _screen, string _id = "")
	{
		// Screen controllers report here through __app.onScreenOpened, passing "" when no object
		// is shown.
		BSAnalyticsMgr.GetInstance().screenOpened(_screen, _id);
	}

	public virtual LocalizationContext overrideContext(LocalizationContext _context)
	{
		// The default keeps the context; subclasses may map it to another one.
		return _context;
	}

	public void startLoading()
	{
		// Does nothing until a BSAppUI controller is set.
		if (__ui != null) __ui.startLoading();
	}

	public void stopLoading()
	{
		if (__ui != null) __ui.stopLoading();
	}

	//========================================================================
	// Backend plumbing
	//========================================================================

	/// <summary>
	/// Sends an action to the backend (POST {server}api/{action}, JSON body) in a coroutine of the
	/// UI controller; _onReply gets (error, data) of the reply, -1 when the server cannot be reached.
	/// </summary>
	protected void request(string _action, JSONObject _params, Action<int, JSONObject> _onReply)
	{
		// The coroutine runs on the UI controller, so this fails without a prior setUIController.
		__ui.StartCoroutine(requestRaw(_action, _params, _onReply));
	}

	protected IEnumerator requestRaw(string _action, JSONObject _params, Action<int, JSONObject> _onReply)
	{
		// The configured server URL must end with a slash because "api/" is appended directly;
		// e.g. a base ending in "/" plus "list" gives ".../api/list".
		UnityWebRequest _req = new UnityWebRequest(BSAppConfig.GetServerURL() + "api/" + _action, "POST");
		// _params must not be null: its Print() text, UTF-8 encoded, is the whole JSON body.
		_req.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(_params.Print()));
		_req.downloadHandler = new DownloadHandlerBuffer();
		_req.SetRequestHeader("Content-Type", "application/json");
		yield return _req.SendWebRequest();

		// Starts as unknown, so a transport failure, a non-object reply or a reply without "error"
		// all report -1 with null data.
		int _error = ERROR_UNKNOWN;
		JSONObject _data = null;
		if (_req.result == UnityWebRequest.Result.Success)
		{
			JSONObject _reply = new JSONObject(_req.downloadHandler.text);
			if (_reply.type == JSONObject.Type.OBJECT && _reply.HasField("error"))
			{
				// The code is read from the JSON number, and "data" is passed on as the server
				// sent it.
				_error = (int)_reply.GetField("error").n;
				_data = _reply.GetField("data");
			}
		}
		else
		{
			Debug.LogError("Server call " + _action + " failed: " + _req.error);
		}
		// Every non-zero code is logged, including the -1 of a transport failure already logged as
		// an error above.
		if (_error != ERROR_NONE)
		{
			Debug.Log("Server call " + _action + " answered " + _error);
		}
		// Called directly inside the coroutine; public methods wrap their callers' callbacks with
		// reply so that those are queued instead.
		_onReply(_error, _data);
	}

	/// <summary>
	/// Queues a caller's callback (nothing when it is null).
	/// </summary>
	protected static void reply<T>(Action<T> _callback, T _value)
	{
		// The caller's callback then runs from the event queue rather than inside the request
		// coroutine.
		if (_callback != null) ISEventProcessor.QueueEvent<T>(_callback, _value);
	}

	protected static void reply<T1, T2>(Action<T1, T2> _callback, T1 _value1, T2 _value2)
	{
		if (_callback != null) ISEventProcessor.QueueEvent<T1, T2>(_callback, _value1, _value2);
	}

	protected static JSONObject ToJSON(Dictionary<string, string> _values)
	{
		JSONObject _json = new JSONObject();
		// A null dictionary gives an empty JSON object; each pair becomes a string field.
		if (_values != null)
		{
			foreach (KeyValuePair<string, string> _pair in _values)
			{
				_json.AddField(_pair.Key, _pair.Value);
			}
		}
		return _json;
	}

	/// <summary>
	/// Parameters of a call, starting with one field (the collection's "type", an "email"...).
	/// </summary>
	protected static JSONObject Params(string _field, string _value)
	{
		JSONObject _p = new JSONObject();
		_p.AddField(_field, _value);
		return _p;
	}

	/// <summary>
	/// Parameters of "list": where = pairs field, value (a List&lt;string&gt; value means "one of").
	/// </summary>
	protected static JSONObject ListParams(string _type, params object[] _where)
	{
		JSONObject _p = Params("type", _type);
		JSONObject _w = new JSONObject();
		// Pairs are read two at a time, and an odd last element is ignored; e.g.
		// ListParams("organizations", "name", "X") gives
		// {"type":"organizations","where":{"name":"X"}}.
		for (int _i = 0; _i + 1 < _where.Length; _i += 2)
		{
			// A List<string> value becomes a JSON array meaning one of its values, e.g. "id" with
			// ["a","b"]; any other non-string value is passed on as null by the cast.
			List<string> _list = _where[_i + 1] as List<string>;
			if (_list != null)
			{
				JSONObject _a = new JSONObject(JSONObject.Type.ARRAY);
				for (int _j = 0; _j < _list.Count; _j++) _a.Add(_list[_j]);
				_w.AddField((string)_where[_i], _a);
			}
			else
			{
				_w.AddField((string)_where[_i], _where[_i + 1] as string);
			}
		}
		_p.AddField("where", _w);
		return _p;
	}

	protected void storeGet(string _type, string _id, Action<int, JSONObject> _onReply)
	{
		JSONObject _p = Params("type", _type);
		_p.AddField("id", _id);
		request("get", _p, _onReply);
	}

	/// <summary>
	/// Lists stored objects; the items are never null (empty on error).
	/// </summary>
	protected void storeList(JSONObject _params, Action<int, List<JSONObject>> _onReply)
	{
		request("list", _params, delegate(int _error, JSONObject _data)
		{
			List<JSONObject> _items = new List<JSONObject>();
			// An error, missing data or a missing "items" list gives an empty list, so callers can
			// loop without null checks; the error code is still passed along.
			if (_error == ERROR_NONE && _data != null && _data.HasField("items") && _data.GetField("items").list != null)
			{
				_items.AddRange(_data.GetField("items").list);
			}
			// Called directly, not queued, because it is an internal callback.
			_onReply(_error, _items);
		});
	}

	/// <summary>
	/// Lists stored objects as entities made by _make.
	/// </summary>
	protected void storeListOf<T>(JSONObject _params, Func<JSONObject, T> _make, Action<List<T>> _callback)
	{
		storeList(_params, delegate(int _error, List<JSONObject> _items)
		{
			List<T> _list = new List<T>();
			// Each item goes through _make; after an error the caller gets an empty list, not
			// null, and the error code is dropped.
			for (int _i = 0; _i < _items.Count; _i++) _list.Add(_make(_items[_i]));
			reply<List<T>>(_callback, _list);
		});
	}

	protected void storeCreate(string _type, JSONObject _values, Action<int, JSONObject> _onReply)
	{
		JSONObject _p = Params("type", _type);
		_p.AddField("values", _values);
		request("create", _p, _onReply);
	}

	protected void storeUpdate(string _type, string _id, JSONObject _values, Action<int, JSONObject> _onReply, bool _upsert = false)
	{
		JSONObject _p = Params("type", _type);
		_p.AddField("id", _id);
		_p.AddField("values", _values);
		// Sent only when set, so a plain update omits the flag.
		if (_upsert) _p.AddField("upsert", true);
		request("update", _p, _onReply);
	}

	protected void storeDelete(string _type, string _id, Action<int, JSONObject> _onReply)
	{
		JSONObject _p = Params("type", _type);
		_p.AddField("id", _id);
		request("delete", _p, _onReply);
	}

	/// <summary>
	/// One operation of a "batch" call.
	/// </summary>
	protected static JSONObject BatchOp(string _op, string _type, string _id, JSONObject _values)
	{
		JSONObject _o = new JSONObject();
		_o.AddField("op", _op);
		_o.AddField("type", _type);
		// A null id or null values are left out of the operation, e.g. a create operation has no
		// id.
		if (_id != null) _o.AddField("id", _id);
		if (_values != null) _o.AddField("values", _values);
		return _o;
	}

	protected void storeBatch(JSONObject _ops, Action<int, JSONObject> _onReply)
	{
		JSONObject _p = new JSONObject();
		_p.AddField("ops", _ops);
		request("batch", _p, _onReply);
	}

	/// <summary>
	/// Answer of calls that only report an error code.
	/// </summary>
	protected static Action<int, JSONObject> ErrorOnly(Action<int> _callback)
	{
		// The reply's data is dropped; only the code reaches the caller, and it is queued.
		return delegate(int _error, JSONObject _data) { reply<int>(_callback, _error); };
	}

	//========================================================================
	// Accounts
	//========================================================================

	/// <summary>
	/// Checks the credentials; the callback gets the sign-in account id (-3 bad password).
	/// </summary>
	public void signIn(string _email, string _pwd, Action<int, string> _callback)
	{
		authRequest("auth_signIn", _email, _pwd, _callback);
	}

	/// <summary>
	/// Creates the sign-in account; the callback gets its id (-2 e-mail already used).
	/// </summary>
	public void signUp(string _email, string _pwd, Action<int, string> _callback)
	{
		authRequest("auth_signUp", _email, _pwd, _callback);
	}

	protected void authRequest(string _action, string _email, string _pwd, Action<int, string> _callback)
	{
		JSONObject _p = Params("email", _email);
		_p.AddField("pwd", _pwd);
		request(_action, _p, delegate(int _error, JSONObject _data)
		{
			// "auth_id" is read whatever the error, so callers must check the code before using
			// the id.
			reply<int, string>(_callback, _error, ISAWS.GetValueFromJSON(_data, "auth_id"));
		});
	}

	public void startPasswordRecovery(string _email, Action<int> _callback)
	{
		request("auth_recover", Params("email", _email), ErrorOnly(_callback));
	}

	/// <summary>
	/// -2 when the e-mail has an account, -3 when an organization has that name.
	/// </summary>
	public void appUserAdmin_checkEmailAndOrg(string _email, string _orgName, Action<int> _callback)
	{
		request("account_get", Params("email", _email), delegate(int _error, JSONObject _data)
		{
			// A successful account_get means the e-mail is taken. Any failure, a network one
			// included, counts as not found and moves on to the organization check.
			if (_error == ERROR_NONE)
			{
				reply<int>(_callback, ERROR_EXISTS);
				return;
			}
			storeList(ListParams("organizations", "name", _orgName), delegate(int _errorList, List<JSONObject> _orgs)
			{
				// A list error wins; otherwise -3 when any organization came back for that name,
				// else 0.
				reply<int>(_callback, _errorList != ERROR_NONE ? _errorList : (_orgs.Count > 0 ? ERROR_BAD_KEY : ERROR_NONE));
			});
		});
	}

	/// <summary>
	/// Creates the root organization and its admin user in the store, then links the sign-in
	/// account to the user (the server prints the e-mail code). A user id already taken is drawn again.
	/// </summary>
	public void appUserAdmin_createOrgAndUser(string _authId, string _name, string _email, string _orgName, string _orgSport, Action<int> _callback)
	{
		// A new BSUser is made on each attempt, including each retry after ERROR_EXISTS.
		BSUser _user = new BSUser();
		Dictionary<string, string> _userValues = new Dictionary<string, string>();
		_userValues.Add("name", _name);
		_userValues.Add("email", _email);
		_user.setValues(_userValues);
		storeCreate("users", ToJSON(_user.getValues()), delegate(int _error, JSONObject _userData)
		{
			if (_error == ERROR_EXISTS)
			{
				// Retries with no limit for as long as the store answers ERROR_EXISTS.
				appUserAdmin_createOrgAndUser(_authId, _name, _email, _orgName, _orgSport, _callback);
				return;
			}
			if (_error != ERROR_NONE)
			{
				reply<int>(_callback, _error);
				return;
			}
			// The new user's id from the create reply becomes the creator, the only admin and the
			// link target.
			string _userId = ISAWS.GetValueFromJSON(_userData, "id");
			JSONObject _org = new JSONObject();
			_org.AddField("name", _orgName);
			_org.AddField("sport_group", _orgSport);
			_org.AddField("email", _email);
			// An empty parent id marks a root organization.
			_org.AddField("id_parent", "");
			_org.AddField("id_user_creator", _userId);
			JSONObject _admins = new JSONObject(JSONObject.Type.ARRAY);
			_admins.Add(_userId);
			_org.AddField("admins", _admins);
			storeCreate("organizations", _org, delegate(int _errorOrg, JSONObject _orgData)
			{
				// On failure the user created above stays in the store; only the error is passed
				// on.
				if (_errorOrg != ERROR_NONE)
				{
					reply<int>(_callback, _errorOrg);
					return;
				}
				JSONObject _link = new JSONObject();
				_link.AddField("auth_id", _authId);
				_link.AddField("user_id", _userId);
				// The caller gets the link call's code; its data is dropped.
				request("account_link", _link, ErrorOnly(_callback));
			});
		});
	}

	/// <summary>
	/// -3 (ERROR_BAD_KEY) when the e-mail is already confirmed.
	/// </summary>
	public void appUserAdmin_resendEmailCode(string _email, Action<int> _callback)
	{
		request("account_sendCode", Params("email", _email), ErrorOnly(_callback));
	}

	/// <summary>
	/// -3 (ERROR_BAD_KEY) for a wrong code; on success the session's e-mail counts as confirmed.
	/// </summary>
	public void appUserAdmin_verifyEmail(string _email, string _code, Action<int> _callback)
	{
		JSONObject _p = Params("email", _email);
		_p.AddField("code", _code);
		request("account_verify", _p, delegate(int _error, JSONObject _data)
		{
			// Only the session's own e-mail sets the flag; verifying another address leaves it
			// unchanged.
			if (_error == ERROR_NONE && _email == __email)
			{
				__emailConfirmed = true;
			}
			reply<int>(_callback, _error);
		});
	}

	public bool isUserSignedIn()
	{
		return __signedIn;
	}

	public bool isUserEmailConfirmed()
	{
		return __emailConfirmed;
	}

	//========================================================================
	// Cache
	//========================================================================

	public string cache_getAuthEmail() { return __cacheMgr.getAuthEmail(); }
	public string cache_getAuthPassword() { return __cacheMgr.getAuthPassword(); }
	public bool cache_getAuthRemember() { return __cacheMgr.getAuthRemember(); }

	public void cache_setSelectedSport(string _sport) { __cacheMgr.setSelectedSport(_sport); }

	public string cache_getFormInputValue(string _field) { return __cacheMgr.getFormInputValue(_field); }
	public void cache_setFormInputValue(string _field, string _value) { __cacheMgr.setFormInputValue(_field, _value); }

	public float cache_getJudgeSpread() { return __cacheMgr.getJudgeSpread(); }
	public void cache_setJudgeSpread(float _value) { __cacheMgr.setJudgeSpread(_value); }
	public int cache_getJudgeDisplayName() { return __cacheMgr.getJudgeDisplayName(); }
	public void cache_setJudgeDisplayName(int _value) { __cacheMgr.setJudgeDisplayName(_value); }
	public bool cache_getJudgeHideName() { return __cacheMgr.getJudgeHideName(); }
	public void cache_setJudgeHideName(bool _value) { __cacheMgr.setJudgeHideName(_value); }

	/// <summary>
	/// Pushes the head-judge name display settings of the cache into BSAppUIConfig.
	/// </summary>
	public void refreshUIConfig()
	{
		// The judge setters do not call this, so their changes reach BSAppUIConfig only when it
		// runs again.
		BSAppUIConfig.SetConfig(__cacheMgr.getJudgeDisplayName(), __cacheMgr.getJudgeHideName());
	}

	public string buildPersistentPath(string _folder, string _file)
	{
		// Path.Combine joins the three parts, e.g. persistentDataPath, "print" and the file name.
		return Path.Combine(Application.persistentDataPath, _folder, _file);
	}

	//========================================================================
	// Current event, divisions and heat draws
	//========================================================================

	public BSEvent getCurrentEvent()
	{
		return __currentEvent;
	}

	public string getCurrentEventName()
	{
		// Returns "" rather than null when no event is loaded.
		return __currentEvent == null ? "" : __currentEvent.getName();
	}

	public bool event_isTest()
	{
		// Both flags answer false while no event is current.
		return __currentEvent != null && __currentEvent.getIsTest();
	}

	public bool event_isSingleGame()
	{
		return __currentEvent != null && __currentEvent.isSingleGame();
	}

	/// <summary>
	/// A division of the current event, or null.
	/// </summary>
	public BSEventDivision getDivision(string _divisionId)
	{
		// Linear search by id; null when no event is current, the id is empty or no division
		// matches.
		if (__currentEvent == null || string.IsNullOrEmpty(_divisionId)) return null;
		List<BSEventDivision> _divisions = __currentEvent.getDivisions();
		for (int _i = 0; _i < _divisions.Count; _i++)
		{
			if (_divisions[_i].getId() == _divisionId) return _divisions[_i];
		}
		return null;
	}

	/// <summary>
	/// A round of a loaded heat draw, or null.
	/// </summary>
	public BSEventMgtAction_round getRound(string _divisionId, string _roundId)
	{
		// Only draws already in __heatDraws are searched. An action with that id that is not a
		// round also gives null through the cast.
		if (string.IsNullOrEmpty(_divisionId) || !__heatDraws.ContainsKey(_divisionId)) return null;
		List<BSEventMgtAction> _actions = __heatDraws[_divisionId].getActions();
		for (int _i = 0; _i < _actions.Count; _i++)
		{
			if (_actions[_i].getId() == _roundId) return _actions[_i] as BSEventMgtAction_round;
		}
		return null;
	}

	/// <summary>
	/// Gets a stored object with its divisions (the objects of _divisionType whose _ownerField is
	/// its id) under "divisions"; null when it cannot be loaded.
	/// </summary>
	protected void loadWithDivisions(string _type, string _id, string _divisionType, string _ownerField, Action<JSONObject> _onLoaded)
	{
		storeGet(_type, _id, delegate(int _error, JSONObject _json)
		{
			if (_error != ERROR_NONE)
			{
				_onLoaded(null);
				return;
			}
			storeList(ListParams(_divisionType, _ownerField, _id), delegate(int _errorDiv, List<JSONObject> _divisions)
			{
				// The division list's error is not checked: a failed list still gives the object
				// with an empty "divisions" array.
				JSONObject _array = new JSONObject(JSONObject.Type.ARRAY);
				for (int _i = 0; _i < _divisions.Count; _i++) _array.Add(_divisions[_i]);
				// The divisions are added to the object's own JSON, so one JSON object carries
				// both to the entity constructor.
				_json.AddField("divisions", _array);
				_onLoaded(_json);
			});
		});
	}

	/// <summary>
	/// Loads an event and its divisions; null when it cannot be loaded.
	/// </summary>
	protected void loadEvent(string _eventId, Action<BSEvent> _onLoaded)
	{
		loadWithDivisions("events", _eventId, "divisions", "id_event", delegate(JSONObject _json)
		{
			// A failed load gives null, which SetObjectName skips.
			BSEvent _event = _json != null ? new BSEvent(_json) : null;
			SetObjectName(_event);
			_onLoaded(_event);
		});
	}

	/// <summary>
	/// Any event with its divisions, without changing the current event; never null.
	/// </summary>
	public void loadEventAndDivisions(string _eventId, Action<BSEvent> _callback)
	{
		loadEvent(_eventId, delegate(BSEvent _event)
		{
			// Substitutes an event built from empty JSON, so callers get an object even when the
			// load fails.
			reply<BSEvent>(_callback, _event != null ? _event : new BSEvent(new JSONObject()));
		});
	}

	//========================================================================
	// Names
	//========================================================================

	public string getObjectNameFromCache(string _key)
	{
		// An unknown key gives "".
		return __names.ContainsKey(_key) ? __names[_key] : "";
	}

	/// <summary>
	/// Loads the names of "type:id" keys (the collection is the type + "s") into the name cache.
	/// A tour division is named "tour – division".
	/// </summary>
	public void getObjectNames(List<string> _keys, Action _callback)
	{
		// Keys are grouped by type so each type needs one list call; e.g.
		// ["user:a","user:b","tour:t"] gives user→[a,b] and tour→[t].
		Dictionary<string, List<string>> _byType = new Dictionary<string, List<string>>();
		for (int _i = 0; _keys != null && _i < _keys.Count; _i++)
		{
			int _sep = _keys[_i].IndexOf(':');
			// Keys with no ':', or starting with it, are skipped.
			if (_sep <= 0) continue;
			string _type = _keys[_i].Substring(0, _sep);
			if (!_byType.ContainsKey(_type)) _byType.Add(_type, new List<string>());
			_byType[_type].Add(_keys[_i].Substring(_sep + 1));
		}
		List<string> _types = new List<string>(_byType.Keys);
		// Types are loaded one after another, each step starting the next from its reply.
		loadNames(_types, _byType, 0, _callback);
	}

	protected void loadNames(List<string> _types, Dictionary<string, List<string>> _ids, int _index, Action _callback)
	{
		// With no types left, or none at all, the callback is queued, so even an empty key list
		// gets an answer.
		if (_index >= _types.Count)
		{
			if (_callback != null) ISEventProcessor.QueueEvent(_callback);
			return;
		}
		string _type = _types[_index];
		// The collection is the type plus "s", e.g. "user" gives "users" and "tour_division" gives
		// "tour_divisions".
		storeList(ListParams(_type + "s", "id", _ids[_type]), delegate(int _error, List<JSONObject> _items)
		{
			List<string> _tourIds = new List<string>();
			for (int _i = 0; _i < _items.Count; _i++)
			{
				// Each item's plain name goes under type:id. A failed call gives no items, so
				// nothing is stored and loading goes on.
				__names[_type + ":" + ISAWS.GetValueFromJSON(_items[_i], "id")] = ISAWS.GetValueFromJSON(_items[_i], "name");
				if (_type == "tour_division") _tourIds.Add(ISAWS.GetValueFromJSON(_items[_i], "id_tour"));
			}
			// Other types, and tour divisions whose items gave no tour ids, go straight to the
			// next type.
			if (_type != "tour_division" || _tourIds.Count == 0)
			{
				loadNames(_types, _ids, _index + 1, _callback);
				return;
			}
			// Tour names are cached first so the division names below can be prefixed with them.
			storeList(ListParams("tours", "id", _tourIds), delegate(int _errorTours, List<JSONObject> _tours)
			{
				for (int _i = 0; _i < _tours.Count; _i++)
				{
					__names["tour:" + ISAWS.GetValueFromJSON(_tours[_i], "id")] = ISAWS.GetValueFromJSON(_tours[_i], "name");
				}
				for (int _i = 0; _i < _items.Count; _i++)
				{
					// An unknown tour gives an empty prefix, e.g. " – Open" for a division named
					// Open.
					string _tourName = getObjectNameFromCache("tour:" + ISAWS.GetValueFromJSON(_items[_i], "id_tour"));
					__names["tour_division:" + ISAWS.GetValueFromJSON(_items[_i], "id")] = _tourName + " – " + ISAWS.GetValueFromJSON(_items[_i], "name");
				}
				loadNames(_types, _ids, _index + 1, _callback);
			});
		});
	}

	//========================================================================
	// Misc
	//========================================================================

	public void spot_search(string _text, Action<List<ISSurfAtlasSpot>> _callback)
	{
		// No pairs are given, so "where" is an empty object and only "q" narrows the search.
		JSONObject _p = ListParams("spots");
		_p.AddField("q", _text);
		// Each spot is made from its JSON; the callback gets an empty list on error.
		storeListOf(_p, delegate(JSONObject _j) { return new ISSurfAtlasSpot(_j); }, _callback);
	}

	/// <summary>
	/// Latest published version, read from the stored "config" object "app" (field
	/// online_version) at session start; the built version when none is stored.
	/// </summary>
	public int getOnlineVersionNumber()
	{
		return __onlineVersion;
	}

	protected void loadOnlineVersion()
	{
		storeGet("config", "app", delegate(int _error, JSONObject _config)
		{
			// On error the current value stays; it is also passed as the default when
			// "online_version" cannot be read as an int.
			if (_error == ERROR_NONE) __onlineVersion = ISAWS.GetValueFromJSONToInt(_config, "online_version", __onlineVersion);
		});
	}

	public void openURL(string _url, string _category, string _screen, string _action)
	{
		// The click is logged before the URL is opened.
		BSAnalyticsMgr.GetInstance().logEvent(_category, _screen, _action);
		Application.OpenURL(_url);
	}

	public void openTermsOfUse()
	{
		// Uses the same server base as the API calls, with a fixed page path.
		openURL(BSAppConfig.GetServerURL() + "terms", "app", BSAdminAppUI.SCREEN_NAME_PAGE_SIGNUP, "click_terms");
	}

	public void openPrivacyPolicy()
	{
		openURL(BSAppConfig.GetServerURL() + "privacy", "app", BSAdminAppUI.SCREEN_NAME_PAGE_SIGNUP, "click_privacy");
	}

	public void openUpdate()
	{
		openURL(BSAppConfig.GetServerURL() + "download", "app", BSAdminAppUI.SCREEN_NAME_PAGE_ORG_EDIT, "click_update");
	}

	public void copyToClipboard(string _text)
	{
		GUIUtility.systemCopyBuffer = _text;
	}

	public Dictionary<string, string> getOptionsForSportGroups()
	{
		Dictionary<string, string> _options = new Dictionary<string, string>();
		// One option per group in enum order, keyed by name and labelled by
		// BSAppUI.Format_SportGroup.
		foreach (SportGroup _group in Enum.GetValues(typeof(SportGroup)))
		{
			_options.Add(_group.ToString(), BSAppUI.Format_SportGroup(_group));
		}
		return _options;
	}

	public Dictionary<string, string> getOptionsForSportPositions(Sport _sport)
	{
		Dictionary<string, string> _options = new Dictionary<string, string>();
		List<string> _positions = BSSports.GetPlayingPositionsForSport(_sport);
		for (int _i = 0; _i < _positions.Count; _i++)
		{
			// Assigning through the indexer keeps one entry for a repeated position instead of
			// throwing.
			_options[_positions[_i]] = ISLocalization.Localize("common_position_" + _positions[_i], "");
		}
		return _options;
	}

	/// <summary>
	/// Help entries of a screen: keys "help_{screen}_question" / "help_{screen}_answer".
	/// </summary>
	public List<BSAppDataHelpQuestion> getQuestionsForPage(string _screen)
	{
		List<BSAppDataHelpQuestion> _list = new List<BSAppDataHelpQuestion>();
		// One entry per screen, built from the screen name only.
		_list.Add(new BSAppDataHelpQuestion("help_" + _screen + "_question", "help_" + _screen + "_answer"));
		return _list;
	}

	//========================================================================
	// Forms
	//========================================================================

	/// <summary>
	/// Form fields of an object (ids = the getValues() keys of the object); a page name keeps that
	/// page's fields only.
	/// </summary>
	public virtual List<BSDataFieldDescriptor> getFieldsForObject(BSObject _object, bool _isNew, string _page, Dictionary<string, object> _moreData)
	{
		// Each field is paired with its page name ("" for none) so that FilterFields can pick one
		// page at the end.
		List<KeyValuePair<string, BSDataFieldDescriptor>> _f = new List<KeyValuePair<string, BSDataFieldDescriptor>>();
		// A null _moreData becomes empty, so the key checks below need no null test.
		if (_moreData == null) _moreData = new Dictionary<string, object>();

		Dictionary<string, string> _sports = new Dictionary<string, string>();
		foreach (Sport _sport in Enum.GetValues(typeof(Sport))) _sports.Add(_sport.ToString(), BSAppUI.Format_Sport(_sport));
		Dictionary<string, string> _genders = new Dictionary<string, string>();
		foreach (BSAgeClass.Gender _gender in Enum.GetValues(typeof(BSAgeClass.Gender))) _genders.Add(_gender.ToString(), ISLocalization.Localize("common_gender_" + _gender.ToString(), ""));

		// The branches are tested in order, so an object matching an earlier branch never reaches
		// a later one.
		if (_object is BSEvent || _object is BSTour)
		{
			// The id field is added only when _isNew; existing objects get none.
			if (_isNew) AddField(_f, "", BSDataFieldDescriptor.CreateText("id", "form_field_id", "", BSFormField.Type.StandardText, InputField.ContentType.Alphanumeric, true, ""));
			AddField(_f, "", BSDataFieldDescriptor.CreateText("name", "form_field_name", "", BSFormField.Type.Name, InputField.ContentType.Standard, true, ""));
			AddField(_f, "", BSDataFieldDescriptor.CreateDate("date_start", "form_field_date_start", BSFormField.Type.Date, DateTime.Today));
			AddField(_f, "", BSDataFieldDescriptor.CreateDate("date_end", "form_field_date_end", BSFormField.Type.Date, DateTime.Today));
			if (_object is BSEvent)
			{
				AddField(_f, "", BSDataFieldDescriptor.CreateText("location_name", "form_field_location", "", BSFormField.Type.StandardText, InputField.ContentType.Standard, true, ""));
				// A type not asked (light organization, import) is kept; a single game still gets its division fields.
				bool _askType = !_moreData.ContainsKey("event_dont_ask_type");
				// Example: a new event with the flag set and not a single game gets no type
				// fields; with the flag set and a single game, the type dropdown offers only "1".
				if (_isNew && (_askType || (_object as BSEvent).isSingleGame()))
				{
					Dictionary<string, string> _types = new Dictionary<string, string>();
					if (_askType) _types.Add("0", ISLocalization.Localize("event_add_form_type_normal", ""));
					_types.Add("1", ISLocalization.Localize("event_add_form_type_singlegame", ""));
					AddField(_f, "", BSDataFieldDescriptor.CreateDropdown("event_type", "form_field_event_type", _types, true, "0"));
					// The division's fields carry prefixes so they do not clash with the event's
					// own fields.
					AddField(_f, "", BSDataFieldDescriptor.CreateDropdown("division_id_sport", "form_field_sport", _sports, true, Sport.soccer.ToString()));
					AddAgeClassFields(_f, "division_ageclass_", _genders);
				}
			}
		}
		else if (_object is BSEventDivision || _object is BSTourDivision || _object is BSOrganizationTplDivision)
		{
			if (_isNew) AddField(_f, "", BSDataFieldDescriptor.CreateText("id", "form_field_id", "", BSFormField.Type.StandardText, InputField.ContentType.Alphanumeric, true, ""));
			AddField(_f, "", BSDataFieldDescriptor.CreateText("id_division", "form_field_ageclass", "", BSFormField.Type.StandardText, InputField.ContentType.Alphanumeric, true, ""));
			AddField(_f, "", BSDataFieldDescriptor.CreateText("name", "form_field_name", "", BSFormField.Type.Name, InputField.ContentType.Standard, true, ""));
			AddField(_f, "", BSDataFieldDescriptor.CreateDropdown("sport", "form_field_sport", _sports, true, Sport.soccer.ToString()));
			AddAgeClassFields(_f, "", _genders);
			if (_object is BSEventDivision)
			{
				// Judges default to the scoring rules' default and are bounded from 1 to
				// BSAdminAppConfig.NB_JUDGES_MAX.
				AddField(_f, "", BSDataFieldDescriptor.CreateInt("nb_judges", "form_field_nb_judges", "", true, BSEventMgtScoringRules.NB_JUDGES_DEFAULT, true, 1, BSAdminAppConfig.NB_JUDGES_MAX));
				AddField(_f, "", BSDataFieldDescriptor.CreateInt("registration_price", "form_field_registration_price", "", true, 0, true, 0, -1));
			}
		}
		else if (_object is BSOrganization)
		{
			// Organization fields are split over two pages, so asking for "form_page_org_payment"
			// returns only the currency field.
			AddField(_f, "form_page_org_info", BSDataFieldDescriptor.CreateText("name", "form_field_name", "", BSFormField.Type.Name, InputField.ContentType.Standard, true, ""));
			AddField(_f, "form_page_org_info", BSDataFieldDescriptor.CreateText("email", "form_field_email", "", BSFormField.Type.StandardText, InputField.ContentType.EmailAddress, true, ""));
			AddField(_f, "form_page_org_info", BSDataFieldDescriptor.CreateText("phone_number", "form_field_phone", "", BSFormField.Type.StandardText, InputField.ContentType.Standard, false, ""));
			AddField(_f, "form_page_org_info", BSDataFieldDescriptor.CreateText("website", "form_field_website", "", BSFormField.Type.StandardText, InputField.ContentType.Standard, false, ""));
			AddField(_f, "form_page_org_payment", BSDataFieldDescriptor.CreateText("payment_currency", "form_field_currency", "", BSFormField.Type.StandardText, InputField.ContentType.Standard, true, ""));
		}
		else if (_object is BSOrganizationDivision)
		{
			AddField(_f, "", BSDataFieldDescriptor.CreateText("id_ageclass", "form_field_ageclass", "", BSFormField.Type.StandardText, InputField.ContentType.Alphanumeric, true, ""));
			AddField(_f, "", BSDataFieldDescriptor.CreateText("name", "form_field_name", "", BSFormField.Type.Name, InputField.ContentType.Standard, true, ""));
		}
		else if (_object is BSOrganizationReward || _object is BSMembership || _object is BSMembershipType || _object is BSOrganizationTplHeatDraw)
		{
			AddField(_f, "", BSDataFieldDescriptor.CreateText("name", "form_field_name", "", BSFormField.Type.Name, InputField.ContentType.Standard, true, ""));
			if (_object is BSOrganizationTplHeatDraw)
			{
				Dictionary<string, string> _types = new Dictionary<string, string>();
				// These labels are localization keys, not localized text as in the other
				// dropdowns.
				foreach (BSEventMgtScoringRules.ScoringType _type in Enum.GetValues(typeof(BSEventMgtScoringRules.ScoringType))) _types.Add(_type.ToString(), "common_scoring_type_" + _type);
				AddField(_f, "", BSDataFieldDescriptor.CreateDropdown("scoring_type", "form_field_scoring_type", _types, true, "classic"));
			}
			if (_object is BSOrganizationReward) AddField(_f, "", BSDataFieldDescriptor.CreateInt("amount", "form_field_amount", "", true, 0, true, 0, -1));
			if (_object is BSMembership)
			{
				AddField(_f, "", BSDataFieldDescriptor.CreateDate("date_start", "form_field_date_start", BSFormField.Type.Date, DateTime.Today));
				// A membership ends by default one year after today.
				AddField(_f, "", BSDataFieldDescriptor.CreateDate("date_end", "form_field_date_end", BSFormField.Type.Date, DateTime.Today.AddYears(1)));
			}
			if (_object is BSMembershipType) AddField(_f, "", BSDataFieldDescriptor.CreateInt("price", "form_field_price", "", true, 0, true, 0, -1));
		}
		else if (_object is BSTourDivisionStop || _object is BSUserMembership)
		{
			// The field depends on the type; its options must be given in _moreData["options"], or
			// the dictionary indexer throws.
			string _id = _object is BSTourDivisionStop ? "id_division" : "id_membership_type";
			AddField(_f, "", BSDataFieldDescriptor.CreateDropdown(_id, "form_field_" + _id, _moreData["options"] as Dictionary<string, string>, true, "", false));
		}
		else if (_object is BSEventRegDiscount)
		{
			AddField(_f, "", BSDataFieldDescriptor.CreateText("code", "form_field_discount_code", "", BSFormField.Type.StandardText, InputField.ContentType.Alphanumeric, true, ""));
			AddField(_f, "", BSDataFieldDescriptor.CreateInt("amount", "form_field_amount", "", true, 0, true, 0, -1));
		}
		else if (_object is BSUser)
		{
			BSUser _user = _object as BSUser;
			AddField(_f, "", BSDataFieldDescriptor.CreateText("name", "form_field_name", "", BSFormField.Type.Name, InputField.ContentType.Standard, true, ""));
			// Teams get sport, age-class and jersey-color fields; individual users get e-mail,
			// gender, birthdate and country.
			if (_user.isTeam())
			{
				AddField(_f, "", BSDataFieldDescriptor.CreateDropdown("team_sport", "form_field_sport", _sports, true, Sport.soccer.ToString()));
				AddAgeClassFields(_f, "team_ageclass_", _genders);
				// The colors are one comma-separated string.
				AddField(_f, "", BSDataFieldDescriptor.CreateColorPicker("team_color_primary", "form_field_team_color", "red,white,yellow,blue,black,green,pink,orange,teal,gold,grey", "jersey_", ""));
			}
			else
			{
				AddField(_f, "", BSDataFieldDescriptor.CreateText("email", "form_field_email", "", BSFormField.Type.StandardText, InputField.ContentType.EmailAddress, true, ""));
				AddField(_f, "", BSDataFieldDescriptor.CreateDropdown("gender", "form_field_gender", _genders, true, BSAgeClass.Gender.man.ToString()));
				AddField(_f, "", BSDataFieldDescriptor.CreateDate("birthdate", "form_field_birthdate", BSFormField.Type.Date, new DateTime(2000, 1, 1)));
				AddField(_f, "", BSDataFieldDescriptor.CreateText("country_code", "form_field_country", "", BSFormField.Type.StandardText, InputField.ContentType.Standard, true, ""));
			}
		}
		else if (_object is BSEventMgtAction_round)
		{
			AddField(_f, "", BSDataFieldDescriptor.CreateText("name", "form_field_name", "", BSFormField.Type.Name, InputField.ContentType.Standard, true, ""));
			AddField(_f, "", BSDataFieldDescriptor.CreateInt("nb_heats", "form_field_nb_heats", "", true, 1, true, 1, -1));
			AddField(_f, "", BSDataFieldDescriptor.CreateInt("nb_participants_per_heat", "form_field_nb_per_heat", "", true, 4, true, 1, -1));
			AddField(_f, "", BSDataFieldDescriptor.CreateInt("nb_sessions", "form_field_nb_sessions", "", true, 0, true, 0, -1));
			AddField(_f, "", BSDataFieldDescriptor.CreateInt("duration", "form_field_duration", "", true, BSEventMgtAction_round.DURATION_DEFAULT, true, 1, -1));
			// Only nb_advancing is on the "links" page: asking for "links" returns it alone, and
			// asking for "" returns all six round fields.
			AddField(_f, "links", BSDataFieldDescriptor.CreateInt("nb_advancing", "form_field_nb_advancing", "", true, BSEventMgtAction_round.NB_ADVANCING_DEFAULT, true, 0, -1));
		}
		// A null or empty page returns every field, whatever its page.
		return FilterFields(_f, _page);
	}

	protected static void AddField(List<KeyValuePair<string, BSDataFieldDescriptor>> _fields, string _page, BSDataFieldDescriptor _field)
	{
		_fields.Add(new KeyValuePair<string, BSDataFieldDescriptor>(_page, _field));
	}

	/// <summary>
	/// Gender and age range of an age class: fields _prefix + "gender", "age_min", "age_max".
	/// </summary>
	protected static void AddAgeClassFields(List<KeyValuePair<string, BSDataFieldDescriptor>> _fields, string _prefix, Dictionary<string, string> _genders)
	{
		// Defaults give an open coed class, 0 to 99. CreateCodeFromValues reads the same prefixed
		// keys; e.g. prefix "team_ageclass_" gives "team_ageclass_gender".
		AddField(_fields, "", BSDataFieldDescriptor.CreateDropdown(_prefix + "gender", "form_field_gender", _genders, true, BSAgeClass.Gender.coed.ToString()));
		AddField(_fields, "", BSDataFieldDescriptor.CreateInt(_prefix + "age_min", "form_field_age_min", "", true, BSAgeClass.AGE_NO_MIN, true, BSAgeClass.AGE_NO_MIN, BSAgeClass.AGE_NO_MAX));
		AddField(_fields, "", BSDataFieldDescriptor.CreateInt(_prefix + "age_max", "form_field_age_max", "", true, BSAgeClass.AGE_NO_MAX, true, BSAgeClass.AGE_NO_MIN, BSAgeClass.AGE_NO_MAX));
	}

	/// <summary>
	/// The fields of a page, or all of them when no page is given.
	/// </summary>
	protected static List<BSDataFieldDescriptor> FilterFields(List<KeyValuePair<string, BSDataFieldDescriptor>> _fields, string _page)
	{
		List<BSDataFieldDescriptor> _list = new List<BSDataFieldDescriptor>();
		for (int _i = 0; _i < _fields.Count; _i++)
		{
			// When a page is named, fields with page "" are dropped along with those of other
			// pages.
			if (string.IsNullOrEmpty(_page) || _fields[_i].Key == _page) _list.Add(_fields[_i].Value);
		}
		return _list;
	}
}
