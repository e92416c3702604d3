using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// App model of the admin tools: session start and navigation, organizations and their flags,
/// templates, events, tours, divisions, participants, users, heat draws and heats, memberships.
/// Server calls go to the generic store of the backend (collections named after the entities).
/// </summary>
public class BSAdminApp : BSApp
{
	/// <summary>
	/// Actions that depend on the customisation of the root organization.
	/// </summary>
	public enum CustoAction { CanEditTemplates, CanEditHeatDraw, ChooseHeatDraw, ImportEvent, ExportResults }

	public static new BSAdminApp Instance;

	protected BSJudgingNetworkMgr __judgingMgr;

	// Organizations: how many the user administers, the stored JSON of those loaded (by id), the active one
	protected int __nbAdminOrgs = 0;
	protected Dictionary<string, JSONObject> __orgJson = new Dictionary<string, JSONObject>();
	protected BSOrganization __activeOrg;

	protected BSTour __selectedTour;

	//========================================================================
	// Life cycle and navigation
	//========================================================================

	public override void init()
	{
		Instance = this;
		base.init();
	}

	protected override BSCacheMgr createCacheMgr()
	{
		return new BSAdminCacheMgr();
	}

	protected BSAdminCacheMgr getCacheMgr()
	{
		return __cacheMgr as BSAdminCacheMgr;
	}

	protected BSAdminAppUI getUI()
	{
		return __ui as BSAdminAppUI;
	}

	public void initJudgingMgr(BSJudgingNetworkMgr _mgr)
	{
		__judgingMgr = _mgr;
	}

	public BSJudgingNetworkMgr getJudgingMgr()
	{
		return __judgingMgr;
	}

	// Hooks of the organizer cache (selected organization, first start)
	protected virtual bool cache_isFirstExperience() { return false; }
	protected virtual void cache_setFirstExperienceDone() {}
	/// <summary>
	/// The organization kept for the next start ("" when none).
	/// </summary>
	public virtual string cache_getSelectedOrg() { return ""; }
	protected virtual void cache_setSelectedOrg(string _id) {}

	/// <summary>
	/// First screen: the presentation until it was seen once, then the session straight away when
	/// the credentials are remembered, else the sign-in page.
	/// </summary>
	protected override void start()
	{
		if (cache_isFirstExperience())
		{
			getUI().showPage_presentation();
			return;
		}
		string _email = cache_getAuthEmail();
		string _pwd = cache_getAuthPassword();
		if (!cache_getAuthRemember() || string.IsNullOrEmpty(_email) || string.IsNullOrEmpty(_pwd))
		{
			getUI().showPage_signIn(false);
			return;
		}
		signIn(_email, _pwd, delegate(int _error, string _authId)
		{
			if (_error == ERROR_NONE)
			{
				startSession(_authId, _email, _pwd, true);
			}
			else
			{
				getUI().showPage_signIn(false);
			}
		});
	}

	public void showSignIn()
	{
		cache_setFirstExperienceDone();
		getUI().showPage_signIn(false);
	}

	/// <summary>
	/// Stores the credentials (the password only when remembered), loads the account and the
	/// organizations the user administers, restores the cached organization, then shows the home
	/// page.
	/// </summary>
	public void startSession(string _authId, string _email, string _pwd, bool _remember)
	{
		__cacheMgr.setAuth(_email, _pwd, _remember);
		__email = _email;
		startLoading();
		request("account_get", Params("email", _email), delegate(int _error, JSONObject _account)
		{
			if (_error != ERROR_NONE)
			{
				stopLoading();
				getUI().showPage_signIn(false);
				return;
			}
			__userId = ISAWS.GetValueFromJSON(_account, "user_id");
			__emailConfirmed = _account.HasField("email_confirmed") && _account.GetField("email_confirmed").b;
			__signedIn = true;
			loadOnlineVersion();
			admin_getListOfOrganizations(delegate(List<BSOrganization> _orgs)
			{
				stopLoading();
				string _cached = cache_getSelectedOrg();
				for (int _i = 0; _i < _orgs.Count; _i++)
				{
					if (_orgs[_i].getId() == _cached || _orgs.Count == 1)
					{
						setActiveOrganization(_orgs[_i]);
					}
				}
				showHome(false);
			});
		});
	}

	/// <summary>
	/// Not signed in: sign-in page; e-mail not confirmed: confirmation page; an organization
	/// selected: its page; else the organization list.
	/// </summary>
	public void showHome(bool _afterEmailVerification)
	{
		if (!__signedIn)
		{
			getUI().showPage_signIn(false);
		}
		else if (!__emailConfirmed)
		{
			getUI().showPage_signUp_confirmEmail(__email, false);
		}
		else if (__activeOrg != null)
		{
			getUI().clearHistory();
			getUI().showPage_org_edit(__activeOrg.getId(), false);
		}
		else
		{
			getUI().clearHistory();
			getUI().showPage_org_list(false);
		}
	}

	/// <summary>
	/// Ends the session: forgets the password (the e-mail and the remember choice stay for the next
	/// sign-in), the selected organization and the last event.
	/// </summary>
	public virtual void signOut()
	{
		__cacheMgr.setAuth(__email, "", __cacheMgr.getAuthRemember());
		cache_setSelectedOrg("");
		__signedIn = false;
		__emailConfirmed = false;
		__userId = "";
		__activeOrg = null;
		__nbAdminOrgs = 0;
		__currentEvent = null;
		getUI().setSelectedOrganization("");
		getUI().showPage_signIn(false);
	}

	/// <summary>
	/// Single-game events are scored on the single-game page, others by the head judge.
	/// </summary>
	public void startScoring(BSEvent _event)
	{
		if (_event != null && _event.isSingleGame())
		{
			getUI().showPage_scoringSingleGame();
		}
		else
		{
			getUI().showPage_scoring(false, true);
		}
	}

	//========================================================================
	// Organizations
	//========================================================================

	/// <summary>
	/// Keeps the stored JSON of an organization (parent, third-party link) and returns its object.
	/// </summary>
	protected BSOrganization registerOrg(JSONObject _json)
	{
		__orgJson[ISAWS.GetValueFromJSON(_json, "id")] = _json;
		BSOrganization _org = new BSOrganization(_json);
		SetObjectName(_org);
		return _org;
	}

	/// <summary>
	/// Organizations whose admins contain the user, or that the user created.
	/// </summary>
	public void admin_getListOfOrganizations(Action<List<BSOrganization>> _callback)
	{
		storeList(ListParams("organizations", "admins", __userId), delegate(int _error, List<JSONObject> _admin)
		{
			storeList(ListParams("organizations", "id_user_creator", __userId), delegate(int _error2, List<JSONObject> _created)
			{
				List<BSOrganization> _orgs = new List<BSOrganization>();
				List<string> _ids = new List<string>();
				_admin.AddRange(_created);
				for (int _i = 0; _i < _admin.Count; _i++)
				{
					string _id = ISAWS.GetValueFromJSON(_admin[_i], "id");
					if (_ids.Contains(_id)) continue;
					_ids.Add(_id);
					_orgs.Add(registerOrg(_admin[_i]));
				}
				__nbAdminOrgs = _orgs.Count;
				reply<List<BSOrganization>>(_callback, _orgs);
			});
		});
	}

	/// <summary>
	/// Never null: an empty organization when it cannot be loaded.
	/// </summary>
	public void organization_getInfo(string _orgId, bool _forceReload, Action<BSOrganization> _callback, bool _p4 = false)
	{
		storeGet("organizations", _orgId, delegate(int _error, JSONObject _data)
		{
			reply<BSOrganization>(_callback, _error == ERROR_NONE ? registerOrg(_data) : new BSOrganization(new JSONObject()));
		});
	}

	public void admin_editOrganizer(string _orgId, Dictionary<string, string> _values, Action<int> _callback)
	{
		JSONObject _json = ToJSON(_values);
		if (_values.ContainsKey("admins"))
		{
			JSONObject _admins = new JSONObject(JSONObject.Type.ARRAY);
			List<string> _ids = ISString.DeserializeList(_values["admins"], ',');
			for (int _i = 0; _i < _ids.Count; _i++) _admins.Add(_ids[_i]);
			_json.AddField("admins", _admins);
		}
		storeUpdate("organizations", _orgId, _json, delegate(int _error, JSONObject _data)
		{
			if (_error == ERROR_NONE) registerOrg(_data);
			reply<int>(_callback, _error);
		});
	}

	/// <summary>
	/// Makes an organization the current one (cached for the next start).
	/// </summary>
	public void setActiveOrganization(BSOrganization _org)
	{
		__activeOrg = _org;
		if (_org == null) return;
		SetObjectName(_org);
		cache_setSelectedOrg(_org.getId());
		getUI().setSelectedOrganization(_org.getId());
	}

	/// <summary>
	/// A value of the active organization (flags are "1"/"0"); "" when none is active.
	/// </summary>
	protected string getOrgValue(string _field)
	{
		Dictionary<string, string> _values = __activeOrg != null ? __activeOrg.getValues() : new Dictionary<string, string>();
		return _values.ContainsKey(_field) ? _values[_field] : "";
	}

	public bool currentOrganizationIsLight() { return getOrgValue("is_light") == "1"; }
	public bool currentOrganizationIsValidated() { return getOrgValue("is_validated") == "1"; }
	public bool currentOrganizationUseRegistration() { return getOrgValue("use_registration") == "1"; }
	public bool currentOrganizationStripeLinked() { return getOrgValue("stripe_id") != ""; }
	public bool currentOrganizationUseTours() { return getOrgValue("use_tours") == "1"; }
	public bool currentOrganizationUseMemberships() { return getOrgValue("use_memberships") == "1"; }

	public bool getOrganizationHasParent()
	{
		return getOrgValue("id_parent") != "";
	}

	/// <summary>
	/// Top of the active organization's parent chain (its "id_root" when stored).
	/// </summary>
	public string getRootIdOrganization()
	{
		if (__activeOrg == null) return "";
		string _root = getOrgValue("id_root");
		if (_root != "") return _root;
		string _id = __activeOrg.getId();
		string _parent = getOrgValue("id_parent");
		for (int _depth = 0; _parent != "" && _depth < 20; _depth++)
		{
			_id = _parent;
			_parent = __orgJson.ContainsKey(_id) ? ISAWS.GetValueFromJSON(__orgJson[_id], "id_parent") : "";
		}
		return _id;
	}

	public int getNbAdminOrgs()
	{
		return __nbAdminOrgs;
	}

