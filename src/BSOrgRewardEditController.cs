/*
 * Edits one organization reward passed in the "object" param and sends the form values for that
 * reward's id. Success returns to the previous screen; any error shows a popup and the screen
 * stays on the form.
 */
using System.Collections.Generic;

/// <summary>
/// Form screen that edits one reward of an organization.
/// </summary>
public class BSOrgRewardEditController : BSAdminAppScreenItemEditCtrl<BSOrganizationReward> {
	public const string PARAM_ITEM = "object";

	public BSOrgRewardEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl, PARAM_ITEM) {}

	public override string getScreenCode() { return "page_org_reward_edit"; }

	protected override void applyChanges(Dictionary<string, string> _values) {
		getApp().org_editReward(__item.getId(), _values, (_error) => {
			if(_error == BSApp.ERROR_NONE) gotoPreviousScreen();
			else getUICtrl().popupInformation("org_reward_edit_popup_error_title", "org_reward_edit_popup_error_content");
		});
	}
}
