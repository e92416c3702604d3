/*
 * Drives a form screen that either creates a new user or team or edits an existing one. openRaw
 * reads the screen params through initFromParams, which stores them in fields with updateParams
 * and writes them back into the current screen params with updateHistoryParams. In create mode it
 * builds a fresh BSUser, filling a missing team sport and age class from cached form inputs, then
 * hands the object to the view. applyChanges sends the submitted values to admin_addUser or
 * user_edit. A successful team add that carries an organizer id first copies that organizer's
 * profile and banner images to the new user, then returns to the previous screen with the created
 * user in the args.
 */
using System.Collections.Generic;
using UnityEngine;

public class BSUserAddController : BSAdminAppScreenPageFormCtrl {

	//------------------------------------------------------//
	// CONSTS												//
	//------------------------------------------------------//
    public const string PARAM_USER_EDIT = "user_edit";
    public const string PARAM_PAGE = "page";
    public const string PARAM_IS_GHOST = "is_ghost";
    public const string PARAM_IS_TEAM = "is_team";
    public const string PARAM_TEAM_SPORT = "team_sport";
    public const string PARAM_TEAM_AGECLASS = "team_ageclass";
    public const string PARAM_TEAM_IDORG = "team_idorg";
    public const string PARAM_USER_PARAMS = "user_params";
    public const string PARAM_ORIGIN = "user_origin";
    public const string PARAM_CALLBACK = "callback";
    /// <summary>
    /// Read only by openRaw in create mode, as the new user's starting name.
    /// </summary>
    public const string PARAM_USER_NAME = "user_name";
    /// <summary>
    /// Key under which exitAfterAdd hands the created user to the previous screen.
    /// </summary>
    public const string PARAM_USER_CREATED = "user_created";


    //------------------------------------------------------//
    // MEMBERS												//
    //------------------------------------------------------//
    protected bool __editMode;
    protected string __page = "";
    /// <summary>
    /// Passed to the BSUser constructor when a new user is built.
    /// </summary>
    protected BSUserOrigin __userOrigin = null;
    protected bool __isGhost = false;
    protected bool __isTeam = false;
    /// <summary>
    /// openRaw may fill the sport and age class from the form cache after updateHistoryParams has
    /// run, so the screen params still hold the values that came in.
    /// </summary>
    protected string __teamSport = "";
    protected string __teamAgeClass = "";
    protected string __teamIdOrg = "";


