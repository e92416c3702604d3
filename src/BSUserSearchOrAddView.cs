/*
 * Implements the view for the user search-or-add screen. It shows the header title, the cart,
 * confirm and back buttons according to the controller's status, and debounces typing in the
 * search field before passing the text to the controller.
 */
using UnityEngine;


public class BSUserSearchOrAddView : BSAppScreenPageListView
{
    public ISInputText  m_searchInput;
    public BSText       m_headerTitle;
    public BSTextButton m_btnCart;
    public BSTextButton m_btnConfirm;
    public BSTextButton m_btnBack;
    
    protected override string getPrefabName()
    {
        return "list_item_user";
    }

    protected BSUserSearchOrAddController getCtrl()
    {
        return __ctrl as BSUserSearchOrAddController;
    }

    /// <summary>
    /// The cart button appears only in multi mode with a non-empty cart and shows its size. Confirm
    /// appears only in review with at least one item, and back only in review.
    /// </summary>
    public void setHeaderStatus(string _status, int _size, bool _isMulti)
    {
        if(m_headerTitle != null)
        {
            m_headerTitle.setText("user_search_header_title_" + _status);
        }

        if (m_btnCart != null)
        {
            if (_isMulti && _size > 0)
            {
                string btnCartLabel = ISLocalization.LocalizeAndReplace("user_search_btn_cart", _size);
                m_btnCart.setText(btnCartLabel, false);
                m_btnCart.gameObject.SetActive(true);
            }
            else
            {
                m_btnCart.gameObject.SetActive(false);
            }
        }

        if(m_btnConfirm != null)
        {
            m_btnConfirm.gameObject.SetActive((_status == BSUserSearchOrAddController.STATUS_REVIEW) && _size > 0);
        }

        if (m_btnBack != null)
        {
            m_btnBack.gameObject.SetActive((_status == BSUserSearchOrAddController.STATUS_REVIEW));
        }
    }

    /// <summary>
    /// The flag is lowered around the programmatic set, so a change event raised by it does not
    /// start a new search.
    /// </summary>
    public void setSearchValue(string _value)
    {
        __manualSearch = false;
        if(m_searchInput != null)
        {
            m_searchInput.setValue(_value);
        }
        __manualSearch = true;
    }
    protected bool __manualSearch = true;
    /// <summary>
    /// Each keystroke cancels this component's pending invokes and schedules a search 0.5 s later,
    /// so only the last edit in a burst searches. The method name string must match
    /// `startSearching`.
    /// </summary>
    public void onSearchInputChanged()
    {
        if (!__manualSearch)
        {
            return;
        }

        // delay the search not to hapen too early
        CancelInvoke();
        Invoke("startSearching", BSUserSearchOrAddController.SEARCH_DELAY);
    }

    protected void startSearching()
    {
        string v = (m_searchInput != null) ? m_searchInput.getValue() : "";

        // either too short or good size
        if (v.Length == 0 || v.Length >= BSUserSearchOrAddController.SEARCH_MIN_LENGTH)
        {
            getCtrl().startSearching(v);
        }
    }

    public void onBtnCart()
    {
        getCtrl().onBtnCart();
    }

    public void onBtnConfirm()
    {
        getCtrl().onBtnConfirm();
    }

    public void onBtnBack()
    {
        getCtrl().onBtnBack();
    }

}