	/// <summary>
	/// Child organizations use the templates and heat draws of their root; importing events and
	/// exporting results need a third-party link ("third_party") on the root organization.
	/// </summary>
	public static bool CanPerformAction(CustoAction _action)
	{
		if (Instance == null) return false;
		if (_action == CustoAction.ImportEvent || _action == CustoAction.ExportResults)
		{
			string _root = Instance.getRootIdOrganization();
			return Instance.__orgJson.ContainsKey(_root) && ISAWS.GetValueFromJSON(Instance.__orgJson[_root], "third_party") != "";
		}
		return !Instance.getOrganizationHasParent();
	}

	public void org_addAgeClass(string _orgId, string _ageClassId, string _name, Action<int> _callback)
	{
		JSONObject _v = new JSONObject();
		_v.AddField("id", _orgId + "_" + _ageClassId);
		_v.AddField("id_organization", _orgId);
		_v.AddField("id_ageclass", _ageClassId);
		_v.AddField("name", _name);
		storeCreate("org_ageclasses", _v, ErrorOnly(_callback));
	}

	public void org_getListAgeClass(string _orgId, Action<List<BSOrganizationDivision>> _callback)
	{
		storeListOf(ListParams("org_ageclasses", "id_organization", _orgId), delegate(JSONObject _j) { return new BSOrganizationDivision(_j); }, _callback);
	}

	public void org_editAgeClass(string _id, string _name, Action<int> _callback)
	{
		JSONObject _v = new JSONObject();
		_v.AddField("name", _name);
		storeUpdate("org_ageclasses", _id, _v, ErrorOnly(_callback));
	}

	public void org_deleteAgeClass(string _id, Action<int> _callback)
	{
		storeDelete("org_ageclasses", _id, ErrorOnly(_callback));
	}

	/// <summary>
	/// Teams of an organization (ghost teams when asked).
	/// </summary>
	public void org_getTeams(string _orgId, Action<List<BSUser>> _callback, bool _ghosts)
	{
		storeListOf(ListParams("users", "team_id_org", _orgId, "is_team", "1", "is_ghost", _ghosts ? "1" : "0"), delegate(JSONObject _j) { return new BSUser(_j); }, _callback);
	}

	//========================================================================
	// Templates and rewards
	//========================================================================

	public void org_getListTplDivision(string _orgId, Action<List<BSOrganizationTplDivision>> _callback)
	{
		storeListOf(ListParams("tpl_divisions", "id_organization", _orgId), delegate(JSONObject _j) { return new BSOrganizationTplDivision(_j); }, _callback);
	}

	/// <summary>
	/// Collections of the templates and rewards that the forms add and edit.
	/// </summary>
	public void org_addTplDivision(Dictionary<string, string> _values, Action<int> _callback) { storeCreate("tpl_divisions", ToJSON(_values), ErrorOnly(_callback)); }
	public void org_editTplDivision(string _id, Dictionary<string, string> _values, Action<int> _callback) { storeUpdate("tpl_divisions", _id, ToJSON(_values), ErrorOnly(_callback)); }
	public void org_addTplHeatDraw(Dictionary<string, string> _values, Action<int> _callback) { storeCreate("tpl_heatdraws", ToJSON(_values), ErrorOnly(_callback)); }
	public void org_editTplHeatDraw(string _id, Dictionary<string, string> _values, Action<int> _callback) { storeUpdate("tpl_heatdraws", _id, ToJSON(_values), ErrorOnly(_callback)); }
	public void org_editReward(string _id, Dictionary<string, string> _values, Action<int> _callback) { storeUpdate("rewards", _id, ToJSON(_values), ErrorOnly(_callback)); }

	public void org_deleteTplDivision(string _id, Action<int> _callback)
	{
		storeDelete("tpl_divisions", _id, ErrorOnly(_callback));
	}

	public void org_getListTplHeatDraw(string _orgId, Action<List<BSOrganizationTplHeatDraw>> _callback)
	{
		storeListOf(ListParams("tpl_heatdraws", "id_organization", _orgId), delegate(JSONObject _j) { return new BSOrganizationTplHeatDraw(_j); }, _callback);
	}

	/// <summary>
	/// Deletes the template and its heat draw ("template_" + id).
	/// </summary>
	public void org_deleteTplHeatDraw(string _id, Action<int> _callback)
	{
		storeDelete("tpl_heatdraws", _id, delegate(int _error, JSONObject _data)
		{
			if (_error == ERROR_NONE)
			{
				__heatDraws.Remove("template_" + _id);
				storeDelete("heatdraws", "template_" + _id, delegate(int _e, JSONObject _d) { reply<int>(_callback, ERROR_NONE); });
				return;
			}
			reply<int>(_callback, _error);
		});
	}

	/// <summary>
	/// Templates of the organization (or the public ones) for a scoring type.
	/// </summary>
	public void org_findTplHeatDraw(string _orgId, bool _onlyPublic, string _scoringType, Action<List<BSOrganizationTplHeatDraw>> _callback)
	{
		JSONObject _p = _onlyPublic ? ListParams("tpl_heatdraws", "is_public", "1", "scoring_type", _scoringType) : ListParams("tpl_heatdraws", "id_organization", _orgId, "scoring_type", _scoringType);
		storeListOf(_p, delegate(JSONObject _j) { return new BSOrganizationTplHeatDraw(_j); }, _callback);
	}

	public void org_getListReward(string _orgId, Action<List<BSOrganizationReward>> _callback)
	{
		storeListOf(ListParams("rewards", "id_organization", _orgId), delegate(JSONObject _j) { return new BSOrganizationReward(_j); }, _callback);
	}

	/// <summary>
	/// The store gives the new reward its id (a copy's values carry the id of the reward copied).
	/// </summary>
	public void org_addReward(Dictionary<string, string> _values, Action<int> _callback)
	{
		JSONObject _v = ToJSON(_values);
		_v.RemoveField("id");
		storeCreate("rewards", _v, ErrorOnly(_callback));
	}

	/// <summary>
	/// -3 while a division uses the reward.
	/// </summary>
	public void org_deleteReward(string _id, Action<int> _callback)
	{
		storeDelete("rewards", _id, ErrorOnly(_callback));
	}

	//========================================================================
	// Events and tours
	//========================================================================

	/// <summary>
	/// Events of the selected organization, named in the name cache.
	/// </summary>
	public void admin_getListOfEvents(Action<List<BSEvent>> _callback, string _p2 = "", bool _p3 = false)
	{
		storeListOf(ListParams("events", "id_organization", __ui.getSelectedOrganization()), delegate(JSONObject _j)
		{
			BSEvent _event = new BSEvent(_j);
			SetObjectName(_event);
			return _event;
		}, _callback);
	}

	/// <summary>
	/// Creates an event (or a tour) with the id of the values (-2 when taken), and the division
	/// of a single-game event. An empty id is assigned by the server and written back to _values.
	/// </summary>
	public void admin_addEvent(Dictionary<string, string> _values, Action<int> _callback, bool _isTour, BSEventDivision _divisionToCreate = null)
	{
		storeCreate(_isTour ? "tours" : "events", ToJSON(_values), delegate(int _error, JSONObject _data)
		{
			if (_error == ERROR_NONE) _values["id"] = ISAWS.GetValueFromJSON(_data, "id");
			if (_error != ERROR_NONE || _divisionToCreate == null)
			{
				reply<int>(_callback, _error);
				return;
			}
			storeCreate("divisions", divisionValues(_values["id"], _divisionToCreate.getValues()), ErrorOnly(_callback));
		});
	}

	/// <summary>
	/// Values of a new division of an event: division ids are global, so the id is prefixed with
	/// the event id (except the single-game division, which has the event's id).
	/// </summary>
	protected static JSONObject divisionValues(string _ownerId, Dictionary<string, string> _values, string _ownerField = "id_event")
	{
		JSONObject _json = ToJSON(_values);
		string _id = _values.ContainsKey("id") ? _values["id"] : "";
		if (_id != "" && _id != _ownerId && !_id.StartsWith(_ownerId + "_"))
		{
			_json.AddField("id", _ownerId + "_" + _id);
		}
		_json.AddField(_ownerField, _ownerId);
		return _json;
	}

	/// <summary>
	/// Partial update of an event; the current event follows.
	/// </summary>
	public void admin_editEvent(string _eventId, Dictionary<string, string> _data, Action<int> _callback)
	{
		storeUpdate("events", _eventId, ToJSON(_data), delegate(int _error, JSONObject _event)
		{
			if (_error == ERROR_NONE && __currentEvent != null && __currentEvent.getId() == _eventId)
			{
				__currentEvent.setValues(_data);
			}
			reply<int>(_callback, _error);
		});
	}

	public void tour_edit(string _tourId, Dictionary<string, string> _values, Action<int> _callback)
	{
		storeUpdate("tours", _tourId, ToJSON(_values), ErrorOnly(_callback));
	}

	/// <summary>
	/// -3 while the event has divisions.
	/// </summary>
	public void admin_deleteEvent(string _eventId, Action<int> _callback)
	{
		storeDelete("events", _eventId, delegate(int _error, JSONObject _data)
		{
			if (_error == ERROR_NONE && __currentEvent != null && __currentEvent.getId() == _eventId) __currentEvent = null;
			reply<int>(_callback, _error);
		});
	}

	/// <summary>
	/// Loads the event and its divisions and makes it the current event; null on error.
	/// </summary>
	public void event_getInfo(string _eventId, bool _withDivisions, bool _manualReload, Action<BSEvent> _callback)
	{
		loadEvent(_eventId, delegate(BSEvent _event)
		{
			if (_event != null) __currentEvent = _event;
			reply<BSEvent>(_callback, _event);
		});
	}

	public void event_getDivisions(string _eventId, bool _forceReload, bool _p3, Action<List<BSEventDivision>> _callback)
	{
		storeListOf(ListParams("divisions", "id_event", _eventId), delegate(JSONObject _j) { return new BSEventDivision(_j); }, _callback);
	}

	/// <summary>
	/// Events of a third-party calendar ("import_events", with their divisions).
	/// </summary>
	public void events_getListToImport(string _orgId, Action<List<BSEvent>> _callback)
	{
		storeListOf(ListParams("import_events", "id_organization", getRootIdOrganization()), delegate(JSONObject _j) { return new BSEvent(_j); }, _callback);
	}

