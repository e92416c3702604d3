using System;
using System.Collections.Generic;

/// <summary>
/// Rules of a judged round: adds optional names of run categories (e.g. "Left", "Right"), one per
/// run index, stored as "run_categories", and the tricks a run may hold ("tricks").
/// </summary>
public class BSEventMgtScoringRules_judging : BSEventMgtScoringRules
{
	public new const string OBJECT_TYPE = "EventMgtScoringRulesJudging";

	protected List<string> __runCategories = new List<string>();
	protected List<string> __tricks = new List<string>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventMgtScoringRules_judging(ScoringType _scoringType, int _nbJudges, int _nbRunsCounted) : base(_scoringType, _nbJudges, _nbRunsCounted)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__runCategories = ReadStringList(_json, "run_categories");
		__tricks = ReadStringList(_json, "tricks");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("run_categories", ExportStringList(__runCategories));
		json.AddField("tricks", ExportStringList(__tricks));
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("run_categories", ISString.Serialize(__runCategories));
		_values.Add("tricks", ISString.Serialize(__tricks));
		return _values;
	}

	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("run_categories")) __runCategories = ISString.DeserializeList(_values["run_categories"]);
		if (_values.ContainsKey("tricks")) __tricks = ISString.DeserializeList(_values["tricks"]);
	}

	/// <summary>
	/// The tricks a run may hold ("tricks"): key → localized name.
	/// </summary>
	public Dictionary<string, string> getTricks()
	{
		Dictionary<string, string> tricks = new Dictionary<string, string>();
		for (int i = 0; i < __tricks.Count; ++i) {
			tricks[__tricks[i]] = ISLocalization.Localize(__tricks[i]);
		}
		return tricks;
	}

	/// <summary>
	/// The category name of the run at that index, "" when none.
	/// </summary>
	public string getRunCategoryName(int _runIndex)
	{
		if (_runIndex < 0 || _runIndex >= __runCategories.Count) {
			return "";
		}
		return __runCategories[_runIndex];
	}
}
