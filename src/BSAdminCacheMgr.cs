/*
 * Stores the admin application's settings as named entries through the inherited getString,
 * setString, getInt and setInt, with one getter and setter pair around each key constant. Booleans
 * are kept as the integers 1 and 0, and the import column mapping is kept as one comma-joined
 * string. Per-type entries append the import type to a key prefix, so each import type keeps its
 * own folder and its own column mapping. resetValues lets the base class reset first and then
 * writes a fixed set of admin defaults.
 */
using System.Collections.Generic; // List [...]
using UnityEngine; // Application


public class BSAdminCacheMgr : BSCacheMgr
 {
    //_____ CONST _____ 

    public const string CACHE_KEY_JUDGE_NAME = "judge_name";
    public const string CACHE_KEY_JUDGE_TYPE = "judge_type";
    public const string CACHE_KEY_JUDGE_INDEX = "judge_index";
    public const string CACHE_KEY_JUDGE_BEACH_LAYOUT = "judge_beach_layout";
    public const string CACHE_KEY_JUDGE_CONFIG_AUTO_VALIDATION = "judge_auto_validation";
    public const string CACHE_KEY_JUDGE_CONFIG_AUTO_START_NEXT = "judge_auto_start_next";
    public const string CACHE_KEY_JUDGE_CONFIG_AUTO_PRINT = "judge_auto_print";
    public const string CACHE_KEY_JUDGE_CONFIG_PRINT_COPIES = "judge_print_copies";
    public const string CACHE_KEY_JUDGE_CONFIG_PLAY_HORN = "judge_play_horn";
	public const string CACHE_KEY_RACE_TIMING_SYSTEM = "race_timing_system";
	public const string CACHE_KEY_RACE_SERVER_IP = "race_server_ip";
	public const string CACHE_KEY_RACE_SERVER_PORT = "race_server_port";
    public const string CACHE_KEY_RACE_TRACKSIDE_PATH = "race_trackside_path";
    public const string CACHE_KEY_PATH_EXPORT_PARTICIPANTS = "path_export_participants";
    /// <summary>
    /// Ends with an underscore because the import type is appended: the type "roster" gives the key
    /// "path_import_participants_roster".
    /// </summary>
    public const string CACHE_KEY_PATH_IMPORT_PARTICIPANTS = "path_import_participants_";
    public const string CACHE_KEY_PATH_EXPORT_RESULTS = "path_export_results";
    /// <summary>
    /// The import type is appended with no separator, so "participant" gives the key
    /// "match_import_participantsparticipant".
    /// </summary>
    public const string CACHE_KEY_MATCH_IMPORT_PARTICIPANTS = "match_import_participants";
    public const string CACHE_KEY_PATH_IMPORT_RESULTS = "path_import_results";
    public const string CACHE_KEY_DEFAULT_COUNTRY = "default_country";
    //_____ Init _____

    protected override void resetValues()
    {
        // The admin defaults below are written after the base reset, so for these keys they are
        // the values left in place.
        base.resetValues();
        // Several reset values differ from the getter fallbacks used when a key was never written:
        // judge name resets to "judge" but reads "" if unset, judge type resets to 1 but reads 0,
        // and auto print resets to on but reads off.
        setJudgeName("judge");
        setJudgeType(1);
        setJudgeIndex(0);
        setJudgeBeachLayout("feed");
        setJudgeAutoValidation(true);
        setJudgeAutoStartNext(false);
        setJudgeAutoPrint(true);
        setJudgePrintCopies(3);
		setRaceServerPort(50000);
		setRaceServerIP("127.0.0.1");
		// All three folders start at Unity's persistent data folder. The per-type import folders,
		// the per-type column mappings, the timing system and the trackside path are not written
		// here.
		setPathExportParticipants(Application.persistentDataPath);
		setPathImportResults(Application.persistentDataPath);
		setPathExportResults(Application.persistentDataPath);
		setPlayHorn(false);
		setDefaultCountry("");

	}


    //_____ PATHS _____


    public string getDefaultCountry()
    {
	return getString(CACHE_KEY_DEFAULT_COUNTRY, "");
    }

    public void setDefaultCountry(string _value)
    {
	setString(CACHE_KEY_DEFAULT_COUNTRY, _value);
    }

    public string getPathImportResults()
    {
	return getString(CACHE_KEY_PATH_IMPORT_RESULTS, "");
    }

    public void setPathImportResults(string _value)
    {
	setString(CACHE_KEY_PATH_IMPORT_RESULTS, _value);
    }

    public string getRaceTimingSystem()
    {
	return getString(CACHE_KEY_RACE_TIMING_SYSTEM, "");
    }

    public void setRaceTimingSystem(string _value)
    {
	setString(CACHE_KEY_RACE_TIMING_SYSTEM, _value);
    }

    public string getRaceTracksidePath()
    {
        return getString(CACHE_KEY_RACE_TRACKSIDE_PATH, "");
    }

    public void setRaceTracksidePath(string _value)
    {
        setString(CACHE_KEY_RACE_TRACKSIDE_PATH, _value);
    }


    public string getPathExportParticipants()
    {
	return getString(CACHE_KEY_PATH_EXPORT_PARTICIPANTS, "");
    }

    public void setPathExportParticipants(string _value)
    {
	setString(CACHE_KEY_PATH_EXPORT_PARTICIPANTS, _value);
    }


    public string getPathExportResults()
    {
	return getString(CACHE_KEY_PATH_EXPORT_RESULTS, "");
    }

    public void setPathExportResults(string _value)
    {
	setString(CACHE_KEY_PATH_EXPORT_RESULTS, _value);
    }

    public string getPathImportParticipants(string _type)
    {
	// Reads the folder remembered for one import type. A type that was never used returns "",
	// because resetValues does not seed these keys.
	return getString(CACHE_KEY_PATH_IMPORT_PARTICIPANTS + _type, "");
    }

    public void setPathImportParticipants(string _value, string _type)
    {
	setString(CACHE_KEY_PATH_IMPORT_PARTICIPANTS + _type, _value);
    }

    public List<string> getMatchImportParticipants(string _type)
    {
	// Turns the stored comma-joined string back into a list of column field names, in the order it
	// was saved. The import manager saves one entry per CSV column.
	return ISString.DeserializeList(getString(CACHE_KEY_MATCH_IMPORT_PARTICIPANTS + _type, ""), ',');
    }

    public void setMatchImportParticipants(List<string> _value, string _type)
    {
	// Each import type has its own key, so saving the roster mapping does not overwrite the
	// participant mapping.
	setString(CACHE_KEY_MATCH_IMPORT_PARTICIPANTS + _type, ISString.Serialize(_value, ",", false));
    }


    //_____ Judge _____

    public string getJudgeName()
    {
        return getString(CACHE_KEY_JUDGE_NAME, "");
    }

    public void setJudgeName(string _value)
    {
        setString(CACHE_KEY_JUDGE_NAME, _value);
    }

    public int getJudgeType()
    {
        return getInt(CACHE_KEY_JUDGE_TYPE, 0);
    }

    public void setJudgeType(int _value)
    {
        setInt(CACHE_KEY_JUDGE_TYPE, _value);
    }

    public bool getJudgeAutoValidation()
    {
        // Falls back to 1, so auto validation reads as on when the key was never written. Any
        // stored value other than 1 reads as off.
        return getInt(CACHE_KEY_JUDGE_CONFIG_AUTO_VALIDATION, 1) == 1;
    }

    public void setJudgeAutoValidation(bool _value)
    {
        setInt(CACHE_KEY_JUDGE_CONFIG_AUTO_VALIDATION, _value ? 1 : 0);
    }

    public bool getJudgeAutoStartNext()
    {
        return getInt(CACHE_KEY_JUDGE_CONFIG_AUTO_START_NEXT, 0) == 1;
    }

    public void setJudgeAutoStartNext(bool _value)
    {
        setInt(CACHE_KEY_JUDGE_CONFIG_AUTO_START_NEXT, _value ? 1 : 0);
    }

    public bool getPlayHorn()
    {
	return getInt(CACHE_KEY_JUDGE_CONFIG_PLAY_HORN, 0) == 1;
    }

    public void setPlayHorn(bool _value)
    {
	setInt(CACHE_KEY_JUDGE_CONFIG_PLAY_HORN, _value ? 1 : 0);
    }

    public bool getJudgeAutoPrint()
    {
	// Unlike auto validation, an unset key reads as off here, even though resetValues stores on.
	return getInt(CACHE_KEY_JUDGE_CONFIG_AUTO_PRINT, 0) == 1;
    }

    public void setJudgeAutoPrint(bool _value)
    {
	setInt(CACHE_KEY_JUDGE_CONFIG_AUTO_PRINT, _value ? 1 : 0);
    }

    public void setJudgePrintCopies(int _copies)
    {
        setInt(CACHE_KEY_JUDGE_CONFIG_PRINT_COPIES, _copies);
    }

    public int getJudgePrintCopies()
    {
        // The fallback of 3 matches the value resetValues writes.
        return getInt(CACHE_KEY_JUDGE_CONFIG_PRINT_COPIES, 3);
    }


    //_____ trackside _____

    public int getJudgeIndex()
    {
        return getInt(CACHE_KEY_JUDGE_INDEX, 0);
    }

    public void setJudgeIndex(int _value)
    {
        setInt(CACHE_KEY_JUDGE_INDEX, _value);
    }

    public string getJudgeBeachLayout()
    {
        // The fallback "feed" matches the reset value, so the layout reads the same whether or not
        // a reset has run.
        return getString(CACHE_KEY_JUDGE_BEACH_LAYOUT, "feed");
    }

    public void setJudgeBeachLayout(string _value)
    {
        setString(CACHE_KEY_JUDGE_BEACH_LAYOUT, _value);
    }

    public int getRaceServerPort()
    {
	return getInt(CACHE_KEY_RACE_SERVER_PORT, 50000);
    }

    public void setRaceServerPort(int _value)
    {
	setInt(CACHE_KEY_RACE_SERVER_PORT, _value);
    }

    public string getRaceServerIP()
    {
	return getString(CACHE_KEY_RACE_SERVER_IP, "127.0.0.1");
    }

    public void setRaceServerIP(string _value)
    {
	setString(CACHE_KEY_RACE_SERVER_IP, _value);
    }

}