	/// <summary>
	/// Stores a snapshot of the division's participants for the third party ("exports").
	/// </summary>
	public void events_exportDivisionTo3rdParty(string _divisionId, Action<int> _callback)
	{
		storeList(ListParams("participants", "id_division", _divisionId), delegate(int _error, List<JSONObject> _items)
		{
			JSONObject _v = new JSONObject();
			_v.AddField("id", _divisionId);
			_v.AddField("id_division", _divisionId);
			_v.AddField("date", DateTime.UtcNow.ToString("o"));
			JSONObject _array = new JSONObject(JSONObject.Type.ARRAY);
			for (int _i = 0; _i < _items.Count; _i++) _array.Add(_items[_i]);
			_v.AddField("participants", _array);
			storeUpdate("exports", _divisionId, _v, ErrorOnly(_callback), true);
		});
	}

	/// <summary>
	/// -2 when the division id is taken.
	/// </summary>
	public void admin_addEventDivision(Dictionary<string, string> _values, Action<int> _callback)
	{
		string _eventId = _values.ContainsKey("id_event") ? _values["id_event"] : (__currentEvent != null ? __currentEvent.getId() : "");
		JSONObject _json = divisionValues(_eventId, _values);
		_values["id"] = ISAWS.GetValueFromJSON(_json, "id");
		storeCreate("divisions", _json, ErrorOnly(_callback));
	}

	public void admin_editEventDivision(string _divisionId, Dictionary<string, string> _values, Action<int> _callback)
	{
		storeUpdate("divisions", _divisionId, ToJSON(_values), ErrorOnly(_callback));
	}

	public void admin_deleteEventDivision(string _divisionId, Action<int> _callback)
	{
		storeDelete("divisions", _divisionId, ErrorOnly(_callback));
	}

	/// <summary>
	/// Creates divisions of an event (or tour divisions of a tour) in one batch.
	/// </summary>
	public void admin_addEventDivisionMulti(string _ownerId, List<BSDivisionObjectStatus> _divisions, Action<int> _callback, bool _isTour)
	{
		JSONObject _ops = new JSONObject(JSONObject.Type.ARRAY);
		for (int _i = 0; _i < _divisions.Count; _i++)
		{
			_ops.Add(BatchOp("create", _isTour ? "tour_divisions" : "divisions", null, divisionValues(_ownerId, _divisions[_i].getValues(), _isTour ? "id_tour" : "id_event")));
		}
		storeBatch(_ops, ErrorOnly(_callback));
	}

	/// <summary>
	/// Loads a tour with its divisions and makes it the selected tour; null on error.
	/// </summary>
	public void tour_getInfo(string _tourId, Action<BSTour> _callback)
	{
		loadWithDivisions("tours", _tourId, "tour_divisions", "id_tour", delegate(JSONObject _tour)
		{
			if (_tour == null)
			{
				reply<BSTour>(_callback, null);
				return;
			}
			List<JSONObject> _divisions = _tour.GetField("divisions").list;
			for (int _i = 0; _i < _divisions.Count; _i++)
			{
				__names["tour_division:" + ISAWS.GetValueFromJSON(_divisions[_i], "id")] = ISAWS.GetValueFromJSON(_tour, "name") + " – " + ISAWS.GetValueFromJSON(_divisions[_i], "name");
			}
			__selectedTour = new BSTour(_tour);
			SetObjectName(__selectedTour);
			reply<BSTour>(_callback, __selectedTour);
		});
	}

	public BSTour getSelectedTour()
	{
		return __selectedTour;
	}

	public void tour_editDivision(string _tourDivId, Dictionary<string, string> _values, Action<int> _callback)
	{
		storeUpdate("tour_divisions", _tourDivId, ToJSON(_values), ErrorOnly(_callback));
	}

	/// <summary>
	/// -4 while the tour division has stops.
	/// </summary>
	public void tour_deleteDivision(string _tourDivId, Action<int> _callback)
	{
		storeDelete("tour_divisions", _tourDivId, ErrorOnly(_callback));
	}

	/// <summary>
	/// Tours of the active organization.
	/// </summary>
	public void admin_getListOfTours(Action<List<BSTour>> _callback)
	{
		storeListOf(ListParams("tours", "id_organization", __ui.getSelectedOrganization()), delegate(JSONObject _j) { return new BSTour(_j); }, _callback);
	}

	public void tour_getStops(string _tourDivId, Action<List<BSTourDivisionStop>> _callback)
	{
		storeListOf(ListParams("tour_stops", "id_tour_division", _tourDivId), delegate(JSONObject _j) { return new BSTourDivisionStop(_j); }, _callback);
	}

	/// <summary>
	/// Divisions of the organization's events that can be stops of a tour division: same age
	/// class and sport. Their events' names are in the name cache.
	/// </summary>
	public void tour_getStopDivisions(string _tourDivId, Action<List<BSEventDivision>> _callback)
	{
		storeGet("tour_divisions", _tourDivId, delegate(int _error, JSONObject _tourDivision)
		{
			admin_getListOfEvents(delegate(List<BSEvent> _events)
			{
				List<string> _ids = new List<string>();
				for (int _i = 0; _i < _events.Count; _i++) _ids.Add(_events[_i].getId());
				storeListOf(ListParams("divisions", "id_event", _ids, "id_division", ISAWS.GetValueFromJSON(_tourDivision, "id_division"), "sport", ISAWS.GetValueFromJSON(_tourDivision, "sport")), delegate(JSONObject _j) { return new BSEventDivision(_j); }, _callback);
			});
		});
	}

	public void tour_addStop(Dictionary<string, string> _values, Action<int> _callback)
	{
		storeStop(BatchOp("create", "tour_stops", null, ToJSON(_values)), _values, _callback);
	}

	public void tour_editStop(string _id, Dictionary<string, string> _values, Action<int> _callback)
	{
		unlinkStop(_id, delegate(JSONObject _ops) { storeStop(BatchOp("update", "tour_stops", _id, ToJSON(_values)), _values, _callback, _ops); });
	}

	/// <summary>
	/// Stores the stop, and its event division counts for the tour division from then on (the review's tour points).
	/// </summary>
	protected void storeStop(JSONObject _stopOp, Dictionary<string, string> _values, Action<int> _callback, JSONObject _ops = null)
	{
		storeGet("divisions", _values["id_division"], delegate(int _error, JSONObject _division)
		{
			List<string> _tourDivs = new BSEventDivision(_division).getTourDivisions();
			if (!_tourDivs.Contains(_values["id_tour_division"])) _tourDivs.Add(_values["id_tour_division"]);
			if (_ops == null) _ops = new JSONObject(JSONObject.Type.ARRAY);
			_ops.Add(_stopOp);
			_ops.Add(TourDivisionsOp(_values["id_division"], _tourDivs));
			storeBatch(_ops, ErrorOnly(_callback));
		});
	}

	public void tour_deleteStop(string _id, Action<int> _callback)
	{
		unlinkStop(_id, delegate(JSONObject _ops)
		{
			storeDelete("tour_stops", _id, delegate(int _error, JSONObject _data)
			{
				if (_error != ERROR_NONE) reply<int>(_callback, _error);
				else storeBatch(_ops, ErrorOnly(_callback));
			});
		});
	}

	/// <summary>
	/// The batch op that sets an event division's tour divisions.
	/// </summary>
	protected static JSONObject TourDivisionsOp(string _divisionId, List<string> _tourDivs)
	{
		return BatchOp("update", "divisions", _divisionId, ToJSON(new Dictionary<string, string> { { "tour_divisions", ISString.Serialize(_tourDivs) } }));
	}

	/// <summary>
	/// The ops that take the stored stop's tour division out of its event division's tour_divisions
	/// when no other stop of that tour division points at that event division.
	/// </summary>
	protected void unlinkStop(string _id, Action<JSONObject> _callback)
	{
		storeGet("tour_stops", _id, delegate(int _error, JSONObject _stop)
		{
			string _tourDivId = ISAWS.GetValueFromJSON(_stop, "id_tour_division");
			string _divisionId = ISAWS.GetValueFromJSON(_stop, "id_division");
			storeList(ListParams("tour_stops", "id_tour_division", _tourDivId, "id_division", _divisionId), delegate(int _errorList, List<JSONObject> _stops)
			{
				storeGet("divisions", _divisionId, delegate(int _errorDiv, JSONObject _division)
				{
					List<string> _tourDivs = new BSEventDivision(_division).getTourDivisions();
					JSONObject _ops = new JSONObject(JSONObject.Type.ARRAY);
					if (_stops.Count <= 1 && _tourDivs.Remove(_tourDivId)) _ops.Add(TourDivisionsOp(_divisionId, _tourDivs));
					_callback(_ops);
				});
			});
		});
	}

	/// <summary>
	/// Tour divisions of the organization's tours that match a division: id → "tour – division".
	/// </summary>
	public void tour_getDivisionList(string _orgId, string _ageClassCode, string _sport, bool _isTeam, Action<Dictionary<string, string>> _callback)
	{
		storeList(ListParams("tours", "id_organization", _orgId), delegate(int _error, List<JSONObject> _tours)
		{
			List<string> _tourIds = new List<string>();
			Dictionary<string, string> _tourNames = new Dictionary<string, string>();
			for (int _i = 0; _i < _tours.Count; _i++)
			{
				_tourIds.Add(ISAWS.GetValueFromJSON(_tours[_i], "id"));
				_tourNames[ISAWS.GetValueFromJSON(_tours[_i], "id")] = ISAWS.GetValueFromJSON(_tours[_i], "name");
			}
			storeList(ListParams("tour_divisions", "id_tour", _tourIds, "id_division", _ageClassCode, "sport", _sport), delegate(int _errorDiv, List<JSONObject> _divisions)
			{
				Dictionary<string, string> _options = new Dictionary<string, string>();
				for (int _i = 0; _i < _divisions.Count; _i++)
				{
					string _team = ISAWS.GetValueFromJSON(_divisions[_i], "is_team");
					if (_team != "" && (_team == "1") != _isTeam) continue;
					string _name = _tourNames[ISAWS.GetValueFromJSON(_divisions[_i], "id_tour")] + " – " + ISAWS.GetValueFromJSON(_divisions[_i], "name");
					__names["tour_division:" + ISAWS.GetValueFromJSON(_divisions[_i], "id")] = _name;
					_options[ISAWS.GetValueFromJSON(_divisions[_i], "id")] = _name;
				}
				reply<Dictionary<string, string>>(_callback, _options);
			});
		});
	}

