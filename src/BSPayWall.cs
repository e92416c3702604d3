/// <summary>
/// Paywall: the subscription levels asked by popupSubscription. No store is available here, so no
/// subscription is ever sold.
/// </summary>
public class BSPayWall
{
	public enum SubscriptionLevel { free, premium, pro }
}
