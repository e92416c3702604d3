/*
 * Lets the user choose how a round's participants are seeded into heats and rearrange seeds by
 * hand. The round's saved seeding type, custom layout, order and swap flag are copied into working
 * fields. Each settings change or seed swap updates those fields and calls refreshSeeding, which
 * rebuilds the layout and fills every heat slot. Nothing is written to the round until saveRaw, on
 * save or on a confirmed close; hasChanged compares the working fields to the round's stored
 * values.
 */
using System.Collections.Generic;
using UnityEngine;

public class BSEventActionEditSeedingController : BSAdminAppScreenPageListCtrl
{
	public const string PARAM_ACTION = "action";
	public const string PARAM_LINK_EDIT = "links";
	
	protected BSEventMgtAction_round __item = null;
	protected List<BSEventMgtActionSeed> __seeds = new List<BSEventMgtActionSeed>();
	protected List<BSEventMgtActionHeat> __heats = new List<BSEventMgtActionHeat>();
	protected BSEventMgtAction_round.SeedingType __seedingType = BSEventMgtAction_round.SeedingType.classic;
	/// <summary>
	/// Serialized list of zero-based seed indices; settingsChanged clears it for every type other
	/// than custom and custom_full.
	/// </summary>
	protected string __seedingCustom = "";
	protected BSEventMgtAction_round.SeedingOrder __seedingOrder = BSEventMgtAction_round.SeedingOrder.lowest_to_highest;
	protected bool __seedingSwapSeed = false;
	/// <summary>
	/// First seed clicked, waiting for a second click to swap; cleared on every refresh.
	/// </summary>
	protected BSEventMgtActionSeed __selectedSeed = null;
	protected bool __linkEditMode = false;


	public BSEventActionEditSeedingController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
	{

	}

	public override string getScreenCode()
	{
		return "page_eventaction_editseeding";
	}

	protected BSEventActionEditSeedingView getView()
	{
		return __view as BSEventActionEditSeedingView;
	}

	protected void initFromParams(Dictionary<string, object> _params)
	{
		BSEventMgtAction_round action = _params.ContainsKey(PARAM_ACTION) ? _params[PARAM_ACTION] as BSEventMgtAction_round : null;
		bool linkEdit = _params.ContainsKey(PARAM_LINK_EDIT) ? (bool)_params[PARAM_LINK_EDIT] : false;
		updateParams(action, linkEdit);
	}

