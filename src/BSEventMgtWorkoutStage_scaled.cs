using System;
using System.Collections.Generic;

/// <summary>
/// A stage of a workout (fitness events) made of exercises done once each ("e": the exercise
/// names); the composed stage repeats them.
/// </summary>
public class BSEventMgtWorkoutStage_scaled : BSEntity
{
	public const string OBJECT_TYPE = "EventMgtWorkoutStageScaled";

	protected List<string> __exercices = new List<string>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	/// <summary>
	/// A stage of a workout read from its JSON; nothing reads its place (_index) in the workout.
	/// </summary>
	public BSEventMgtWorkoutStage_scaled(int _index, JSONObject _json) : base(_json)
	{
	}

	/// <summary>
	/// 1 for a scaled stage, 2 for a composed one.
	/// </summary>
	public virtual int getType()
	{
		return 1;
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__exercices = ReadStringList(_json, "e");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("e", ExportStringList(__exercices));
		return json;
	}

	/// <summary>
	/// Stages of the workout this stage makes: one per exercise.
	/// </summary>
	public virtual int getNbStagesTotal()
	{
		return __exercices.Count;
	}
}