	/// <summary>
	/// Ranking of a tour division: tour points (participants' points for that tour division) summed
	/// per user over the divisions linked by its stops, best first.
	/// </summary>
	public void tour_getRanking(string _tourDivId, bool _forceReload, Action<List<BSTourRankingItem>> _callback, int _p4 = -1, int _p5 = -1)
	{
		storeList(ListParams("tour_stops", "id_tour_division", _tourDivId), delegate(int _error, List<JSONObject> _stops)
		{
			List<string> _divisionIds = new List<string>();
			for (int _i = 0; _i < _stops.Count; _i++) _divisionIds.Add(ISAWS.GetValueFromJSON(_stops[_i], "id_division"));
			storeList(ListParams("participants", "id_division", _divisionIds), delegate(int _errorPart, List<JSONObject> _participants)
			{
				withUsers(_participants, delegate()
				{
					Dictionary<string, string> _names = new Dictionary<string, string>();
					Dictionary<string, int> _points = new Dictionary<string, int>();
					List<string> _order = new List<string>();
					for (int _i = 0; _i < _participants.Count; _i++)
					{
						BSOrganizationEventParticipant _participant = new BSOrganizationEventParticipant(_participants[_i]);
						string _user = _participant.getIdUser();
						int _p = _participant.getTourPoints(_tourDivId);
						_names[_user] = _participant.getName();
						if (!_points.ContainsKey(_user))
						{
							_points.Add(_user, 0);
							_order.Add(_user);
						}
						_points[_user] += _p;
					}
					_order.Sort(delegate(string _a, string _b) { return _points[_b].CompareTo(_points[_a]); });
					List<BSTourRankingItem> _ranking = new List<BSTourRankingItem>();
					for (int _i = 0; _i < _order.Count; _i++)
					{
						_ranking.Add(new BSTourRankingItem(_order[_i], _names[_order[_i]], _i + 1, _points[_order[_i]]));
					}
					reply<List<BSTourRankingItem>>(_callback, _ranking);
				});
			});
		});
	}

	//========================================================================
	// Participants, users and rosters
	//========================================================================

	/// <summary>
	/// Participants of a division, each with its user under "user".
	/// </summary>
	public void participant_getListForEvent(string _eventId, string _divisionId, bool _withResults, bool _manualReload, Action<List<BSOrganizationEventParticipant>> _callback, bool _p6 = true)
	{
		storeList(ListParams("participants", "id_division", _divisionId), delegate(int _error, List<JSONObject> _items)
		{
			withUsers(_items, delegate()
			{
				List<BSOrganizationEventParticipant> _list = new List<BSOrganizationEventParticipant>();
				for (int _i = 0; _i < _items.Count; _i++) _list.Add(new BSOrganizationEventParticipant(_items[_i]));
				if (_withResults) __reviewed[_divisionId] = _list;
				reply<List<BSOrganizationEventParticipant>>(_callback, _list);
			});
		});
	}

	/// <summary>
	/// The last participant lists loaded with their results (the review's), by division: their
	/// prize money and tour points are edited in place and stored by event_validateResults.
	/// </summary>
	protected Dictionary<string, List<BSOrganizationEventParticipant>> __reviewed = new Dictionary<string, List<BSOrganizationEventParticipant>>();

	/// <summary>
	/// Each division of the event with its final ranking: the results of the last round of its heat
	/// draw that has any, then those that earlier rounds left out, round by round back to the first.
	/// </summary>
	public void event_getSummary(string _eventId, Action<List<BSEventMgrModel>> _callback)
	{
		event_getInfo(_eventId, true, false, delegate(BSEvent _event)
		{
			storeList(ListParams("heatdraws", "id_event", _eventId), delegate(int _error, List<JSONObject> _draws)
			{
				List<BSEventMgrModel> _models = new List<BSEventMgrModel>();
				List<BSEventDivision> _divisions = _event != null ? _event.getDivisions() : new List<BSEventDivision>();
				for (int _d = 0; _d < _divisions.Count; _d++)
				{
					List<BSEventMgtSessionParticipantResult> _results = new List<BSEventMgtSessionParticipantResult>();
					for (int _i = 0; _i < _draws.Count; _i++)
					{
						if (ISAWS.GetValueFromJSON(_draws[_i], "id") != _divisions[_d].getId()) continue;
						List<BSEventMgtAction_round> _rounds = new BSHeatDrawData(_draws[_i]).getRounds();
						for (int _r = _rounds.Count - 1; _r >= 0; _r--) AddRankedOut(_results, _rounds[_r].buildResults());
					}
					_models.Add(new BSEventMgrModel(_divisions[_d].getId(), _divisions[_d].getDivisionName(), _results));
				}
				reply<List<BSEventMgrModel>>(_callback, _models);
			});
		});
	}

	/// <summary>
	/// Adds to a ranking the results of a round whose riders it does not hold yet, ranked after it.
	/// </summary>
	protected static void AddRankedOut(List<BSEventMgtSessionParticipantResult> _ranking, List<BSEventMgtSessionParticipantResult> _round)
	{
		List<string> _ranked = new List<string>();
		for (int _i = 0; _i < _ranking.Count; _i++) _ranked.Add(_ranking[_i].getIdUser());
		for (int _i = 0; _i < _round.Count; _i++)
		{
			if (_ranked.Contains(_round[_i].getIdUser())) continue;
			_round[_i].setRank(_ranking.Count + 1);
			_ranking.Add(_round[_i]);
		}
	}

	/// <summary>
	/// Stores the reviewed prize money and tour points of the event's divisions, then marks the
	/// event's results validated.
	/// </summary>
	public void event_validateResults(string _eventId, Action<int> _callback)
	{
		JSONObject _ops = new JSONObject(JSONObject.Type.ARRAY);
		foreach (KeyValuePair<string, List<BSOrganizationEventParticipant>> _pair in __reviewed)
		{
			if (getDivision(_pair.Key) == null) continue;
			for (int _i = 0; _i < _pair.Value.Count; _i++)
			{
				JSONObject _json = _pair.Value[_i].exportToJSON();
				JSONObject _v = new JSONObject();
				_v.AddField("prize_money", _json.GetField("prize_money"));
				_v.AddField("tour_points", _json.GetField("tour_points"));
				_ops.Add(BatchOp("update", "participants", _pair.Value[_i].getId(), _v));
			}
		}
		Dictionary<string, string> _validated = new Dictionary<string, string>();
		_validated.Add("is_validated", "1");
		_ops.Add(BatchOp("update", "events", _eventId, ToJSON(_validated)));
		storeBatch(_ops, delegate(int _error, JSONObject _data)
		{
			if (_error == ERROR_NONE)
			{
				__reviewed.Clear();
				if (__currentEvent != null && __currentEvent.getId() == _eventId) __currentEvent.setValues(_validated);
			}
			reply<int>(_callback, _error);
		});
	}

	/// <summary>
	/// Adds the stored user of each item ("id_user") under "user", then calls _then.
	/// </summary>
	protected void withUsers(List<JSONObject> _items, Action _then)
	{
		List<string> _ids = new List<string>();
		for (int _i = 0; _i < _items.Count; _i++)
		{
			string _id = ISAWS.GetValueFromJSON(_items[_i], "id_user");
			if (_id != "" && !_ids.Contains(_id)) _ids.Add(_id);
		}
		if (_ids.Count == 0)
		{
			_then();
			return;
		}
		storeList(ListParams("users", "id", _ids), delegate(int _error, List<JSONObject> _users)
		{
			Dictionary<string, JSONObject> _byId = new Dictionary<string, JSONObject>();
			for (int _i = 0; _i < _users.Count; _i++) _byId[ISAWS.GetValueFromJSON(_users[_i], "id")] = _users[_i];
			for (int _i = 0; _i < _items.Count; _i++)
			{
				string _id = ISAWS.GetValueFromJSON(_items[_i], "id_user");
				if (_byId.ContainsKey(_id)) _items[_i].AddField("user", _byId[_id]);
			}
			_then();
		});
	}

	/// <summary>
	/// -2 when the user is already in the division.
	/// </summary>
	public void admin_addEventParticipant(Dictionary<string, string> _values, Action<int> _callback)
	{
		storeCreate("participants", ToJSON(_values), ErrorOnly(_callback));
	}

	/// <summary>
	/// Adds users to the selected division with seeds from _maxSeed (the next free seed); with _createUsers the users
	/// are stored first (upsert). The callback gets the number of participants created.
	/// </summary>
	public void admin_addEventParticipants(List<BSUser> _users, Action<int> _callback, int _maxSeed, bool _createUsers, Dictionary<string, Dictionary<string, object>> _userParams)
	{
		string _divisionId = __ui.getSelectedEventDivision();
		addParticipantsFrom(_users, 0, 0, _divisionId, _maxSeed, _createUsers, _userParams, _callback);
	}

	protected void addParticipantsFrom(List<BSUser> _users, int _index, int _nbCreated, string _divisionId, int _maxSeed, bool _createUsers, Dictionary<string, Dictionary<string, object>> _userParams, Action<int> _callback)
	{
		if (_index >= _users.Count)
		{
			reply<int>(_callback, _nbCreated);
			return;
		}
		BSUser _user = _users[_index];
		BSOrganizationEventParticipant _participant = new BSOrganizationEventParticipant(_user.getId(), _divisionId, _user, _user.isTeam(), _maxSeed + _nbCreated);
		JSONObject _values = ToJSON(_participant.getValues());
		if (_userParams != null && _userParams.ContainsKey(_user.getId()))
		{
			foreach (KeyValuePair<string, object> _pair in _userParams[_user.getId()])
			{
				if (_pair.Value != null) _values.AddField(_pair.Key, _pair.Value.ToString());
			}
		}
		JSONObject _ops = new JSONObject(JSONObject.Type.ARRAY);
		if (_createUsers)
		{
			JSONObject _op = BatchOp("update", "users", _user.getId(), ToJSON(_user.getValues()));
			_op.AddField("upsert", true);
			_ops.Add(_op);
		}
		_ops.Add(BatchOp("create", "participants", null, _values));
		storeBatch(_ops, delegate(int _error, JSONObject _data)
		{
			addParticipantsFrom(_users, _index + 1, _nbCreated + (_error == ERROR_NONE ? 1 : 0), _divisionId, _maxSeed, _createUsers, _userParams, _callback);
		});
	}

	public void admin_editEventParticipant(string _participantId, Dictionary<string, string> _values, Action<int> _callback)
	{
		storeUpdate("participants", _participantId, ToJSON(_values), ErrorOnly(_callback));
	}

	public void admin_deleteEventParticipant(string _participantId, string _divisionId, Action<int> _callback, bool _refundAll = false)
	{
		storeDelete("participants", _participantId, ErrorOnly(_callback));
	}

