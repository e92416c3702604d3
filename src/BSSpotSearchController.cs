/*
 * Spot search page: runs a spot search on the text typed in the view, lists the results and hands
 * a clicked spot either to a callback function or to another screen. The caller gives the
 * callback, the target screen code and an optional title as screen params, and these are written
 * back into the current screen's params.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ISToolkit;

public class BSSpotSearchController : BSAppScreenPageListCtrl
{
    public const string PARAM_TITLE = "title";
    public const string PARAM_CALLBACK = "callback";
    public const string PARAM_CALLBACK_FUNC = "callback_func";

    /// <summary>
    /// When set, a clicked spot goes here instead of opening __callbackScreen.
    /// </summary>
    protected System.Action<ISSurfAtlasSpot> __callback;
    protected string __topBarTitle = "";
    protected string __callbackScreen = "";

	public BSSpotSearchController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
    {
    }

    protected BSSpotSearchView getView()
	{
		return __view as BSSpotSearchView;
    }

    public override string getScreenCode()
    {
        return "page_spot_search";
    }

    public override string getTopbarTitle()
    {
		// An empty title falls back to the base title.
		if (!string.IsNullOrEmpty(__topBarTitle))
		{
			return __topBarTitle;
		}
        return base.getTopbarTitle();
    }

    protected void initFromParams(Dictionary<string, object> _params)
    {
		// Missing keys give a null callback, an empty screen code and an empty title.
		System.Action<ISSurfAtlasSpot> callbackFunc = _params.ContainsKey(PARAM_CALLBACK_FUNC) ? _params[PARAM_CALLBACK_FUNC] as System.Action<ISSurfAtlasSpot> : null;
        string callback = _params.ContainsKey(PARAM_CALLBACK) ? _params[PARAM_CALLBACK] as string : "";
        string title = _params.ContainsKey(PARAM_TITLE) ? _params[PARAM_TITLE] as string : "";

        updateParams(callbackFunc, callback, title);
    }

    protected void updateHistoryParams()
    {
		getUICtrl().updateCurrentScreenParamsValue(PARAM_CALLBACK_FUNC, __callback);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_CALLBACK, __callbackScreen);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_TITLE, __topBarTitle);
    }

    protected void updateParams(System.Action<ISSurfAtlasSpot> _callbackFunc, string _callback, string _title)
    {
        __callback = _callbackFunc;
		__callbackScreen = _callback;
        __topBarTitle = _title;

        updateHistoryParams();
    }

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        initFromParams(_params);

		initHeaders("");

		getView().open();

		__app.onScreenOpened(getScreenCode(), "");

		reloadContent(_fromReload);
    }

	protected override void reloadContentRaw(bool _manualReload = false)
	{
        string val = getView().getSearchValue();
        // Empty search text gives an empty result list without calling spot_search.
        if (!string.IsNullOrEmpty(val))
        {
            getApp().spot_search(val, reloadContent_back<ISSurfAtlasSpot>);
        }
        else
        {
            reloadContent_back(new List<ISSurfAtlasSpot>());
        }
	}

	public void onItemClicked(BSSpot _item)
	{
		// With no callback, the screen named by __callbackScreen opens with the spot under "spot".
		if (__callback != null)
		{
			__callback(_item.getSpot());
		}
        else
        {
            Dictionary<string, object> dicParams = new Dictionary<string, object>();
            dicParams.Add("spot", _item.getSpot());
            getUICtrl().showScreen(__callbackScreen, dicParams, true);
        }
    }
}
