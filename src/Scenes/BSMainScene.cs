using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene, built in code in its plainest working form: the root with the UI controller and the
/// judging network manager, one object per screen view named by its screen code, the prefabs that
/// createGameObject instantiates, the generic popups, the main menu group, and the inspector fields that
/// hold components (each gets a fresh component of its type on a child object named after the field).
/// Activating the root runs Awake and the program starts.
/// </summary>
public static class BSMainScene
{
	public const string SCENE_NAME = "main";

	/// <summary>
	/// Screen code and view of every registered screen.
	/// </summary>
	static readonly object[,] SCREENS = {
		{ "page_presentation", typeof(BSPresentationView) },
		{ "page_signin", typeof(BSSignInView) },
		{ "page_signup", typeof(BSSignUpView) },
		{ "page_signup_confirm_email", typeof(BSSignUpConfirmEmailView) },
		{ "page_org_list", typeof(BSOrgListView) },
		{ "page_org_edit", typeof(BSOrgEditView) },
		{ "page_org_edit_payment", typeof(BSOrgEditPaymentView) },
		{ "page_org_menu", typeof(BSOrgMenuView) },
		{ "page_org_ageclass_list", typeof(BSOrgAgeClassListView) },
		{ "page_org_ageclass_add", typeof(BSOrgAgeClassAddView) },
		{ "page_org_tpl_division_list", typeof(BSOrgTplDivisionListView) },
		{ "page_org_tpl_division_add", typeof(BSOrgTplDivisionAddView) },
		{ "page_org_tpl_division_edit", typeof(BSOrgTplDivisionEditView) },
		{ "page_org_tpl_heatdraw_list", typeof(BSOrgTplHeatDrawListView) },
		{ "page_org_tpl_heatdraw_add", typeof(BSOrgTplHeatDrawAddView) },
		{ "page_org_tpl_heatdraw_edit", typeof(BSOrgTplHeatDrawEditView) },
		{ "page_org_reward_list", typeof(BSOrgRewardListView) },
		{ "page_org_reward_add", typeof(BSOrgRewardAddView) },
		{ "page_org_reward_edit", typeof(BSOrgRewardEditView) },
		{ "page_org_team_list", typeof(BSOrgTeamListView) },
		{ "page_admin_event_list", typeof(BSAdminEventsView) },
		{ "page_admin_tour_list", typeof(BSAdminToursView) },
		{ "page_event_add", typeof(BSEventAddView) },
		{ "page_event_menu", typeof(BSEventMenuView) },
		{ "page_event_edit", typeof(BSEventEditView) },
		{ "page_event_schedule", typeof(BSEventScheduleView) },
		{ "page_spot_search", typeof(BSSpotSearchView) },
		{ "page_event_divisions", typeof(BSEventDivisionsView) },
		{ "page_division_add_multi", typeof(BSDivisionAddMultiView) },
		{ "page_division_add", typeof(BSDivisionAddView) },
		{ "page_division_edit", typeof(BSDivisionEditView) },
		{ "page_participant_list", typeof(BSParticipantListView) },
		{ "page_participant_edit", typeof(BSParticipantEditView) },
		{ "page_user_search_or_add", typeof(BSUserSearchOrAddView) },
		{ "page_user_add", typeof(BSUserAddView) },
		{ "page_user_match", typeof(BSUserMatchView) },
		{ "page_roster_list", typeof(BSRosterListView) },
		{ "page_user_roster_edit", typeof(BSUserRosterEditView) },
		{ "page_eventaction_list", typeof(BSEventActionListView) },
		{ "page_eventaction_add", typeof(BSEventActionAddView) },
		{ "page_eventaction_edit", typeof(BSEventActionEditView) },
		{ "page_eventaction_editseeding", typeof(BSEventActionEditSeedingView) },
		{ "page_event_rounds", typeof(BSEventRoundsView) },
		{ "page_event_heats", typeof(BSEventHeatsView) },
		{ "page_event_heat_scores", typeof(BSEventHeatScoresView) },
		{ "page_event_round_results", typeof(BSEventRoundResultsView) },
		{ "page_event_review", typeof(BSEventReviewView) },
		{ "page_event_summary", typeof(BSEventSummaryView) },
		{ "page_event_reg_discount_list", typeof(BSEventRegDiscountListView) },
		{ "page_event_reg_discount_add", typeof(BSEventRegDiscountAddView) },
		{ "page_event_reg_orders", typeof(BSEventRegOrdersView) },
		{ "page_scoring_singlegame", typeof(BSScoringSingleGameView) },
		{ "page_headjudge_scoring", typeof(BSHeadJudgeScoringView) },
		{ "page_headjudge_server", typeof(BSHeadJudgeServerView) },
		{ "page_judge_client", typeof(BSJudgeClientView) },
		{ "page_judge_scoring", typeof(BSJudgeScoringView) },
		{ "page_judge_pbp", typeof(BSJudgePbpView) },
		{ "page_judge_priority", typeof(BSJudgePriorityView) },
		{ "page_judge_beach_commentator", typeof(BSJudgeBeachView) },
		{ "page_judge_replay_operator", typeof(BSJudgeReplayOperatorView) },
		{ "page_tour_menu", typeof(BSTourMenuView) },
		{ "page_tour_divisions", typeof(BSTourDivisionsView) },
		{ "page_tour_division_menu", typeof(BSTourDivisionMenuView) },
		{ "page_tour_division_edit", typeof(BSTourDivisionEditView) },
		{ "page_tour_division_stop_add", typeof(BSTourDivisionStopAddView) },
		{ "page_tour_division_stop_edit", typeof(BSTourDivisionStopEditView) },
		{ "page_tour_ranking", typeof(BSTourRankingView) },
		{ "page_membership_list", typeof(BSMembershipListView) },
		{ "page_membership_add", typeof(BSMembershipAddView) },
		{ "page_membership_menu", typeof(BSMembershipMenuView) },
		{ "page_membership_type_add", typeof(BSMembershipTypeAddView) },
		{ "page_member_search", typeof(BSMemberSearchView) },
		{ "page_member_list", typeof(BSMemberListView) },
		{ "page_member_edit", typeof(BSMemberEditView) },
		{ "page_member_edit_user", typeof(BSMemberEditUserView) },
		{ "page_member_racenumber", typeof(BSMemberRaceNumberView) },
	};