	public void admin_confirmEventParticipant(string _participantId, string _divisionId, Action<int> _callback)
	{
		JSONObject _v = new JSONObject();
		_v.AddField("registration_status", BSOrganizationEventParticipant.Registration.confirmed.ToString());
		storeUpdate("participants", _participantId, _v, ErrorOnly(_callback));
	}

	/// <summary>
	/// Moves a participant to another division (last seed there); null on error.
	/// </summary>
	public void admin_moveEventParticipant(string _participantId, string _destDivisionId, string _srcDivisionId, Action<BSOrganizationEventParticipant> _callback)
	{
		storeList(ListParams("participants", "id_division", _destDivisionId), delegate(int _errorList, List<JSONObject> _dest)
		{
			JSONObject _v = new JSONObject();
			_v.AddField("id_division", _destDivisionId);
			_v.AddField("seed", (_dest.Count + 1).ToString());
			storeUpdate("participants", _participantId, _v, delegate(int _error, JSONObject _data)
			{
				reply<BSOrganizationEventParticipant>(_callback, _error == ERROR_NONE ? new BSOrganizationEventParticipant(_data) : null);
			});
		});
	}

	/// <summary>
	/// Stores the seeds of the changed participants in one batch.
	/// </summary>
	public void admin_updateSeeding(List<BSOrganizationEventParticipant> _changed, Action<int> _callback)
	{
		if (_changed.Count == 0)
		{
			reply<int>(_callback, ERROR_NONE);
			return;
		}
		JSONObject _ops = new JSONObject(JSONObject.Type.ARRAY);
		for (int _i = 0; _i < _changed.Count; _i++)
		{
			JSONObject _v = new JSONObject();
			_v.AddField("seed", _changed[_i].getSeed().ToString());
			_ops.Add(BatchOp("update", "participants", _changed[_i].getId(), _v));
		}
		storeBatch(_ops, ErrorOnly(_callback));
	}

	/// <summary>
	/// Suggested users: past participants of the organization's divisions of that sport and
	/// age class (every organization when _orgId is "").
	/// </summary>
	public void event_getParticipantsReco(string _orgId, string _sport, string _gender, Action<List<BSUser>> _callback, bool _onlyGhosts, bool _isTeam, string _ageClassId)
	{
		List<object> _where = new List<object>();
		if (_sport != "") { _where.Add("sport"); _where.Add(_sport); }
		if (_ageClassId != "") { _where.Add("id_division"); _where.Add(_ageClassId); }
		storeList(ListParams("divisions", _where.ToArray()), delegate(int _error, List<JSONObject> _divisions)
		{
			List<string> _eventIds = new List<string>();
			for (int _i = 0; _i < _divisions.Count; _i++) _eventIds.Add(ISAWS.GetValueFromJSON(_divisions[_i], "id_event"));
			JSONObject _events = _orgId == "" ? ListParams("events", "id", _eventIds) : ListParams("events", "id", _eventIds, "id_organization", _orgId);
			storeList(_events, delegate(int _errorEvents, List<JSONObject> _eventItems)
			{
				List<string> _okEvents = new List<string>();
				for (int _i = 0; _i < _eventItems.Count; _i++) _okEvents.Add(ISAWS.GetValueFromJSON(_eventItems[_i], "id"));
				List<string> _divisionIds = new List<string>();
				for (int _i = 0; _i < _divisions.Count; _i++)
				{
					if (_okEvents.Contains(ISAWS.GetValueFromJSON(_divisions[_i], "id_event"))) _divisionIds.Add(ISAWS.GetValueFromJSON(_divisions[_i], "id"));
				}
				storeList(ListParams("participants", "id_division", _divisionIds), delegate(int _errorPart, List<JSONObject> _participants)
				{
					List<string> _userIds = new List<string>();
					for (int _i = 0; _i < _participants.Count; _i++)
					{
						string _id = ISAWS.GetValueFromJSON(_participants[_i], "id_user");
						if (!_userIds.Contains(_id)) _userIds.Add(_id);
					}
					storeList(ListParams("users", "id", _userIds, "is_team", _isTeam ? "1" : "0"), delegate(int _errorUsers, List<JSONObject> _users)
					{
						List<BSUser> _list = new List<BSUser>();
						for (int _i = 0; _i < _users.Count; _i++)
						{
							if (_onlyGhosts && ISAWS.GetValueFromJSON(_users[_i], "is_ghost") != "1") continue;
							_list.Add(new BSUser(_users[_i]));
						}
						reply<List<BSUser>>(_callback, _list);
					});
				});
			});
		});
	}

	/// <summary>
	/// Users (or teams) whose name contains the text.
	/// </summary>
	public void user_search(string _text, Action<List<BSUser>> _callback, bool _onlyGhosts, bool _isTeam, string _sport)
	{
		JSONObject _p = (_isTeam && _sport != "") ? ListParams("users", "is_team", "1", "team_sport", _sport) : ListParams("users", "is_team", _isTeam ? "1" : "0");
		if (_onlyGhosts) _p.GetField("where").AddField("is_ghost", "1");
		_p.AddField("q", _text);
		storeListOf(_p, delegate(JSONObject _j) { return new BSUser(_j); }, _callback);
	}

	/// <summary>
	/// null on error.
	/// </summary>
	public void user_getInfo(string _userId, bool _manualReload, Action<BSUser> _callback)
	{
		storeGet("users", _userId, delegate(int _error, JSONObject _data)
		{
			reply<BSUser>(_callback, _error == ERROR_NONE ? new BSUser(_data) : null);
		});
	}

	public void user_edit(string _userId, Dictionary<string, string> _values, Action<int> _callback)
	{
		storeUpdate("users", _userId, ToJSON(_values), ErrorOnly(_callback));
	}

	/// <summary>
	/// Creates a user, team or ghost with the id of the values (-2 when taken).
	/// </summary>
	public void admin_addUser(Dictionary<string, string> _values, Action<int, BSUser> _callback)
	{
		storeCreate("users", ToJSON(_values), delegate(int _error, JSONObject _data)
		{
			reply<int, BSUser>(_callback, _error, _error == ERROR_NONE ? new BSUser(_data) : null);
		});
	}

	/// <summary>
	/// Entries of a team, each named after its player.
	/// </summary>
	public void roster_get(string _teamId, Action<List<BSUserRoster>> _callback)
	{
		storeList(ListParams("rosters", "id_team", _teamId), delegate(int _error, List<JSONObject> _items)
		{
			withUsers(_items, delegate()
			{
				List<BSUserRoster> _list = new List<BSUserRoster>();
				for (int _i = 0; _i < _items.Count; _i++)
				{
					BSUserRoster _roster = new BSUserRoster(_items[_i]);
					if (_items[_i].HasField("user")) _roster.setName(ISAWS.GetValueFromJSON(_items[_i].GetField("user"), "name"));
					_list.Add(_roster);
				}
				reply<List<BSUserRoster>>(_callback, _list);
			});
		});
	}

	public void roster_add(Dictionary<string, string> _values, Action<int> _callback)
	{
		storeCreate("rosters", ToJSON(_values), ErrorOnly(_callback));
	}

	public void roster_edit(string _rosterId, Dictionary<string, string> _values, Action<int> _callback)
	{
		storeUpdate("rosters", _rosterId, ToJSON(_values), ErrorOnly(_callback));
	}

	public void roster_delete(string _rosterId, Action<int> _callback)
	{
		storeDelete("rosters", _rosterId, ErrorOnly(_callback));
	}

	//========================================================================
	// Memberships, members, discounts
	//========================================================================

	/// <summary>
	/// Memberships of an organization: "active" (not ended), "finished", "test" (is_test).
	/// </summary>
	public void registration_membershipGetList(string _orgId, Action<List<BSMembership>> _callback, string _filter)
	{
		storeList(ListParams("memberships", "id_organization", _orgId), delegate(int _error, List<JSONObject> _items)
		{
			List<BSMembership> _list = new List<BSMembership>();
			string _today = DateTime.Today.ToString("yyyy-MM-dd");
			for (int _i = 0; _i < _items.Count; _i++)
			{
				bool _test = ISAWS.GetValueFromJSON(_items[_i], "is_test") == "1";
				string _end = ISAWS.GetValueFromJSON(_items[_i], "date_end");
				bool _finished = _end != "" && string.CompareOrdinal(_end, _today) < 0;
				if (_filter == "test" && !_test) continue;
				if (_filter == "active" && (_test || _finished)) continue;
				if (_filter == "finished" && (_test || !_finished)) continue;
				_list.Add(new BSMembership(_items[_i]));
			}
			reply<List<BSMembership>>(_callback, _list);
		});
	}

	public void registration_addMembership(Dictionary<string, string> _values, Action<int> _callback)
	{
		storeCreate("memberships", ToJSON(_values), ErrorOnly(_callback));
	}

	public void registration_editMembership(string _id, Dictionary<string, string> _values, Action<int> _callback)
	{
		storeUpdate("memberships", _id, ToJSON(_values), ErrorOnly(_callback));
	}

	public void registration_addMembershipType(Dictionary<string, string> _values, Action<int> _callback)
	{
		if (!_values.ContainsKey("id_organization") || _values["id_organization"] == "") _values["id_organization"] = __ui.getSelectedOrganization();
		storeCreate("membership_types", ToJSON(_values), ErrorOnly(_callback));
	}

	public void registration_editMembershipType(string _id, Dictionary<string, string> _values, Action<int> _callback)
	{
		storeUpdate("membership_types", _id, ToJSON(_values), ErrorOnly(_callback));
	}

	/// <summary>
	/// -3 while members have this type.
	/// </summary>
	public void registration_deleteMembershipType(string _typeId, string _membershipId, Action<int> _callback)
	{
		storeDelete("membership_types", _typeId, ErrorOnly(_callback));
	}

