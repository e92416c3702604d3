/// <summary>
/// Row of a tour ranking: rank, name and tour points.
/// </summary>
public class BSListItem_tourRanking : BSListItem
{
	protected override string buildLabel()
	{
		BSTourRankingItem _row = __item as BSTourRankingItem;
		return _row.getRank() + ". " + _row.getName() + " " + _row.getPoints();
	}
}
