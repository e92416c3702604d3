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
		__spot = _spot;
		if (__spot != null) {
			__id = __spot.getId().ToString();
			__name = __spot.getName();
		}
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	public ISSurfAtlasSpot getSpot()
	{
		return __spot;
	}
}
