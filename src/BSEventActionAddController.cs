/*
 * Drives a form screen that creates a new event action from a template, registers it, and can
 * repeat for more actions. Opening reads the screen parameters into fields, builds a fresh item
 * from them and shows it in the form. Applying saves that item plus one session per configured
 * session count. Each field change goes through updateParams, which also writes the values back
 * into the screen parameters, so reopening rebuilds the same form.
 */
using System.Collections.Generic;
using UnityEngine;

public class BSEventActionAddController : BSAdminAppScreenPageFormCtrl
{
	public const string PARAM_ID = "id";
	public const string PARAM_SCORING_TYPE = "scoring_type";
	public const string PARAM_DEFAULT_NB_JUDGES = "nb_judges";
	public const string PARAM_TEMPLATE = "template";
	
	protected string __id = "";
	protected BSEventMgtScoringRules.ScoringType __scoringType;
	protected string __templateId = "";
	protected int __defaultNbJudges = -1;

	public BSEventActionAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
	{

	}

	public override string getScreenCode()
	{
		return "page_eventaction_add";
	}

	/// <summary>
	/// Missing keys fall back to an empty id and template, classic scoring and -1 judges; _params
	/// must not be null, and the scoring and judges entries must hold the enum and an int or the
	/// casts throw.
	/// </summary>
	protected void initFromParams(Dictionary<string, object> _params)
	{
		string id = _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : "";
		string template = _params.ContainsKey(PARAM_TEMPLATE) ? _params[PARAM_TEMPLATE] as string : "";
		BSEventMgtScoringRules.ScoringType scoringType = _params.ContainsKey(PARAM_SCORING_TYPE) ? (BSEventMgtScoringRules.ScoringType)_params[PARAM_SCORING_TYPE] : BSEventMgtScoringRules.ScoringType.classic;
		int nbJudges = _params.ContainsKey(PARAM_DEFAULT_NB_JUDGES) ? (int)_params[PARAM_DEFAULT_NB_JUDGES] : -1;
		updateParams(id, template, scoringType, nbJudges);
	}

	/// <summary>
	/// Uses the same keys initFromParams reads, so reopening with these parameters restores the
	/// current id, template, scoring type and judge count.
	/// </summary>
	protected void updateHistoryParams()
	{
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID, __id);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_TEMPLATE, __templateId);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_SCORING_TYPE, __scoringType);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_DEFAULT_NB_JUDGES, __defaultNbJudges);
	}

	protected void updateParams(string _id, string _templateId, BSEventMgtScoringRules.ScoringType _scoringType, int _nbJudges = -1)
	{
		__id = _id;
		__templateId = _templateId;
		__scoringType = _scoringType;
		__defaultNbJudges = _nbJudges;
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

	protected void initForm()
	{
		__template = BSRoundTemplate.FindTemplate(__templateId);
		__item = BSRoundTemplate.CreateFromTemplate(__id, __scoringType, __defaultNbJudges, __template);
		getView().initForObject(__item);
	}

	protected override void applyChanges(Dictionary<string, string> _values)
	{
		saveCurrentAction(_values);
		// The action is already saved before this question, so both answers keep it; yes opens a
		// template picker and a picked template builds a new blank item through initForm, while no
		// or a cancelled picker goes back.
		getUICtrl().popupQuestion("eventaction_add_question_addmore_title", "eventaction_add_question_addmore_content", (bool _ok) =>
		{
			if(_ok)
			{
				getUICtrl().popupInputDropDown("eventaction_list_popup_choose_template"
				, BSRoundTemplate.CreateFieldDescriptor(__scoringType, __templateId), (bool _okTemplate, string _template) =>
				{
					if(_okTemplate)
					{
						updateParams(__id, _template, __scoringType, __defaultNbJudges);
						initForm();
					}
					else
					{
						gotoPreviousScreen();
					}
				}, false);
			}
			else
			{
				gotoPreviousScreen();
			}
		});
	}

	protected void saveCurrentAction(Dictionary<string, string> _values)
	{
		__item.setValues(_values);
		getApp().heatMgr_addAction(__item as BSEventMgtAction);
		// Assumes the item is a round; for a round with 3 sessions, sessions 0, 1 and 2 are
		// created and registered after the round itself.
		BSEventMgtAction_round round = __item as BSEventMgtAction_round;
		int nb = round.getNbSessions();
		if(nb > 0)
		{
			for(int s = 0; s < nb; s++)
			{
				BSEventMgtAction_round session = BSEventMgtAction_round.CreateSession(round, s);
				getApp().heatMgr_addAction(session);
			}
		}
	}
}
