/*
 * List view for the organization menu, where hiding the menu simply empties its list.
 */
using UnityEngine;
using UnityEngine.UI;

public class BSOrgMenuView : BSAppScreenPageListView {
	//------------------------------------------------------//
	// INHERITED METHODS									//
	//------------------------------------------------------//
	protected BSOrgMenuController getCtrl() { return __ctrl as BSOrgMenuController; }
	
	//------------------------------------------------------//
	// GETTERS & SETTERS									//
	//------------------------------------------------------//
	public void hideAll() {
		// Hiding removes every list item rather than toggling visibility.
		emptyList();
	}
}
