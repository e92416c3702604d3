/// <summary>
/// Menu of one organization: its profile and banner pictures, age classes, division and heat-draw
/// templates, rewards and memberships.
/// </summary>
public class BSOrgMenuController : BSAdminAppScreenIdListCtrl {
	public BSOrgMenuController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_org_menu");
	}

	/// <summary>
	/// The default id is the organization currently selected in the UI; the picture, age-class and
	/// membership entries all act on __id.
	/// </summary>
	protected override string getDefaultId() {
		return(getUICtrl().getSelectedOrganization());
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		// The menu is built locally with no server call, so the reload is reported done before the
		// entries are added.
		reloadDone();

		getView().addMenu("org_menu_btn_image_profile", BSListItem_menu.MenuIcon.edit, onMenuImageProfile);
		getView().addMenu("org_menu_btn_image_banner", BSListItem_menu.MenuIcon.edit, onMenuImageBanner);
		getView().addMenu("org_menu_btn_ageclasses", BSListItem_menu.MenuIcon.edit, onMenuAgeClasses);
		getView().addMenu("org_menu_btn_tpl_divisions", BSListItem_menu.MenuIcon.edit, onMenuTplDivisions);
		getView().addMenu("org_menu_btn_tpl_heatdraws", BSListItem_menu.MenuIcon.heats, onMenuTplHeatDraws);
		getView().addMenu("org_menu_btn_rewards", BSListItem_menu.MenuIcon.podium, onMenuRewards);
		// The memberships entry is added only when the current organization uses memberships, so
		// the menu has six or seven entries.
		if(getApp().currentOrganizationUseMemberships()) getView().addMenu("org_menu_btn_memberships", BSListItem_menu.MenuIcon.edit, onMenuMemberships);
	}

	public void onMenuImageProfile() {
		// Both picture entries upload for __id as an organizer entity and differ only in the image
		// kind; no callback is passed.
		getUICtrl().popupUploadImage(__id, BSImg.S3Image.profile, BSImg.S3Entity.organizer, null);
	}

	public void onMenuImageBanner() {
		getUICtrl().popupUploadImage(__id, BSImg.S3Image.banner, BSImg.S3Entity.organizer, null);
	}

	public void onMenuAgeClasses() {
		getUICtrl().showPage_org_ageClass_list(__id);
	}

	// Templates and rewards live in the root organization.
	public void onMenuTplDivisions() {
		getUICtrl().showPage_org_tplDivision_list(getApp().getRootIdOrganization());
	}

	public void onMenuTplHeatDraws() {
		getUICtrl().showPage_org_tplHeatDraw_list(getApp().getRootIdOrganization());
	}

	public void onMenuRewards() {
		getUICtrl().showPage_org_reward_list(getApp().getRootIdOrganization());
	}

	public void onMenuMemberships() {
		// Like age classes, memberships open for __id itself rather than for the root
		// organization.
		getUICtrl().showPage_membership_list(__id);
	}
}
