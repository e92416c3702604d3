/// <summary>
/// Row of a tour ranking: rank, name and tour points.
/// </summary>
public class BSListItem_tourRanking : BSListItem
{
	protected override string buildLabel()
	{
		BSTourRankingItem _rank = __item as BSTourRankingItem;
		return _rank.getRank() + ". " + _rank.getName() + " " + _rank.getPoints();
	}
}