	/// <summary>
	/// Prefabs whose rows need a list item of their own kind; every other prefab name holds a BSListItem.
	/// </summary>
	static readonly object[,] PREFABS = {
		{ "list_item", typeof(BSListItem) },
		{ "list_item_menu", typeof(BSListItem_menu) },
		{ "list_item_participant", typeof(BSListItem_participant) },
		{ "list_item_participant_light", typeof(BSListItem_participant) },
		{ "list_item_race_header", typeof(BSListItem_raceHeader) },
		{ "list_item_round_participant_result", typeof(BSListItem_round_participantResult) },
		{ "list_item_roster", typeof(BSListItem_roster) },
		{ "list_item_roster_light", typeof(BSListItem_roster) },
		{ "list_item_seeding_heat", typeof(BSListItem_seedingHeat) },
		{ "list_item_heat", typeof(BSListItem_heat) },
		{ "list_item_admin_import_item", typeof(BSListItem_adminImportItem) },
		{ "list_separator_label", typeof(BSListItem_separatorLabel) },
		{ "list_separator_button", typeof(BSListItem_separatorLabel) },
		{ "list_separator_txt", typeof(BSListItem_separatorLabel) },
		{ "list_item_organization", typeof(BSListItem) },
		{ "list_item_organization_tpl_division_light", typeof(BSListItem) },
		{ "list_item_organization_division", typeof(BSListItem) },
		{ "list_item_event_action", typeof(BSListItem) },
		{ "list_item_participant_ranking", typeof(BSListItem_participantRanking) },
		{ "list_item_event_reg_discount", typeof(BSListItem_eventRegDiscount) },
		{ "list_item_userorder_event", typeof(BSListItem_userOrder) },
		{ "list_item_round", typeof(BSListItem) },
		{ "list_item_round_light", typeof(BSListItem) },
		{ "list_item_member", typeof(BSListItem) },
		{ "list_item_member_bib", typeof(BSListItem_memberBib) },
		{ "list_item_membershipStatus", typeof(BSListItem) },
		{ "list_item_user_membership", typeof(BSListItem_userMembership) },
		{ "list_item_tour_ranking", typeof(BSListItem_tourRanking) },
		{ "list_item_membership_type", typeof(BSListItem) },
		{ "list_item_spot", typeof(BSListItem) },
		{ "list_item_user", typeof(BSListItem) },
		{ "list_item_athlete_info_roster_one", typeof(BSListItem) },
		{ "list_item_athlete_info_roster_multi", typeof(BSListItem) },
		{ "list_item_athlete_info_roster_empty", typeof(BSListItem) },
		{ "div_division_summary", typeof(BSListItem_divisionSummary) },
	};