	/// <summary>
	/// A page of the organization's members (all, or of one type) with the count per type; a page
	/// past the end is moved to the last page.
	/// </summary>
	public void registration_getMembers(string _orgId, Action<BSOrganizationMembers> _callback, string _typeFilter, int _page, int _pageSize)
	{
		storeList(ListParams("members", "id_organization", _orgId), delegate(int _error, List<JSONObject> _all)
		{
			storeList(ListParams("membership_types", "id_organization", _orgId), delegate(int _errorTypes, List<JSONObject> _types)
			{
				JSONObject _summary = new JSONObject();
				JSONObject _overview = new JSONObject(JSONObject.Type.ARRAY);
				_overview.Add(TypeOverview("all", "all", _all.Count));
				for (int _t = 0; _t < _types.Count; _t++)
				{
					int _count = 0;
					for (int _i = 0; _i < _all.Count; _i++)
					{
						if (ISAWS.GetValueFromJSON(_all[_i], "id_membership_type") == ISAWS.GetValueFromJSON(_types[_t], "id")) _count++;
					}
					_overview.Add(TypeOverview(ISAWS.GetValueFromJSON(_types[_t], "id"), ISAWS.GetValueFromJSON(_types[_t], "name"), _count));
				}
				List<JSONObject> _selected = new List<JSONObject>();
				for (int _i = 0; _i < _all.Count; _i++)
				{
					if (_typeFilter == "all" || _typeFilter == "" || ISAWS.GetValueFromJSON(_all[_i], "id_membership_type") == _typeFilter) _selected.Add(_all[_i]);
				}
				int _size = _pageSize > 0 ? _pageSize : 50;
				int _pageNb = Math.Max(1, (_selected.Count + _size - 1) / _size);
				int _pageOk = Math.Min(Math.Max(0, _page), _pageNb - 1);
				JSONObject _members = new JSONObject(JSONObject.Type.ARRAY);
				for (int _i = _pageOk * _size; _i < _selected.Count && _i < (_pageOk + 1) * _size; _i++) _members.Add(_selected[_i]);
				_summary.AddField("id_membership_type", _typeFilter == "" ? "all" : _typeFilter);
				_summary.AddField("page", _pageOk);
				_summary.AddField("page_nb", _pageNb);
				_summary.AddField("memberships", _overview);
				_summary.AddField("members", _members);
				reply<BSOrganizationMembers>(_callback, new BSOrganizationMembers(_summary));
			});
		});
	}

	protected static JSONObject TypeOverview(string _id, string _name, int _count)
	{
		JSONObject _o = new JSONObject();
		_o.AddField("id", _id);
		_o.AddField("name", _name);
		_o.AddField("count", _count);
		return _o;
	}

	/// <summary>
	/// Members whose name, e-mail or code (searchType) contains the value.
	/// </summary>
	public void registration_searchMember(string _orgId, string _searchType, string _value, Action<List<BSMember>> _callback)
	{
		JSONObject _p = ListParams("members", "id_organization", _orgId);
		_p.AddField("q", _value);
		JSONObject _fields = new JSONObject(JSONObject.Type.ARRAY);
		_fields.Add(_searchType);
		_p.AddField("q_fields", _fields);
		storeListOf(_p, delegate(JSONObject _j) { return new BSMember(_j); }, _callback);
	}

	/// <summary>
	/// A membership and its types; null on error.
	/// </summary>
	public void registration_getMembership(string _id, Action<BSMembership, List<BSMembershipType>> _callback)
	{
		storeGet("memberships", _id, delegate(int _error, JSONObject _membership)
		{
			storeListOf(ListParams("membership_types", "id_membership", _id), delegate(JSONObject _j) { return new BSMembershipType(_j); }, delegate(List<BSMembershipType> _types)
			{
				reply<BSMembership, List<BSMembershipType>>(_callback, _error == ERROR_NONE ? new BSMembership(_membership) : null, _types);
			});
		});
	}

	/// <summary>
	/// The memberships a member's user holds in the organization, with the names of the
	/// memberships and types in the name cache.
	/// </summary>
	public void registration_getUserMemberships(BSMember _member, Action<List<BSUserMembership>> _callback)
	{
		storeListOf(ListParams("members", "id_organization", _member.getIdOrganization(), "id_user", _member.getIdUser()), delegate(JSONObject _j) { return new BSUserMembership(_j); }, delegate(List<BSUserMembership> _list)
		{
			List<string> _keys = new List<string>();
			for (int _i = 0; _i < _list.Count; _i++)
			{
				_keys.Add("membership:" + _list[_i].getIdMembership());
				_keys.Add("membership_type:" + _list[_i].getIdMembershipType());
			}
			getObjectNames(_keys, delegate() { _callback(_list); });
		});
	}

	public void registration_editUserMembership(string _id, Dictionary<string, string> _values, Action<int> _callback)
	{
		storeUpdate("members", _id, ToJSON(_values), ErrorOnly(_callback));
	}

	public void registration_setRaceNumber(string _memberId, string _number, Action<int> _callback)
	{
		JSONObject _v = new JSONObject();
		_v.AddField("race_number", _number);
		storeUpdate("members", _memberId, _v, ErrorOnly(_callback));
	}

	/// <summary>
	/// Discounts of an event for one item type.
	/// </summary>
	public void eventReg_getDiscounts(string _eventId, int _type, Action<List<BSEventRegDiscount>> _callback)
	{
		storeListOf(ListParams("discounts", "id_event", _eventId, "item_type", _type.ToString()), delegate(JSONObject _j) { return new BSEventRegDiscount(_j); }, _callback);
	}

	public void eventReg_deleteDiscount(string _id, Action<int> _callback)
	{
		storeDelete("discounts", _id, ErrorOnly(_callback));
	}

	/// <summary>
	/// Registration orders of an event for one item type (made by the registration site).
	/// </summary>
	public void eventReg_getOrders(string _eventId, int _type, Action<List<BSUserOrder>> _callback)
	{
		storeListOf(ListParams("orders", "id_event", _eventId, "item_type", _type.ToString()), delegate(JSONObject _j) { return new BSUserOrder(_j); }, _callback);
	}

	public void eventReg_addDiscount(Dictionary<string, string> _values, Action<int> _callback)
	{
		storeCreate("discounts", ToJSON(_values), ErrorOnly(_callback));
	}

	public void eventReg_editDiscount(string _id, Dictionary<string, string> _values, Action<int> _callback)
	{
		storeUpdate("discounts", _id, ToJSON(_values), ErrorOnly(_callback));
	}

	//========================================================================
	// Export
	//========================================================================

	/// <summary>
	/// Writes the members of an organization ("member", filter = type or "all"), the orders of an
	/// event ("event_order") or the participants of a division ("division_participant") to a CSV
	/// file chosen by the user.
	/// </summary>
	public void exportData(string _titleKey, string _type, string _id, string _filter = "")
	{
		JSONObject _p = _type == "member" ? ListParams("members", "id_organization", _id) : _type == "event_order" ? ListParams("orders", "id_event", _id) : ListParams("participants", "id_division", _id);
		if (_type == "member" && _filter != "" && _filter != "all") _p.GetField("where").AddField("id_membership_type", _filter);
		startLoading();
		storeList(_p, delegate(int _error, List<JSONObject> _items)
		{
			withUsers(_items, delegate()
			{
				stopLoading();
				string _path = getCacheMgr().getPathExportParticipants();
				BSFileExplorer.SaveFileWindow(_path, _type + "_" + _id, delegate(bool _ok, string _fullPath)
				{
					if (!_ok) return;
					getCacheMgr().setPathExportParticipants(Path.GetDirectoryName(_fullPath));
					File.WriteAllText(_fullPath, buildCSV(_items));
					__ui.popupInformation(_titleKey, _fullPath, null, "", true);
				}, new string[] { "csv" });
			});
		});
	}

	/// <summary>
	/// One line per item: the text fields of the item then of its user.
	/// </summary>
	protected static string buildCSV(List<JSONObject> _items)
	{
		List<string> _columns = new List<string>();
		for (int _i = 0; _i < _items.Count; _i++)
		{
			AddColumns(_columns, _items[_i], "");
			AddColumns(_columns, _items[_i].GetField("user"), "user.");
		}
		StringBuilder _sb = new StringBuilder();
		_sb.Append(string.Join(";", _columns.ToArray())).Append('\n');
		for (int _i = 0; _i < _items.Count; _i++)
		{
			for (int _c = 0; _c < _columns.Count; _c++)
			{
				string _v = _columns[_c].StartsWith("user.") ? ISAWS.GetValueFromJSON(_items[_i].GetField("user"), _columns[_c].Substring(5)) : ISAWS.GetValueFromJSON(_items[_i], _columns[_c]);
				_sb.Append(_c > 0 ? ";" : "").Append(_v.Replace(";", ",").Replace("\n", " "));
			}
			_sb.Append('\n');
		}
		return _sb.ToString();
	}

	/// <summary>
	/// Adds the text fields of an object (not its objects and arrays) as columns _prefix + field.
	/// </summary>
	protected static void AddColumns(List<string> _columns, JSONObject _json, string _prefix)
	{
		for (int _k = 0; _json != null && _json.keys != null && _k < _json.keys.Count; _k++)
		{
			JSONObject.Type _type = _json.list[_k].type;
			if (_type != JSONObject.Type.OBJECT && _type != JSONObject.Type.ARRAY && !_columns.Contains(_prefix + _json.keys[_k])) _columns.Add(_prefix + _json.keys[_k]);
		}
	}

	//========================================================================
	// Cache of the admin tools
	//========================================================================

	public string cache_getJudgeName() { return getCacheMgr().getJudgeName(); }
	public void cache_setJudgeName(string _value) { getCacheMgr().setJudgeName(_value); }
	public int cache_getJudgeType() { return getCacheMgr().getJudgeType(); }
	public void cache_setJudgeType(int _value) { getCacheMgr().setJudgeType(_value); }
	public int cache_getJudgeIndex() { return getCacheMgr().getJudgeIndex(); }
	public void cache_setJudgeIndex(int _value) { getCacheMgr().setJudgeIndex(_value); }
	public bool cache_getJudgeAutoValidation() { return getCacheMgr().getJudgeAutoValidation(); }
	public void cache_setJudgeAutoValidation(bool _value) { getCacheMgr().setJudgeAutoValidation(_value); }
	public bool cache_getJudgeAutoStartNext() { return getCacheMgr().getJudgeAutoStartNext(); }
	public void cache_setJudgeAutoStartNext(bool _value) { getCacheMgr().setJudgeAutoStartNext(_value); }
	public bool cache_getJudgeAutoPrint() { return getCacheMgr().getJudgeAutoPrint(); }
	public void cache_setJudgeAutoPrint(bool _value) { getCacheMgr().setJudgeAutoPrint(_value); }
	public int cache_getJudgePrintCopies() { return getCacheMgr().getJudgePrintCopies(); }
	public void cache_setJudgePrintCopies(int _value) { getCacheMgr().setJudgePrintCopies(_value); }
	public bool cache_getPlayHorn() { return getCacheMgr().getPlayHorn(); }
	public void cache_setPlayHorn(bool _value) { getCacheMgr().setPlayHorn(_value); }
	public string cache_getPathExportResults() { return getCacheMgr().getPathExportResults(); }
	public void cache_setPathExportResults(string _value) { getCacheMgr().setPathExportResults(_value); }
	public string cache_getPathImportParticipants(string _type) { return getCacheMgr().getPathImportParticipants(_type); }
	public void cache_setPathImportParticipants(string _value, string _type) { getCacheMgr().setPathImportParticipants(_value, _type); }
	public List<string> cache_getMatchImportParticipants(string _type) { return getCacheMgr().getMatchImportParticipants(_type); }
	public void cache_setMatchImportParticipants(List<string> _value, string _type) { getCacheMgr().setMatchImportParticipants(_value, _type); }
	public string getDefaultCountry() { return getCacheMgr().getDefaultCountry(); }
	public void setDefaultCountry(string _value) { getCacheMgr().setDefaultCountry(_value); }

