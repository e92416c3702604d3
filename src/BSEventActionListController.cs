/*
 * Drives the screen that lists a division's event actions and guides setting up its heat draw.
 * openRaw reads the screen params, binds to the selected division unless it is a template, opens
 * the view and starts the load. reloadContentRaw fetches the actions, and afterReload checks their
 * statuses and passes them to the view. New rounds come from a template copy, an event copy (both
 * through copyFromId, which reloads afterwards) or the single-round add page. __isLeaving is set
 * by every reload and cleared before opening a sub-page, and canClose offers to save only while it
 * is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BSEventActionListController : BSAdminAppScreenEventPageController {

	/// <summary>
	/// True after a reload has changed content, so closing should prompt to save; false once the
	/// user moves on to a sub-page.
	/// </summary>
	protected bool												__isLeaving						= false;

	public const 		string									PARAM_ID						= "id";
	public const		string									PARAM_SCORING_TYPE				= "scoring_type";
	public const		string									PARAM_DEFAULT_NB_JUDGES			= "nb_judges";
	public const		string									PARAM_IS_TEMPLATE				= "is_template";
	

	/// <summary>
	/// Last round template picked in the single-round popup, used to preselect it next time.
	/// </summary>
	protected string											__lastRoundTemplate				= "";
	protected bool												__isTemplate					= false;
	protected BSEventMgtScoringRules.ScoringType				__scoringType					= BSEventMgtScoringRules.ScoringType.GreedyTime;
	/// <summary>
	/// -1 is the default used when no judge count is given.
	/// </summary>
	protected int												__defaultNbJudges				= -1;


	protected const		string									CREATION_METHOD_TEMPLATE		= "template";
	protected const		string									CREATION_METHOD_TEMPLATE_PUBLIC	= "template_public";
	protected const		string									CREATION_METHOD_EVENT			= "event";
	protected const		string									CREATION_METHOD_SINGLE_ROUND	= "single_round";



	public BSEventActionListController( BSApp _app, BSAppUI _uiCtrl ) : base( _app, _uiCtrl ) {

	}

	protected BSEventActionListView getView() {
		return __view as BSEventActionListView;
	}

	public override string getScreenCode() {
		return "page_eventaction_list";
	}

	/// <summary>
	/// Missing keys fall back to "", GreedyTime, -1 and false. The casts unbox, so each param must
	/// be stored as exactly that type.
	/// </summary>
	protected void initFromParams( Dictionary<string, object> _params ) {
		string id										= _params.ContainsKey( PARAM_ID ) ? _params[PARAM_ID] as string : "";
		BSEventMgtScoringRules.ScoringType scoringType	= _params.ContainsKey( PARAM_SCORING_TYPE ) ? (BSEventMgtScoringRules.ScoringType)_params[PARAM_SCORING_TYPE] : BSEventMgtScoringRules.ScoringType.GreedyTime;
		int nbJudges									= _params.ContainsKey( PARAM_DEFAULT_NB_JUDGES ) ? (int)_params[PARAM_DEFAULT_NB_JUDGES] : -1;
		bool isTemplate									= _params.ContainsKey( PARAM_IS_TEMPLATE ) ? (bool)_params[PARAM_IS_TEMPLATE] : false;
		updateParams( id, scoringType, nbJudges, isTemplate );
	}

	/// <summary>
	/// Mirrors the current state into the screen's history params so the screen reopens with the
	/// same values.
	/// </summary>
	protected void updateHistoryParams() {
		getUICtrl().updateCurrentScreenParamsValue( PARAM_ID, __id );
		getUICtrl().updateCurrentScreenParamsValue( PARAM_SCORING_TYPE, __scoringType );
		getUICtrl().updateCurrentScreenParamsValue( PARAM_DEFAULT_NB_JUDGES, __defaultNbJudges );
		getUICtrl().updateCurrentScreenParamsValue( PARAM_IS_TEMPLATE, __isTemplate );
	}
	protected void updateParams( string _id, BSEventMgtScoringRules.ScoringType _scoringType, int _nbJudges = -1, bool _isTemplate = false ) {
		__id							= _id;
		__scoringType					= _scoringType;
		__defaultNbJudges				= _nbJudges;
		__isTemplate					= _isTemplate;
		updateHistoryParams();
	}

	protected override BSMenuController.Menu getMenuTop() {
		// Template screens show no top menu.
		if ( __isTemplate ) {
			return BSMenuController.Menu.None;
		}
		return base.getMenuTop();
	}

	protected override void openRaw( Dictionary<string, object> _params = null, bool _fromReload = false ) {
		initFromParams( _params );

		initHeaders( "" );

		// For a real event the id always comes from the division selected in the UI, replacing any
		// id passed in params.
		if ( !__isTemplate ) {
			__id					= getUICtrl().getSelectedEventDivision();
			getUICtrl().setTopBarTitle( getUICtrl().getSelectedEventDivisionName(), true, false );
			getUICtrl().showTopBarTitleBtn( onTopBarChangeDivision );
		}

		getView().open();
		__app.onScreenOpened( getScreenCode(), "" );

		checkIfEmptyThenLoad( _fromReload );
	}

	public override void reloadContent( bool _manualReload = false ) {
		// Marks the content as modified so that canClose will ask whether to save.
		__isLeaving						= true;
		base.reloadContent( _manualReload );
	}

	protected override void reloadContentRaw( bool _manualReload = false ) {
		getApp().heatMgr_getActionsForEvent( __id, reloadContent_back<BSEventMgtAction> );
	}

	protected override void afterReload<T>( List<T> _items ) {
		// Refreshes scoring type and judge count from the division, which is used by later round
		// creation.
		BSEventDivision		division				= getApp().getDivision( __id );
		if ( division != null ) {
			updateParams( __id, division.getPreferredScoringType(), division.getNbJudges() );
		}

		// A list with only one item still counts as having no rounds.
		bool				hasRounds				= _items.Count > 1;
		bool				hasCorrectStatuses		= true;
		bool				isValidEvent			= true;
		// Any action whose source or destination status is not "ok" fails the link check. Rounds
		// that are neither seeding nor session-based must also be fully created for the event to
		// be valid. Items that are not actions are skipped.
		for ( int i=0; i<_items.Count; ++i ) {
			BSEventMgtAction		action			= _items[i] as BSEventMgtAction;
			if ( action != null ) {
				if ( action.getSrcStatus() != "ok" ) {
					hasCorrectStatuses				= false;
				}
				if ( action.getDestStatus() != "ok" ) {
					hasCorrectStatuses				= false;
				}
				if ( !action.isSeeding() && !action.isRoundWithSessions() && action.getCreationStatus() != BSEventMgtAction.CreationStatus.Ok ) {
					isValidEvent					= false;
				}
			}
		}

		if ( hasCorrectStatuses == false ) {
			isValidEvent							= false;
		}

		bool				canEdit					= BSAdminApp.CanPerformAction( BSAdminApp.CustoAction.CanEditHeatDraw );

		// The three flags drive the view's create, link, advancement and save buttons in that
		// order.
		getView().setStatus( hasRounds, hasCorrectStatuses, isValidEvent, canEdit );

		// An empty draw opens the creation flow straight away.
		if ( hasRounds == false ) {
			onBtnAdd();
		}
	}

	public void onBtnSave() {
		doSave();
	}

	/// <summary>
	/// The error code from the save is ignored, so the callback runs whether or not saving
	/// succeeded.
	/// </summary>
	protected void doSave( Action _callback = null ) {
		saveRaw(( int _error ) => {
			if ( _callback != null ) {
				_callback.Invoke();
			}
		});
	}

	protected  void saveRaw( Action<int> _callback ) {
		// The loading indicator stays up until the heat manager answers.
		startLoading();
		getApp().heatMgr_save( __id, ( int _error ) => {
			stopLoading();
			_callback.Invoke( _error );
		});
	}


	public void onBtnAdd() {
		// Users who may not choose the method go directly to the private template picker.
		if ( !BSAdminApp.CanPerformAction( BSAdminApp.CustoAction.ChooseHeatDraw ) ) {
			createRoundsFromMethod_template();
			return;
		}

		Dictionary<string, string>		choices					= new Dictionary<string, string>();
		choices.Add( CREATION_METHOD_TEMPLATE, "eventaction_list_popup_createrounds_method_template" );
		choices.Add( CREATION_METHOD_TEMPLATE_PUBLIC, "eventaction_list_popup_createrounds_method_template_public" );
		choices.Add( CREATION_METHOD_EVENT, "eventaction_list_popup_createrounds_method_event" );
		choices.Add( CREATION_METHOD_SINGLE_ROUND, "eventaction_list_popup_createrounds_method_single_round" );
		// The preselected choice is the private template. Any method not matched below falls
		// through to single-round creation.
		getUICtrl().popupInputDropDown( "eventaction_list_popup_createrounds_title", "eventaction_list_popup_createrounds_label", choices, CREATION_METHOD_TEMPLATE , ( bool _okCreate, string _method ) => {
			if ( _okCreate == true ) {
				if ( _method == CREATION_METHOD_TEMPLATE ) {
					createRoundsFromMethod_template();
				}
				else if ( _method == CREATION_METHOD_TEMPLATE_PUBLIC ) {
					createRoundsFromMethod_template( true );
				}
				else if ( _method == CREATION_METHOD_EVENT ) {
					createRoundsFromMethod_event();
				}
				else {
					createRoundsFromMethod_singleRound();
				}
			}
		}, false, false );
	}

	protected void createRoundsFromMethod_template( bool _public = false ) {
		getUICtrl().popupInputTplHeatDraw( _public, __scoringType, ( bool _ok, string _templateId ) => {
			if ( _ok == true ) {
				copyFromId( _templateId, true );
			}
		});
	}

	protected void createRoundsFromMethod_event() {
		getUICtrl().popupInputSelectEvent( "eventaction_list_copyfrom_select_event_title", "eventaction_list_copyfrom_select_event_content", ( bool _ok, string _eventId ) => {
			if ( _ok == true ) {
				getUICtrl().popupInputSelectEventDivision( _eventId, "eventaction_list_copyfrom_select_division_title", "eventaction_list_copyfrom_select_division_content", ( bool _okDivision, string _divisionId ) => {
					if ( _okDivision == true ) {
						copyFromId( _divisionId, false );
					}
				});
			}
		});
	}

	protected void copyFromId( string _id, bool _isTemplate = false ) {
		// Templates are fetched under a "template_" prefix, e.g. id "abc" becomes "template_abc".
		string		eventId						= _isTemplate ? "template_" + _id : _id;
		getApp().heatMgr_getDataForEvent( eventId, ( BSHeatDrawData _heatDrawData ) => {
			getApp().heatMgr_copyFrom( __id, _heatDrawData, ( int _error ) => {
				if ( _error == BSApp.ERROR_NONE ) {
					BSEventDivision		division		= getApp().getDivision( __id );
					if ( division != null ) {
						// On success, the division's participant count is taken from the copied
						// draw's rider count.
						division.setNbParticipantsHeatDraw( _heatDrawData.getNbRiders() );
					}
				}

				// Reloads even after an error. The reload also sets __isLeaving, so closing
				// afterwards asks to save.
				reloadContent();
			});
		});
	}

	protected void createRoundsFromMethod_singleRound() {
		// Choose the template.
		getUICtrl().popupInputDropDown( "eventaction_list_popup_choose_template", BSRoundTemplate.CreateFieldDescriptor( __scoringType, __lastRoundTemplate ), ( bool _ok, string _template ) => {
			if ( _ok == true ) {
				__lastRoundTemplate = _template;
				// Cleared before navigating so that closing this screen for the add page does not
				// prompt to save.
				__isLeaving							= false;
				getUICtrl().showPage_eventAction_add( __id, _template, __scoringType, __defaultNbJudges );
			}
		}, false );
	}

	public void onBtnLink() {
		BSEventMgtAction		action				= getApp().heatMgr_getActionAfterOrder( __id, 0, false, true, false );
		// Without a matching action the button does nothing apart from logging.
		if ( action == null ) {
			Debug.LogError( "Error it's null!" );
			return;
		}
		__isLeaving									= false;
		getUICtrl().showPage_eventActionEdit( action, true );
	}

	public void onBtnAdvancement() {
		BSEventMgtAction		action				= getApp().heatMgr_getActionAfterOrder( __id, 0, true, false, true );
		if ( action == null ) {
			Debug.LogError( "Error it's null!" );
			return;
		}
		__isLeaving									= false;
		// The `as` cast yields null if the found action is not a round.
		getUICtrl().showPage_eventActionEditSeeding( action as BSEventMgtAction_round, true, true );
	}

	protected override void onItemClickedRaw( BSObject _item, bool _saveHistory = true ) {

		// Clicks are ignored for users without heat-draw edit rights.
		if ( !BSAdminApp.CanPerformAction( BSAdminApp.CustoAction.CanEditHeatDraw ) ) {
			return;
		}

		__isLeaving									= false;
		BSEventMgtAction				action		= _item as BSEventMgtAction;
		getUICtrl().showPage_eventActionEdit( action, false );

	}

	/// <summary>
	/// The callback always receives true, so closing is never refused. It is queued through
	/// ISEventProcessor rather than invoked directly. When __isLeaving is set, a yes answer saves
	/// first and answers once the save returns.
	/// </summary>
	public override void canClose( Action<bool> _callback ) {
		if ( !__isLeaving ) {
			ISEventProcessor.QueueEvent( _callback, true );
			return;
		}
		getUICtrl().popupQuestion( "participant_edit_ask_save_before_close_title", "participant_edit_ask_save_before_close_content", ( bool _ok ) => {
			if ( _ok == true ) {
				doSave(() => {
					ISEventProcessor.QueueEvent( _callback, true );
				});
			}
			else {
				ISEventProcessor.QueueEvent( _callback, true );
			}
		}, "", false );
	}

}
