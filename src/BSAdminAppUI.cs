/*
 * Routes the admin app's navigation. Each showPage_ method packs its arguments into a string-keyed
 * parameter dictionary and asks showScreen to open the screen named by one of the constants below.
 * Many first update the selected event, division, round, tour or organization, and stop when that
 * selection fails. The popup fields are optional modules: every popup helper and hideAll
 * null-check them, and getOpenedPopup reports the first open one. Several helpers fetch data
 * through getApp() asynchronously, wrap the wait in startLoading/stopLoading, and build dropdowns
 * whose keys encode ids or type codes, decoding the user's choice before calling back. Other
 * helpers forward to whichever scoring controller is the current screen, or to the print and
 * import managers created in finishAwake, while loadScene switches Unity scenes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Abstract: each concrete admin app supplies getAppType, which names the log opened in
/// finishAwake, and may override getSceneCode and showPageJudging. getApp() casts the app reference
/// held by the base class to BSAdminApp, so everything here assumes that reference is a BSAdminApp.
/// </summary>
public abstract class BSAdminAppUI : BSAppUI {
	
	// SCREENNAME -------------------------------------------------------------------

	// APPTYPES ----------------------------------------------------------------
	public const string APP_TYPE_LAUNCHER           = "launcher";
	/// <summary>
	/// Besides naming the log, these values double as Unity scene names: openLauncherScene and
	/// openCrewMemberScene pass APP_TYPE_LAUNCHER, APP_TYPE_GFX, APP_TYPE_LIVESTREAMING,
	/// APP_TYPE_PRIORITY and APP_TYPE_REPLAY_VIEWER straight to SceneManager through loadScene. Any
	/// changed value must therefore match a scene that can be loaded by name.
	/// </summary>
	public const string APP_TYPE_OPERATOR           = "operator";
	public const string APP_TYPE_JUDGE              = "judge";
	public const string APP_TYPE_GFX                = "gfx";
	public const string APP_TYPE_PRIORITY           = "priority";
	public const string APP_TYPE_REPLAY_ADMIN       = "replay_admin";
	public const string APP_TYPE_REPLAY_VIEWER      = "replay_viewer";
	public const string APP_TYPE_LIVESTREAMING      = "livestreaming";
	
	// COMPANY ANOUNCEMENT -----------------------------------------------------
	public const string SCREEN_NAME_PAGE_PRESENTATION				= "page_presentation";
	
	// SIGN IN/UP --------------------------------------------------------------
	public const string SCREEN_NAME_PAGE_SIGNIN						= "page_signin";
	public const string SCREEN_NAME_PAGE_SIGNUP						= "page_signup";
	public const string SCREEN_NAME_PAGE_SIGNUP_CONFIRM_EMAIL		= "page_signup_confirm_email";
	
	
	// EVENT AND HEAT MANAGEMENT -----------------------------------------------
	public const string SCREEN_NAME_PAGE_EVENT_ROUNDS               = "page_event_rounds";
	/// <summary>
	/// Screen keys are compared as plain strings by showScreen and getCurrentScreenName. The value,
	/// not the constant name, identifies a screen, so two constants sharing a value would open the
	/// same screen.
	/// </summary>
	public const string SCREEN_NAME_PAGE_EVENT_ROUND_RESULTS        = "page_event_round_results";
	public const string SCREEN_NAME_PAGE_EVENT_HEATS                = "page_event_heats";
	public const string SCREEN_NAME_PAGE_EVENT_HEATSCORES           = "page_event_heat_scores";
	public const string SCREEN_NAME_PAGE_EVENT_REVIEW               = "page_event_review";
	public const string SCREEN_NAME_PAGE_EVENT_SUMMARY              = "page_event_summary";

	
	// PARTICIPANT ADD ---------------------------------------------------------
	public const string SCREEN_NAME_PAGE_USER_SEARCH                = "page_user_search";
	/// <summary>
	/// SCREEN_NAME_PAGE_USER_ADD is opened both by showPage_user_add for creation and by
	/// showPage_user_edit with a user_edit parameter.
	/// </summary>
	public const string SCREEN_NAME_PAGE_USER_SEARCH_OR_ADD         = "page_user_search_or_add";
	public const string SCREEN_NAME_PAGE_USER_MATCH                 = "page_user_match";
	public const string SCREEN_NAME_PAGE_USER_ADD                   = "page_user_add";
	public const string SCREEN_NAME_PAGE_SPOT_SEARCH				= "page_spot_search";
	
	// DEVICE JUDGING -- HEADJUDGE -----------------------------
	public const string SCREEN_NAME_PAGE_HEADJUDGE_SERVER		= "page_headjudge_server";
	public const string SCREEN_NAME_PAGE_JUDGE_CLIENT			= "page_judge_client";
	public const string SCREEN_NAME_PAGE_HEADJUDGE_SCORING      = "page_headjudge_scoring";	
	public const string SCREEN_NAME_PAGE_JUDGE_SCORING			= "page_judge_scoring";
	public const string SCREEN_NAME_PAGE_JUDGE_PRIORITY			= "page_judge_priority";
	public const string SCREEN_NAME_PAGE_JUDGE_PBP				= "page_judge_pbp";
	public const string SCREEN_NAME_PAGE_JUDGE_REPLAY_OPERATOR	= "page_judge_replay_operator";
	public const string SCREEN_NAME_PAGE_JUDGE_COMMENTATOR		= "page_judge_commentator";
	public const string SCREEN_NAME_PAGE_JUDGE_BEACH_COMMENTATOR = "page_judge_beach_commentator";

	// DEVICE JUDGING -- SINGLEGAME ----------------------------
	public const string SCREEN_NAME_PAGE_SCORING_SINGLEGAME      = "page_scoring_singlegame";
	// ADMIN -------------------------------------------------------------------
	public const string SCREEN_NAME_PAGE_ADMIN_LAST_EVENT        = "page_admin_last_event";
	public const string SCREEN_NAME_PAGE_ADMIN_EVENT_LIST        = "page_admin_event_list";
	public const string SCREEN_NAME_PAGE_ADMIN_TOUR_LIST         = "page_admin_tour_list";
	/// <summary>
	/// Several admin event values drop the admin prefix that their constant names carry
	/// (page_event_menu, page_event_edit and the rest). Only the value matters when a screen is
	/// looked up.
	/// </summary>
	public const string SCREEN_NAME_PAGE_ADMIN_EVENT_MENU        = "page_event_menu";
	public const string SCREEN_NAME_PAGE_ADMIN_EVENT_DIVISIONS   = "page_event_divisions";
	public const string SCREEN_NAME_PAGE_ADMIN_EVENT_ADD         = "page_event_add";
	public const string SCREEN_NAME_PAGE_ADMIN_EVENT_EDIT        = "page_event_edit";
	public const string SCREEN_NAME_PAGE_ADMIN_EVENT_SCHEDULE    = "page_event_schedule";
	public const string SCREEN_NAME_PAGE_ADMIN_EVENT_REG_EDIT    = "page_event_reg_edit";
	public const string SCREEN_NAME_PAGE_ADMIN_EVENT_REG_DISCOUNT_LIST    = "page_event_reg_discount_list";
	public const string SCREEN_NAME_PAGE_ADMIN_EVENT_REG_DISCOUNT_ADD    = "page_event_reg_discount_add";
	public const string SCREEN_NAME_PAGE_ADMIN_EVENT_REG_ORDERS  = "page_event_reg_orders";
	public const string SCREEN_NAME_PAGE_DIVISION_ADD            = "page_division_add";
	public const string SCREEN_NAME_PAGE_DIVISION_ADD_MULTI      = "page_division_add_multi";
	public const string SCREEN_NAME_PAGE_DIVISION_EDIT           = "page_division_edit";
	public const string SCREEN_NAME_PAGE_ROSTER_LIST             = "page_roster_list";
	public const string SCREEN_NAME_PAGE_PARTICIPANT_LIST        = "page_participant_list";
	public const string SCREEN_NAME_PAGE_PARTICIPANT_EDIT        = "page_participant_edit";
	public const string SCREEN_NAME_PAGE_USER_ROSTER_EDIT        = "page_user_roster_edit";
	
	public const string SCREEN_NAME_PAGE_EVENTACTION_LIST        = "page_eventaction_list";
	public const string SCREEN_NAME_PAGE_EVENTACTION_ADD         = "page_eventaction_add";
	public const string SCREEN_NAME_PAGE_EVENTACTION_EDIT        = "page_eventaction_edit";
	public const string SCREEN_NAME_PAGE_EVENTACTION_EDITSEEDING = "page_eventaction_editseeding";
	public const string SCREEN_NAME_PAGE_EVENTACTION_SUMMARY     = "page_eventaction_summary";
	
	public const string SCREEN_NAME_PAGE_ORG_LIST                = "page_org_list";
	public const string SCREEN_NAME_PAGE_ORG_MENU                = "page_org_menu";
	public const string SCREEN_NAME_PAGE_ORG_EDIT                = "page_org_edit";
	public const string SCREEN_NAME_PAGE_ORG_EDIT_PAYMENT        = "page_org_edit_payment";
	
	public const string SCREEN_NAME_PAGE_ORG_AGECLASS_LIST       = "page_org_ageclass_list";
	public const string SCREEN_NAME_PAGE_ORG_AGECLASS_ADD        = "page_org_ageclass_add";

	public const string SCREEN_NAME_PAGE_ORG_TPL_DIVISION_LIST   = "page_org_tpl_division_list";
	public const string SCREEN_NAME_PAGE_ORG_TPL_DIVISION_ADD    = "page_org_tpl_division_add";
	public const string SCREEN_NAME_PAGE_ORG_TPL_DIVISION_EDIT   = "page_org_tpl_division_edit";

	public const string SCREEN_NAME_PAGE_ORG_TPL_HEATDRAW_LIST   = "page_org_tpl_heatdraw_list";
	public const string SCREEN_NAME_PAGE_ORG_TPL_HEATDRAW_ADD    = "page_org_tpl_heatdraw_add";
	public const string SCREEN_NAME_PAGE_ORG_TPL_HEATDRAW_EDIT    = "page_org_tpl_heatdraw_edit";

	public const string SCREEN_NAME_PAGE_ORG_REWARD_LIST         = "page_org_reward_list";
	public const string SCREEN_NAME_PAGE_ORG_REWARD_ADD          = "page_org_reward_add";
	public const string SCREEN_NAME_PAGE_ORG_REWARD_EDIT         = "page_org_reward_edit";

	public const string SCREEN_NAME_PAGE_ORG_TEAM_LIST				= "page_org_team_list";

	public const string SCREEN_NAME_PAGE_TOUR_MENU					= "page_tour_menu";
	public const string SCREEN_NAME_PAGE_TOUR_DIVISIONS				= "page_tour_divisions";
	public const string SCREEN_NAME_PAGE_TOUR_RANKING				= "page_tour_ranking";
	public const string SCREEN_NAME_PAGE_TOUR_DIVISION_MENU			= "page_tour_division_menu";
	public const string SCREEN_NAME_PAGE_TOUR_DIVISION_EDIT			= "page_tour_division_edit";
	public const string SCREEN_NAME_PAGE_TOUR_DIVISION_STOP_ADD		= "page_tour_division_stop_add";
	public const string SCREEN_NAME_PAGE_TOUR_DIVISION_STOP_EDIT	= "page_tour_division_stop_edit";

	public const string SCREEN_NAME_PAGE_MEMBERSHIP_LIST			= "page_membership_list";
	public const string SCREEN_NAME_PAGE_MEMBERSHIP_ADD				= "page_membership_add";
	public const string SCREEN_NAME_PAGE_MEMBERSHIP_MENU			= "page_membership_menu";
	public const string SCREEN_NAME_PAGE_MEMBERSHIP_TYPE_ADD		= "page_membership_type_add";

	public const string SCREEN_NAME_PAGE_MEMBER_LIST				= "page_member_list";
	public const string SCREEN_NAME_PAGE_MEMBER_SEARCH				= "page_member_search";
	public const string SCREEN_NAME_PAGE_MEMBER_EDIT				= "page_member_edit";
	public const string SCREEN_NAME_PAGE_MEMBER_EDIT_USER			= "page_member_edit_user";
	public const string SCREEN_NAME_PAGE_MEMBER_RACENUMBER			= "page_member_racenumber";

	// POPUP -------------------------------------------------------------------
    public const string POPUP_NAME_HEADJUDGE_CONFIG      = "popup_headjudge_config";
    /// <summary>
    /// Popup names are dispatched by showPopup. The head-judge config name opens a module owned by
    /// this class, while the three menu names are forwarded to the current screen's controller.
    /// </summary>
    public const string POPUP_NAME_PARTICIPANT_LIST_MENU = "popup_participant_list_menu";
    public const string POPUP_NAME_MEMBER_LIST_MENU      = "popup_member_list_menu";
    /// <summary>
    /// The value has no menu suffix although the constant does; callers must use the constant
    /// rather than retype the string.
    /// </summary>
    public const string POPUP_NAME_EVENT_REG_ORDERS_MENU = "popup_event_reg_orders";

	// POPUP MODULES -----------------------------------------------------------
	public BSPopupHeadJudgeConfig			m_popupHeadJudgeConfig;
	/// <summary>
	/// Optional popup modules assigned from outside this code, any of which may be null. Every
	/// helper below checks for null before use, then either returns silently or reports failure
	/// through its callback.
	/// </summary>
	public BSPopupHeadJudgeForceRank		m_popupHeadJudgeForceRank;
	public BSPopupInterferenceManage		m_popupInterferenceManage;
	public BSPopupInterferenceAdd			m_popupInterferenceAdd;
	public BSPopupInterferenceSet			m_popupInterferenceSet;
	public BSPopupInputTplHeatDraw			m_popupInputTplHeatDraw;
	public BSPopupHeadJudgeWorkoutFinal		m_popupInputWorkoutFinal;
	public BSPopupInputMatching				m_popupInputMatching;
	public BSPopupInputTricks				m_popupInputTricks;
	public BSPopupEditTeamLineUp			m_popupEditTeamLineUp;

	// PRINTS ---------------------------------------------------------------
	protected BSAdminPrintMgr	__printMgr;
	
	// IMPORT ---------------------------------------------------------------
	protected BSAdminImportMgr	__importMgr;
	
	
	//--------------------------------------------------------------------------

	protected abstract string getAppType();

	//--------------------------------------------------------------------------

	protected override void finishAwake () {
		// The base class finishes first because getApp() casts the app reference it holds, and
		// both managers capture this and the app when they are built. Until this runs, __printMgr
		// and __importMgr are null. The print helpers tolerate that, but importParticipants uses
		// __importMgr directly and so must only run after this method.
		base.finishAwake();
		
		// create the printmanager
		__printMgr = new BSAdminPrintMgr(this, this.getApp());
		
		// create the import manager
		__importMgr = new BSAdminImportMgr(this, this.getApp());
		
		// log app
		this.initLog(this.getAppType());
	}

	//--------------------------------------------------------------------------


	//--------------------------------------------------------------------------

	protected override ISPopupModule getOpenedPopup() {
		// The tests run in a fixed order and the first open module wins. If two popups are open at
		// once, the head-judge config is reported before force-rank, matching and the interference
		// popups; reorder these tests to change that priority.
		if (m_popupHeadJudgeConfig != null && m_popupHeadJudgeConfig.isOpen()) {
			return m_popupHeadJudgeConfig;
		}
		if ( m_popupHeadJudgeForceRank != null && m_popupHeadJudgeForceRank.isOpen()) {
			return m_popupHeadJudgeForceRank;
		}
		if ( m_popupInputMatching != null && m_popupInputMatching.isOpen()) {
			return m_popupInputMatching;
		}
		if ( m_popupInterferenceManage != null && m_popupInterferenceManage.isOpen()) {
			return m_popupInterferenceManage;
		}
		if ( m_popupInterferenceAdd != null && m_popupInterferenceAdd.isOpen()) {
			return m_popupInterferenceAdd;
		}
		if ( m_popupInterferenceSet != null && m_popupInterferenceSet.isOpen()) {
			return m_popupInterferenceSet;
		}
		if (m_popupInputTplHeatDraw != null && m_popupInputTplHeatDraw.isOpen()) {
			return m_popupInputTplHeatDraw;
		}
		if (m_popupInputWorkoutFinal != null && m_popupInputWorkoutFinal.isOpen()) {
			return m_popupInputWorkoutFinal;
		}
		if (m_popupInputTricks != null && m_popupInputTricks.isOpen()) {
			return m_popupInputTricks;
		}
		if ( m_popupEditTeamLineUp != null && m_popupEditTeamLineUp.isOpen()) {
			return m_popupEditTeamLineUp;
		}
		// When no admin module is open, the base class checks its own popups and decides what to
		// return.
		return base.getOpenedPopup();
	}

	//--------------------------------------------------------------------------


	//--------------------------------------------------------------------------
	
	public override void showPopup(string _screen, Dictionary<string, object> _params = null) {

		// headjudge config popup
        if ( _screen == POPUP_NAME_HEADJUDGE_CONFIG ) {
			// Names not listed here fall through every branch and do nothing, because this
			// override never calls the base showPopup.
			this.popupHeadJudgeConfig();

		// list participants
		} else if ( _screen == POPUP_NAME_PARTICIPANT_LIST_MENU ) {
			// call participant list controller to open menu
			BSParticipantListController ctrl = __currentScreen as BSParticipantListController;
			// The as cast yields null when the current screen is another controller, so a menu
			// request arriving on the wrong screen is ignored instead of failing.
			if (ctrl != null) {
				ctrl.onBtnMenu();
			}

        // list member
        } else if ( _screen == POPUP_NAME_MEMBER_LIST_MENU ) {
            // call member list controller to open menu
            BSMemberListController ctrl = __currentScreen as BSMemberListController;
            if (ctrl != null) {
                ctrl.onBtnMenu();
            }

        // eventregorders
        } else if ( _screen == POPUP_NAME_EVENT_REG_ORDERS_MENU ) {
            // call event registration orders controller to open menu
            BSEventRegOrdersController ctrl = __currentScreen as BSEventRegOrdersController;
            if (ctrl != null) {
                ctrl.onBtnMenu();
            }
		}

	}


    //--------------------------------------------------------------------------
    //--------------------------------------------------------------------------
    //--------------------------------------------------------------------------

    public void popupHeadJudgeForceRank(BSEventMgtHeat _heat, Action<bool, int[]> _callback) {

        // Unlike most popup helpers here, a missing module still answers the caller with (false,
        // null), so code waiting on the rank result always gets a reply. _callback must therefore
        // be non-null.
        if ( m_popupHeadJudgeForceRank == null ) {
            _callback.Invoke(false, null);
            return;
        }

        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("callback", _callback);
        _params.Add("heat", _heat);
        m_popupHeadJudgeForceRank.show(_params);
    }

    //--------------------------------------------------------------------------

    public void popupInputMatching(string _mainLabel, List<string> _labels, List<string> _infos, Dictionary<string, string> _options, List<string> _default, Action<bool, List<string>> _callback) {

        // Same contract as popupHeadJudgeForceRank: with no module the caller gets (false, null)
        // at once. Otherwise the module receives the labels, infos, options and defaults under
        // fixed keys, together with _callback.
        if ( m_popupInputMatching == null ) {
            _callback.Invoke(false, null);
            return;
        }

        Dictionary<string, object> _params = new Dictionary<string, object>();

        _params.Add("callback", _callback);
        _params.Add("main_label", _mainLabel);
        _params.Add("labels", _labels);
        _params.Add("infos", _infos);
        _params.Add("options", _options);
        _params.Add("default", _default);
        m_popupInputMatching.show(_params);
    }

    //--------------------------------------------------------------------------
    public void popupHeadJudgeConfig() {

        // Without the module nothing happens and no callback runs. The cached judge settings seed
        // the popup, and popupHeadJudgeConfig_callback writes the edited values back.
        if ( m_popupHeadJudgeConfig == null ) {
            return;
        }

        Dictionary<string, object> _params = new Dictionary<string, object>();
        // The answer goes to popupHeadJudgeConfig_callback rather than to a caller, so every
        // result from this popup passes through the cache update and input restore there.
        _params.Add("callback", new Action<bool, Dictionary<string, object>>(popupHeadJudgeConfig_callback));
        _params.Add("auto_validation", this.getApp().cache_getJudgeAutoValidation());
        _params.Add("auto_start_next", this.getApp().cache_getJudgeAutoStartNext());
        _params.Add("auto_print",      this.getApp().cache_getJudgeAutoPrint());
        _params.Add("print_copies",    this.getApp().cache_getJudgePrintCopies());
        _params.Add("spread",          this.getApp().cache_getJudgeSpread());
        _params.Add("display_name",    this.getApp().cache_getJudgeDisplayName());
        _params.Add("hide_name",       this.getApp().cache_getJudgeHideName());
        _params.Add("play_horn",       this.getApp().cache_getPlayHorn());

		// stop read input event 
		BSHeadJudgeScoringController ctrlHJ = this.__currentScreen as BSHeadJudgeScoringController;
		// Input reading on the head-judge scoring screen is paused while the popup is open.
		// popupHeadJudgeConfig_callback turns it back on, so the popup has to answer through that
		// callback for input to resume.
		if ( ctrlHJ != null) {
			ctrlHJ.activateReadInput(false, false);
		}

        m_popupHeadJudgeConfig.show(_params);
    }
    public void popupHeadJudgeConfig_callback(bool _ok, Dictionary<string, object> _params) {
        // The values are unboxed with exact casts. The popup must return bool for the flags, int
        // for print_copies and display_name, and float for spread. A double or a missing key would
        // throw before the later setters and the input restore below run.
        if ( _ok == true ) {
            this.getApp().cache_setJudgeAutoValidation((bool)_params["auto_validation"]);
            this.getApp().cache_setJudgeAutoStartNext((bool)_params["auto_start_next"]);
            this.getApp().cache_setJudgeAutoPrint((bool)_params["auto_print"]);
            this.getApp().cache_setJudgePrintCopies((int)_params["print_copies"]);
            this.getApp().cache_setJudgeSpread((float)_params["spread"]);
            this.getApp().cache_setJudgeDisplayName((int)_params["display_name"]);
            this.getApp().cache_setJudgeHideName((bool)_params["hide_name"]);
            this.getApp().cache_setPlayHorn((bool)_params["play_horn"]);
            // Runs after all the cache setters so the UI refresh sees the complete new
            // configuration.
            this.getApp().refreshUIConfig();
        }

		// restore read input event
		BSHeadJudgeScoringController ctrlHJ = this.__currentScreen as BSHeadJudgeScoringController;
		// Input is restored whether or not the user confirmed. uiConfigHasBeenUpdated is called
		// only on confirmation, and only after refreshUIConfig above.
		if ( ctrlHJ != null) {
			ctrlHJ.activateReadInput(true, false);
            if (_ok == true) {
                ctrlHJ.uiConfigHasBeenUpdated();
            }
        }
    }

    //--------------------------------------------------------------------------
    public void popupInterferenceManage(BSEventMgtHeat _heat, Action<bool, Dictionary<string, object>> _callbackAdd, Action<bool, Dictionary<string, object>> _callbackSet, int _judgeIndex = -1) {

        // Both callbacks go to the module so it can start the add and set flows; nothing happens
        // if the module is missing.
        if ( m_popupInterferenceManage == null ) {
            return;
        }

        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("heat", _heat);
        // -1 is the default when no particular judge is given.
        _params.Add("judge_index", _judgeIndex);
        _params.Add("callback_add", _callbackAdd);
        _params.Add("callback_set", _callbackSet);
        m_popupInterferenceManage.show(_params);
    }

    public void popupInterferenceManage_refresh(BSEventMgtHeat _heat, Action<bool, Dictionary<string, object>> _callbackAdd, Action<bool, Dictionary<string, object>> _callbackSet, int _judgeIndex = -1) {
        if ( m_popupInterferenceManage == null ) {
            return;
        }
        // Re-shows the popup with fresh data only when it is already open on the same heat,
        // compared by heat id. A closed popup, or one showing another heat, is left alone. isOpen
        // is tested first, so _heat is only dereferenced while the popup is open.
        if (m_popupInterferenceManage.isOpen() && _heat.getId() == m_popupInterferenceManage.getHeatId()) {
           this.popupInterferenceManage(_heat, _callbackAdd, _callbackSet, _judgeIndex);
        }
    }

    //--------------------------------------------------------------------------
    public void popupInterferenceAdd(BSEventMgtHeat _heat, Action<bool, Dictionary<string, object>> _callback) {

        // Does nothing without the module; otherwise passes the heat and the caller's callback.
        if ( m_popupInterferenceAdd == null ) {
            return;
        }

        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("callback", _callback);
        _params.Add("heat", _heat);
        m_popupInterferenceAdd.show(_params);
    }

    //--------------------------------------------------------------------------

    public void headJudge_reopenInterference(string _heatId, int _riderIndex, int _runIndex, int _slot) {
        // These head-judge forwarders act only when the current screen object is a
        // BSHeadJudgeScoringController; on any other screen the request is dropped without notice.
        // Unlike getCurrentHeadJudgeScreen, they test only the object type, not the screen name.
        BSHeadJudgeScoringController ctrl = this.__currentScreen as BSHeadJudgeScoringController;
        if (ctrl != null) {
            ctrl.reopenInterference(_heatId, _riderIndex, _runIndex, _slot);
        }
    }

    //--------------------------------------------------------------------------

    public void headJudge_deleteInterference(string _heatId, int _riderIndex, int _runIndex, int _slot) {
        BSHeadJudgeScoringController ctrl = this.__currentScreen as BSHeadJudgeScoringController;
        if (ctrl != null) {
            ctrl.deleteInterference(_heatId, _riderIndex, _runIndex, _slot);
        }
    }

    //--------------------------------------------------------------------------

    public void headJudge_addDeduction(string _heatId, int _riderIndex, string _name, int _value) {
        BSHeadJudgeScoringController ctrl = this.__currentScreen as BSHeadJudgeScoringController;
        if (ctrl != null) {
            ctrl.addDeduction(_heatId, _riderIndex, _name, _value);
        }
    }

    //--------------------------------------------------------------------------

    public void headJudge_delDeduction(string _heatId, int _riderIndex, int _index) {
        BSHeadJudgeScoringController ctrl = this.__currentScreen as BSHeadJudgeScoringController;
        if (ctrl != null) {
            ctrl.delDeduction(_heatId, _riderIndex, _index);
        }
    }
	
    //--------------------------------------------------------------------------
    public void popupInterferenceSet(BSEventMgtHeat _heat, BSEventMgtHeatInterference _interference, int _defaultJudge, Action<bool, Dictionary<string, object>> _callback,  bool _canChangeJudge = true) {
       
        // _defaultJudge is sent as judge, and _canChangeJudge, true by default, is sent beside it
        // as judge_canedit.
        if ( m_popupInterferenceSet == null ) {
            return;
        }
        
        Dictionary<string, object> _params = new Dictionary<string, object>();

        _params.Add("callback", _callback);
        _params.Add("heat", _heat);
        _params.Add("interference", _interference);
        _params.Add("judge", _defaultJudge);
        // The interference may be null when nothing is being edited; it is passed through
        // unchanged.
        _params.Add("judge_canedit", _canChangeJudge);

        m_popupInterferenceSet.show(_params);
    }

    //--------------------------------------------------------------------------


    public void popupInputTplHeatDraw(bool _onlyPublic, BSEventMgtScoringRules.ScoringType _scoringType, Action<bool, string> _callback) {
        // check if popup is implemented
        if ( m_popupInputTplHeatDraw == null ) {
            // The template list is fetched before anything is shown. With _onlyPublic the
            // organization id sent is empty; otherwise the root organization id is used. The
            // scoring type travels as its enum name. The popup opens inside the fetch callback, so
            // it appears only after the reply, and never when the module is missing.
            return;
        }

        // set correct id
        string id = _onlyPublic ? "" : this.getApp().getRootIdOrganization();

        // get templates from ws
        this.getApp().org_findTplHeatDraw(id, _onlyPublic, _scoringType.ToString(), delegate(List<BSOrganizationTplHeatDraw> _list) {

            // open the popup with date
            Dictionary<string, object> _params = new Dictionary<string, object>();
            // _list comes straight from the fetch and is passed on as is; an empty list still
            // opens the popup.
            _params.Add("callback", _callback);
            _params.Add("list", _list);
            this.m_popupInputTplHeatDraw.show(_params);
        });
   }

    //--------------------------------------------------------------------------


    public void popupInputWorkoutFinal(int _nbReps, float _time, float _timeTieBreaker, Action<bool, int, float, float> _callback) {

        // check if popup is implemented
        if (m_popupInputWorkoutFinal == null) {
            // The current repetitions, time and tie-break time prefill the popup. _callback, typed
            // to carry a flag plus those three values, is handed to the module.
            return;
        }

        Dictionary<string, object> _popupParams = new Dictionary<string, object>();
        _popupParams.Add("callback", _callback);
        _popupParams.Add("value_reps", _nbReps);
        _popupParams.Add("value_time", _time);
        _popupParams.Add("value_time_tiebreaker", _timeTieBreaker);
        m_popupInputWorkoutFinal.show(_popupParams);
    }

    //--------------------------------------------------------------------------

    public void popupInputTricks(Dictionary<string, string> _availableTricks, List<string> _finalTricks, Action<bool, List<string>> _callback) {

        // check if popup is implemented
        if (m_popupInputTricks == null) {
            // _availableTricks, a string-to-string dictionary, and _finalTricks, the current list,
            // go to the module unchanged under available and final.
            return;
        }

        Dictionary<string, object> _popupParams = new Dictionary<string, object>();
        _popupParams.Add("callback", _callback);
        _popupParams.Add("available", _availableTricks);
        _popupParams.Add("final", _finalTricks);
        m_popupInputTricks.show(_popupParams);
    }

    //--------------------------------------------------------------------------

    public void popupEditTeamLineUp(BSEventMgtHeatParticipant _heatParticipant, Action<bool, Dictionary<string, string>> _callback) {

        // check if popup is implemented
        if (m_popupEditTeamLineUp == null) {
            // Does nothing without the module.
            return;
        }

        Dictionary<string, object> _popupParams = new Dictionary<string, object>();
        _popupParams.Add("callback", _callback);
        _popupParams.Add("heat_participant", _heatParticipant);
        // The test flag is read from the app at call time, not from the participant.
        _popupParams.Add("event_is_test", this.getApp().event_isTest());
        m_popupEditTeamLineUp.show(_popupParams);
    }

    //--------------------------------------------------------------------------

    protected override void hideAll(bool _cleanUp = false) {
		// The base class hides its own screens and popups first, then every admin popup module
		// that exists is hidden. _cleanUp only reaches the base call.
		base.hideAll(_cleanUp);

		if (m_popupHeadJudgeConfig != null ) {
			m_popupHeadJudgeConfig.hide();
		}
		if ( m_popupHeadJudgeForceRank != null ) {
			m_popupHeadJudgeForceRank.hide();
		}
		if ( m_popupInterferenceManage != null ) {
			m_popupInterferenceManage.hide();
		}
		if ( m_popupInterferenceAdd != null ) {
			m_popupInterferenceAdd.hide();
		}
		if ( m_popupInterferenceSet != null ) {
			m_popupInterferenceSet.hide();
		}
		if (m_popupInputTplHeatDraw != null ) {
			m_popupInputTplHeatDraw.hide();
		}
		if (m_popupInputWorkoutFinal != null ) {
			m_popupInputWorkoutFinal.hide();
		}
		if (m_popupInputTricks != null ) {
			m_popupInputTricks.hide();
		}
		if ( m_popupInputMatching != null ) {
			m_popupInputMatching.hide();
		}
		if ( m_popupEditTeamLineUp != null ) {
			m_popupEditTeamLineUp.hide();
		}
	}

	//--------------------------------------------------------------------------	

	public static BSAdminAppUI GetInstance() { return ISUIController.Instance as BSAdminAppUI; }
	/// <summary>
	/// GetInstance and getApp both use as casts, so they return null instead of throwing when the
	/// singleton or the app has another type.
	/// </summary>
	public BSAdminApp getApp() { return this.__app as BSAdminApp; }
	
	//--------------------------------------------------------------------------

	public void showPage_presentation() {
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_PRESENTATION);
	}

	//--------------------------------------------------------------------------

	// LOGIN -------------------------------------------------------------------
	public override void showPage_signIn(bool _autoSubmit = true, int _error = 0, bool _saveCallback = false) {

		// History is cleared first and sign-in is then shown with the add-to-history flag false,
		// so no earlier page stays in the history. Only _autoSubmit reaches the screen, as auto.
		this.clearHistory();

		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("auto", _autoSubmit);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_SIGNIN, _params, false);
	}
	
        public void showPage_signUp() {
            this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_SIGNUP);
	}

	/// <summary>
	/// Passing false for _addCurrentScreenToHistory lets a caller replace the current page instead
	/// of stacking it.
	/// </summary>
	public void showPage_signUp_confirmEmail(string _email, bool _addCurrentScreenToHistory = true) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("email", _email);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_SIGNUP_CONFIRM_EMAIL, _params, _addCurrentScreenToHistory);
	}
	
	//--------------------------------------------------------------------------
	
	// ADMIN -------------------------------------------------------------------
	public void showPage_event_admin(bool _forceReload = true, string _eventId = "", bool _addCurrentToHistory = true) {
		// setSelectedEvent reports failure with false. In that case the method returns without any
		// loading indicator or screen.
		if (!this.setSelectedEvent(_eventId)){
			return;
		}

		// get fresh version of current event
		this.startLoading();
		// Event info is fetched again before the menu opens, with a loading indicator shown
		// meanwhile. The menu is shown from the callback, right after stopLoading.
		this.getApp().event_getInfo(this.getSelectedEvent(), true, false, delegate(BSEvent _eventInfo) {
			this.stopLoading();
			// _forceReload is forwarded as the last showScreen argument, separately from the
			// history flag.
			this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ADMIN_EVENT_MENU, null, _addCurrentToHistory, false, false, _forceReload);
		});
	}

	public void showPage_event_divisions(bool _addCurrentToHistory = true) {
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ADMIN_EVENT_DIVISIONS, null, _addCurrentToHistory);
	}

	//--------------------------------------------------------------------------

	public void showPage_tour_divisions(bool _addCurrentToHistory = true) {
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_TOUR_DIVISIONS, null, _addCurrentToHistory);
	}
	/// <summary>
	/// Tour selection works like setSelectedEvent: on failure nothing is shown. The id is also
	/// passed to the screen, so the empty default id reaches it as an empty string.
	/// </summary>
	public void showPage_tour_admin(bool _forceReload = true, string _id = "", bool _addCurrentToHistory = true) {
		if (!this.setSelectedTour(_id)){
			return;
		}
		Dictionary<string, object> _dico = new Dictionary<string, object>();
		_dico.Add("id", _id);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_TOUR_MENU, _dico, _addCurrentToHistory, false, false, _forceReload);
	}
	public void showPage_tourDivision_edit(BSTourDivision _item) {
		Dictionary<string, object> _dico = new Dictionary<string, object>();
		_dico.Add("item", _item);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_TOUR_DIVISION_EDIT, _dico);
	}
	public void showPage_tourDivisionStop_add(BSTourDivision _item) {
		Dictionary<string, object> _dico = new Dictionary<string, object>();
		// The base SELECTED_ID_TOUR_DIVISION key carries the division object itself, not an id, to
		// the stop creation screen.
		_dico.Add(SELECTED_ID_TOUR_DIVISION, _item);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_TOUR_DIVISION_STOP_ADD, _dico);
	}
	public void showPage_tourDivisionStop_edit(BSTourDivisionStop _item) {
		Dictionary<string, object> _dico = new Dictionary<string, object>();
		_dico.Add("item", _item);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_TOUR_DIVISION_STOP_EDIT, _dico);
	}

	//--------------------------------------------------------------------------

	public void showPage_event_adminEdit(bool _isTour = false, string _page = "") {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		// SELECTED_ID_TOUR is reused here as a bool that tells the edit screen whether it edits a
		// tour or an event. showPage_event_add, the add-multi pages and the admin list pages use
		// the same convention.
		_params.Add(SELECTED_ID_TOUR, _isTour);
		_params.Add("page", _page);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ADMIN_EVENT_EDIT, _params);
	}

	//--------------------------------------------------------------------------

	public void showPage_participant_edit(BSOrganizationEventParticipant _user) {
		// Participant and roster edits both pass their object under user_edit; the roster screen
		// also receives the sport.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("user_edit", _user);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_PARTICIPANT_EDIT, _params);
	}
	public void showPage_userRoster_edit(BSUserRoster _user, BSApp.Sport _sport) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("user_edit", _user);
		_params.Add("sport", _sport);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_USER_ROSTER_EDIT, _params);
	}

	//--------------------------------------------------------------------------

	public void showPage_user_edit(BSUser _user, string _page = "") {
		// Editing reuses the creation screen. showPage_user_add opens the same screen with
		// creation keys instead of user_edit.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("user_edit", _user);
		_params.Add("page", _page);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_USER_ADD, _params);
	}

	//--------------------------------------------------------------------------
	public void showPage_user_add(bool _isGhost, bool _isTeam, string _sport, string _ageClass, string _userName = "", string _teamIdOrg = "") {
		// get a new user having origin from current
		BSUserOrigin _origin = this.createCurrentUserOrigin();

		// The origin records the organization, event and division selected at this moment, so it
		// is built before navigation can change them. _userName and _teamIdOrg default to empty
		// strings.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("is_ghost", _isGhost);
		_params.Add("is_team", _isTeam);
		_params.Add("team_sport", _sport);
		_params.Add("team_ageclass", _ageClass);
		_params.Add("user_origin", _origin);
		_params.Add("user_name", _userName);
        _params.Add("team_idorg", _teamIdOrg);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_USER_ADD, _params);
	}

	//--------------------------------------------------------------------------
	public BSUserOrigin createCurrentUserOrigin() {
		// Depends only on the selected organization, event and division, passed in that order.
		return BSUserOrigin.CreateFromNewParticipant(this.getSelectedOrganization(), this.getSelectedEvent(), this.getSelectedEventDivision());
	}

	//--------------------------------------------------------------------------
	public void showPage_event_add(bool _isTour = false, bool _isTest = false) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		// SELECTED_ID_TOUR again acts as a tour/event flag; is_test marks a test event.
		_params.Add(SELECTED_ID_TOUR, _isTour);
		_params.Add("is_test", _isTest);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ADMIN_EVENT_ADD, _params);
	}

    //--------------------------------------------------------------------------------

	public void showPage_member_edit(BSMember _member) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("member", _member);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_MEMBER_EDIT, _params);
	}

    //--------------------------------------------------------------------------------

	public void showPage_member_editUser(BSUserMembership _member) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("item", _member);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_MEMBER_EDIT_USER, _params);
	}
	//--------------------------------------------------------------------------------
	public void showPage_eventReg_discounts(string _id, int _type) {
		// The discount list and the order list take the same id and type pair; _type is passed
		// through as an int and not read here.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id", _id);
		_params.Add("type", _type);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ADMIN_EVENT_REG_DISCOUNT_LIST, _params);
	}
	public void showPage_eventReg_orders(string _id, int _type) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id", _id);
		_params.Add("type", _type);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ADMIN_EVENT_REG_ORDERS, _params);
	}
	//--------------------------------------------------------------------------------
	public void showPage_eventReg_editDiscount(BSEventRegDiscount _discount) {
		// Editing a discount reuses the discount-add screen with is_edit true. The event id and
		// item type are taken from the discount itself, so _discount must be non-null.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id_event", _discount.getIdEvent());
		_params.Add("type", _discount.getItemType());
		_params.Add("is_edit", true);
		_params.Add("item", _discount);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ADMIN_EVENT_REG_DISCOUNT_ADD, _params);
	}

	//--------------------------------------------------------------------------

	public void showPage_eventAction_add(string _id, string _template, BSEventMgtScoringRules.ScoringType _scoringType, int _nbJudges = -1) {
		// _nbJudges defaults to -1 when the caller has no judge count; the value is passed through
		// unchanged, as in showPage_heatDraw_list.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id", _id);
		_params.Add("scoring_type", _scoringType);
		_params.Add("nb_judges", _nbJudges);
		_params.Add("template", _template);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_EVENTACTION_ADD, _params);
	}

	//--------------------------------------------------------------------------

	public void showPage_division_addMulti(bool _addCurrentScreenToHistory = true) {
		// Uses the app's current event; when none is loaded the call does nothing. A null
		// age-class list is passed on.
		BSEvent _event = this.getApp().getCurrentEvent();
		if ( _event != null ) {
			this.showPage_division_addMulti(_event, null, _addCurrentScreenToHistory);
		}
	}

	public void showPage_division_addMulti(BSEvent _event, List<string> _idAgeClassToAdd = null, bool _addCurrentScreenToHistory = true) {
		// The event is selected first, and a failure returns before the organization is switched,
		// so a rejected event leaves the selected organization unchanged.
		if (!this.setSelectedEvent(_event.getId())){
			return;
		}
		this.setSelectedOrganization(_event.getOrganizationId());
		
		Dictionary<string, object> _params = new Dictionary<string, object>();
		// false marks the event variant; the tour overload below sends true to the same screen.
		_params.Add(SELECTED_ID_TOUR, false);
		_params.Add("id_ageclasses", _idAgeClassToAdd);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_DIVISION_ADD_MULTI, _params, _addCurrentScreenToHistory);
	}

	//--------------------------------------------------------------------------
	public void showPage_division_addMultiForTour(bool _addCurrentScreenToHistory = true) {
		// Has its own name because another overload already takes only the history flag. Does
		// nothing when no tour is selected.
		BSTour _tour = this.getApp().getSelectedTour();
		if ( _tour != null ) {
			this.showPage_division_addMulti(_tour, null, _addCurrentScreenToHistory);
		}
	}

	public void showPage_division_addMulti(BSTour _tour, List<string> _idAgeClassToAdd = null, bool _addCurrentScreenToHistory = true) {
		// Same order as the event overload: a failed tour selection returns before the
		// organization changes.
		if (!this.setSelectedTour(_tour.getId())){
			return;
		}
		this.setSelectedOrganization(_tour.getOrganizationId());
				
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add(SELECTED_ID_TOUR, true);
		_params.Add("id_ageclasses", _idAgeClassToAdd);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_DIVISION_ADD_MULTI, _params, _addCurrentScreenToHistory);
	}

	//--------------------------------------------------------------------------

	public void showPage_event_adminSchedule(string _eventId = "") {
		// Only the selection changes; the schedule screen receives no parameters.
		if (!this.setSelectedEvent(_eventId)){
			return;
		}
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ADMIN_EVENT_SCHEDULE);
	}
	
	//--------------------------------------------------------------------------

	public void showPage_event_review(string _eventId = "", int _index = 0) {
		// The event id is sent as given, empty by default, together with _index.
		if (!this.setSelectedEvent(_eventId)){
			return;
		}
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id", _eventId);
		_params.Add("index", _index);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_EVENT_REVIEW, _params);
	}
	
	public void showPage_event_summary(bool _canValidate = false, string _eventId = "") {
		if (!this.setSelectedEvent(_eventId)){
			return;
		}
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id", _eventId);
		_params.Add("can_validate", _canValidate);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_EVENT_SUMMARY, _params);
	}

	public void showPage_division_edit(string _divisionId = "") {

		// Every division page in this class calls setSelectedDivision with false as second
		// argument. A failed selection shows nothing.
		if (!this.setSelectedDivision(_divisionId, false)){
			return;
		}
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_DIVISION_EDIT);
	}
	
	//--------------------------------------------------------------------------

	public void showPage_division_participantList(string _divisionId = "", bool _addCurrentScreenToHistory = true) {
		if (!this.setSelectedDivision(_divisionId, false)){
			return;
		}
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_PARTICIPANT_LIST, null, _addCurrentScreenToHistory);
	}
	
	//--------------------------------------------------------------------------
	
	public void showPage_heatDraw_list(string _id, BSEventMgtScoringRules.ScoringType _scoringType, int _nbJudges = -1, bool _isTemplate = false) {
		// Opens the action list for an id, with the scoring type, the judge count (-1 when
		// unknown) and whether the list holds templates.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id", _id);
		_params.Add("scoring_type", _scoringType);
		_params.Add("nb_judges", _nbJudges);
		_params.Add("is_template", _isTemplate);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_EVENTACTION_LIST, _params);
	}

	//--------------------------------------------------------------------------
	
	public void showPage_event_rounds(string _divisionId = "", bool _addToHistory = true) {
		if (!this.setSelectedDivision(_divisionId, false)){
			return;
		}
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_EVENT_ROUNDS, null, _addToHistory);
	}

	//--------------------------------------------------------------------------

	public void showPage_event_heats(BSEventMgtAction_round _round = null) {
		// A null round is handed to setSelectedRound, whose result alone decides whether
		// navigation goes on.
		if (!this.setSelectedRound(_round)){
			return;
		}
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_EVENT_HEATS);
	}
	
	//--------------------------------------------------------------------------

	public void showPage_event_roundResults(BSEventMgtAction_round _round = null) {
		if (!this.setSelectedRound(_round)){
			return;
		}
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_EVENT_ROUND_RESULTS);
	}

	//--------------------------------------------------------------------------
	
	public void showPage_event_heatScores(BSEventMgtHeat _heat = null, bool _addToHistory = true) {
		// Only the heat's index within its round is sent, not the heat. _heat must be non-null
		// because getIndexInRound is called on it.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("heat_index", _heat.getIndexInRound());
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_EVENT_HEATSCORES, _params, _addToHistory);
	}

	//--------------------------------------------------------------------------
	public override void showPage_user_home(BSUser _user = null) {
	}

    //--------------------------------------------------------------------------

	public void showPage_membership_list(string _id) {
		// The organization is selected before navigating, and its id is also sent under the base
		// SELECTED_ID_ORG key. showPage_membership_menu, by contrast, sends id and changes no
		// selection.
		this.setSelectedOrganization(_id);
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add(SELECTED_ID_ORG, _id);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_MEMBERSHIP_LIST, _params);
	}

    public void showPage_membership_menu(string _id) {
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("id", _id);
        this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_MEMBERSHIP_MENU, _params);
    }

    //--------------------------------------------------------------------------

    public void showPage_membership_edit(BSMembership _item, string _page = "") {
        // Membership edit and membership-type add/edit share the creation screens, told apart by
        // is_edit. Type creation sends the parent membership id instead of an item.
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("item", _item);
        _params.Add("is_edit", true);
        _params.Add("page", _page);
        this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_MEMBERSHIP_ADD, _params);
    }
    public void showPage_membershipType_add(string _idMembership) {
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("is_edit", false);
        _params.Add("id_parent", _idMembership);
        this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_MEMBERSHIP_TYPE_ADD, _params);
    }
    
	public void showPage_membershipType_edit(BSMembershipType _item, string _page = "") {
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("item", _item);
        _params.Add("is_edit", true);
        _params.Add("page", _page);
        this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_MEMBERSHIP_TYPE_ADD, _params);
    }

	//--------------------------------------------------------------------------
	
	public void showPage_roster_list(string _idTeam) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("team_id", _idTeam);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ROSTER_LIST, _params);
	}

	//--------------------------------------------------------------------------
	
	public void showPage_org_list(bool _addCurrentScreenToHistory = true) {
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_LIST, null, _addCurrentScreenToHistory);
	}
	public void showPage_org_menu(string _id, bool _addCurrentScreenToHistory = true) {
		// The organization is selected before the screen opens; showPage_org_edit does the same.
		// The membership, age-class and template list pages below only pass the id.
		this.setSelectedOrganization(_id);
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id", _id);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_MENU, _params, _addCurrentScreenToHistory);
	}
	public void showPage_org_edit(string _id, bool _addCurrentScreenToHistory = true) {
		this.setSelectedOrganization(_id);
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id", _id);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_EDIT, _params, _addCurrentScreenToHistory);
	}

	//--------------------------------------------------------------------------

	public void showPage_org_ageClass_list(string _id = "", bool _addToHistory = true) {
		// The age-class list receives the organization id under id, while the add screen receives
		// it under id_organization. Keys differ per screen and must match what each screen reads.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id", _id);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_AGECLASS_LIST, _params, _addToHistory);
	}
	public void showPage_org_ageClass_add(string _id = "", bool _addToHistory = true) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id_organization", _id);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_AGECLASS_ADD, _params, _addToHistory);
	}
	
	//--------------------------------------------------------------------------
	public void showPage_org_tplDivision_list(string _id = "") {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id", _id);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_TPL_DIVISION_LIST, _params);
	}
	public void showPage_org_tplDivision_edit(BSOrganizationTplDivision _template) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("template", _template);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_TPL_DIVISION_EDIT, _params);
	}
	/// <summary>
	/// _copy, null by default, is passed as item_copy, with null meaning there is no source item.
	/// The heat-draw and reward add pages follow the same pattern.
	/// </summary>
	public void showPage_org_tplDivision_add(string _idOrg, BSOrganizationTplDivision _copy = null) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id_organization", _idOrg);
		_params.Add("item_copy", _copy);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_TPL_DIVISION_ADD, _params);
	}

	//--------------------------------------------------------------------------
	public void showPage_org_tplHeatDraw_list(string _id = "") {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id", _id);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_TPL_HEATDRAW_LIST, _params);
	}
	public void showPage_org_tplHeatDraw_edit(BSOrganizationTplHeatDraw _template) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("template", _template);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_TPL_HEATDRAW_EDIT, _params);
	}
	public void showPage_org_tplHeatDraw_add(string _idOrg, BSOrganizationTplHeatDraw _copy = null) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id_organization", _idOrg);
		_params.Add("item_copy", _copy);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_TPL_HEATDRAW_ADD, _params);
	}

	//--------------------------------------------------------------------------

	public void showPage_org_reward_list(string _id = "") {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id", _id);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_REWARD_LIST, _params);
	}
	public void showPage_org_reward_add(string _idOrg, BSOrganizationReward _copy = null) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("id_organization", _idOrg);
		_params.Add("item_copy", _copy);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_REWARD_ADD, _params);
	}
	public void showPage_org_reward_edit(BSOrganizationReward _item) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		// The reward edit screen receives its item under object, not item as the other edit pages
		// do.
		_params.Add("object", _item);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ORG_REWARD_EDIT, _params);
	}

	//--------------------------------------------------------------------------

	public void showPage_spot_search(string _callbackScreen, string _topBarTitle = "") {
		// Two overloads open the same spot search. This one passes a screen name under callback,
		// the next passes a delegate under callback_func, so each form uses its own key.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("callback", _callbackScreen);
		_params.Add("title", _topBarTitle);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_SPOT_SEARCH, _params);
	}

    public void showPage_spot_search(Action<ISSurfAtlasSpot> _callback, string _topBarTitle = "") {
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("callback_func", _callback);
        _params.Add("title", _topBarTitle);
        this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_SPOT_SEARCH, _params);
    }

	public void showPage_division_add(string _eventId, string _topBarTitle = "") {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("event_id", _eventId);
		_params.Add("title", _topBarTitle);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_DIVISION_ADD, _params);
	}
	

	/// <summary>
	/// Single text-field popup; only the name is returned to _callback.
	/// </summary>
	public void popupInputEventCrewName(string _title, string _fieldNameTitle, string _fieldNameTodo, string _nameDefault, Action<bool, string> _callback) {
		BSDataFieldDescriptor _dataName = BSDataFieldDescriptor.CreateText("name", _fieldNameTitle, _fieldNameTodo, BSFormField.Type.Name, InputField.ContentType.Standard, false, _nameDefault);
		popupInputText(_title, _dataName, false, _callback);
	}

	/// <summary>
	/// Builds one dropdown that merges judge seats and replay controllers into a single code space,
	/// then decodes the choice back into the type and index pair used by showPageJudging and
	/// openCrewMemberScene.
	/// </summary>
	public void popupInputEventCrewInfo(string _title, string _fieldTypeTitle, string _fieldNameTitle, string _fieldNameTodo, int _typeDefault, int _indexDefault, string _nameDefault, Action<bool, string, int, int> _callback) {
		// Judge seats get dropdown keys from 100 upward, one per seat up to NB_JUDGES_MAX, with
		// labels numbered from #1.
		int judgeMin = 100;
		Dictionary<string, string> input_values = new Dictionary<string, string>();
		for (int i = 0; i < BSAdminAppConfig.NB_JUDGES_MAX; i++) {
			input_values.Add((judgeMin + i).ToString(), localize("judge_client_type_judge") +" #"+ (i + 1).ToString());
		}
		// Priority, beach and play-by-play keep their own type codes as keys (3, 6 and 2). These
		// stay below 100, so the decoder leaves them untouched.
		input_values.Add(3.ToString(), localize("judge_client_type_priority"));
		input_values.Add(6.ToString(), localize("judge_client_type_beach"));
		input_values.Add(2.ToString(), localize("judge_client_type_playbyplay"));

		// Replay controllers use keys 801 and 802, labelled #1 and #2.
		int _replayMin = 800;

		// two alternatives for replay
		for (int i = 1; i <= 2; i++) {
			input_values.Add((_replayMin + i).ToString(), this.localize("judge_client_type_replay_ctrl") + " #" + i.ToString());
		}

		// fixe types and index for replay (8) or judging (1)
		if (_typeDefault == 1) {
			// The cached type and index are encoded the same way to preselect an entry: type 1
			// with index 2 becomes key 102, and type 8 with index 1 becomes 801. Other types are
			// used as keys unchanged.
			_typeDefault = judgeMin + _indexDefault;
		} else if (_typeDefault == 8) {
			_typeDefault = _replayMin + _indexDefault;
		}

		BSDataFieldDescriptor _dataType = BSDataFieldDescriptor.CreateDropdown("type", _fieldTypeTitle, input_values, false, _typeDefault.ToString());
		BSDataFieldDescriptor _dataName = BSDataFieldDescriptor.CreateText("name", _fieldNameTitle, _fieldNameTodo, BSFormField.Type.Name, InputField.ContentType.Standard, false, _nameDefault);
		popupInputDropdownText(_title, _dataType, _dataName, false, delegate(bool _ok, string _type, string _name) {
			// set default as main control
			int _t = 0;
			// A cancel, or a key that cannot be parsed, yields type 0 and index -1.
			int _i = -1;
			if (_ok) {
				_t = ISString.ParseInt(_type, 0, false);
				// convert replay and judging type from int id expected
				if ( _t >= judgeMin && _t < _replayMin) {
					// Decoding mirrors the encoding: key 102 gives index 2 and type 1, and key 801
					// gives index 1 and type 8. Keys below 100, such as 3, keep their value as the
					// type, with index -1.
					_i = _t - judgeMin;
					_t = 1;
				} else if (_t >= _replayMin) { 
					_i = _t - _replayMin;
					_t = 8;
				} 
			}
			// Called once per popup answer, cancel included.
			_callback(_ok, _name, _t, _i);
		});
	}

	/// <summary>
	/// Fetches the event's active heats, drops those already being operated on the current scoring
	/// screen, then lets the user pick one. _addFinishedPending is forwarded to the fetch.
	/// </summary>
	public void popupInputEventActiveHeats(string _title, string _fieldHeatTitle, Action<bool, string, string> _callback, bool _addFinishedPending = false) {
		this.startLoading();
		this.getApp().getAllActiveHeatsForEvent(this.getSelectedEvent(), false, false, delegate (int _error, Dictionary<string, string> _heats) {

			// add list of operating to make sure they are not in the list
			List<string> _operatingHeatIds = this.getOperatingHeatsIds(true);
			// Removal compares dropdown keys with the ids from getOperatingHeatsIds(true). When
			// neither scoring screen is current that list is empty and nothing is removed.
			for ( int i = 0; i < _operatingHeatIds.Count; i++ ) {
				if (_heats.ContainsKey(_operatingHeatIds[i])) {
					_heats.Remove(_operatingHeatIds[i]);
				}
			}

			this.stopLoading();

			// ask user to chose one heat
			this.popupInputChooseHeat(_heats, _title, _fieldHeatTitle, _callback); 
		}, _addFinishedPending);
	}

	/// <summary>
	/// Same flow for heats that are finished but pending. When the filtered set is empty, the user
	/// may switch to all finished heats instead.
	/// </summary>
	public void popupInputEventHeatsFinishedPending(Action<bool, string, string> _callback) {
		this.startLoading();
		this.getApp().getAllHeatsFinishedPendingForEvent(this.getSelectedEvent(), false, false, delegate (int _error, Dictionary<string, string> _heats) {

			// add list of operating to make sure they are not in the list
			List<string> _operatingHeatIds = this.getOperatingHeatsIds(true);
			for ( int i = 0; i < _operatingHeatIds.Count; i++ ) {
				if (_heats.ContainsKey(_operatingHeatIds[i])) {
					_heats.Remove(_operatingHeatIds[i]);
				}
			}

			this.stopLoading();

			// When the filtered set is empty, _callback is not called here. It is passed on only
			// if the user accepts the question, and never runs if the user declines.
			if (_heats.Count == 0) {
				// no heat finished pending, ask to include all finished heats instead
				this.popupQuestion("event_menu_choose_heat_finished_pending_title", "event_menu_choose_heat_finished_pending_empty", delegate(bool _ok) {
					if (_ok) {
						this.popupInputEventHeatsFinished(_callback);
					}
				});
				return;
			}
			// ask user to chose one heat
			this.popupInputChooseHeat(_heats, "event_menu_choose_heat_finished_pending_title", "event_menu_choose_heat_finished_pending_selection", _callback); 
		});
	}

	public void popupInputEventHeatsFinished(Action<bool, string, string> _callback) {
		this.startLoading();
		this.getApp().getAllHeatsFinishedForEvent(this.getSelectedEvent(), false, false, delegate (int _error, Dictionary<string, string> _heats) {

			// add list of operating to make sure they are not in the list
			List<string> _operatingHeatIds = this.getOperatingHeatsIds(true);
			for ( int i = 0; i < _operatingHeatIds.Count; i++ ) {
				if (_heats.ContainsKey(_operatingHeatIds[i])) {
					_heats.Remove(_operatingHeatIds[i]);
				}
			}

			this.stopLoading();

			// When no finished heat remains, an information popup is shown and _callback is never
			// invoked; callers must not wait on it in this case.
			if (_heats.Count == 0) {
				// no heat finished, display message
				this.popupInformation("event_menu_choose_heat_finished_title", "event_menu_choose_heat_finished_empty");
				return;
			}
			// ask user to chose one heat
			this.popupInputChooseHeat(_heats, "event_menu_choose_heat_finished_title", "event_menu_choose_heat_finished_selection", _callback); 
		});
	}

	/// <summary>
	/// Dropdown keys are read as divisionId;heatId, and the values are the labels shown.
	/// </summary>
	protected void popupInputChooseHeat(Dictionary<string, string> _heats, string _title, string _fieldHeatTitle, Action<bool, string, string> _callback) {

		// format all heats available for this event into a nice list
		BSDataFieldDescriptor _dataHeat = BSDataFieldDescriptor.CreateDropdown("heat", _fieldHeatTitle, _heats, false, "");
		this.popupInputDropDown(_title, _dataHeat, delegate (bool _ok, string _heatId) {
			
			// get division and heat id
			string _divisionId = "";
			string _heatIdOnly = "";
			if ( _ok) {
				string[] _splitted = _heatId.Split(';');
				// A key such as d1;h7 splits into division d1 and heat h7. Any other number of
				// parts, including a key with no separator, turns the answer into a failure with
				// both ids empty.
				if (_splitted.Length == 2) {
					_divisionId = _splitted[0];
					_heatIdOnly = _splitted[1];
				} else {
					_ok = false;
				}
			}
			// Always answers once, with empty ids on cancel or on a malformed key.
			_callback(_ok, _divisionId, _heatIdOnly);
		}, false);
	}

	public void popupInputSelectEvent(string _title, string _fieldTitle, Action<bool, string> _callback) {
		this.startLoading();
		this.getApp().admin_getListOfEvents(delegate (List<BSEvent> _events) {
			Dictionary<string, string> input_values = new Dictionary<string, string>();
			for ( int i = 0; i < _events.Count; i++ ) {
				// Event ids become dropdown keys and names become labels; Dictionary.Add throws if
				// two events share an id.
				input_values.Add(_events[i].getId(), _events[i].getName());
			}
			this.stopLoading();

			// format all events available
			BSDataFieldDescriptor _dataEvent = BSDataFieldDescriptor.CreateDropdown("field", _fieldTitle, input_values, false, "");
			this.popupInputDropDown(_title, _dataEvent, _callback, false);
		}, "", false);
	}

	/// <summary>
	/// Works from the event already loaded in the app, so the list is built immediately. With no
	/// current event, the loading indicator is stopped and _callback gets false with an empty id.
	/// _default preselects a division id.
	/// </summary>
	public void popupInputSelectDivision(string _title, string _fieldTitle, System.Action<bool, string> _callback, string _default = "") {
		this.startLoading();

		// get current event
		BSEvent _event = this.getApp().getCurrentEvent();
		if ( _event != null ) {

			// get list of divisions
			Dictionary<string, string> input_values = new Dictionary<string, string>();
			List<BSEventDivision> _divisions = _event.getDivisions();
			for ( int i = 0; i < _divisions.Count; i++ ) {
				input_values.Add(_divisions[i].getId(), _divisions[i].getDivisionName());
			}
			this.stopLoading();

			// dislay popup
			BSDataFieldDescriptor _dataDiv = BSDataFieldDescriptor.CreateDropdown("field", _fieldTitle, input_values, false, _default);
			this.popupInputDropDown(_title, _dataDiv, _callback, true);
			return;
		}
		this.stopLoading();
		_callback(false, "");
	}

	/// <summary>
	/// Tour counterpart of popupInputSelectDivision, using the selected tour's divisions and the
	/// same failure answer.
	/// </summary>
	public void popupInputSelectTourDivision(string _title, string _fieldTitle, System.Action<bool, string> _callback, string _default = "") {
		this.startLoading();

		// get current tour
		BSTour _tour = this.getApp().getSelectedTour();
		if ( _tour != null ) {

			// get list of divisions
			Dictionary<string, string> input_values = new Dictionary<string, string>();
			List<BSTourDivision> _divisions = _tour.getDivisions();
			for ( int i = 0; i < _divisions.Count; i++ ) {
				input_values.Add(_divisions[i].getId(), _divisions[i].getDivisionName());
			}
			this.stopLoading();

			// dislay popup
			BSDataFieldDescriptor _dataDiv = BSDataFieldDescriptor.CreateDropdown("field", _fieldTitle, input_values, false, _default);
			this.popupInputDropDown(_title, _dataDiv, _callback, true);
			return;
		}
		this.stopLoading();
		_callback(false, "");
	}

    //--------------------------------------------------------------------------
  

	//--------------------------------------------------------------------------

	public bool isHeadJudgeActive() {
		// Decided by the current screen name only.
		if ( this.getCurrentScreenName() == BSAdminAppUI.SCREEN_NAME_PAGE_HEADJUDGE_SCORING ) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// The head-judge screen is asked first. Both lookups compare the same current screen name
	/// against different keys, so at most one controller is found; on any other screen the result
	/// is null.
	/// </summary>
	public BSEventMgtHeat getCurrentHeatScored(int _atIndex = 0) {
		// check if HJ is running and on page
		BSHeadJudgeScoringController _controllerHJScoring = this.getCurrentHeadJudgeScreen();
		
		// check currently scored heat from head judge
		if ( _controllerHJScoring != null ) {
			return _controllerHJScoring.getActiveHeat(_atIndex);
		}
		
		// if headjudge controller, else is singlegame controller
		BSScoringSingleGameController _controllerSingleGameScoring = this.getCurrentSingleGameScoringScreen();
		if ( _controllerSingleGameScoring != null ) {
			return _controllerSingleGameScoring.getActiveHeat(_atIndex);
		}
		
		// no place scoring found
		return null;
	}

	/// <summary>
	/// On any screen other than the two scoring screens, a new empty JSONObject is returned, never
	/// null.
	/// </summary>
	public JSONObject getActiveOperating() {
		// check if HJ is running and on page
		BSHeadJudgeScoringController _controllerHJScoring = this.getCurrentHeadJudgeScreen();
		
		// check currently scored heat from head judge
		if ( _controllerHJScoring != null ) {
			return _controllerHJScoring.getActiveOperating();
		}
		
		// if headjudge controller, else is singlegame controller
		BSScoringSingleGameController _controllerSingleGameScoring = this.getCurrentSingleGameScoringScreen();
		if ( _controllerSingleGameScoring != null ) {
			return _controllerSingleGameScoring.getActiveOperating();
		}
		
		// no place scoring found
		return new JSONObject();
	}

	/// <summary>
	/// Returns a fresh empty list when neither scoring screen is current; _saveStatus is forwarded
	/// to whichever controller answers.
	/// </summary>
	public List<BSAdminAppScoringCtrl> getScoringOperators(bool _saveStatus = false) {
		// check if HJ is running and on page
		BSHeadJudgeScoringController _controllerHJScoring = this.getCurrentHeadJudgeScreen();
		
		// check currently scored heat from head judge
		if ( _controllerHJScoring != null ) {
			return _controllerHJScoring.getScoringOperators(_saveStatus);

		}
		
		// if headjudge controller, else is singlegame controller
		BSScoringSingleGameController _controllerSingleGameScoring = this.getCurrentSingleGameScoringScreen();
		if ( _controllerSingleGameScoring != null ) {
			return _controllerSingleGameScoring.getScoringOperators(_saveStatus);
		}
		
		// no place scoring found
		return new List<BSAdminAppScoringCtrl>();
	}

    /// <summary>
    /// Used by the heat pickers above to hide heats already in operation. Returns a new empty list
    /// when neither scoring screen is current.
    /// </summary>
    public List<string> getOperatingHeatsIds(bool _addDivisionId = true) {
		// check if HJ is running and on page
		BSHeadJudgeScoringController _controllerHJScoring = this.getCurrentHeadJudgeScreen();
		
		// check currently scored heat from head judge
		if ( _controllerHJScoring != null ) {
			return _controllerHJScoring.getOperatingHeatsIds(_addDivisionId);
		}
		
		// if headjudge controller, else is singlegame controller
		BSScoringSingleGameController _controllerSingleGameScoring = this.getCurrentSingleGameScoringScreen();
		if ( _controllerSingleGameScoring != null ) {
			return _controllerSingleGameScoring.getOperatingHeatsIds(_addDivisionId);
		}
		
		// no place scoring found
		return new List<string>();
    }

	/// <summary>
	/// Returns null on any other screen, and also when the name matches but the screen object has
	/// another type.
	/// </summary>
	public BSHeadJudgeScoringController getCurrentHeadJudgeScreen() {
		if ( this.getCurrentScreenName() == BSAdminAppUI.SCREEN_NAME_PAGE_HEADJUDGE_SCORING) {
			return this.__currentScreen as BSHeadJudgeScoringController;
		}
		return null;
	}

	public BSScoringSingleGameController getCurrentSingleGameScoringScreen() {
		if ( this.getCurrentScreenName() == BSAdminAppUI.SCREEN_NAME_PAGE_SCORING_SINGLEGAME) {
			return this.__currentScreen as BSScoringSingleGameController;
		}
		return null;
	}

	/// <summary>
	/// Unlike getCurrentHeadJudgeScreen, looks the screen up by name whether or not it is current.
	/// </summary>
	public BSHeadJudgeScoringController findHeadJudgeCtrl() {
		return this.findScreen(BSAdminAppUI.SCREEN_NAME_PAGE_HEADJUDGE_SCORING) as BSHeadJudgeScoringController;
	}
	
	//--------------------------------------------------------------------------
	public void showPage_headJudgeServer() {
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_HEADJUDGE_SERVER);
	}

	//--------------------------------------------------------------------------
	public void showPage_scoring(bool _reviewMode = false, bool _addToHistory = true) {
		// review_mode is the only parameter, false by default.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("review_mode", _reviewMode);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_HEADJUDGE_SCORING, _params, _addToHistory);
	}

	//--------------------------------------------------------------------------
	public void showPage_scoringSingleGame() {
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_SCORING_SINGLEGAME);
	}

	//--------------------------------------------------------------------------
	public virtual void showPageJudging(int _type, Dictionary<string, object> _params) {
		// show choosen judging page
		if ( _type == 1 ) {
			// Type codes match those produced by popupInputEventCrewInfo: 1 opens judge scoring, 3
			// priority, 2 play-by-play, 6 beach commentator and 8 replay operator.
			this.showPage_judgeScoring(_params);
		} else if ( _type == 3 ) {
			this.showPage_judgePriority(_params);
		} else if ( _type == 2 ) {
			this.showPage_judgePbp(_params);
		} else if ( _type == 6 ) {
			this.showPage_judgeBeachCommentator(_params);
		} else if ( _type == 8 ) {
			// Any other code is ignored and no page opens.
			this.showPage_judgeReplayOperator(_params);
		}
	}

	//--------------------------------------------------------------------------
	public void showPage_judgeClientFromJudging() {
		// show judge client page
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_JUDGE_CLIENT, null, false);
	}


	//--------------------------------------------------------------------------
	public void showPage_judgeClient(string _name, int _type = 0, int _judgeIndex = -1) {
		// Type 0 and index -1 are the defaults when no crew role is given; openEventCrewSelection
		// passes the decoded values.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("name", _name);
		_params.Add("type", _type);
		_params.Add("judge_index", _judgeIndex);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_JUDGE_CLIENT, _params);
	}

	//--------------------------------------------------------------------------
	public void showPage_judgeScoring(Dictionary<string, object> _params) {
		// show judge scoring page, with current _params
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_JUDGE_SCORING, _params);
	}

	//--------------------------------------------------------------------------
	public void showPage_judgePriority(Dictionary<string, object> _params) {
		// show judge priority page, with current _params
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_JUDGE_PRIORITY, _params);
	}


	//--------------------------------------------------------------------------
	public void showPage_judgePbp(Dictionary<string, object> _params) {
		// show judge pbp (play by play) page, with current _params
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_JUDGE_PBP, _params);
	}

	//--------------------------------------------------------------------------
	public void showPage_judgeReplayOperator(Dictionary<string, object> _params) {
		// show judge replay operator, with current _params
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_JUDGE_REPLAY_OPERATOR, _params);
	}

	//--------------------------------------------------------------------------
	public void showPage_judgeBeachCommentator(Dictionary<string, object> _params) {
		// show judge beach commentator page, with current _params
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_JUDGE_BEACH_COMMENTATOR, _params);
	}

	//--------------------------------------------------------------------------------	
	public void showPage_adminEvents(bool _addCurrentScreenToHistory = true) {
		// The event and tour list pages both send SELECTED_ID_TOUR as a flag: false here, true for
		// tours.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add(SELECTED_ID_TOUR, false);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ADMIN_EVENT_LIST, _params, _addCurrentScreenToHistory);
	}
	public void showPage_adminTours() {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add(SELECTED_ID_TOUR, true);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_ADMIN_TOUR_LIST, _params);
	}

	//--------------------------------------------------------------------------

	public void showPage_eventActionEdit(BSEventMgtAction _action, bool _linkEditMode = false) {
		// Two overloads lead to the same edit screen. One passes links for link-edit mode, the
		// other a page name; each call sets only one of the two keys.
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("action", _action);
		_params.Add("links", _linkEditMode);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_EVENTACTION_EDIT, _params);
	}

	public void showPage_eventActionEdit(BSEventMgtAction _action, string _page) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("action", _action);
		_params.Add("page", _page);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_EVENTACTION_EDIT, _params);
	}

	//--------------------------------------------------------------------------

	public void showPage_eventActionEditSeeding(BSEventMgtAction_round _action, bool _linkEditMode = false, bool _addCurrentScreenToHistory = true) {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add("action", _action);
		_params.Add("links", _linkEditMode);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_EVENTACTION_EDITSEEDING, _params, _addCurrentScreenToHistory);
	}

	//--------------------------------------------------------------------------

	public void openPopupChooseOwnTeam(BSEvent _event, string _defaultValue, Action<BSUser> _callback) {

		// The organization's teams are fetched using the event's test flag, and the dropdown is
		// built inside the callback.
		this.getApp().org_getTeams(this.getSelectedOrganization(), delegate(List<BSUser> _users) {
			Dictionary<string, string> _input_values = new Dictionary<string, string>();
			// Only teams whose sport matches the event's single-game sport are listed.
			BSApp.Sport _gameSport = _event.getSingleGameSport();
			// Dropdown keys are indexes into _users, not user ids, so the lookup below depends
			// on _users staying unchanged. Users of another sport are skipped, but their index is
			// still used.
			int _indexToShow = 0;
			for ( int i = 0; i < _users.Count; i++ ) {
				if ( _gameSport == _users[i].getSport() ) {
					_input_values.Add(i.ToString(), BSAppUI.Format_TeamName(_users[i], false, true));
					if (_users[i].getId() == _defaultValue) {
						_indexToShow = i;
					}
				}
			}

			// ***NEW*** is a sentinel key, added after the teams, that opens team creation instead
			// of choosing a team.
			_input_values.Add("***NEW***", localize("event_menu_popup_choose_team_create_new"));
			// _indexToShow is the list index of _defaultValue when that team is listed, else 0.
			// Example: with teams at indexes 0, 1 and 2, where index 1 is another sport and index
			// 2 matches _defaultValue, the keys are 0, 2 and ***NEW***, and the preselected key is
			// 2.
			this.popupInputDropDown("event_menu_popup_choose_team_title", "event_menu_popup_choose_team_lbl", _input_values, _indexToShow.ToString(),  delegate(bool _ok, string _action) {
				// Goes on only for a confirmed choice that is either the sentinel or a team other
				// than _defaultValue; cancelling or re-picking the current team answers null. On
				// the sentinel, team creation opens and _callback is not called.
				if (_ok == true && (_action == "***NEW***" || _users[ISString.ParseInt(_action, 0, false)].getId() != _defaultValue)) {
					// check if need to create new participant
					if ( _action == "***NEW***") {
						// get a new user having origin from current
						this.showPage_user_add(_event.getIsTest(), true, _gameSport.ToString(), _event.getSingleGameAgeClassId(), "", this.getSelectedOrganization());

					} else {
						// set value selected by user
						int _indexSelected = ISString.ParseInt(_action, 0, false);
						// The key is parsed back to an index into the same _users list captured by
						// this callback.
						_callback(_users[_indexSelected]);
					}
				
				} else {
					_callback(null);
				}
			}, false, true);
		}, _event.getIsTest());
	}


	//--------------------------------------------------------------------------

	public void showPage_user_searchOrAddForEvent(bool _isMulti = false, List<string> _idsToHide = null, Dictionary<string, object> _dataToReturn = null) {
		// set some default value
		bool _isTest = this.getApp().event_isTest();
		// When the selected division is not found, the defaults apply: an individual search with
		// empty sport, division and gender. Ghost-only follows whether the current event is a
		// test.
		string _eventId = this.getSelectedEvent();
		string _divisionId = this.getSelectedEventDivision();
		bool _isTeam = false;
		string _sport = "";
		string _idDiv = "";
		string _gender = "";

		// get the selected division
		BSEventDivision _eventDiv = this.getApp().getDivision(_divisionId);
		// getDivisionId, not the entry id, is sent as the age class. Gender is read only when
		// division info exists.
		if ( _eventDiv != null ) {
			_idDiv  = _eventDiv.getDivisionId();
			_isTeam = _eventDiv.isTeam();
			_sport  = _eventDiv.getSport().ToString();
			if ( _eventDiv.getDivisionInfo() != null ) {
				_gender = _eventDiv.getDivisionInfo().getGender().ToString();
			}
		}

		// redirect to main popup
		this.showPage_user_searchOrAdd(_isMulti, _isTest, _isTeam, _sport, _idDiv, _gender, _idsToHide, _dataToReturn);
	}

	//--------------------------------------------------------------------------

	public void showPage_user_searchOrAddForRoster(BSUser _team, List<string> _idsToHide = null, Dictionary<string, object> _dataToReturn = null) {
		// set some default value
		string _sport = _team.getSport().ToString();

		// get the team age class
		BSAgeClass _ageClass = _team.getTeamAgeClassObj();
        // A team without an age class leaves gender and code empty. Roster search is always
        // multi-select, never a team search, and ghost-only exactly when the team is a ghost.
        string _gender = (_ageClass == null) ? "" : _ageClass.getGender().ToString();
        string _idDiv = (_ageClass == null) ? "" : _ageClass.getCode();
		
		// redirect to main popup
		this.showPage_user_searchOrAdd(true, _team.isGhost(), false, _sport, _idDiv, _gender, _idsToHide, _dataToReturn);
	}

	//--------------------------------------------------------------------------

	public void showPage_user_searchOrAdd(bool _isMulti, bool _onlyGhosts, bool _isTeam, string _sport, string _ageClass, string _gender, List<string> _idsToHide = null, Dictionary<string, object> _dataToReturn = null) {
		// check if it's a ghost or if org is validated
		if ( _onlyGhosts || this.getApp().currentOrganizationIsValidated() ) {

			// prepare params
			Dictionary<string, object> _params = new Dictionary<string, object>();
			// Reached only for ghost-only searches or when the current organization is validated;
			// otherwise an information popup replaces navigation.
			_params.Add("is_multi", _isMulti);
			_params.Add("only_ghosts", _onlyGhosts);
			_params.Add("is_team", _isTeam);
			_params.Add("sport", _sport);
			_params.Add("org_id", this.getSelectedOrganization());
			_params.Add("gender", _gender);
			_params.Add("age_class", _ageClass);
			_params.Add("idstohide", _idsToHide);
			_params.Add("data_to_return", _dataToReturn);

			// show screen
			this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_USER_SEARCH_OR_ADD, _params);

		} else {
			this.popupInformation("event_menu_popup_error_title", "event_menu_popup_error_org_not_validated");
		}
	}

	//--------------------------------------------------------------------------
	public void openEventCrewSelection() {
		// The cached name, type and index prefill the crew popup. On confirmation the decoded
		// choice is cached before the judge client page opens with it, so the next call starts
		// from that choice. Cancel leaves the cache untouched.
		string _judgeName = this.getApp().cache_getJudgeName();
		int    _judgeType = this.getApp().cache_getJudgeType();
		int    _judgeIndex = this.getApp().cache_getJudgeIndex();
		this.popupInputEventCrewInfo("settings_home_event_crew_popup_title", "settings_home_event_crew_popup_type_title", "settings_home_event_crew_popup_name_title", "", _judgeType, _judgeIndex, _judgeName, delegate (bool _ok, string _name, int _type, int _selectedJudgeIndex) {

			if (_ok) {
				this.getApp().cache_setJudgeName(_name);
				this.getApp().cache_setJudgeType(_type);
				this.getApp().cache_setJudgeIndex(_selectedJudgeIndex);
				this.showPage_judgeClient(_name, _type, _selectedJudgeIndex);
			}
		});
	}

	//--------------------------------------------------------------------------
	public void print_openMenu() {
		// Without a print manager the menu request is ignored, while the print_ helpers below
		// answer false at once and canPrint reports false.
		if ( this.__printMgr != null ) {
			this.__printMgr.open();
		}
	}

	//--------------------------------------------------------------------------

	public bool canPrint() {
		return this.__printMgr != null && this.__printMgr.canPrint();
	}

	//--------------------------------------------------------------------------

	public void print_heatDraw(string _idEvent, string _idDivision, Action<bool> _callback, int _nbCopies = 1) {
		if (this.__printMgr != null ) {
			this.__printMgr.print_heatDraw(_idEvent, _idDivision, _callback, _nbCopies);
		} else {
			_callback(false);
		}
	}
	public void print_heat(BSEventMgtHeat _heat, Action<bool> _callback, int _nbCopies = 1, bool _print = true) {
		if (this.__printMgr != null ) {
			this.__printMgr.print_heat(_heat, _callback, _nbCopies, _print);
		} else {
			_callback(false);
		}
	}
	public void print_schedule(int _day, int _area, Action<bool> _callback, int _nbCopies = 1) {
		if (this.__printMgr != null ) {
			this.__printMgr.print_schedule(_day, _area, _callback, _nbCopies);
		} else {
			_callback(false);
		}
	}

	//--------------------------------------------------------------------------

	public void checkImgForEvent(string _id, Action<bool> _callback, BSImg.S3Entity _type = BSImg.S3Entity.competition) {

		// Checks the banner first and the profile second, the profile only when the banner exists.
		// The loading indicator is stopped on every path, and _callback runs exactly once, with an
		// error popup on failure. _type defaults to the competition entity.
		this.startLoading();
		this.checkImgExists(_id, BSImg.S3Image.banner, _type, delegate(bool _bannerOK) {
			if (_bannerOK == true) {
				this.checkImgExists(_id, BSImg.S3Image.profile, _type, delegate(bool _profileOk) {
					this.stopLoading();
					if (_profileOk == true) {
						_callback(true);
					} else {
						this.popupInformation("event_menu_popup_error_title", "event_menu_popup_error_public_no_profile");
						_callback(false);
					}
				});
			} else {
				this.stopLoading();
				this.popupInformation("event_menu_popup_error_title", "event_menu_popup_error_public_no_banner");
				_callback(false);
			}
		});

	}

	public void checkImgForOrganizer(string _id, Action<bool> _callback) {
		// Organizer variant: a missing image opens a question, and confirming it leads to the
		// organization menu.
		this.startLoading();
		this.checkImgExists(_id, BSImg.S3Image.banner, BSImg.S3Entity.organizer, delegate(bool _bannerOK) {
			if (_bannerOK == true) {
				this.checkImgExists(_id, BSImg.S3Image.profile, BSImg.S3Entity.organizer, delegate(bool _profileOk) {
					this.stopLoading();
					if (_profileOk == true) {
						_callback(true);
					} else {
						this.popupQuestion("event_menu_popup_error_title", "event_menu_popup_error_public_no_profile_org", delegate(bool _ok) {
							if (_ok) {
								this.showPage_org_menu(_id, true);
							}
						});
						// On both failure paths, _callback(false) runs right after the question
						// opens, not after the user answers, so the caller carries on while the
						// question is still on screen.
						_callback(false);
					}
				});
			} else {
				this.stopLoading();
				this.popupQuestion("event_menu_popup_error_title", "event_menu_popup_error_public_no_banner_org", delegate(bool _ok) {
					if (_ok) {
						this.showPage_org_menu(_id, true);
					}
				});
				_callback(false);
			}
		});
	}

	//--------------------------------------------------------------------------
	public void openOrgSettings() {
		// Builds a settings menu whose keys are action names. stripe appears only when the
		// organization uses registration without a linked Stripe account, signout always appears,
		// logfolder appears when the log folder can be opened, and one version entry is always
		// added.
		Dictionary<string, string> _input_values = new Dictionary<string, string>();
		// only if organization uses registration and has no stripe account linked yet
		if ( this.getApp().currentOrganizationUseRegistration() && ! this.getApp().currentOrganizationStripeLinked() ) {
			_input_values.Add("stripe", localize("org_menu_btn_connect_stripe"));
		}
		_input_values.Add("signout", localize("org_menu_btn_signout"));
		if ( this.canOpenLogFolder() ) {
			_input_values.Add("logfolder", localize("org_menu_btn_open_log"));
		}

		// add current version and proposition of update on need
		int _appVersionCurrent = BSAppConfig.APP_VERSION;
		// If the installed version number is below the online one, the entry uses the
		// version_update key and offers the update. Otherwise it uses version, which the handler
		// ignores.
		int _appVersionOnline = this.getApp().getOnlineVersionNumber();
		if (_appVersionCurrent < _appVersionOnline) {
			// LocalizeAndReplace fills %v with the installed version, and the following Replace
			// fills %n with the online one.
			string _content = ISLocalization.LocalizeAndReplace("org_menu_version_info_old", BSAppUI.FormatVersionNumber(_appVersionCurrent), "%v").Replace("%n", BSAppUI.FormatVersionNumber(_appVersionOnline));
			_input_values.Add("version_update", _content);
		} else {
			string _content = ISLocalization.LocalizeAndReplace("org_menu_version_info_good", BSAppUI.FormatVersionNumber(_appVersionCurrent), "%v");
			_input_values.Add("version", _content);
		}
		

		// Each action key maps to one call; version and cancel do nothing.
		this.popupInputDropDown("org_menu_popup_settings_title", "org_menu_popup_settings_label", _input_values, "", delegate(bool _ok, string _action) {
			if (_ok == true) {
				if ( _action == "signout" ) {
					this.getApp().signOut();
				} else if ( _action == "stripe" ) {
					this.onMenuConnectToStripe();
				} else if ( _action == "logfolder" ) {
					this.openLogFolder();
				} else if ( _action == "version_update" ) {
					this.getApp().openUpdate();
				}
			}
		}, false, false);
	}
	public void onMenuConnectToStripe () {
		// Builds the Stripe connect URL for the selected organization and opens it through the
		// app, with the organization menu screen name among the arguments.
		string _url = BSAdminAppConfig.GetURL_adminPage_connectStripe(this.getSelectedOrganization());
		BSApp.Instance.openURL(_url, "app", BSAdminAppUI.SCREEN_NAME_PAGE_ORG_MENU, "click_connect_stripe");
	}

	//--------------------------------------------------------------------------
	public void openLauncherScene() {
		// The launcher scene name equals APP_TYPE_LAUNCHER.
		this.loadScene(BSAdminAppUI.APP_TYPE_LAUNCHER);
	}
	/// <summary>
	/// Maps a crew type code to a scene name, stores the parameters that scene reads through
	/// BSLauncherApp.SetSceneParam, then loads it. Unknown codes open main.
	/// </summary>
	public void openCrewMemberScene(int _type, int _index, string _name) {

		// set default scene to open
		string _sceneToOpen = "main";

		switch (_type) {
			// judging types open the judging scene with params
			case 1 :
			case 2 :
			case 3 :
			case 6 :
			case 8 :
				// Judging codes 1, 2, 3, 6 and 8, the same set handled by showPageJudging, all
				// open the judging scene with type, index and name. For example, type 1 with index
				// 2 and name X stores judging_type 1, judging_index 2 and judging_name X.
				BSLauncherApp.SetSceneParam("judging_type", _type);
				BSLauncherApp.SetSceneParam("judging_index", _index);
				BSLauncherApp.SetSceneParam("judging_name", _name);
				_sceneToOpen = "judging";
				break;

			// graphics
			case 4 :
				_sceneToOpen = BSAdminAppUI.APP_TYPE_GFX;
				break;

			// livestreaming
			case 11 :
				_sceneToOpen = BSAdminAppUI.APP_TYPE_LIVESTREAMING;
				break;

			// priority
			case 9 :
				// Code 9 passes only the name; code 7 below passes only an index, under
				// replayrecorder_index.
				BSLauncherApp.SetSceneParam("judging_name", _name);
				_sceneToOpen = BSAdminAppUI.APP_TYPE_PRIORITY;
				break;

			// replay recorder
			case 7 :
				BSLauncherApp.SetSceneParam("replayrecorder_index", _index);
				_sceneToOpen = "replay_recorder";
				break;
			
			// open replay viewer app
			case 10 :
				_sceneToOpen = BSAdminAppUI.APP_TYPE_REPLAY_VIEWER;
				break;

			// Also reached for 0 and any unlisted code.
			default :
				_sceneToOpen = "main";
				break;
		}
		this.loadScene(_sceneToOpen);
	}
	protected void loadScene(string _scene) {

		// The splash screen is shown and the log closed before the coroutine starts, since this
		// scene is about to be replaced. The log was opened by finishAwake under the app type.
		this.showSplashscreen();
		this.closeLog();

		this.StartCoroutine(this.loadSceneASync(_scene));
	}
	/// <summary>
	/// Runs as a Unity coroutine started by loadScene, and each loop yields one frame until its
	/// operation reports done. The new scene must finish loading before the scene named by
	/// getSceneCode is unloaded.
	/// </summary>
	protected IEnumerator loadSceneASync(string _scene) {
		// Asynchronously load a scene
		AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(_scene);

		// Wait until the asynchronous scene fully loads
		while (!asyncLoad.isDone)
		{
			yield return null;
		}

		// Asynchronously unload the current scene
		AsyncOperation asyncUnload = SceneManager.UnloadSceneAsync(this.getSceneCode());

		// Wait until the asynchronous scene fully unloads
		while (!asyncUnload.isDone)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Subclasses whose scene is not main override this so the right scene is unloaded after a
	/// switch.
	/// </summary>
	protected virtual string getSceneCode() {
		return "main";
	}

	//--------------------------------------------------------------------------
	public void importParticipants(string _type, bool _onlyGhosts, BSUser _team = null) {

		// check if it's a ghost or if org is validated
		if ( _onlyGhosts || this.getApp().currentOrganizationIsValidated() ) {
			// start importation
			this.__importMgr.startImportation(_type, _team);
		} else {
			// Same gate as showPage_user_searchOrAdd. __importMgr is used without a null check, so
			// finishAwake must have run first. _team, when given, goes to the import manager.
			this.popupInformation("event_menu_popup_error_title", "event_menu_popup_error_org_not_validated");
		}
	}
	/// <summary>
	/// Builds the matching screen's filters either from a team, for roster imports, or from the
	/// selected event division.
	/// </summary>
	public void showPage_user_match(List<BSAdminImportItem> _items, BSUser _team = null) {
		// set some default value
		bool _isGhost = false;
		bool _isTeam = false;
		string _sport = "";
		string _gender = "";
		string _ageClass = "";

		// check if need to take into account a team for live rosters
		if (_team != null) {
			// With a team, ghost status follows the team and is_team stays false. Sport comes from
			// the team, and gender and age-class code come from its age class when present.
			_isGhost = _team.isGhost();
			_isTeam = false;
			_sport = _team.getSport().ToString();
	        BSAgeClass _ageClassObj = _team.getTeamAgeClassObj();
	        if (_ageClassObj != null) {
				_gender = _ageClassObj.getGender().ToString();
				_ageClass = _ageClassObj.getCode();
	        }
	    } else {
			// Without a team, ghost-only follows the current event's test flag and the other
			// filters come from the selected division, as in showPage_user_searchOrAddForEvent. A
			// missing division leaves them empty.
			_isGhost = this.getApp().event_isTest();
			string _selectedId = this.getSelectedEventDivision();
			BSEventDivision _div = this.getApp().getDivision(_selectedId);
			if ( _div != null) {
				_ageClass  = _div.getDivisionId();
				_isTeam = _div.isTeam();
				_sport  = _div.getSport().ToString();
				if ( _div.getDivisionInfo() != null ) {
					_gender = _div.getDivisionInfo().getGender().ToString();
				}
			}
	    }
		
		// redirect to main popup
		Dictionary<string, object> _params = new Dictionary<string, object>();
		// _items is passed unchanged to the matching screen.
		_params.Add("items", _items);
		_params.Add("only_ghosts", _isGhost);
		_params.Add("is_team", _isTeam);
		_params.Add("sport", _sport);
		_params.Add("age_class", _ageClass);
		_params.Add("gender", _gender);
		this.showScreen(BSAdminAppUI.SCREEN_NAME_PAGE_USER_MATCH, _params);
	}
	//---------------------------------------------------------------------------
	//---------------------------------------------------------------------------
	//---------------------------------------------------------------------------
	//---------------------------------------------------------------------------

}
