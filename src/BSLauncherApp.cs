using System.Collections.Generic;

/// <summary>
/// Parameters handed to the scene opened next (judging, gfx ...); they live as long as the program.
/// </summary>
public class BSLauncherApp
{
	protected static Dictionary<string, object> __sceneParams = new Dictionary<string, object>();

	public static void SetSceneParam(string _key, object _value)
	{
		__sceneParams[_key] = _value;
	}
}
