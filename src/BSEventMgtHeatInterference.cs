using System;
using System.Collections.Generic;

/// <summary>
/// An interference (penalty) called against a heat participant on one of its runs, by a judge.
/// In the heat's ranking the first interference of a participant halves its lowest counted run,
/// a second one removes that run.
/// </summary>
public class BSEventMgtHeatInterference : BSObject
{
	public const string OBJECT_TYPE = "EventMgtHeatInterference";

	protected string __idUser = "";
	protected int __runIndex;
	protected int __judgeIndex = -1;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventMgtHeatInterference(string _idUser, int _runIndex, int _judgeIndex)
	{
		__idUser = _idUser;
		__runIndex = _runIndex;
		__judgeIndex = _judgeIndex;
	}

	public BSEventMgtHeatInterference(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idUser = ISAWS.GetValueFromJSON(_json, "id_user");
		__runIndex = ISAWS.GetValueFromJSONToInt(_json, "run_index");
		__judgeIndex = ISAWS.GetValueFromJSONToInt(_json, "judge_index", -1);
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_user", __idUser);
		json.AddField("run_index", __runIndex);
		json.AddField("judge_index", __judgeIndex);
		return json;
	}

	public string getIdUser()
	{
		return __idUser;
	}

	public int getRunIndex()
	{
		return __runIndex;
	}

	/// <summary>
	/// The judge who called it, -1 for the head judge.
	/// </summary>
	public int getJudgeIndex()
	{
		return __judgeIndex;
	}
}
