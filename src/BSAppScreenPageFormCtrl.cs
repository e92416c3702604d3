/*
 * An abstract form page controller that reads values from its form view, caches chosen fields
 * through the app, pushes the values into an optional bound object, and hands the result to the
 * subclass's applyChanges. Subclasses pick the cached fields by overriding getFieldsToCache, and
 * the same list fills in missing values when an object is loaded. Going back first steps through
 * earlier form fields before leaving the screen.
 */
using System.Collections.Generic;


public abstract class BSAppScreenPageFormCtrl : BSAppScreenPageCtrl
{

    /// <summary>
    /// Bound object; when null, onSubmit passes the raw form values straight to applyChanges.
    /// </summary>
    protected BSObject __item;


    // Protected
    // --------------------------------------------------------------- //
    protected abstract void applyChanges( Dictionary<string,string> _values );


    // Public
    // --------------------------------------------------------------- //
    public BSAppScreenPageFormCtrl( BSApp _app, BSAppUI _uiCtrl ) : base( _app, _uiCtrl ) {}


    // Data
    // --------------------------------------------------------------- //
    protected BSAppScreenPageFormView getView()
    {
        // Null when the current view is not a BSAppScreenPageFormView.
        return __view as BSAppScreenPageFormView;
    }
    public virtual List<BSDataFieldDescriptor> getFieldsForObject( BSObject _object, bool _isNew = false, string _page = "", Dictionary<string,object> _moreData = null )
    {
        return getApp().getFieldsForObject( _object, _isNew, _page, _moreData );
    }
    public virtual Dictionary<string,string> getValuesForObject( BSObject _object )
    {
        if (_object == null) {
            return new Dictionary<string, string>();
        }

        Dictionary<string,string> data = _object.getValues();
        List<string> fieldsToCache = getFieldsToCache();

        for (int i = 0; i < fieldsToCache.Count; ++i) {
            // Object values win; cached entries only fill keys the object lacks.
            if (!data.ContainsKey(fieldsToCache[i])) {
                data.Add(fieldsToCache[i], getApp().cache_getFormInputValue(fieldsToCache[i]));
            }
        }

        return data;
    }
    public virtual void onSubmit()
    {
        Dictionary<string,string> data = getView().getFormValues();

        // Caches the raw form input before the bound object can change it.
        saveToCache( data );

        if (__item != null) {
            __item.setValues( data );
            // Re-reads from the object so applyChanges sees its values after setValues, not only
            // the submitted ones.
            data = __item.getValues();
        }

        applyChanges( data );
    }

    public override bool goBack()
    {
        if (getView().canGoToPreviousField()) {
            getView().inputPreviousField();
            // Returning false signals the back press was handled inside the form.
            return false;
        }
        
        return true;
    }
    public override bool hasInternalHistory()
    {
        return getView().canGoToPreviousField();
    }

    protected void gotoPreviousScreen( string _idFromCallback = "", Dictionary<string,object> _overrideParams = null )
    {
        // Marks the form finished before the UI controller navigates away.
        getView().setFormIsOver( true );
        getUICtrl().gotoPreviousScreen( _idFromCallback, _overrideParams );
    }


    // Local data cache
    // ------------------------------ //
    protected void saveToCache( Dictionary<string,string> _formValues )
    {
        List<string> toCheck = getFieldsToCache();

        for (int i = 0; i < toCheck.Count; ++i) {
            string field = toCheck[i];
            // Fields missing from the submission are not written to the cache.
            if (_formValues.ContainsKey(field)) {
                getApp().cache_setFormInputValue( field, _formValues[field] );
            }
        }
    }
    protected virtual List<string> getFieldsToCache()
    {
        // Empty by default, so nothing is cached or pre-filled unless a subclass overrides this.
        return new List<string>();
    }

}
