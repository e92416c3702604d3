using System;
using System.Collections.Generic;

/// <summary>
/// One run (a ride, a wave, an attempt) of a heat participant with the score of each judge
/// ("scores": one number per judge index, negative = not scored by that judge).
/// </summary>
public class BSEventMgtHeatRun : BSObject
{
	public const string OBJECT_TYPE = "EventMgtHeatRun";

	protected int __index;
	protected List<float> __judgeScores = new List<float>();
	protected List<string> __tricks = new List<string>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventMgtHeatRun(int _index)
	{
		__index = _index;
	}

	public BSEventMgtHeatRun(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__index = ISAWS.GetValueFromJSONToInt(_json, "index");
		__judgeScores.Clear();
		List<JSONObject> arr = ReadArray(_json, "scores");
		for (int i = 0; i < arr.Count; ++i) {
			__judgeScores.Add((arr[i].type == JSONObject.Type.NUMBER) ? (float)arr[i].n : ISString.ParseFloat(arr[i].str, -1f));
		}
		__tricks = ReadStringList(_json, "tricks");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("index", __index);
		JSONObject arr = new JSONObject(JSONObject.Type.ARRAY);
		for (int i = 0; i < __judgeScores.Count; ++i) {
			arr.Add(JSONObject.Create(__judgeScores[i]));
		}
		json.AddField("scores", arr);
		json.AddField("tricks", ExportStringList(__tricks));
		return json;
	}

	public int getIndex()
	{
		return __index;
	}

	/// <summary>
	/// The tricks of the run (keys of the rules' tricks), in order.
	/// </summary>
	public List<string> getTricks()
	{
		return __tricks;
	}

	public void setTricks(List<string> _tricks)
	{
		__tricks = new List<string>(_tricks);
	}

	/// <summary>
	/// Sets a judge's score; a negative score removes it.
	/// </summary>
	public void setJudgeScore(int _judgeIndex, float _score)
	{
		if (_judgeIndex < 0) {
			return;
		}
		while (__judgeScores.Count <= _judgeIndex) {
			__judgeScores.Add(-1f);
		}
		__judgeScores[_judgeIndex] = _score;
	}

	/// <summary>
	/// The judge's score, negative when that judge gave none.
	/// </summary>
	public float getJudgeScore(int _judgeIndex)
	{
		if (_judgeIndex < 0 || _judgeIndex >= __judgeScores.Count) {
			return -1f;
		}
		return __judgeScores[_judgeIndex];
	}

	/// <summary>
	/// The run's score: the average of the judges' scores given; -1 when no judge scored it.
	/// Example: 6.0, 7.0 and 8.0 give 7.0.
	/// </summary>
	public float getScore()
	{
		float sum = 0f;
		int nb = 0;
		for (int i = 0; i < __judgeScores.Count; ++i) {
			if (__judgeScores[i] >= 0f) {
				sum += __judgeScores[i];
				nb++;
			}
		}
		if (nb == 0) {
			return -1f;
		}
		return sum / nb;
	}
}
