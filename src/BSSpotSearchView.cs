/*
 * Spot search list view: every change of the search text and the search button reload the
 * controller's list, and a clicked row is wrapped as a BSSpot and passed to the controller.
 */
using UnityEngine;
using UnityEngine.UI;
using ISToolkit;

public class BSSpotSearchView : BSAppScreenPageListView
{
    public BSForm m_form;

    protected BSSpotSearchController getCtrl()
    {
        return __ctrl as BSSpotSearchController;
    }

    protected override string getPrefabName()
    {
        return "list_item_spot";
    }

    public void onSearchValueChanged(string _value)
    {
        // The passed value is not used; reloading reads the "search" form field instead.
        onBtnSearch();
    }

    public void onBtnSearch()
    {
        getCtrl().reloadContent();
    }

    public string getSearchValue()
    {
        return m_form.getValue("search");
    }

	public override void onItemClicked<T>(T _object)
	{
		getCtrl().onItemClicked(new BSSpot(_object as ISSurfAtlasSpot));
	}
}
