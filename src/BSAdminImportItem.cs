/*
 * Holds one data row of a CSV import and decides what to do with it: link it to one existing user
 * or create a new user. The constructor reads name, gender, birthdate, tag, player number and
 * position by looking up which CSV column was assigned to each field, and it normalises name,
 * gender and birthdate on the way. setOptions then supplies candidate users, and findBestMatch
 * picks a user only when exactly one candidate fits. Otherwise the action stays unknown until
 * setMatch records a choice. getAdditionalParameters passes on the optional fields that were
 * present.
 */
using System.Collections.Generic; // List [...]
using System; // DateTime

public class BSAdminImportItem : BSObject
 {
    //_____ OBJECT _____

    public const string OBJECT_TYPE = "AdminImportItem";

    /// <summary>
    /// getActionTodo returns one of these three values. OPTION_NEW_USER is also what getMatch
    /// returns when no user is set.
    /// </summary>
    public const string OPTION_NEW_USER = "*****NEW*****";
    public const string OPTION_MATCH = "*****MATCH*****";
    public const string OPTION_UNKNOWN = "*****UK*****";

    /// <summary>
    /// Position of the row among the kept rows. The import manager numbers non-empty rows from 1.
    /// </summary>
    protected int __seed;

    protected string __fullname = "";
    protected string __gender = "";
    protected string __birthdate = "";
    protected string __tag = "";
    /// <summary>
    /// -1 means there is no usable player number, and getAdditionalParameters leaves it out.
    /// </summary>
    protected int __playerNumber = -1;
    protected string __playerPosition = "";

    /// <summary>
    /// Candidate users supplied by setOptions; null until setOptions is called.
    /// </summary>
    protected List<BSUser> __options;
    protected string __actionTodo = OPTION_UNKNOWN;
    // set only if the __actionTodo == OPTION_MATCH.
    protected BSUser __user;


    // Constructor
    public BSAdminImportItem(int _seed, List<string> _data, List<string> _columns)
    {
        init(_seed, _data, _columns);
    }

    // IS.BSObject

    public override string getObjectType()
    {
        return OBJECT_TYPE;
    }


    //_____ Init _____

    protected void init(int _seed, List<string> _data, List<string> _columns)
    {
        __seed = _seed;
        __fullname = ReadName(_data, _columns);
        __gender = ReadGender(_data, _columns);
        __birthdate = ReadBirthdate(_data, _columns);
        __tag = ReadTag(_data, _columns);
        __playerNumber = ReadPlayerNumber(_data, _columns);
        __playerPosition = ReadPlayerPosition(_data, _columns);
    }

    public void setOptions(List<BSUser> _options)
    {
        __options = _options;
        findBestMatch();
    }


    //_____ OPTIONS _____

    // find the best match in the options, and set it if unique.
    protected void findBestMatch()
    {
        // Both results are cleared first, so a second call with a new list cannot keep a user from
        // the previous list.
        __user = null;

        __actionTodo = OPTION_UNKNOWN;
        // Null options leave the action unknown, and an empty list means new user. When there are
        // candidates, only a single exact fit selects a user.
        if (__options != null)
        {
            if (__options.Count > 0)
            {
                int foundIndex = -1;
                // find the unique user exact match.
                for (int i = 0; i < __options.Count; i++)
                {
                    if (match(__options[i]))
                    {
                        if (foundIndex == -1)
                        {
                            foundIndex = i;
                        }
                        else
                        {
                            // 2 matches, then no way to know.
                            foundIndex = -1;
                            // Example: with options A, B and C where A and C fit, foundIndex
                            // becomes 0 at A and then -1 at C. The action stays unknown, and the
                            // choice is left to the user.
                            break;
                        }
                    }
                }
                // When no candidate fits, the index is also -1 here, so the action stays unknown
                // rather than becoming new user.
                if (foundIndex != -1)
                {
                    __user = __options[foundIndex];
                    __actionTodo = OPTION_MATCH;
                }
            }
            else
            {
                // no options, we create a new user.
                __actionTodo = OPTION_NEW_USER;
            }
        }
    }

    // True if the user has the att required for this import
    protected bool match(BSUser _user)
    {
        // name need to be the same for all the imports.
        if (__fullname.ToLower() != _user.getName().ToLower())
        {
            // The comparison ignores case. The row name was already trimmed and lower-cased by
            // FormatName, but the user's name is only lower-cased, so spaces around the user's
            // name prevent a match.
            return false;
        }
        // we dont make any distinction for team in the match: the user is the team itself.
        if (!_user.isTeam())
        {

            // Teams are compared by name alone. For other users, a gender missing on either side
            // is not a conflict.
            string userGender = _user.getGender().ToString();
            if (!ISString.IsEmpty(__gender) && !ISString.IsEmpty(userGender) && userGender != __gender)
            {
                return false;
            }

            // Slashes in the user's date become dashes so it can equal the row's date text. A date
            // that is not valid on either side is ignored, so only two valid, different dates
            // reject the user.
            string userBirthdate = _user.getBirthdate().Replace("/", "-");
            if (ISString.IsValidDate(userBirthdate) && ISString.IsValidDate(__birthdate) && userBirthdate != __birthdate)
            {
                return false;
            }
        }
        return true;
    }


    //_____ ACTION TODO _____


    public string getActionTodo()
    {
        return __actionTodo;
    }

    public List<BSUser> getAllOptions()
    {
        return __options;
    }

    public BSUser getUser()
    {
        return __user;
    }

    public void setUser(BSUser _user)
    {
        // Replaces the user without touching the action, so getActionTodo can still report unknown
        // or new user after this call.
        __user = _user;
    }

    // the value of the option selected.
    public string getMatch()
    {
        // Returns OPTION_NEW_USER whenever no user is set, including while the action is still
        // unknown. needsToChooseAction is what tells the undecided case apart.
        if (__user == null)
        {
            return OPTION_NEW_USER;
        }
        return __user.getId();
    }

    public bool needsToChooseAction()
    {
        return __actionTodo == OPTION_UNKNOWN;
    }

    // _id is the id of the user, or the value OPTION_NEW_USER.
    public void setMatch(string _id)
    {
        // Choosing new user drops any selected user. Any other id is looked up among the options.
        if (_id == OPTION_NEW_USER)
        {
            __user = null;
            __actionTodo = OPTION_NEW_USER;
        }
        else
        {
            // An id that is not found among the options changes neither the user nor the action.
            for (int i = 0; i < __options.Count; i++)
            {
                if (__options[i].getId() == _id)
                {
                    __user = __options[i];
                    __actionTodo = OPTION_MATCH;
                    break;
                }
            }
        }
    }


    //_____ GETTERS _____

    public bool isEmpty()
    {
        // An empty name marks the row to be skipped, and the import manager drops such rows. An
        // example is a row whose first-name and last-name cells are both blank.
        return ISString.IsEmpty(__fullname);
    }

    public override string ToString()
    {
        return __fullname + " (gender=" + __gender + ", birthdate=" + __birthdate + ")";
    }

    public int getSeed()
    {
        return __seed;
    }

    public string getName()
    {
        return __fullname;
    }

    public string getGender()
    {
        return __gender;
    }

    public string getBirthdate()
    {
        return __birthdate;
    }

    public int getNbOptions()
    {
        if (__options != null)
        {
            return __options.Count;
        }
        return 0;
    }

    public Dictionary<string, object> getAdditionalParameters()
    {
        Dictionary<string, object> result = new Dictionary<string, object>();
        if (!ISString.IsEmpty(__tag))
        {
            // Keys are the enum names, such as "tag" and "player_number". Only fields found in the
            // row are added.
            result.Add(BSAdminImportMgr.ColumnField.tag.ToString(), __tag);
        }
        // A player number of 0 is passed on; only the -1 sentinel is left out.
        if (__playerNumber >= 0)
        {
            result.Add(BSAdminImportMgr.ColumnField.player_number.ToString(), __playerNumber);
        }
        if (!ISString.IsEmpty(__playerPosition))
        {
            result.Add(BSAdminImportMgr.ColumnField.player_position.ToString(), __playerPosition);
        }

        return result;
    }


    //_____ STATIC DATA READ _____

    public static string ReadGender(List<string> _data, List<string> _columns)
    {
        string gender = GetValue(_data, _columns, BSAdminImportMgr.ColumnField.gender);
        if (!ISString.IsEmpty(gender))
        {
            // Stores the parsed gender as text so that match can compare it with the user's gender
            // text.
            gender = "" + BSAgeClass.StringToGender(gender);
        }
        return gender;
    }

    public static string ReadBirthdate(List<string> _data, List<string> _columns)
    {
        string birthdate = GetValue(_data, _columns, BSAdminImportMgr.ColumnField.birthdate);
        if (!ISString.IsEmpty(birthdate))
        {

            DateTime dt = ISString.ParseDate(birthdate, default(DateTime));
            // A date that cannot be parsed yields the fallback, and the field becomes empty rather
            // than keeping the raw text.
            if (dt == default(DateTime) || dt == DateTime.MinValue)
            {
                birthdate = "";
            }
            else
            {
                // Valid dates are rewritten through ISString.DateToString with fixed options, so
                // every row shares the form that match compares against.
                birthdate = ISString.DateToString(dt, false, false, false);
            }
        }
        return birthdate;
    }

    public static string ReadName(List<string> _data, List<string> _columns)
    {
        string fullname = GetValue(_data, _columns, BSAdminImportMgr.ColumnField.full_name);
        // A full_name column takes priority; otherwise first and last name are joined. Example: "
        // Ana " and "DIAZ" give "ana diaz". If both are missing, " " trims to "" and the row
        // counts as empty.
        if (ISString.IsEmpty(fullname))
        {
            string firstname = GetValue(_data, _columns, BSAdminImportMgr.ColumnField.first_name);
            string lastname = GetValue(_data, _columns, BSAdminImportMgr.ColumnField.last_name);
            fullname = FormatName(firstname) + " " + FormatName(lastname);
        }
        return FormatName(fullname);
    }

    public static string ReadTag(List<string> _data, List<string> _columns)
    {
        return GetValue(_data, _columns, BSAdminImportMgr.ColumnField.tag);
    }

    public static int ReadPlayerNumber(List<string> _data, List<string> _columns)
    {
        int number = -1;
        string snumber = GetValue(_data, _columns, BSAdminImportMgr.ColumnField.player_number);
        if (!ISString.IsEmpty(snumber))
        {
            // Text that does not parse gives -1, the same as a missing cell.
            number = ISString.ParseInt(snumber, -1, false);
        }
        return number;
    }

    public static string ReadPlayerPosition(List<string> _data, List<string> _columns)
    {
        return GetValue(_data, _columns, BSAdminImportMgr.ColumnField.player_position);
    }


    //_____ STATIC UTILS _____

    public static string GetValue(List<string> _data, List<string> _columns, BSAdminImportMgr.ColumnField _field, string _default = "")
    {
        // The bounds check covers short rows: a field mapped to index 3 in a row of three cells
        // returns the default instead of throwing.
        int col = FindColumn(_columns, _field);
        if (col >= 0 && col < _data.Count)
        {
            return _data[col];
        }
        return _default;
    }

    public static int FindColumn(List<string> _columns, BSAdminImportMgr.ColumnField _field)
    {
        string fieldToStr = _field.ToString();
        // If the same field was assigned to several columns, the first one wins. -1 means no
        // column carries the field.
        for (int i = 0; i < _columns.Count; i++)
        {
            if (_columns[i] == fieldToStr)
            {
                return i;
            }
        }
        return -1;
    }

    public static string FormatName(string _value)
    {
        // Trims, then lower-cases, so names compare equal regardless of padding and case.
        _value = _value.Trim();
        _value = _value.ToLower();
        return _value;
    }
}
