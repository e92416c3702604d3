/*
 * Runs the form screen that creates an event or a tour. On open, a non-tour screen with import
 * rights asks whether to import an existing event. Importing fills the form from a chosen event
 * and collects its divisions' sport codes. Otherwise initDefault builds a fresh BSTour or BSEvent.
 * On save, a single-game event builds one division from the form and sends it with the event.
 * After success, the organization's profile and banner images are copied to the new event or tour.
 * The screen then opens either the event admin page or the multi-division page with the collected
 * codes.
 */
using System.Collections.Generic;
using UnityEngine;

public class BSEventAddController : BSAdminAppScreenPageFormCtrl
{
    public const string PARAM_TOUR = "tour";
    public const string PARAM_IS_TEST = "is_test";

    protected bool __tour;
    protected bool __isTest;
    protected BSOrganizationTplDivision __singleGameDivision;
    protected List<string> __divisionTplToCreate = new List<string>();

    // ----------------------------------------------------------------------------

    public BSEventAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
    {
    }
    public override string getScreenCode()
    {
        return "page_event_add";
    }
    public override string getTopbarTitle()
    {
        // Tours and events use different title keys.
        if (!__tour) return "event_add_topbar_title";
        return "event_add_topbar_title_tour";
    }

    // ----------------------------------------------------------------------------

    protected void initFromParams(Dictionary<string, object> _params)
    {
        // A missing flag means false. A present value is cast directly to bool.
        bool tour = (_params.ContainsKey(PARAM_TOUR) ? (bool)_params[PARAM_TOUR] : false);
        bool isTest = (_params.ContainsKey(PARAM_IS_TEST) ? (bool)_params[PARAM_IS_TEST] : false);

        updateParams(tour, isTest);
    }

