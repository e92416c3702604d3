using System;
using System.Collections.Generic;

/// <summary>
/// A spot (venue) of the spot search: wraps the spot-atlas entry it was made from.
/// </summary>
public class BSSpot : BSEntity
{
	public const string OBJECT_TYPE = "Spot";

	protected ISSurfAtlasSpot __spot;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSSpot(ISSurfAtlasSpot _spot)
	{
		setSpot(_spot);
	}

	/// <summary>
	/// Reads the stored spot ("id", "name" ...) into its atlas entry.
	/// </summary>
	public BSSpot(JSONObject _json) : base(_json)
	{
		setSpot(new ISSurfAtlasSpot(_json));
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	protected void setSpot(ISSurfAtlasSpot _spot)
	{
		__spot = _spot;
		if (__spot != null) {
			__id = __spot.getId().ToString();
			__name = __spot.getName();
		}
	}

	public ISSurfAtlasSpot getSpot()
	{
		return __spot;
	}
}
