/*
 * Lists import items with the admin import item prefab and shows loading progress in a separator
 * label. setStatus creates that label on the first call and rewrites it while the count is within
 * range. Once the current index passes the total, it removes the label.
 */
using UnityEngine;

public class BSUserMatchView : BSAppScreenPageListView {


	//------------------------------------------------------//
	// PROTECTED MEMBERS  									//
	//------------------------------------------------------//
	protected BSListItem_separatorLabel __loadingStatus;


	//------------------------------------------------------//
	// METHODS		 										//
	//------------------------------------------------------//
    protected override string getPrefabName() {
		return "list_item_admin_import_item";	
	}

    protected BSUserMatchController getCtrl() {
        return __ctrl as BSUserMatchController;
    }



    public void setStatus(int _currentLoading, int _toLoad) {
        
        // The controller passes index+1. With 3 items it sends 1, 2, 3 and then 4: the first three
        // update the label, and 4 removes it.
        if(_currentLoading <= _toLoad) {
            // Replace parameters
            string lbl = ISLocalization.LocalizeAndReplace("user_match_status_loading", _currentLoading, "%v").Replace("%t", _toLoad.ToString());

            if(__loadingStatus == null) {
                // Fist time
                __loadingStatus = addSeparator(lbl) as BSListItem_separatorLabel;
            } else {
                // Just update what's needed
                __loadingStatus.setLabel(lbl);
            }
        } else {
            // Hide
            if( __loadingStatus != null) {
                removeItem( __loadingStatus.GetComponent<RectTransform>() );
                // Reset to null so a later reload creates a fresh label.
                __loadingStatus = null;
            }
        }
    }
}
