/*
 * Adds a repeat count to the scaled workout stage, saved under the JSON key "c", which multiplies
 * the exercise count in the total stage count.
 */
using UnityEngine ;

public class BSEventMgtWorkoutStage_composed : BSEventMgtWorkoutStage_scaled
{
	public	const	string	OBJECT_TYPE = "EventMgtWorkoutStageComposed";

	protected	int	__count ;

	public	BSEventMgtWorkoutStage_composed(int _index, JSONObject _json) : base(_index, _json)	{}

	//	----------------------------------------------

	public	override	int		getType()			{
		return	2 ;
	}

	public	override	string	getObjectType() {
		return	OBJECT_TYPE ;
	}

	public	override	void	initFromJSON(JSONObject _json)	{
		base.initFromJSON(_json) ;
		// If "c" is missing, the count is 0, so getNbStagesTotal returns 0.
		__count	=	ISAWS.GetValueFromJSONToInt(_json, "c", 0) ;
	}

	public	override	JSONObject	exportToJSON()	{
		JSONObject	json	=	base.exportToJSON() ;
		// Uses the same key that initFromJSON reads, so an export can be read back.
		json.AddField("c", __count) ;
		return	json ;
	}

	public	int		getCount()	{
		return	__count ;
	}

	public	override	int		getNbStagesTotal()	{
		// For example, 3 exercises with a count of 4 give 12 stages.
		return	__exercices.Count * __count ;
	}
}