	//========================================================================
	// Heat draws (plans of actions by key: division id or "template_" + id), stored whole in
	// "heatdraws" as BSHeatDrawData JSON ({id, id_event, actions}, rounds with their heats).
	//========================================================================

	/// <summary>
	/// The event of a heat-draw key: the current event for its divisions, "" for templates.
	/// </summary>
	protected string getHeatDrawEventId(string _key)
	{
		return getDivision(_key) != null ? __currentEvent.getId() : "";
	}

	/// <summary>
	/// Loads a heat draw into the local plans; an empty one when none is stored.
	/// </summary>
	protected void loadHeatDraw(string _key, Action<BSHeatDrawData> _onLoaded)
	{
		storeGet("heatdraws", _key, delegate(int _error, JSONObject _stored)
		{
			BSHeatDrawData _draw = _error == ERROR_NONE ? new BSHeatDrawData(_stored) : new BSHeatDrawData(_key, getHeatDrawEventId(_key));
			__heatDraws[_key] = _draw;
			_onLoaded(_draw);
		});
	}

	protected BSHeatDrawData getHeatDraw(string _key)
	{
		if (!__heatDraws.ContainsKey(_key)) __heatDraws[_key] = new BSHeatDrawData(_key, getHeatDrawEventId(_key));
		return __heatDraws[_key];
	}

	/// <summary>
	/// The actions of the local plan of _key (with its changes not saved yet), loaded when not held.
	/// </summary>
	public void heatMgr_getActionsForEvent(string _key, Action<List<BSEventMgtAction>> _callback)
	{
		Action<BSHeatDrawData> _back = delegate(BSHeatDrawData _draw)
		{
			reply<List<BSEventMgtAction>>(_callback, new List<BSEventMgtAction>(_draw.getActions()));
		};
		if (__heatDraws.ContainsKey(_key)) _back(__heatDraws[_key]);
		else loadHeatDraw(_key, _back);
	}

	/// <summary>
	/// Never null: an empty heat draw when none is stored.
	/// </summary>
	public void heatMgr_getDataForEvent(string _key, Action<BSHeatDrawData> _callback)
	{
		loadHeatDraw(_key, delegate(BSHeatDrawData _draw) { reply<BSHeatDrawData>(_callback, _draw); });
	}

	/// <summary>
	/// Replaces the plan of _key by a copy of another plan (without its heats), then stores it.
	/// </summary>
	public void heatMgr_copyFrom(string _key, BSHeatDrawData _source, Action<int> _callback)
	{
		getHeatDraw(_key).copyFrom(_source);
		heatMgr_save(_key, _callback);
	}

	/// <summary>
	/// Stores the local plan of _key. The first round of a division's plan (not a single game's)
	/// is drawn first while none of its heats has started: the division's main-list participants,
	/// by seed, go where the round's seeding places their seeds. The later rounds get their riders
	/// from the rounds before them (AdvanceRounds).
	/// </summary>
	public void heatMgr_save(string _key, Action<int> _callback)
	{
		BSEventDivision _division = getDivision(_key);
		List<BSEventMgtAction_round> _rounds = getHeatDraw(_key).getRounds();
		Action _store = delegate()
		{
			if (_division != null) AdvanceRounds(_rounds, _division);
			storeUpdate("heatdraws", _key, getHeatDraw(_key).exportToJSON(), ErrorOnly(_callback), true);
		};
		if (_division == null || event_isSingleGame() || _rounds.Count == 0 || HasStarted(_rounds[0]))
		{
			_store();
			return;
		}
		participant_getListForEvent(_division.getIdEvent(), _key, false, false, delegate(List<BSOrganizationEventParticipant> _list)
		{
			_list.Sort(delegate(BSOrganizationEventParticipant _a, BSOrganizationEventParticipant _b) { return _a.SeedCompareTo(_b, false); });
			List<BSEventMgtHeatParticipant> _entrants = new List<BSEventMgtHeatParticipant>();
			for (int _i = 0; _i < _list.Count; _i++)
			{
				if (_list[_i].getLabel() == BSOrganizationEventParticipant.Label.main) _entrants.Add(new BSEventMgtHeatParticipant(_list[_i].getIdUser(), _list[_i].getName(), _list[_i].getSeed()));
			}
			_rounds[0].buildHeats(_entrants, _division.getJerseyColors(_rounds[0].getNbParticipantsPerHeat()));
			_store();
		});
	}

	/// <summary>
	/// Each round whose heats are all finished sends its riders on while the next round has not
	/// started: the best getNbAdvancing() of each heat are the next round's seeds (all first places
	/// by heat, then all second places ..., as its getSeeds names them), drawn into its heats by its
	/// seeding with the division's jersey colours.
	/// </summary>
	protected static void AdvanceRounds(List<BSEventMgtAction_round> _rounds, BSEventDivision _division)
	{
		for (int _r = 0; _r + 1 < _rounds.Count; _r++)
		{
			List<BSEventMgtHeat> _heats = _rounds[_r].getRoundHeats();
			bool _finished = _heats.Count > 0 && _rounds[_r].getDestinations().Count > 0;
			for (int _h = 0; _h < _heats.Count; _h++)
			{
				if (_heats[_h].getStatus() != BSEventMgtHeat.HeatStatus.finished) _finished = false;
			}
			if (!_finished || HasStarted(_rounds[_r + 1])) continue;
			List<BSEventMgtHeatParticipant> _entrants = new List<BSEventMgtHeatParticipant>();
			for (int _place = 0; _place < _rounds[_r].getNbAdvancing(); _place++)
			{
				for (int _h = 0; _h < _heats.Count; _h++)
				{
					List<BSEventMgtHeatParticipant> _ranking = _heats[_h].computeRanking();
					_entrants.Add(_place < _ranking.Count ? _ranking[_place] : null);
				}
			}
			_rounds[_r + 1].buildHeats(_entrants, _division.getJerseyColors(_rounds[_r + 1].getNbParticipantsPerHeat()));
		}
	}