	protected void updateHistoryParams()
	{
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ACTION, __item);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_LINK_EDIT, __linkEditMode);
	}

	protected void updateParams(BSEventMgtAction_round _action, bool _linkEdit)
	{
		__item = _action;
		__linkEditMode = _linkEdit;
		updateHistoryParams();
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
	{
		initFromParams(_params);
		initHeaders("");
		getView().showScreen();
		__app.onScreenOpened(getScreenCode());
		initAll();
	}

	/// <summary>
	/// The working copies are set before the lists and heats are built, since refreshSeeding and
	/// hasChanged read them.
	/// </summary>
	protected void initAll()
	{
		__seedingType = __item.getSeedingType();
		__seedingCustom = __item.getSeedingCustom();
		__seedingOrder = __item.getSeedingOrderValue();
		__seedingSwapSeed = __item.getSeedingSwap();

		getUICtrl().setTopBarTitle(__item.getInternalName());

		getView().initLists(BSEventMgtAction_round.GetOptionsForSeedingType(), BSEventMgtAction_round.GetOptionsForSeedingOrder());
		loadSeedsAndHeats();
	}

	protected void loadSeedsAndHeats()
	{
		__seeds = __item.getSeeds();
		// Rounds from a template keep these placeholder jerseys; other rounds take their
		// division's colors for the per-heat participant count.
		string[] jerseys = ISUtils.CreateArray(__item.getNbParticipantsPerHeat());
		if(!__item.isFromTemplate())
		{
			jerseys = getApp().getDivision(__item.getEventId()).getJerseyColors(__item.getNbParticipantsPerHeat());
		}
		__heats = __item.getHeats(jerseys);
		refreshSeeding();
	}

	protected void refreshSeeding()
	{
		__selectedSeed = null;
		
		// custom_full disables the order and swap controls; only custom_full and custom make seeds
		// selectable below.
		bool enabled = __seedingType != BSEventMgtAction_round.SeedingType.custom_full;
		bool enabledOrder = enabled;
		bool enabledSwap = enabled;
		getView().initSettings(__seedingType.ToString(), __seedingOrder.ToString(), __seedingSwapSeed, enabledOrder, enabledSwap);
		getView().setSaveActive(hasChanged());

		int[] layout = __item.buildSeeding(__seedingType, __seedingCustom, __seedingOrder, __seedingSwapSeed);
		int scoreRef = Mathf.RoundToInt(ISUtils.CalculateSumToNumber(layout.Length) / __item.getNbHeats());
		int nb = __item.getNbParticipantsPerHeat();
		int count = 0;
		for(int h = 0; h < __heats.Count; h++)
		{
			for(int p = 0; p < nb; p++)
			{
				// layout must hold at least heats × participants-per-heat entries or this index
				// fails.
				int seed = layout[count];
				bool isValid = seed < __heats.Count;
				BSEventMgtActionSeed seedObj = null;
				if(seed < __seeds.Count)
				{
					seedObj = __seeds[seed];
				}
				if(seedObj != null)
				{
					
					// Every seed can be picked in custom_full; in custom only seeds whose index is
					// below the heat count can, and in any other type none can.
					bool canSelect = false;
					if(__seedingType == BSEventMgtAction_round.SeedingType.custom_full)
					{
						canSelect = true;
					}
					else if(__seedingType == BSEventMgtAction_round.SeedingType.custom)
					{
						if(isValid)
						{
							canSelect = true;
						}
					}
					seedObj.setCanSelect(canSelect);
				}
				__heats[h].setSeedAt(p, seedObj);
				count++;
			}
			// The heat score is compared with scoreRef: above gives status 1, below -1, equal 0,
			// and a negative score leaves the status unchanged.
			int score = __heats[h].getScore();
			if(score >= 0)
			{
				int status = 0;
				if(score > scoreRef)
				{
					status = 1;
				}
				else if(score < scoreRef)
				{
					status = -1;
				}
				__heats[h].setScoreStatus(status);
			}
		}

		getView().setHeats(__heats);
	}

	protected bool hasChanged()
	{
		if(__item == null)
			return false;

		if(__seedingType != __item.getSeedingType())
			return true;

		if(__seedingCustom != __item.getSeedingCustom())
			return true;

		if(__seedingOrder != __item.getSeedingOrderValue())
			return true;

		if(__seedingSwapSeed != __item.getSeedingSwap())
			return true;

		return false;
	}

	/// <summary>
	/// Reads heats in order and stores each positive seed minus one, so two heats holding seeds
	/// (1,4) and (2,3) give [0,3,1,2]; slots with seed 0 or less are skipped, and entries past the
	/// seed count are logged and dropped.
	/// </summary>
	protected string getSeedingCustomFull()
	{
		int[] toSave = new int[__seeds.Count];
		int count = 0;
		int nb = __item.getNbParticipantsPerHeat();
		for(int he = 0; he < __heats.Count; he++)
		{
			for(int k = 0; k < nb; k++)
			{
				int seed = __heats[he].getSeedAt(k);
				if(seed > 0)
				{
					if(count < toSave.Length)
					{
						toSave[count++] = seed - 1;
					}
					else
					{
						Debug.LogError("Trying to set seed at: " + count + ", index out of range!");
					}
				}
			}
		}
		return ISString.Serialize(toSave);
	}

	/// <summary>
	/// Stores each heat's lowest seed minus one, one entry per heat, so heats led by seeds 1 and 2
	/// give [0,1]; a heat whose lowest seed is not positive is skipped and leaves a 0 at the end.
	/// </summary>
	protected string getSeedingCustom()
	{
		int[] toSave = new int[__heats.Count];
		int count = 0;
		for(int he = 0; he < __heats.Count; he++)
		{
			int seed = __heats[he].getLowestSeed();
			if(seed > 0)
			{
				if(count < toSave.Length)
				{
					toSave[count++] = seed - 1;
				}
				else
				{
					Debug.LogError("Trying to set seed at: " + count + ", index out of range!");
				}
			}
		}
		return ISString.Serialize(toSave);
	}

	public void settingsChanged(string _type, string _order, bool _swap)
	{
		BSEventMgtAction_round.SeedingType oldType = __seedingType;
		__seedingType = BSEventMgtAction_round.StringToSeedingType(_type);
		__seedingOrder = BSEventMgtAction_round.StringToSeedingOrder(_order);
		__seedingSwapSeed = _swap;

		// custom_full captures the current arrangement slot by slot; custom starts from the type's
		// default layout when coming from custom_full or sequence, and otherwise from each heat's
		// lowest seed; any other type clears the custom layout.
		if(__seedingType == BSEventMgtAction_round.SeedingType.custom_full)
		{
			__seedingCustom = getSeedingCustomFull();
		}
		else if(__seedingType == BSEventMgtAction_round.SeedingType.custom)
		{
			if(oldType == BSEventMgtAction_round.SeedingType.custom_full || oldType == BSEventMgtAction_round.SeedingType.sequence)
			{
				__seedingCustom = ISString.Serialize(BSEventMgtAction_round.GetSeedingForType(__seedingType, __heats.Count));
			}
			else
			{
				__seedingCustom = getSeedingCustom();
			}
		}
		else
		{
			__seedingCustom = "";
		}
		refreshSeeding();
	}

	/// <summary>
	/// The first click selects, a second click on the same seed deselects, and a click on another
	/// seed swaps the two in the custom layout.
	/// </summary>
	public void onSeedClicked(BSEventMgtActionSeed _seed)
	{
		if(__selectedSeed == null)
		{
			__selectedSeed = _seed;
		}
		else if(__selectedSeed == _seed)
		{
			__selectedSeed = null;
		}
		else
		{
			List<int> toSave = ISString.DeserializeListToInt(__seedingCustom);
			int seed1 = __selectedSeed.getSeed() - 1;
			int seed2 = _seed.getSeed() - 1;
			int nb = 0;
			// Swaps the two zero-based indices wherever they appear and stops after two changes:
			// with layout [2,0,1], seeds 1 and 3 (indices 0 and 2) give [0,2,1].
			for(int k = 0; k < toSave.Count; k++)
			{
				if(toSave[k] == seed1)
				{
					toSave[k] = seed2;
					nb++;
				}
				else if(toSave[k] == seed2)
				{
					toSave[k] = seed1;
					nb++;
				}
				if(nb == 2)
					break;
			}
			__seedingCustom = ISString.Serialize(toSave);
			refreshSeeding();
		}
		getView().setSelected(__selectedSeed);
	}

	public void onBtnSave()
	{
		saveRaw();
		if(__linkEditMode)
		{
			// In link mode the next round after this one in creation order is loaded and set up
			// again on this screen.
			BSEventMgtAction action = getApp().heatMgr_getActionAfterOrder(__item.getEventId(), __item.getCreationOrder(), true, false, true);
			if(action != null)
			{
				updateParams(action as BSEventMgtAction_round, true);
				initAll();
				return;
			}
		}
		__item = null;
		getUICtrl().gotoPreviousScreen();
	}

	protected void saveRaw()
	{
		if(__item == null)
			return;
		__item.setSeedingType(__seedingType);
		__item.setSeedingCustom(__seedingCustom);
		__item.setSeedingOrderValue(__seedingOrder);
		__item.setSeedingSwap(__seedingSwapSeed);
		__item.resetSeedingArrays();
		__item.setCreationStatus((int)BSEventMgtAction.CreationStatus.Ok);
	}

	/// <summary>
	/// The callback is queued with true whether the user saves or declines; the round is written
	/// only on a yes.
	/// </summary>
	public override void canClose(System.Action<bool> _callback)
	{
		if(hasChanged())
		{
			getUICtrl().popupQuestion("participant_edit_ask_save_before_close_title", "participant_edit_ask_save_before_close_content", (bool _ok) =>
			{
				if(_ok)
				{
					saveRaw();
					__item = null;
				}
				ISEventProcessor.QueueEvent(_callback, true);
			});
		}
		else
		{
			ISEventProcessor.QueueEvent(_callback, true);
		}
	}
}
