/*
 * Runs a CSV import of users, from choosing the file to showing the matching page.
 * startImportation records the import type and optional team, and a file dialog then opens at the
 * folder remembered for that type. When the file is confirmed, the folder is saved and the header
 * row is shown so that a field can be assigned to each column. After that, the mapping is saved
 * and each data row becomes a BSAdminImportItem. The dialog callbacks read the current type when
 * they run, so calling startImportation again before a popup closes changes the type those
 * callbacks use.
 */
using System.Collections.Generic; // List [...]

public class BSAdminImportMgr
 {
	/// <summary>
	/// Any type other than participant gets the roster column set in getColumnOptions.
	/// </summary>
	public const string TYPE_PARTICIPANT = "participant";
    public const string TYPE_ROSTER = "roster";

	public enum ColumnField
	{
		/// <summary>
		/// Fields are matched by their names as text, both in FindColumn and when options are
		/// removed, so renaming a member leaves earlier saved mappings unmatched.
		/// </summary>
		discard,
		first_name,
        last_name,
		full_name,
		gender,
		birthdate,
        tag,
        player_number,
        player_position
	}

	protected BSAdminAppUI __uiCtrl;
	protected BSAdminApp __app;

    protected List<BSAdminImportItem> __items = new List<BSAdminImportItem>();
    protected string __currentType = "";
    protected BSUser __team;

	//_____ Constructor _____

	// Constructor
	public BSAdminImportMgr(BSAdminAppUI _uiCtrl, BSAdminApp _app)
	{
		__uiCtrl = _uiCtrl;
		__app = _app;
	}


	//_____ Getters _____

	protected BSAdminAppUI getUICtrl()
	{
		return __uiCtrl;
	}

	protected BSAdminApp getApp()
	{
		return __app;
	}


	//_____ Import csv file in form _____



	public void startImportation(string _type, BSUser _team = null)
    {
		__currentType = _type;
        __team = _team;
        // Items from a previous import are dropped before the new file is chosen.
        __items.Clear();
		chooseImportFile();
	}


	 //_____ choose file _____

	 protected void chooseImportFile()
	 {
		 string path = getApp().cache_getPathImportParticipants(__currentType);
		 BSFileExplorer.OpenFileWindow(path, (bool _ok, string _fullPath) => {
             if(_ok)
			 {
				// Only the folder is saved, so the next dialog for this type opens in that folder.
				getApp().cache_setPathImportParticipants(ISUtils.ExtractPath(_fullPath), __currentType);
                detectColumns(_fullPath);
			}
		 }, new string[] { "csv" });
	 }



	// _____ detection of columns header _____


	protected void detectColumns(string _fullPath)
	{
		List<List<string>> csvData = ISUtils.ReadCSV(_fullPath, 0);
		// At least two rows are needed: the first is the header and the rest are data.
		if (csvData.Count > 1)
		{
			List<string> matches = new List<string>();
			List<string> columns = new List<string>();
			for (int i = 0; i < csvData[0].Count; i++)
			{
				// Labels number the columns from 1, and the header text of each column is shown in
				// quotes.
				matches.Add(ISLocalization.LocalizeAndReplace("participant_list_popup_import_match_column_prefix", i + 1, "%v"));
				columns.Add('"'+csvData[0][i]+'"');
			}
			Dictionary<string, string> dico = getColumnOptions();
			// The mapping saved earlier for this type is passed to the popup along with the field
			// choices.
			List<string> columnFields = getApp().cache_getMatchImportParticipants(__currentType);
			getUICtrl().popupInputMatching("participant_list_popup_import_match_label", matches, columns, dico, columnFields, (bool _ok, List<string> _columnsFields) => {
				if (_ok)
				{
					getApp().cache_setMatchImportParticipants(_columnsFields, __currentType);
			        readRows(csvData, _columnsFields);
				}
			});
		}
		else
		{
			getUICtrl().popupInformation(getPopupTitle(), "participant_list_popup_import_error_empty_file");
		}
	}


	 protected void readRows(List<List<string>> _data, List<string> _columnsFields)
	 {
         __items.Clear();
         int seed = 1;
		 // Starts at 1 to skip the header. Seeds advance only for kept rows, so two rows separated
		 // by a blank row get seeds 1 and 2, not 1 and 3.
		 for (int i=1; i< _data.Count; i++)
         {
             BSAdminImportItem user = new BSAdminImportItem(seed, _data[i], _columnsFields);
             if (!user.isEmpty())
             {
                 __items.Add(user);
                 seed++;
             }
         }

         if (__items.Count > 0)
         {
             getUICtrl().showPage_user_match(__items, __team);
         }
         else
         {
             getUICtrl().popupInformation(getPopupTitle(), "participant_list_popup_import_error_empty_file");
         }

     }

	 protected Dictionary<string, string> getColumnOptions()
	 {
		 Dictionary<string, string> options = ISString.EnumToOptions<BSAdminImportMgr.ColumnField>("common_import_column_field_", true);

         List<string> discards;
         // Participant imports hide player number and position; every other type hides tag.
         if (__currentType == TYPE_PARTICIPANT)
         {
             discards = new List<string> { BSAdminImportMgr.ColumnField.player_number.ToString(), BSAdminImportMgr.ColumnField.player_position.ToString() };
         }
         else
         {
             discards = new List<string> { BSAdminImportMgr.ColumnField.tag.ToString() };
         }

         foreach (string discard in discards)
         {
             if (options.ContainsKey(discard))
             {
                 options.Remove(discard);
             }
         }
         return options;
	 }

	 // _____ utils _____

     protected string getPopupTitle()
     {
         // For example, a roster import uses the key "participant_list_popup_import_title_roster".
         return "participant_list_popup_import_title_" + __currentType;
     }

 }
