/*
 * Seeding screen view: fills the type and order dropdowns, rebuilds the heat list from the
 * controller's heats, and passes dropdown, toggle, seed and save events on to the controller.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BSEventActionEditSeedingView : BSAppScreenPageListView
{
	public BSTextButton m_save;
	public ISDropdown m_type;
	public ISDropdown m_order;
	public ISInputToggle m_swap;
	public ISUIVerticalLayout m_listHeats;

	/// <summary>
	/// Set while initSettings assigns control values, so change events raised by those assignments
	/// are ignored instead of calling the controller's settingsChanged, whose refresh calls
	/// initSettings again.
	/// </summary>
	protected bool __settingsChanging = false;

	protected BSEventActionEditSeedingController getCtrl()
	{
		return __ctrl as BSEventActionEditSeedingController;
	}

	public void initLists(Dictionary<string, string> _types, Dictionary<string, string> _orders)
	{
		m_type.initOptions(_types);
		m_order.initOptions(_orders);
	}

    public void onBtnSave()
	{
		getCtrl().onBtnSave();
	}

	public void setHeats(List<BSEventMgtActionHeat> _heats)
	{
		// The scroll position is read before the list is emptied and restored after the heats are
		// re-added, so a refresh keeps the user's place.
		float scroll = getScrollPosition();
		m_listHeats.emptyLayout();
		__items.Clear();
		addItems(_heats, "list_item_seeding_heat", m_listHeats);
		for(int i = 0; i < __items.Count; i++)
		{
			(__items[i] as BSListItem_seedingHeat).setCallback(onSeedClicked);
		}
		setScrollPosition(scroll);
	}

	public void onSeedClicked(BSEventMgtActionSeed _seed)
	{
		getCtrl().onSeedClicked(_seed);
	}

	public void setSaveActive(bool _active)
	{
		m_save.setEnabled(true);
	}

	public void initSettings(string _type, string _order, bool _swap, bool _orderActivated = true, bool _swapActivated = true)
	{
		__settingsChanging = true;
		m_type.setValue(_type);
		m_order.setValue(_order);
		m_swap.setValue(_swap);

		m_order.interactable = _orderActivated;
		m_swap.interactable = _swapActivated;
		__settingsChanging = false;
	}

	protected void settingsChanged()
	{
		if(!__settingsChanging)
		{
			getCtrl().settingsChanged(m_type.getValue(), m_order.getValue(), m_swap.isOn);
		}
	}

	public void onDropdownChanged(int _value)
	{
		settingsChanged();
	}

	public void onToggleChanged(bool _value)
	{
		settingsChanged();
	}
}
