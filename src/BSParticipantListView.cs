/*
 * Unity view of the participant list: it shows round headers, participant rows and the status
 * line, shows or hides the participant tools and the undo button, and forwards each button to
 * BSParticipantListController.
 */
using UnityEngine;


public class BSParticipantListView : BSAppScreenPageListView
{
    public BSText m_status;
    public BSTextButton m_btnUndo;
    public GameObject m_participantTools;

    protected override string getPrefabName()
    {
        return "list_item_participant";
    }

    protected BSParticipantListController getCtrl()
    {
        return __ctrl as BSParticipantListController;
    }

    public void addParticipant()
    {
        getCtrl().addParticipant();
    }

    public void showParticipantTools(bool _show)
    {
        m_participantTools.SetActive(_show);
    }

    public void setStatus(int _nbParticipants, int _nbMax)
    {
        // The status key's %v is filled with the participant count and %m with the seeding
        // capacity.
        string content = ISLocalization.LocalizeAndReplace("participant_list_status_nb_participants", _nbParticipants.ToString(), "%v").Replace("%m", _nbMax.ToString());

        m_status.setText(content, false);
    }

    public void addRound(BSEventMgtAction_round _round)
    {
        // Round headers use a lighter prefab and extra addItem flags, unlike participant rows.
        addItem(_round, "list_item_round_light", null, true, true);
    }

    public void addParticipant(BSOrganizationEventParticipant _participant)
    {
        addItem(_participant, "list_item_participant");
    }

    public void onBtnSeedUp()
    {
        // Up means a lower seed number, so it passes -1; down passes +1.
        getCtrl().seedMove(-1);    
    }

    public void onBtnSeedDown()
    {
        getCtrl().seedMove(1);
    }

    public void onBtnSeedUpTop()
    {
        getCtrl().seedMoveTop();
    }

    public void onBtnSeedDownBottom()
    {
        getCtrl().seedMoveBottom();
    }

    public void onBtnSeedSwap()
    {
        getCtrl().onBtnSeedSwap();
    }

    public void setCanUndo(bool _can)
    {
        // The controller passes its changed flag, so undo shows only while there are unsaved
        // changes.
        m_btnUndo.gameObject.SetActive(_can);
    }

    public void onBtnUndo()
    {
        getCtrl().undo();
    }

    public void onBtnSave()
    {
        getCtrl().saveSeeding();
    }

    public void onBtnParticipantEdit()
    {
        getCtrl().onBtnParticipantEdit();
    }
}
