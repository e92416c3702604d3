/// <summary>
/// Root of the application model. The UI controller creates it in createApplication; screens report
/// their openings to it.
/// </summary>
public abstract class ISApplication
{
	/// <summary>
	/// Called by each screen once it is shown, with its screen code and the id of the object it
	/// shows (empty when none). The base does nothing.
	/// </summary>
	public virtual void onScreenOpened(string _screen, string _id = "")
	{
	}
}
