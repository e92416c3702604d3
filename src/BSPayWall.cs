
/// <summary>
/// Subscription check: no store is available, so the user is never subscribed.
/// </summary>
public class BSPayWall
{
	public enum SubscriptionLevel { free, premium, pro }

	public static bool IsSubscribed(SubscriptionLevel _level)
	{
		return false;
	}
}
