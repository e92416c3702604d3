/// <summary>
/// Stores organizer state in the admin cache under string keys: the selected organization id, the
/// last opened event id and a first-experience flag kept as an int.
/// </summary>
public class BSOrganizerCacheMgr : BSAdminCacheMgr {
    public const string CACHE_KEY_SELECTED_ORG = "active_org";
    public const string CACHE_KEY_LAST_EVENT = "last_event";

    public const string CACHE_KEY_1ST_EXP = "1st_experience";

    protected override void resetValues() {
        base.resetValues();
        // A reset clears both ids to empty strings, which match the getters' defaults, and turns
        // the flag off.
        setSelectedOrg("");
        setLastEvent("");
        set1stExperience(false);
    }

    public string getLastEvent() {
        return getString(CACHE_KEY_LAST_EVENT, "");
    }

    public void setLastEvent( string _value) {
        setString( CACHE_KEY_LAST_EVENT, _value);
    }

    public string getSelectedOrg() {
        return getString(CACHE_KEY_SELECTED_ORG, "");
    }

    public void setSelectedOrg( string _value) {
        setString( CACHE_KEY_SELECTED_ORG, _value);
    }

    public bool get1stExperience() {
        // Only a stored 1 counts as true. A missing key defaults to 0, which reads as false.
        return getInt(CACHE_KEY_1ST_EXP, 0) == 1;
    }

    public void set1stExperience( bool _value) {
        setInt( CACHE_KEY_1ST_EXP, _value ? 1 : 0);
    }


}// class
