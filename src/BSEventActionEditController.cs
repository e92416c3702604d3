/*
 * Edits an existing event action in a form, and in link-edit mode steps through an event's actions
 * one after another. Opening takes the action, link mode and page from the screen parameters,
 * shows the form and records how many sessions a round had. Applying writes the values, adds
 * sessions for any increase, and refreshes the event's links and the round's sessions. It then
 * either loads the next action or returns to the previous screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class BSEventActionEditController : BSAdminAppScreenPageFormCtrl
{
	public const string PARAM_ACTION = "action";
	public const string PARAM_LINK_EDIT = "links";
	public const string PARAM_PAGE = "page";
	
	protected bool __linkEditMode = false;
	protected int __nbSessionsOld = 0;
	protected string __page = "";

	public BSEventActionEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
	{

	}

	public override string getScreenCode()
	{
		return "page_eventaction_edit";
	}

	protected void initFromParams(Dictionary<string, object> _params)
	{
		BSEventMgtAction action = _params.ContainsKey(PARAM_ACTION) ? _params[PARAM_ACTION] as BSEventMgtAction : null;
		bool linkEdit = _params.ContainsKey(PARAM_LINK_EDIT) ? (bool)_params[PARAM_LINK_EDIT] : false;
		string page = _params.ContainsKey(PARAM_PAGE) ? _params[PARAM_PAGE] as string : "";
		updateParams(action, linkEdit, page);
	}

	protected void updateHistoryParams()
	{
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ACTION, __item);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_LINK_EDIT, __linkEditMode);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_PAGE, __page);
	}

	protected void updateParams(BSEventMgtAction _action, bool _linkEdit, string _page)
	{
		__item = _action;
		__linkEditMode = _linkEdit;
		__page = _page;
		updateHistoryParams();
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
	{
		initFromParams(_params);
		initHeaders("");
		getView().showScreen();
		initForm();
		__app.onScreenOpened(getScreenCode());
	}

	/// <summary>
	/// Only rounds that are not sessions get a delete button; in link mode the form receives the
	/// link-edit key instead of the stored page.
	/// </summary>
	protected void initForm()
	{
		BSEventMgtAction eventAction = __item as BSEventMgtAction;
		if(eventAction == null)
			return;
		
		getUICtrl().setTopBarTitle(eventAction.getInternalName());
		if(eventAction.isRound() && !eventAction.isSession())
			getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.Delete, onBtnDelete);
		getView().initForObject(__item, false, "common_form_btn_edit", false, __linkEditMode ? PARAM_LINK_EDIT : __page);

		// Snapshot that applyChanges reads, so only newly added sessions get created.
		__nbSessionsOld = 0;
		BSEventMgtAction_round round = __item as BSEventMgtAction_round;
		if(round != null)
		{
			__nbSessionsOld = round.getNbSessions();
		}
	}

	protected override void applyChanges(Dictionary<string, string> _values)
	{
		__item.setValues(_values);
		BSEventMgtAction action = __item as BSEventMgtAction;
		// Marks the action as edited; the seeding screen sets Ok.
		action.setCreationStatus((int)BSEventMgtAction.CreationStatus.Edited);
		
		if(action.isRound())
		{
			BSEventMgtAction_round round = action as BSEventMgtAction_round;
			// Sessions are created only for the increase: going from 2 to 4 adds sessions 2 and 3,
			// while a decrease adds none here.
			if(round.getNbSessions() > __nbSessionsOld)
			{
				for(int s = __nbSessionsOld; s < round.getNbSessions(); s++)
				{
					BSEventMgtAction_round session = BSEventMgtAction_round.CreateSession(round, s);
					getApp().heatMgr_addAction(session);
				}
			}
		}
		string eventId = action.getEventId();
		getApp().heatMgr_refreshLinks(eventId);
		if(action.isRound())
		{
			BSEventMgtAction_round round = action as BSEventMgtAction_round;
			if(round.getNbSessions() > 0)
				round.refreshSessions();
		}
		
		// Stays on this screen with the next action in creation order when one exists; otherwise
		// it returns and clears the item.
		if(__linkEditMode)
		{
			BSEventMgtAction nextAction = getApp().heatMgr_getActionAfterOrder(eventId, action.getCreationOrder(), false, true, false);
			if(nextAction != null)
			{
				updateParams(nextAction, true, __page);
				initForm();
				return;
			}
		}
		gotoPreviousScreen();
		__item = null;
	}

	public void onBtnEditSeeding()
	{
		getUICtrl().showPage_eventActionEditSeeding(__item as BSEventMgtAction_round);
	}

	/// <summary>
	/// After a confirmed delete, the event's links are refreshed before leaving and the item is
	/// cleared.
	/// </summary>
	public void onBtnDelete()
	{
		getUICtrl().popupQuestion("eventaction_edit_popup_delete_title", "eventaction_edit_popup_delete_label", (bool _ok) =>
		{
			if(_ok)
			{
				BSEventMgtAction action = __item as BSEventMgtAction;
				getApp().heatMgr_deleteAction(action.getEventId(), action.getId());
				getApp().heatMgr_refreshLinks(action.getEventId());
				gotoPreviousScreen();
				__item = null;
			}
		});
	}
}