    protected void updateHistoryParams()
    {
        getUICtrl().updateCurrentScreenParamsValue(PARAM_TOUR, __tour);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_IS_TEST, __isTest);
    }

    protected void updateParams(bool _tour, bool _isTest)
    {
        __tour = _tour;
        __isTest = _isTest;

        updateHistoryParams();
    }

    // ----------------------------------------------------------------------------

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        initFromParams(_params);
        initHeaders();

        getView().showScreen();

        __app.onScreenOpened(getScreenCode());


        // Reset on every open, so division codes and the single-game division from an earlier open
        // are not carried over.
        __divisionTplToCreate.Clear();
        __singleGameDivision = null;

        //
        // Import preferential si on est dans un organisateur
        //
        if (!__tour)
        {
            // Only non-tour screens with the import right are offered an import. All other cases
            // go straight to the default form.
            if (BSAdminApp.CanPerformAction(BSAdminApp.CustoAction.ImportEvent))
            {
                // limit import to organizers
                string idRootOrg = getApp().getRootIdOrganization();
                // The question text key ends with the root organization id, so each root
                // organization has its own wording.
                getUICtrl().popupQuestion("event_add_popup_import_title", "event_add_popup_import_content_" + idRootOrg, (_ok) =>
                {
                    if (_ok)
                    {
                        importEvent();
                    }
                    else
                    {
                        initDefault();
                    }
                });
            }
            else
            {
                initDefault();
            }
        }
        else
        {
            initDefault();
        }
    }

    protected bool canImportEvents(string _idRootOrg)
    {
        if (_idRootOrg == "ffs") return true;

        return false;
    }

    protected void importEvent()
    {
        // Loads the events that can be imported for the selected organization.
        getApp().events_getListToImport(getUICtrl().getSelectedOrganization(), (_events) =>
        {
            if (_events.Count > 0)
            {
                // Display list to select event
                Dictionary<string, string> valuesMap = new Dictionary<string, string>();
                // Dropdown keys are list indices as strings, for example "0", "1", "2" for three
                // events. The chosen key then parses back to a list index.
                for (int i = 0; i < _events.Count; i++)
                {
                    valuesMap.Add("" + i, _events[i].getName());
                }

                getUICtrl().popupInputDropDown("event_add_popup_import_title", "event_add_popup_import_selection_label", valuesMap, "", (_ok, _eventIndex) =>
                {
                    if (_ok)
                    {
                        // Init values
                        __item = _events[ISString.ParseInt(_eventIndex)];

                        // The sport code of every imported division with a non-empty code is kept
                        // for __divisionTplToCreate. That list is later passed to the
                        // multi-division page.
                        List<BSEventDivision> divisions = (__item as BSEvent).getDivisions();
                        for (int i = 0; i < divisions.Count; i++)
                        {
                            string codeSport = divisions[i].getDivisionSportCode();
                            if (!ISString.IsEmpty(codeSport))
                            {
                                __divisionTplToCreate.Add(codeSport);
                            }
                        }
                        

                        Dictionary<string, object> extraParams = new Dictionary<string, object>();
                        // The same flag that initDefault sets for light organizations is passed
                        // when reinitialising the form with the imported event.
                        extraParams.Add("event_dont_ask_type", true);

                        // Reinit view with new item
                        getView().initForObject(__item, true, extraParams);
                    }
                    else
                    {
                        // Go back
                        getUICtrl().gotoPreviousScreen("");
                    }
                }, false, false);
            }
            else
            {
                // With nothing to import, the user is told so, then gets the default form.
                getUICtrl().popupInformation("event_add_popup_import_title", "event_add_popup_import_no_event_found", () =>
                {
                    initDefault();
                });
            }
        });
    }

    protected void initDefault()
    {
        Dictionary<string, object> extraParams = new Dictionary<string, object>();

        string idOrganization = getUICtrl().getSelectedOrganization();
        if (__tour)
        {
            // A tour gets no event type and no extra params.
            __item = new BSTour(idOrganization, __isTest);
        }
        else
        {
            int defaultType = BSEvent.TYPE_NORMAL;
            // Light organizations get the single-game type with no type question; other
            // organizations get the normal type.
            if (getApp().currentOrganizationIsLight())
            {
                defaultType = BSEvent.TYPE_SINGLE_GAME;
                extraParams.Add("event_dont_ask_type", true);
            }

            // Init item
            __item = new BSEvent(idOrganization, __isTest, defaultType);
        }

        // Builds the form for the new item, passing the extra params collected above.
        getView().initForObject(__item, true, extraParams);
    }

    override protected List<string> getFieldsToCache()
    {
        List<string> fields = new List<string>();

        // These are the four single-game division fields that applyChanges reads from
        // getFormValues.
        fields.Add("division_id_sport");
        fields.Add("division_ageclass_gender");
        fields.Add("division_ageclass_age_min");
        fields.Add("division_ageclass_age_max");

        return fields;
    }

    protected override void applyChanges(Dictionary<string, string> _values)
    {
        // The division fields are read from the view's form values, not from _values.
        Dictionary<string, string> formValues = getView().getFormValues();
        BSEventDivision divisionToCreate = null;
        if (formValues.ContainsKey("event_type"))
        {
            // A single game builds one division from the form and sends it with the event, so the
            // template list screen is skipped later.
            if (formValues["event_type"] == BSEvent.TYPE_SINGLE_GAME.ToString())
            {
                // The single-game division reuses the event id as its own id.
                string idDivision = _values["id"];

                // Compute division info
                BSApp.Sport selSport = BSApp.StringToSport(formValues["division_id_sport"]);
                BSAgeClass.Gender selGender = BSAgeClass.StringToGender(formValues["division_ageclass_gender"]);
                int ageMin = ISString.ParseInt(formValues["division_ageclass_age_min"]);
                int ageMax = ISString.ParseInt(formValues["division_ageclass_age_max"]);

                divisionToCreate = new BSEventDivision(idDivision, selSport, selGender, ageMin, ageMax, true);
            }
        }

        // divisionToCreate stays null unless the form has event type single game.
        getApp().admin_addEvent(_values, (_error) =>
        {
            if (_error == BSApp.ERROR_NONE)
            {
                string eventId = _values["id"];

                // The images are copied before any navigation, and the chosen page opens only
                // after both copies finish.
                copyImagesFromOrg(eventId, __tour, () =>
                {
                    if (!__tour)
                    {
                        getUICtrl().setSelectedEvent(eventId);

                        // A single-game event has its division already, so it goes to the admin
                        // page. Other events reload their info and open the multi-division page.
                        if (divisionToCreate != null)
                        {
                            getUICtrl().showPage_event_admin(true, eventId, false);
                        }
                        else
                        {
                            getUICtrl().startLoading();
                            getApp().event_getInfo(getUICtrl().getSelectedEvent(), true, true, (_event) =>
                            {
                                getUICtrl().stopLoading();
                                getUICtrl().showPage_division_addMulti(_event, __divisionTplToCreate);
                            });
                        }
                    }
                    else
                    {
                        // A tour always goes to the multi-division page after its info is
                        // reloaded.
                        getUICtrl().setSelectedTour(eventId);
                        getUICtrl().startLoading();
                        getApp().tour_getInfo(getUICtrl().getSelectedTourId(), (_tour) =>
                        {
                            getUICtrl().stopLoading();
                            getUICtrl().showPage_division_addMulti(_tour, __divisionTplToCreate);
                        });
                    }
                });
            }
            else if (_error == BSApp.ERROR_EXISTS) // Duplicate error
            {
                // Clearing the id lets the user enter another one after the duplicate error.
                __item.setId(""); // Reset ID so user can override it

                getUICtrl().popupInformation("event_add_popup_error_title", "common_form_error_id_exists");
            }
            else
            {
                getUICtrl().popupInformation("event_add_popup_error_title", "event_add_popup_error_content");
            }
        }, __tour, divisionToCreate);
    }

    protected void copyImagesFromOrg(string _idEvent, bool _isTour, System.Action _callback)
    {
        // The profile copy runs first and the banner copy second, under one loading indicator. The
        // final callback is queued after both.
        startLoading();
        copyImagesFromOrg_profile(_idEvent, _isTour, () =>
        {
            copyImagesFromOrg_banner(_idEvent, _isTour, () =>
            {
                stopLoading();
                ISEventProcessor.QueueEvent(_callback);
            });
        });
    }

    protected void copyImagesFromOrg_profile(string _idEvent, bool _isTour, System.Action _callback)
    {
        // Download idOrg profile image
        string idOrganization = getUICtrl().getSelectedOrganization();
        // Builds the URL of the selected organization's profile image.
        string urlProfileImage = BSAppConfig.CreateS3ImageURL(idOrganization, BSImg.S3Image.profile, BSImg.S3Entity.organizer, false, -1, true);
        BSAppUI.GetInstance().downloadSprite(urlProfileImage, (_spriteProfile) =>
        {
            // A missing image is logged and the callback still runs, so event creation never waits
            // on a failed copy.
            if (_spriteProfile != null)
            {
                // Upload to event part
                BSImg.S3Entity entity = ((!_isTour) ? BSImg.S3Entity.events : BSImg.S3Entity.tours);
                // The destination path has the form images/<entity>/<image>_<id>.jpg, with the
                // entity chosen by the tour flag.
                string profileDstPath = "images/" + entity.ToString() + "/" + BSImg.S3Image.profile.ToString() + "_" + _idEvent + ".jpg";
                string bucketVideoUrl = BSAppConfig.GetAWSS3BucketVideoURL();
                ISAWS.Instance.s3_uploadObject(bucketVideoUrl, _spriteProfile.texture, profileDstPath, (_errorProfile) =>
                {
                    // A failed upload is logged only, and the callback below runs either way.
                    if (_errorProfile != 0)
                    {
                        Debug.LogError("Upload image: error for profile: " + _errorProfile);
                    }

                    ISEventProcessor.QueueEvent(_callback);
                }, true);
            }
            else
            {
                Debug.LogError("No profile image found for: " + getUICtrl().getSelectedOrganization());
                ISEventProcessor.QueueEvent(_callback);
            }
        });
    }

    protected void copyImagesFromOrg_banner(string _idEvent, bool _isTour, System.Action _callback)
    {
        // Download idOrg banner image
        string idOrganization = getUICtrl().getSelectedOrganization();
        string urlBannerImage = BSAppConfig.CreateS3ImageURL(idOrganization, BSImg.S3Image.banner, BSImg.S3Entity.organizer, false, -1, true);
        BSAppUI.GetInstance().downloadSprite(urlBannerImage, (_spriteBanner) =>
        {
            if (_spriteBanner != null)
            {
                Texture2D texBanner = null;
                if (!_isTour)
                {
                    // Resize image to cover default banner size
                    texBanner = ISUnityImageProcessor.CreateFromImage(_spriteBanner.texture, 1920, 1132, ISUnityUtils.ColorFromRGB(7, 26, 35));
                }
                else
                {
                    texBanner = _spriteBanner.texture;
                }

                // Upload to event part
                BSImg.S3Entity entity = ((!_isTour) ? BSImg.S3Entity.events : BSImg.S3Entity.tours);
                string bannerDstPath = "images/" + entity.ToString() + "/" + BSImg.S3Image.banner.ToString() + "_" + _idEvent + ".jpg";
                string bucketVideoUrl = BSAppConfig.GetAWSS3BucketVideoURL();
                ISAWS.Instance.s3_uploadObject(bucketVideoUrl, texBanner, bannerDstPath, (_errorBanner) =>
                {
                    if (_errorBanner != 0)
                    {
                        Debug.LogError("Upload image: error for banner: " + _errorBanner);
                    }
                    ISEventProcessor.QueueEvent(_callback);
                }, true);
            }
            else
            {
                // Same as the profile copy: a missing banner is logged and the chain continues.
                Debug.LogError("No banner image found for: " + getUICtrl().getSelectedOrganization());
                ISEventProcessor.QueueEvent(_callback);
            }
        });
    }
}
