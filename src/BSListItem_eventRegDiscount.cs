/// <summary>
/// Row of a registration discount: its code and amount.
/// </summary>
public class BSListItem_eventRegDiscount : BSListItem
{
	protected override string buildLabel()
	{
		BSEventRegDiscount _discount = __item as BSEventRegDiscount;
		return _discount.getCode() + " -" + _discount.getAmount();
	}
}
