using System;
using System.Collections.Generic;

/// <summary>
/// The catalogue of round templates a new round is made from: heats, places per heat, how many go
/// on, the heat length (minutes) and the scoring types it suits. Template ids and their label keys
/// ("round_template_" + id) are fixed.
/// </summary>
public class BSRoundTemplate
{
	protected string __id = "";
	protected int __nbHeats;
	protected int __nbParticipantsPerHeat;
	protected int __nbAdvancing;
	protected int __duration;
	protected bool __forJudging;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSRoundTemplate(string _id, int _nbHeats, int _nbParticipantsPerHeat, int _nbAdvancing, int _duration, bool _forJudging)
	{
		__id = _id;
		__nbHeats = _nbHeats;
		__nbParticipantsPerHeat = _nbParticipantsPerHeat;
		__nbAdvancing = _nbAdvancing;
		__duration = _duration;
		__forJudging = _forJudging;
	}

	/// <summary>
	/// Judged rounds: heats of 2 to 4 (e.g. "heats_4x4" = 4 heats of 4, best 2 go on); timed
	/// races: groups of 8 ("race_2x8").
	/// </summary>
	protected static List<BSRoundTemplate> GetTemplates()
	{
		List<BSRoundTemplate> templates = new List<BSRoundTemplate>();
		templates.Add(new BSRoundTemplate("final_1x4", 1, 4, 0, 25, true));
		templates.Add(new BSRoundTemplate("heats_2x4", 2, 4, 2, 20, true));
		templates.Add(new BSRoundTemplate("heats_4x4", 4, 4, 2, 20, true));
		templates.Add(new BSRoundTemplate("heats_8x4", 8, 4, 2, 20, true));
		templates.Add(new BSRoundTemplate("heats_4x3", 4, 3, 2, 20, true));
		templates.Add(new BSRoundTemplate("heats_8x3", 8, 3, 2, 20, true));
		templates.Add(new BSRoundTemplate("heats_8x2", 8, 2, 1, 25, true));
		templates.Add(new BSRoundTemplate("heats_4x2", 4, 2, 1, 25, true));
		templates.Add(new BSRoundTemplate("race_1x8", 1, 8, 0, 10, false));
		templates.Add(new BSRoundTemplate("race_2x8", 2, 8, 4, 10, false));
		templates.Add(new BSRoundTemplate("race_4x8", 4, 8, 4, 10, false));
		return templates;
	}

	/// <summary>
	/// The template of that id, null when unknown.
	/// </summary>
	public static BSRoundTemplate FindTemplate(string _templateId)
	{
		List<BSRoundTemplate> templates = GetTemplates();
		for (int i = 0; i < templates.Count; ++i) {
			if (templates[i].__id == _templateId) {
				return templates[i];
			}
		}
		return null;
	}

	/// <summary>
	/// The templates that suit a scoring type, in catalogue order.
	/// </summary>
	protected static List<BSRoundTemplate> GetTemplatesFor(BSEventMgtScoringRules.ScoringType _scoringType)
	{
		bool judging = BSEventMgtScoringRules.IsJudging(_scoringType);
		List<BSRoundTemplate> all = GetTemplates();
		List<BSRoundTemplate> templates = new List<BSRoundTemplate>();
		for (int i = 0; i < all.Count; ++i) {
			if (all[i].__forJudging == judging) {
				templates.Add(all[i]);
			}
		}
		return templates;
	}

	/// <summary>
	/// A new round (BSEventMgtAction_round) of the heat draw _idHeatDraw made from the template
	/// (the first template of the scoring type when null); _nbJudges below 1 gives the default.
	/// Its name is the template's label key.
	/// </summary>
	public static BSObject CreateFromTemplate(string _idHeatDraw, BSEventMgtScoringRules.ScoringType _scoringType, int _nbJudges, BSRoundTemplate _template)
	{
		BSRoundTemplate template = _template;
		if (template == null) {
			List<BSRoundTemplate> templates = GetTemplatesFor(_scoringType);
			template = (templates.Count > 0) ? templates[0] : GetTemplates()[0];
		}
		BSEventMgtAction_round round = new BSEventMgtAction_round(_idHeatDraw, _scoringType, _nbJudges);
		Dictionary<string, string> values = new Dictionary<string, string>();
		values.Add("name", ISLocalization.Localize("round_template_" + template.__id));
		values.Add("nb_heats", template.__nbHeats.ToString());
		values.Add("nb_participants_per_heat", template.__nbParticipantsPerHeat.ToString());
		values.Add("nb_advancing", template.__nbAdvancing.ToString());
		values.Add("duration", template.__duration.ToString());
		round.setValues(values);
		return round;
	}

	/// <summary>
	/// Dropdown "template" of the templates of the scoring type (id to label key), _selected chosen
	/// (else the first).
	/// </summary>
	public static BSDataFieldDescriptor CreateFieldDescriptor(BSEventMgtScoringRules.ScoringType _scoringType, string _selected)
	{
		List<BSRoundTemplate> templates = GetTemplatesFor(_scoringType);
		Dictionary<string, string> options = new Dictionary<string, string>();
		for (int i = 0; i < templates.Count; ++i) {
			options.Add(templates[i].__id, "round_template_" + templates[i].__id);
		}
		string selected = (templates.Count > 0) ? templates[0].__id : "";
		if (!ISString.IsEmpty(_selected) && options.ContainsKey(_selected)) {
			selected = _selected;
		}
		return BSDataFieldDescriptor.CreateDropdown("template", "eventaction_list_popup_choose_template_field", options, true, selected);
	}
}
