/*
 * Manages a list view that holds exactly two participant items, one per team, stored so that slot
 * 0 holds seed 1 and slot 1 holds seed 2. createTeamParticipants must run first to fill both
 * slots. After that, the seed-based setter and getter translate a one-based seed into a slot index
 * and ignore seeds outside 1 and 2. getTeamIds reads back whichever participants have a user.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class BSEventMenuView : BSAppScreenPageListView
{
	//-------------------------------------------------------
	// Team ids
	//-------------------------------------------------------
	protected BSListItem_participant[] __teamParticipants = new BSListItem_participant[2];

	//-------------------------------------------------------
	// Init
	//-------------------------------------------------------
	public void createTeamParticipants(BSOrganizationEventParticipant _p1, BSOrganizationEventParticipant _p2, bool _isLight) {
		__teamParticipants[0] = addItem(_p1, _isLight ? "list_item_participant_light" : "list_item_participant") as BSListItem_participant;
		__teamParticipants[1] = addItem(_p2, _isLight ? "list_item_participant_light" : "list_item_participant") as BSListItem_participant;
		//
		if(_isLight) {
			// The light variant also tags the first team as home and the second as away.
			__teamParticipants[0].setTeamType("home");
			__teamParticipants[1].setTeamType("away");
		}
	}

	public void setTeamParticipant(BSOrganizationEventParticipant _participant) {
		// The seed is one-based: seed 1 maps to index 0 and seed 2 to index 1. Seed 0 (index -1)
		// or seed 3 (index 2) is silently ignored.
		if(_participant.getSeed() - 1 < 0 || _participant.getSeed() - 1 >= __teamParticipants.Length) return;
		//
		__teamParticipants[_participant.getSeed() - 1].setItem(_participant);
	}

	public BSOrganizationEventParticipant getTeamParticipantAtSeed(int _seed) {
		if(_seed - 1 < 0 || _seed - 1 >= __teamParticipants.Length) return null;
		//
		return __teamParticipants[_seed - 1].getItem() as BSOrganizationEventParticipant;
	}

	public List<string> getTeamIds() {
		List<string> outVal = new List<string>();
		//
		for(int i = 0; i < __teamParticipants.Length; i++) {
			BSOrganizationEventParticipant p = __teamParticipants[i].getItem() as BSOrganizationEventParticipant;
			// Participants without a user are skipped, so the list can hold zero, one or two ids.
			if(p != null && !p.isUserEmpty()) outVal.Add(p.getIdUser());
		}
		//
		return outVal;
	}
}