	/// <summary>
	/// The popups opened by name (ISUIController.openPopup).
	/// </summary>
	static readonly Type[] GENERIC_POPUPS = {
		typeof(ISPopupQuestion), typeof(ISPopupInformation), typeof(ISPopupInputText), typeof(ISPopupInputText2),
		typeof(ISPopupInputDate), typeof(ISPopupInputDropdown), typeof(ISPopupInputDropdown2),
		typeof(ISPopupInputDropdownText), typeof(ISPopupInputColorList), typeof(ISPopupInputColorPicker),
		typeof(ISPopupInputColorPickerFree),
	};

	/// <summary>
	/// The main (bottom) menu: screen codes and label keys, as BSOrganizerAppUI.showMenu uses them.
	/// </summary>
	static readonly string[] MAIN_MENU = {
		"page_admin_event_list", "page_admin_last_event", "page_admin_tour_list", "page_member_search",
		"page_org_team_list", "page_org_edit",
	};
	static readonly string[] MAIN_MENU_LABELS = {
		"org_menu_btn_events", "org_menu_btn_last_event", "org_menu_btn_tours", "org_menu_btn_members",
		"org_menu_btn_teams", "org_menu_btn_org",
	};

	/// <summary>
	/// The tab groups of the top bar (labels: the codes): the organization's pages, an event's pages and its
	/// selected division's pages, a tour's pages and the members' pages; the views of their screens show them.
	/// </summary>
	static readonly object[,] TOP_MENUS = {
		{ BSMenuController.Menu.Organization, new string[] { "page_org_edit", "page_org_edit_payment", "page_org_menu" } },
		{ BSMenuController.Menu.Event, new string[] { "page_event_menu", "page_event_divisions", "page_event_schedule" } },
		{ BSMenuController.Menu.EventDivision, new string[] { "page_participant_list", "page_eventaction_list", "page_event_rounds", "page_division_edit" } },
		{ BSMenuController.Menu.Tour, new string[] { "page_tour_menu", "page_tour_divisions", "page_tour_ranking" } },
		{ BSMenuController.Menu.Member, new string[] { "page_member_search", "page_member_list", "page_member_racenumber", "page_membership_list" } },
	};

	/// <summary>
	/// Form fields authored in the views whose controllers do not build their forms (screen code, field id,
	/// content type; "" for the choice field).
	/// </summary>
	static readonly string[,] AUTHORED_FIELDS = {
		{ "page_signin", "email", "EmailAddress" },
		{ "page_signin", "password", "Password" },
		{ "page_signup", "name", "Name" },
		{ "page_signup", "email", "EmailAddress" },
		{ "page_signup", "password", "Password" },
		{ "page_signup", "password_confirm", "Password" },
		{ "page_signup", "org_name", "Standard" },
		{ "page_signup", "org_sport", "" },
		{ "page_signup_confirm_email", "code", "IntegerNumber" },
	};

