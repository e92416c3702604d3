/*
 * Shows member rows from the list_item_member_bib prefab, with a membership dropdown and a search
 * box. Dropdown changes go to the controller's changeMembership. Typing restarts a Unity Invoke
 * timer, so startSearching runs once after the controller's delay, while the search button cancels
 * that timer and searches at once. __manualChange suppresses events raised while the view fills
 * the dropdown itself.
 */
using System.Collections.Generic;

public class BSMemberRaceNumberView : BSAppScreenPageListView
{
    public ISDropdown m_membershipList;
    public ISInputText m_searchInput;

    protected bool __manualChange = false;

    protected BSMemberRaceNumberController getCtrl()
    {
        return __ctrl as BSMemberRaceNumberController;
    }

	protected override string getPrefabName()
	{
		return "list_item_member_bib";
	}

    public void setMembership(Dictionary<string, string> _options, string _selection)
    {
        // Guards onMembershipListChanged against the events fired by initOptions and setValue.
        __manualChange = true;

        m_membershipList.initOptions(_options, false);
        m_membershipList.setValue(_selection);

        __manualChange = false;
    }

    // events }-------------------------
    public void onMembershipListChanged(int _index)
    {
        if (__manualChange)
            return;

        string value = m_membershipList.getValue();
        getCtrl().changeMembership(value);
    }

    // search ---------------
    public void onBtnSearch()
    {
        // Drops any pending delayed search so the same search does not run twice.
        CancelInvoke();
        startSearching();
    }

    public void onSearchInputChanged(string _search)
    {
        if (__manualChange)
            return;

        CancelInvoke();
        // Debounce example: with delay d, keystrokes at 0 s and 0.3 s give a single search at 0.3
        // + d.
        Invoke("startSearching", getCtrl().getSearchDelay());
    }

    public string getSearchValue()
    {
        // Returns an empty string when no input is assigned.
        return m_searchInput != null ? m_searchInput.getValue() : "";
    }

    /// <summary>
    /// Invoke calls this method by its name, so renaming it silently stops delayed searches.
    /// </summary>
    protected void startSearching()
    {
        getCtrl().startSearching();
    }
}