	/// <summary>
	/// A heat of the round is running, on hold or over, or has a scored run.
	/// </summary>
	protected static bool HasStarted(BSEventMgtAction_round _round)
	{
		List<BSEventMgtHeat> _heats = _round.getRoundHeats();
		for (int _h = 0; _h < _heats.Count; _h++)
		{
			if (_heats[_h].getStatus() != BSEventMgtHeat.HeatStatus.pending) return true;
			List<BSEventMgtHeatParticipant> _participants = _heats[_h].getParticipants();
			for (int _p = 0; _p < _participants.Count; _p++)
			{
				if (_participants[_p].getRuns().Count > 0) return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Adds an action to the local plan of its owner (action.getEventId()).
	/// </summary>
	public void heatMgr_addAction(BSEventMgtAction _action)
	{
		getHeatDraw(_action.getEventId()).addAction(_action);
	}

	public void heatMgr_deleteAction(string _key, string _actionId)
	{
		getHeatDraw(_key).removeAction(_actionId);
	}

	/// <summary>
	/// Recomputes the link statuses (source / destination) of the plan's actions.
	/// </summary>
	public void heatMgr_refreshLinks(string _key)
	{
		getHeatDraw(_key).refreshLinks();
	}

	/// <summary>
	/// The action after _order in creation order: rounds only (seeding mode) or any action (link
	/// mode, the seeding action included when _withSeeding), sessions skipped when asked; null at
	/// the end.
	/// </summary>
	public BSEventMgtAction heatMgr_getActionAfterOrder(string _key, int _order, bool _onlyRounds, bool _withSeeding, bool _skipSessions)
	{
		List<BSEventMgtAction> _actions = getHeatDraw(_key).getActions();
		BSEventMgtAction _next = null;
		for (int _i = 0; _i < _actions.Count; _i++)
		{
			BSEventMgtAction _a = _actions[_i];
			if (_a.getCreationOrder() <= _order) continue;
			if (_onlyRounds && !_a.isRound()) continue;
			if (!_withSeeding && _a.isSeeding()) continue;
			if (_skipSessions && _a.isSession()) continue;
			if (_next == null || _a.getCreationOrder() < _next.getCreationOrder()) _next = _a;
		}
		return _next;
	}

	//========================================================================
	// Heats of an event
	//========================================================================

	/// <summary>
	/// The drawn heats of every stored heat draw of an event, in draw order (division order of
	/// the current event, then the actions' order, then index in the round), and whether the
	/// event's results are validated ("is_validated").
	/// </summary>
	protected void loadEventHeats(string _eventId, Action<int, List<BSEventMgtHeat>, bool> _onLoaded)
	{
		storeGet("events", _eventId, delegate(int _errorEvent, JSONObject _event)
		{
			bool _validated = _errorEvent == ERROR_NONE && (ISAWS.GetValueFromJSON(_event, "is_validated") == "1" || ISAWS.GetValueFromJSON(_event, "is_validated") == "true");
			storeList(ListParams("heatdraws", "id_event", _eventId), delegate(int _error, List<JSONObject> _draws)
			{
				List<BSHeatDrawData> _list = new List<BSHeatDrawData>();
				for (int _d = 0; _d < _draws.Count; _d++) _list.Add(new BSHeatDrawData(_draws[_d]));
				_list.Sort(delegate(BSHeatDrawData _a, BSHeatDrawData _b) { return divisionIndex(_a.getId()).CompareTo(divisionIndex(_b.getId())); });
				List<BSEventMgtHeat> _heats = new List<BSEventMgtHeat>();
				for (int _d = 0; _d < _list.Count; _d++)
				{
					List<BSEventMgtAction> _actions = _list[_d].getActions();
					for (int _a = 0; _a < _actions.Count; _a++)
					{
						BSEventMgtAction_round _round = _actions[_a] as BSEventMgtAction_round;
						if (_round != null) _heats.AddRange(_round.getRoundHeats());
					}
				}
				_onLoaded(_error, _heats, _validated);
			});
		});
	}

	protected int divisionIndex(string _divisionId)
	{
		if (__currentEvent == null) return 0;
		List<BSEventDivision> _divisions = __currentEvent.getDivisions();
		for (int _i = 0; _i < _divisions.Count; _i++)
		{
			if (_divisions[_i].getId() == _divisionId) return _i;
		}
		return _divisions.Count;
	}

	/// <summary>
	/// Heats not finished (pending, running, on hold), finished while the event's results are
	/// not validated, finished once they are, as asked: "divisionId;heatId" → "division – heat".
	/// </summary>
	protected void getHeatsWithStatus(string _eventId, bool _notFinished, bool _finishedPending, bool _finishedValidated, Action<int, Dictionary<string, string>> _callback)
	{
		loadEventHeats(_eventId, delegate(int _error, List<BSEventMgtHeat> _heats, bool _validated)
		{
			Dictionary<string, string> _result = new Dictionary<string, string>();
			for (int _i = 0; _i < _heats.Count; _i++)
			{
				BSEventMgtHeat _heat = _heats[_i];
				bool _finished = _heat.getStatus() == BSEventMgtHeat.HeatStatus.finished;
				if (!((!_finished && _notFinished) || (_finished && !_validated && _finishedPending) || (_finished && _validated && _finishedValidated))) continue;
				_result[_heat.getDivisionId() + ";" + _heat.getId()] = getHeatLabel(_heat);
			}
			reply<int, Dictionary<string, string>>(_callback, _error, _result);
		});
	}

	/// <summary>
	/// "division – round – heat n".
	/// </summary>
	protected string getHeatLabel(BSEventMgtHeat _heat)
	{
		BSEventDivision _div = getDivision(_heat.getDivisionId());
		BSEventMgtAction_round _round = getRound(_heat.getDivisionId(), _heat.getRoundId());
		string _label = _div != null ? _div.getDivisionName() : _heat.getDivisionId();
		if (_round != null) _label += " – " + _round.getRoundName();
		return _label + " – " + ISLocalization.LocalizeAndReplace("common_heat_number", _heat.getIndexInRound() + 1, "%v");
	}

	/// <summary>
	/// Heats not finished yet (pending, running or on hold), and the finished ones not validated
	/// when asked.
	/// </summary>
	public void getAllActiveHeatsForEvent(string _eventId, bool _p2, bool _p3, Action<int, Dictionary<string, string>> _callback, bool _addFinishedPending = false)
	{
		getHeatsWithStatus(_eventId, true, _addFinishedPending, false, _callback);
	}

	/// <summary>
	/// Heats finished whose results are not validated yet.
	/// </summary>
	public void getAllHeatsFinishedPendingForEvent(string _eventId, bool _p2, bool _p3, Action<int, Dictionary<string, string>> _callback)
	{
		getHeatsWithStatus(_eventId, false, true, false, _callback);
	}

	public void getAllHeatsFinishedForEvent(string _eventId, bool _p2, bool _p3, Action<int, Dictionary<string, string>> _callback)
	{
		getHeatsWithStatus(_eventId, false, true, true, _callback);
	}

	/// <summary>
	/// The first heat of the event not finished yet, in draw order; null when none.
	/// </summary>
	public void heat_getNextToScore(string _eventId, bool _manualReload, bool _p3, Action<BSEventMgtHeat> _callback)
	{
		loadEventHeats(_eventId, delegate(int _error, List<BSEventMgtHeat> _heats, bool _validated)
		{
			for (int _i = 0; _i < _heats.Count; _i++)
			{
				if (_heats[_i].getStatus() != BSEventMgtHeat.HeatStatus.finished)
				{
					reply<BSEventMgtHeat>(_callback, _heats[_i]);
					return;
				}
			}
			if (_heats.Count == 0 && event_isSingleGame() && __currentEvent.getDivisions().Count > 0) createSingleGameHeat(_callback);
			else reply<BSEventMgtHeat>(_callback, null);
		});
	}

	/// <summary>
	/// The game of a single-game event: one round of one heat with the teams of its division (by
	/// seed, with their rosters), stored as the division's heat draw.
	/// </summary>
	protected void createSingleGameHeat(Action<BSEventMgtHeat> _callback)
	{
		string _divId = __currentEvent.getDivisions()[0].getId();
		participant_getListForEvent(__currentEvent.getId(), _divId, false, false, delegate(List<BSOrganizationEventParticipant> _teams)
		{
			_teams.Sort(delegate(BSOrganizationEventParticipant _a, BSOrganizationEventParticipant _b) { return _a.getSeed().CompareTo(_b.getSeed()); });
			loadEntrants(_teams, new List<BSEventMgtHeatParticipant>(), delegate(List<BSEventMgtHeatParticipant> _entrants)
			{
				BSHeatDrawData _draw = new BSHeatDrawData(_divId, __currentEvent.getId());
				__heatDraws[_divId] = _draw;
				BSEventMgtAction_round _round = new BSEventMgtAction_round(_divId, BSEventMgtScoringRules.ScoringType.classic, 1);
				_draw.addAction(_round);
				_round.buildHeats(_entrants, null);
				heatMgr_save(_divId, delegate(int _error) { _callback(_error == ERROR_NONE ? _round.getRoundHeatAt(0) : null); });
			});
		});
	}

	protected void loadEntrants(List<BSOrganizationEventParticipant> _teams, List<BSEventMgtHeatParticipant> _entrants, Action<List<BSEventMgtHeatParticipant>> _then)
	{
		if (_entrants.Count == _teams.Count)
		{
			_then(_entrants);
			return;
		}
		BSOrganizationEventParticipant _team = _teams[_entrants.Count];
		roster_get(_team.getIdUser(), delegate(List<BSUserRoster> _roster)
		{
			BSEventMgtHeatParticipant _entrant = new BSEventMgtHeatParticipant(_team.getUser(), _team.getSeed());
			_entrant.getRoster(false).AddRange(_roster);
			_entrants.Add(_entrant);
			loadEntrants(_teams, _entrants, _then);
		});
	}

	/// <summary>
	/// A heat of a division's stored heat draw, named by getHeatLabel, with its round; nulls when
	/// not found.
	/// </summary>
	public void heat_get(string _divisionId, string _heatId, Action<BSEventMgtHeat, BSEventMgtAction_round> _callback)
	{
		loadHeatDraw(_divisionId, delegate(BSHeatDrawData _draw)
		{
			List<BSEventMgtAction> _actions = _draw.getActions();
			for (int _a = 0; _a < _actions.Count; _a++)
			{
				BSEventMgtAction_round _round = _actions[_a] as BSEventMgtAction_round;
				List<BSEventMgtHeat> _heats = _round != null ? _round.getRoundHeats() : new List<BSEventMgtHeat>();
				for (int _h = 0; _h < _heats.Count; _h++)
				{
					if (_heats[_h].getId() != _heatId) continue;
					_heats[_h].setName(getHeatLabel(_heats[_h]));
					reply<BSEventMgtHeat, BSEventMgtAction_round>(_callback, _heats[_h], _round);
					return;
				}
			}
			reply<BSEventMgtHeat, BSEventMgtAction_round>(_callback, null, null);
		});
	}

	/// <summary>
	/// Stores a heat in its division's stored heat draw, in place of the heat of that id.
	/// </summary>
	public void heat_save(BSEventMgtHeat _heat, Action<int> _callback)
	{
		heat_get(_heat.getDivisionId(), _heat.getId(), delegate(BSEventMgtHeat _stored, BSEventMgtAction_round _round)
		{
			if (_stored == null)
			{
				reply<int>(_callback, ERROR_UNKNOWN);
				return;
			}
			List<BSEventMgtHeat> _heats = _round.getRoundHeats();
			_heats[_heats.IndexOf(_stored)] = _heat;
			heatMgr_save(_heat.getDivisionId(), _callback);
		});
	}

	/// <summary>
	/// Results of a round of the stored heat draw (empty when the round is unknown).
	/// </summary>
	public void round_getSessionResults(string _eventId, string _divisionId, string _roundId, bool _manualReload, Action<List<BSEventMgtSessionParticipantResult>> _callback)
	{
		loadHeatDraw(_divisionId, delegate(BSHeatDrawData _draw)
		{
			BSEventMgtAction_round _round = _draw.findAction(_roundId) as BSEventMgtAction_round;
			reply<List<BSEventMgtSessionParticipantResult>>(_callback, _round != null ? _round.buildResults() : new List<BSEventMgtSessionParticipantResult>());
		});
	}

	/// <summary>
	/// Overall ranking of an event: the heat totals of each user summed over the divisions of the
	/// ranking (all divisions when it names none), best first.
	/// </summary>
	public void buildOverallRanking(string _eventId, BSEventOverallRanking _config, Action<List<BSEventOverallRankingResult>> _callback)
	{
		List<string> _divisions = _config != null ? _config.getDivisionIds() : new List<string>();
		loadEventHeats(_eventId, delegate(int _error, List<BSEventMgtHeat> _heats, bool _validated)
		{
			Dictionary<string, float> _totals = new Dictionary<string, float>();
			Dictionary<string, string> _names = new Dictionary<string, string>();
			List<string> _order = new List<string>();
			for (int _h = 0; _h < _heats.Count; _h++)
			{
				if (_divisions.Count > 0 && !_divisions.Contains(_heats[_h].getDivisionId())) continue;
				List<BSEventMgtHeatParticipant> _ranking = _heats[_h].computeRanking();
				for (int _p = 0; _p < _ranking.Count; _p++)
				{
					string _user = _ranking[_p].getUserId();
					if (!_totals.ContainsKey(_user))
					{
						_totals.Add(_user, 0f);
						_order.Add(_user);
						_names[_user] = _ranking[_p].getName(false, false);
					}
					_totals[_user] += _ranking[_p].getTotal();
				}
			}
			_order.Sort(delegate(string _a, string _b) { return _totals[_b].CompareTo(_totals[_a]); });
			List<BSEventOverallRankingResult> _results = new List<BSEventOverallRankingResult>();
			for (int _i = 0; _i < _order.Count; _i++)
			{
				_results.Add(new BSEventOverallRankingResult(_order[_i], _names[_order[_i]], _i + 1, _totals[_order[_i]]));
			}
			reply<List<BSEventOverallRankingResult>>(_callback, _results);
		});
	}
}