	/// <summary>
	/// The views' change listeners (screen code, widget field, view method): a change of the widget's value
	/// calls the view. A widget that wraps a text field (text input, form) is listened to through that field.
	/// </summary>
	static readonly string[,] LISTENERS = {
		{ "page_spot_search", "m_form", "onSearchValueChanged" },
		{ "page_eventaction_editseeding", "m_type", "onDropdownChanged" },
		{ "page_eventaction_editseeding", "m_order", "onDropdownChanged" },
		{ "page_eventaction_editseeding", "m_swap", "onToggleChanged" },
		{ "page_event_review", "m_listTourPoints", "onTourPointsChanged" },
		{ "page_org_list", "m_searchInput", "onSearchInputChanged" },
		{ "page_member_search", "m_searchInput", "onSearchInputChanged" },
		{ "page_member_list", "m_listTypes", "onListTypeChanged" },
		{ "page_member_racenumber", "m_membershipList", "onMembershipListChanged" },
		{ "page_member_racenumber", "m_searchInput", "onSearchInputChanged" },
		{ "page_user_search_or_add", "m_searchInput", "onSearchInputChanged" },
	};

	/// <summary>
	/// Labels of the buttons that the views switch (screen code, button field, label key).
	/// </summary>
	static readonly string[,] BUTTON_LABELS = {
		{ "page_event_reg_discount_list", "m_btnEdit", "event_reg_discount_list_btn_edit" },
		{ "page_event_reg_discount_list", "m_btnDelete", "event_reg_discount_list_btn_delete" },
		{ "page_member_list", "m_btnPagePrevious", "member_list_btn_previous" },
		{ "page_member_list", "m_btnPageNext", "member_list_btn_next" },
		{ "page_org_ageclass_list", "m_btnEdit", "org_ageclass_list_btn_edit" },
		{ "page_org_ageclass_list", "m_btnDelete", "org_ageclass_list_btn_delete" },
		{ "page_org_tpl_division_list", "m_btnEdit", "org_tpl_division_list_btn_edit" },
		{ "page_org_tpl_division_list", "m_btnCopy", "org_tpl_division_list_btn_copy" },
		{ "page_org_tpl_division_list", "m_btnDelete", "org_tpl_division_list_btn_delete" },
		{ "page_org_tpl_heatdraw_list", "m_btnEdit", "org_tpl_heatdraw_list_btn_edit" },
		{ "page_org_tpl_heatdraw_list", "m_btnEditDraw", "org_tpl_heatdraw_list_btn_edit_draw" },
		{ "page_org_tpl_heatdraw_list", "m_btnDelete", "org_tpl_heatdraw_list_btn_delete" },
		{ "page_org_reward_list", "m_btnEdit", "org_reward_list_btn_edit" },
		{ "page_org_reward_list", "m_btnCopy", "org_reward_list_btn_copy" },
		{ "page_org_reward_list", "m_btnDelete", "org_reward_list_btn_delete" },
	};

