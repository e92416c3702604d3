/// <summary>
/// Row of a registration order: the buyer, the amount and the status.
/// </summary>
public class BSListItem_userOrder : BSListItem
{
	protected override string buildLabel()
	{
		BSUserOrder _order = __item as BSUserOrder;
		return _order.getName() + " " + _order.getAmount() + " " + ISLocalization.Localize("event_reg_orders_status_" + _order.getStatus());
	}
}