    //------------------------------------------------------//
    // GETTERS/SETTERS										//
    //------------------------------------------------------//
    public BSUserAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
		
	}

    //------------------------------------------------------//
    // IMPLEMENTS BSAppScreenCtrl							//
    //------------------------------------------------------//
    public override string getScreenCode() {
        // Also sent with the analytics call at the end of openRaw.
        return "page_user_add";
    }

    /// <summary>
    /// Builds a localization key by appending suffixes in a fixed order: editing a team gives
    /// "user_add_topbar_title_edit_team", while creating a single user leaves the base key
    /// unchanged.
    /// </summary>
    public override string getTopbarTitle() {
        string title = "user_add_topbar_title";
        if( __editMode ) title += "_edit";
        if( isTeam() ) title += "_team";
        return title;
    }

    /// <summary>
    /// Once __item is set, the user object decides. In edit mode that is the edited user, and after
    /// openRaw in create mode it is the new BSUser built from __isTeam. Before that, the param
    /// value is used.
    /// </summary>
    protected bool isTeam() {
        if( __item != null ) return ((BSUser)__item).isTeam();
        return __isTeam;
    }


    /// <summary>
    /// Every key is optional: a missing user or origin becomes null, a missing flag becomes false
    /// and a missing string becomes "". A present flag must hold a boxed bool for the cast to
    /// succeed.
    /// </summary>
    protected void initFromParams(Dictionary<string, object> _params) {
        BSUser userToEdit = _params.ContainsKey(PARAM_USER_EDIT) ? _params[PARAM_USER_EDIT] as BSUser : null;
        BSUserOrigin origin = _params.ContainsKey(PARAM_ORIGIN) ? _params[PARAM_ORIGIN] as BSUserOrigin : null;
        bool isGhost = _params.ContainsKey(PARAM_IS_GHOST) ? (bool)_params[PARAM_IS_GHOST] : false;
        bool isTeam = _params.ContainsKey(PARAM_IS_TEAM) ? (bool)_params[PARAM_IS_TEAM] : false;
        string teamSport = _params.ContainsKey(PARAM_TEAM_SPORT) ? _params[PARAM_TEAM_SPORT] as string : "";
        string teamAgeClass = _params.ContainsKey(PARAM_TEAM_AGECLASS) ? _params[PARAM_TEAM_AGECLASS] as string : "";
        string teamIdOrg = _params.ContainsKey(PARAM_TEAM_IDORG) ? _params[PARAM_TEAM_IDORG] as string : "";

        string page = _params.ContainsKey(PARAM_PAGE) ? _params[PARAM_PAGE] as string : "";

        // Applies only when editing. The roster size is set on the passed-in user before that
        // object becomes __item, and the value must be a boxed int.
        if(_params.ContainsKey("override_roster_size") && userToEdit != null) {
            int newMax = (int)_params["override_roster_size"];
            userToEdit.setTeamSize(newMax);
        }

        // Store as local data ;)
        updateParams(userToEdit, origin, isGhost, isTeam, teamSport, teamAgeClass, teamIdOrg, page);
    }

    /// <summary>
    /// Writes each field back under the same key initFromParams reads, so reading these params
    /// again restores the same state. In create mode __item is still null here, so PARAM_USER_EDIT
    /// is stored as null.
    /// </summary>
    protected void updateHistoryParams() {
        getUICtrl().updateCurrentScreenParamsValue(PARAM_USER_EDIT, __item as BSUser);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ORIGIN, __userOrigin);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_IS_GHOST, __isGhost);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_IS_TEAM, __isTeam);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_TEAM_SPORT, __teamSport);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_TEAM_AGECLASS, __teamAgeClass);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_TEAM_IDORG, __teamIdOrg);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_PAGE, __page);
    }

    protected void updateParams(BSUser _userToEdit, BSUserOrigin _origin, bool _isGhost, bool _isTeam, string _teamSport, string _teamAgeClass, string _teamIdOrg, string _page) {
        __item = _userToEdit;
        // Edit mode depends only on whether a user to edit was passed.
        __editMode = _userToEdit != null;        
        __userOrigin = _origin;
        __isGhost = _isGhost;
        __isTeam = _isTeam;
        __teamSport = _teamSport;
        __teamAgeClass = _teamAgeClass;
        __teamIdOrg = _teamIdOrg;
        __page = _page;

        // Runs last so the stored params reflect every field just assigned.
        updateHistoryParams();
    }

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {

        // Update view model (and save in user prefs to persist through crash)
        initFromParams(_params);

        // Init header
		initHeaders();

        // Show view
        getView().showScreen();

        // Populate view
        Dictionary<string, object> args = new Dictionary<string, object>();
        // Only create mode builds a new object; edit mode passes the existing user to the view
        // unchanged.
        if( !__editMode ) {
			string country = getApp().getDefaultCountry();
            string primaryColor = "";
            if( __isTeam) {
                // Teams reuse the last cached primary color. Single users get an empty color.
                primaryColor = getApp().cache_getFormInputValue("team_color_primary");
                // With no sport in the params, the last cached sport is used, and "team_ask_sport"
                // tells the view to let the admin choose it.
                if( ISString.IsEmpty( __teamSport )){
                    __teamSport = getApp().cache_getFormInputValue(PARAM_TEAM_SPORT);
                    args.Add("team_ask_sport", true);
                }
                // With no age class in the params, a code is built from the cached gender and age
                // bounds entered last time.
                if( ISString.IsEmpty( __teamAgeClass )){
					BSAgeClass.Gender gender = BSAgeClass.StringToGender(getApp().cache_getFormInputValue("team_ageclass_gender"));
                    int ageMin = ISString.ParseInt(getApp().cache_getFormInputValue("team_ageclass_age_min"));
                    int ageMax = ISString.ParseInt(getApp().cache_getFormInputValue("team_ageclass_age_max"));
                    __teamAgeClass = BSAgeClass.CreateCode( gender, ageMin, ageMax );
                }
                
            }

            // __teamIdOrg stays empty unless the params named an organizer.
            __item = new BSUser( __userOrigin, __isGhost, __isTeam, __teamSport, __teamAgeClass, country, __teamIdOrg, primaryColor);

            string userName = _params.ContainsKey(PARAM_USER_NAME) ? _params[PARAM_USER_NAME] as string : "";
            ((BSUser)__item).setName( userName );
        }
        // The second argument is true only in create mode.
        getView().initForObject(__item, !__editMode, "", false, __page, args);

        // Analytics: log that the screen has been opened
        getApp().onScreenOpened(getScreenCode(), "");
    }


    //------------------------------------------------------//
    // IMPLEMENTS BSAppScreenFormCtrl						//
    //------------------------------------------------------//
    protected override List<string> getFieldsToCache() {
        // Ask for specific fields to cache for future user or team add
        List<string> toCache = new List<string>();

        // These keys must match the ones openRaw reads back with cache_getFormInputValue; the
        // sport uses the same key as PARAM_TEAM_SPORT.
        toCache.Add(PARAM_TEAM_SPORT);
        toCache.Add("team_color_primary");
        toCache.Add("team_ageclass_gender");
        toCache.Add("team_ageclass_age_min");
        toCache.Add("team_ageclass_age_max");

        return toCache;
    }

    protected override void applyChanges(Dictionary<string, string> _values) {

        // The country is stored as the default, and openRaw reads it back for the next new user.
        if( _values.ContainsKey("country_code")) {
            // Cache for next time
            getApp().setDefaultCountry( _values["country_code"]);
        }

        if( !__editMode ) {
			// Add user
            getApp().admin_addUser(_values, (_error, _user) => {
                if(_error == BSApp.ERROR_NONE) {
                    // For a team with an organizer id, the exit waits until both image copies have
                    // finished.
                    if( !ISString.IsEmpty( __teamIdOrg )) {
                        // Team added by organizer: copy all client images
                        copyImagesFromOrg(__teamIdOrg, _user.getId(), () => {
                            exitAfterAdd(_user);
                        });
                    } else {
                        exitAfterAdd(_user);
                    }
                } else if( _error == BSApp.ERROR_EXISTS) {
                    // On a duplicate id, the generated id is cleared and the id field is marked,
                    // so the screen stays open for correction.
                    __item.setId(""); // Clear generated id for when the user edits the values manually
                    getView().setFieldError("id", "user_add_form_error_id_exists");
                } else {
                    // Any other error shows a popup and leaves the form open.
                    getUICtrl().popupInformation("user_add_popup_error_title", "user_add_popup_error_content");
                }
            });
        } else {
            // Edit user
            getApp().user_edit(__item.getId(), _values, (_error) => {
                if(_error == BSApp.ERROR_NONE) {
                    // Come back to where we were + reload
                    gotoPreviousScreen();
                } else {
                    // On an edit failure the screen goes back first and then shows the popup.
                    goBack();
                    getUICtrl().popupInformation("user_add_popup_error_title", "user_add_popup_error_content_edit");
                }
            });
        }
    }

    protected void exitAfterAdd(BSUser _user) {
        // Notify through destination screen params
        Dictionary<string, object> args = new Dictionary<string, object>();
        // Gives the previous screen the created BSUser under PARAM_USER_CREATED.
        args.Add( PARAM_USER_CREATED, _user );

        // go back to search screen
        gotoPreviousScreen("", args);
    }

    /// <summary>
    /// Copies the profile image and then the banner, one after the other, with the loading
    /// indicator covering both. Each branch of the two steps queues its callback, so a missing
    /// image or a failed upload is only logged, and the chain still reaches _callback.
    /// </summary>
    protected void copyImagesFromOrg(string _idOrg, string _idUser, System.Action _callback) {         
        startLoading();
        copyImagesFromOrg_profile(_idOrg, _idUser, () => {
            copyImagesFromOrg_banner(_idOrg, _idUser, () => {
                stopLoading();
                ISEventProcessor.QueueEvent(_callback);
            });
        });
    }

    protected void copyImagesFromOrg_profile(string _idOrg, string _idUser, System.Action _callback) {
        // The source is the organizer's profile image. For a user id "u1" the copy is uploaded to
        // "images/user/profile_u1.jpg".
        string profileURL = BSAppConfig.CreateS3ImageURL( _idOrg, BSImg.S3Image.profile, BSImg.S3Entity.organizer, false);
        BSAppUI.GetInstance().downloadSprite(profileURL, (_spriteProfile) => {
            if( _spriteProfile != null ) {
                // Copy image to new user
                string pathS3 = "images/" + BSImg.S3Entity.user.ToString() + "/" + BSImg.S3Image.profile.ToString() + "_" + _idUser + ".jpg";
                // The upload goes to the bucket returned by GetAWSS3BucketVideoURL.
                string bucketURL = BSAppConfig.GetAWSS3BucketVideoURL();
                ISAWS.Instance.s3_uploadObject(bucketURL, _spriteProfile.texture, pathS3, (_errorProfile) => {                            
                    // A nonzero code counts as a failure but is only logged; the callback is
                    // queued either way.
                    if(_errorProfile != 0) {
                        Debug.LogError("Upload image: error for profile: " + _errorProfile);
                    }
                    ISEventProcessor.QueueEvent(_callback);
                }, true);
            } else {
                Debug.LogError("No profile image found for: " + _idOrg);
                ISEventProcessor.QueueEvent(_callback);
            }
        });
    }

    protected void copyImagesFromOrg_banner(string _idOrg, string _idUser, System.Action _callback) {
        // Mirrors the profile step with the banner image: for user id "u1" the target is
        // "images/user/banner_u1.jpg".
        string bannerURL = BSAppConfig.CreateS3ImageURL( _idOrg, BSImg.S3Image.banner, BSImg.S3Entity.organizer, false);
        BSAppUI.GetInstance().downloadSprite(bannerURL, (_spriteBanner) => {
            if( _spriteBanner != null ) {
                // Copy image to new user
                string pathS3 = "images/" + BSImg.S3Entity.user.ToString() + "/" + BSImg.S3Image.banner.ToString() + "_" + _idUser + ".jpg";
                string bucketURL = BSAppConfig.GetAWSS3BucketVideoURL();
                ISAWS.Instance.s3_uploadObject(bucketURL, _spriteBanner.texture, pathS3, (_errorBanner) => {                            
                    if(_errorBanner != 0) {
                        Debug.LogError("Upload image: error for banner: " + _errorBanner);
                    }
                    ISEventProcessor.QueueEvent(_callback);
                }, true);
            } else {
                Debug.LogError("No banner image found for: " + _idOrg);
                ISEventProcessor.QueueEvent(_callback);
            }
        });
    }
}