	/// <summary>
	/// Builds the scene; the root is activated last, which starts the program.
	/// </summary>
	public static void Build()
	{
		GameObject root = new GameObject(SCENE_NAME);
		root.SetActive(false);
		root.AddComponent<BSOrganizerAppUI>();
		root.AddComponent<BSJudgingNetworkMgr>();

		for (int i = 0; i < SCREENS.GetLength(0); i++)
		{
			AddChild(root, (string)SCREENS[i, 0], (Type)SCREENS[i, 1], false);
		}

		for (int i = 0; i < AUTHORED_FIELDS.GetLength(0); i++)
		{
			AddField(root.transform.Find(AUTHORED_FIELDS[i, 0]).gameObject, AUTHORED_FIELDS[i, 1], AUTHORED_FIELDS[i, 2]);
		}
		// The spot search's form and its search field.
		BSSpotSearchView spots = root.transform.Find("page_spot_search").GetComponent<BSSpotSearchView>();
		spots.m_form = AddChild(spots.gameObject, "spot_search", typeof(BSForm), true).GetComponent<BSForm>();
		AddField(spots.m_form.gameObject, "search", "Standard");

		GameObject prefabs = AddChild(root, ISUIController.PREFABS_HOLDER, null, false);
		for (int i = 0; i < PREFABS.GetLength(0); i++)
		{
			AddChild(prefabs, (string)PREFABS[i, 0], (Type)PREFABS[i, 1], true);
		}

		for (int i = 0; i < GENERIC_POPUPS.Length; i++)
		{
			AddChild(root, GENERIC_POPUPS[i].Name, GENERIC_POPUPS[i], false);
		}

		BSAppUI ui = root.GetComponent<BSAppUI>();
		ui.m_MenuView = AddChild(root, "m_MenuView", typeof(BSMenuView), true).GetComponent<BSMenuView>();
		BSMenuGroup main = AddMenuGroup(ui.m_MenuView.gameObject, "menu_main", BSMenuController.Menu.Main, MAIN_MENU);
		main.m_labels = MAIN_MENU_LABELS;
		ui.m_MenuView.m_menus = new BSMenuGroup[] { main };
		ui.m_TopBarView = AddChild(root, "m_TopBarView", typeof(BSTopBarView), true).GetComponent<BSTopBarView>();
		ui.m_TopBarView.m_menus = new BSMenuGroup[TOP_MENUS.GetLength(0)];
		for (int i = 0; i < TOP_MENUS.GetLength(0); i++)
		{
			BSMenuController.Menu menu = (BSMenuController.Menu)TOP_MENUS[i, 0];
			string[] screens = (string[])TOP_MENUS[i, 1];
			ui.m_TopBarView.m_menus[i] = AddMenuGroup(ui.m_TopBarView.gameObject, "menu_" + menu, menu, screens);
			foreach (string code in screens)
			{
				root.transform.Find(code).GetComponent<BSAppScreenPageView>().m_menu = menu;
			}
		}

		Sprite blank = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), new Vector2(0.5f, 0.5f));
		FillFields(root, blank, 0);
		for (int i = 0; i < LISTENERS.GetLength(0); i++)
		{
			AddListener(root, LISTENERS[i, 0], LISTENERS[i, 1], LISTENERS[i, 2]);
		}
		for (int i = 0; i < BUTTON_LABELS.GetLength(0); i++)
		{
			((BSTextButton)ViewField(root, BUTTON_LABELS[i, 0], BUTTON_LABELS[i, 1])).setText(BUTTON_LABELS[i, 2]);
		}
		root.SetActive(true);
	}

	/// <summary>
	/// A required field of the view; the choice field is also the view's m_dropdown.
	/// </summary>
	static void AddField(GameObject _view, string _id, string _contentType)
	{
		BSFormField field = AddChild(_view, "field_" + _id, typeof(BSFormField), true).GetComponent<BSFormField>();
		string title = _view.name.Replace("page_", "") + "_form_" + _id;
		if (_contentType == "")
		{
			field.init(BSDataFieldDescriptor.CreateDropdown(_id, title, new Dictionary<string, string>(), true, ""));
			_view.GetComponent<BSSignUpView>().m_dropdown = field.GetComponentInChildren<ISDropdown>(true);
			return;
		}
		InputField.ContentType type = (InputField.ContentType)Enum.Parse(typeof(InputField.ContentType), _contentType);
		field.init(BSDataFieldDescriptor.CreateText(_id, title, "", BSFormField.Type.StandardText, type, true, ""));
	}

	static BSMenuGroup AddMenuGroup(GameObject _parent, string _name, BSMenuController.Menu _menu, string[] _screens)
	{
		BSMenuGroup group = AddChild(_parent, _name, typeof(BSMenuGroup), false).GetComponent<BSMenuGroup>();
		group.m_menu = _menu;
		group.m_screens = _screens;
		return group;
	}

	/// <summary>
	/// The value of a view's inspector field.
	/// </summary>
	static object ViewField(GameObject _root, string _screen, string _field)
	{
		ISUIScreenView view = _root.transform.Find(_screen).GetComponent<ISUIScreenView>();
		return view.GetType().GetField(_field).GetValue(view);
	}

	/// <summary>
	/// Makes the change of a view widget's value call a method of the view, as the scene's persistent
	/// listeners do; a method without arguments is called without the value.
	/// </summary>
	static void AddListener(GameObject _root, string _screen, string _field, string _method)
	{
		ISUIScreenView view = _root.transform.Find(_screen).GetComponent<ISUIScreenView>();
		Component widget = (Component)ViewField(_root, _screen, _field);
		if (!(widget is Selectable))
		{
			widget = InputOf(widget);
		}
		object changed = widget.GetType().GetProperty("onValueChanged").GetValue(widget);
		MethodInfo add = changed.GetType().GetMethod("AddListener");
		Type type = add.GetParameters()[0].ParameterType;
		Delegate call = Delegate.CreateDelegate(type, view, _method, false, false);
		if (call == null)
		{
			call = Expression.Lambda(type, Expression.Call(Expression.Constant(view), _method, null), Expression.Parameter(type.GetGenericArguments()[0])).Compile();
		}
		add.Invoke(changed, new object[] { call });
	}

	/// <summary>
	/// The text field of a widget that wraps one, added to the widget when it has none.
	/// </summary>
	static InputField InputOf(Component _widget)
	{
		InputField field = _widget.GetComponentInChildren<InputField>(true);
		return field != null ? field : _widget.gameObject.AddComponent<InputField>();
	}

	static GameObject AddChild(GameObject _parent, string _name, Type _component, bool _active)
	{
		GameObject go = new GameObject(_name);
		go.SetActive(_active);
		go.transform.SetParent(_parent.transform, false);
		if (_component != null)
		{
			go.AddComponent(_component);
		}
		return go;
	}

	/// <summary>
	/// Gives every empty public component, GameObject or Sprite field of the scene's own components a value:
	/// a fresh component of the field's type on a child object named after the field (popups and views start
	/// hidden), a child object, or the blank placeholder sprite. Arrays of components start empty.
	/// </summary>
	static void FillFields(GameObject _go, Sprite _blank, int _depth)
	{
		if (_depth > 6)
		{
			return;
		}
		foreach (MonoBehaviour comp in _go.GetComponents<MonoBehaviour>())
		{
			if (comp.GetType().Assembly != typeof(BSMainScene).Assembly)
			{
				continue;
			}
			foreach (FieldInfo field in comp.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type type = field.FieldType;
				if (field.GetValue(comp) != null)
				{
					continue;
				}
				if (type == typeof(Sprite))
				{
					field.SetValue(comp, _blank);
				}
				else if (type == typeof(GameObject))
				{
					field.SetValue(comp, AddChild(comp.gameObject, field.Name, null, true));
				}
				else if (type == typeof(RectTransform) || type == typeof(Transform))
				{
					field.SetValue(comp, AddChild(comp.gameObject, field.Name, null, true).transform);
				}
				else if (type.IsArray && typeof(Component).IsAssignableFrom(type.GetElementType()))
				{
					field.SetValue(comp, Array.CreateInstance(type.GetElementType(), 0));
				}
				else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !typeof(ISUIController).IsAssignableFrom(type))
				{
					bool hidden = typeof(ISPopupModule).IsAssignableFrom(type) || typeof(ISUIScreenView).IsAssignableFrom(type) && type != typeof(BSTopBarView);
					field.SetValue(comp, AddChild(comp.gameObject, field.Name, null, !hidden).AddComponent(type));
				}
			}
		}
		for (int i = 0; i < _go.transform.childCount; i++)
		{
			FillFields(_go.transform.GetChild(i).gameObject, _blank, _depth + 1);
		}
	}
}
