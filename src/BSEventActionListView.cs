/*
 * Unity view for the event action list, holding an On/Off pair of buttons for each setup step. Its
 * button handlers forward to the controller. setStatus shows one button of each pair, highlighting
 * only the next step: create, then link, then advancement, then save.
 */
using UnityEngine;

public class BSEventActionListView : BSAppScreenPageListView {

	public 		BSButton				m_btnCreateOff;
	public 		BSButton				m_btnCreateOn;

	public 		BSButton				m_btnLinkOff;
	public 		BSButton				m_btnLinkOn;

	public 		BSButton				m_btnAdvancementOff;
	public 		BSButton				m_btnAdvancementOn;

	public		BSButton				m_btnSaveOff;
	public 		BSButton				m_btnSaveOn;

	protected BSEventActionListController getCtrl() {
		return __ctrl as BSEventActionListController;
	}

	protected override string getPrefabName() {
		return "list_item_event_action";
	}

	public void onBtnSave() {
		getCtrl().onBtnSave();
	}

	public void onBtnAdd() {
		getCtrl().onBtnAdd();
	}

	public void onBtnLink() {
		getCtrl().onBtnLink();
	}

	public void onBtnAdvancement() {
		getCtrl().onBtnAdvancement();
	}

	/// <summary>
	/// _creation, _link and _advancement arrive as "has rounds", "statuses ok" and "event valid".
	/// Example: true, false, false gives create Off, link On, advancement Off and save Off. The Off
	/// link and advancement buttons stay enabled only when rounds exist and the user may edit, so
	/// those steps can still be reopened.
	/// </summary>
	public void setStatus( bool _creation, bool _link, bool _advancement, bool _canEdit ) {
		bool		creationOn							= ( _creation == false );
		m_btnCreateOn.gameObject.SetActive( ( creationOn == true ) );
		m_btnCreateOff.gameObject.SetActive( ( creationOn == false ) );

		bool		linkOn								= ( _creation == true ) && ( _link == false );		// We activate the link button only if the create is here.
		m_btnLinkOn.gameObject.SetActive( ( linkOn == true ) );
		m_btnLinkOff.gameObject.SetActive( ( linkOn == false ) );
		m_btnLinkOff.setEnabled( ( _creation == true ) && ( _canEdit == true ) );

		bool		advancementOn						= ( _creation == true ) && ( _link == true ) && ( _advancement == false );
		m_btnAdvancementOn.gameObject.SetActive( ( advancementOn == true ) );
		m_btnAdvancementOff.gameObject.SetActive( ( advancementOn == false ) );
		m_btnAdvancementOff.setEnabled( ( _creation == true ) && ( _canEdit == true ) );

		bool		saveOn								= ( _creation == true ) && ( _link == true ) && ( _advancement == true );
		m_btnSaveOn.gameObject.SetActive( ( saveOn == true ) );
		m_btnSaveOff.gameObject.SetActive( ( saveOn == false ) );
	}

}
