/*
 * Models a user or team profile. initFromJSON fills the fields from server JSON, and exportToJSON
 * writes most of them back under the same keys. getValues and setValues move the same data through
 * a flat string dictionary, for example for editing forms. setValues ends by calling initId, which
 * builds an id from the name when none exists, so the name must already be set. Static helpers
 * create and recognise placeholder users, whose ids begin with a fixed prefix and end in a number.
 * BSUserFindResult extends the profile with a search similarity and a list of formatted past
 * events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BSUser: BSEntity
{
  // ======================================================

  public const string OBJECT_TYPE = "User";

  /// <summary>
  /// Stance codes are plain ints. __stance takes the raw "stance" number from JSON or setValues
  /// without being checked against these three values.
  /// </summary>
  public static int STANCE_UNKNOWN = 0;
  public static int STANCE_GOOFY = 1;
  public static int STANCE_REGULAR = 2;

  /// <summary>
  /// getClaimStatus derives the status. __mustVerify is checked first, so it wins even when the
  /// user has a positive __idUser.
  /// </summary>
  public enum ClaimStatus
  {
    must_verify = 0,
    not_claimed = 1,
    claimed = 2
    // => must be a save value
  }

  protected string __email;
  /// <summary>
  /// Rebuilt from the "roster" array on each initFromJSON. getTeamRoster hands out this same list
  /// unless a copy is requested.
  /// </summary>
  protected List<BSUserRoster> __teamRoster = new List<BSUserRoster>();
  protected string __avatarCustomization;
  protected bool __isGhost;
  protected bool __mustVerify;
  protected bool __isTeam;
  protected BSApp.Sport __teamSport;
  protected string __teamColorPrimary = "";
  protected string __teamAgeClass;
  /// <summary>
  /// Kept in step with __teamAgeClass by setTeamAgeClass. Assigning __teamAgeClass directly would
  /// leave this object stale for getValues and CompareTeams.
  /// </summary>
  protected BSAgeClass __teamAgeClassObj;
  /// <summary>
  /// Read from "team_roster_size". It is set on its own and is not derived from __teamRoster.Count.
  /// </summary>
  protected int __teamSize;
  protected string __teamIdOrg = "";

  /// <summary>
  /// Optional. When present, getValues passes its result through __origin.addValues as the last
  /// step.
  /// </summary>
  protected BSUserOrigin __origin;

  protected int __homespotId;
  /// <summary>
  /// initFromJSON parses only __homespotId. The spot object is filled only through setHomeSpot.
  /// </summary>
  protected ISSurfAtlasSpot __homespot;

  /// <summary>
  /// A value above zero makes isVerified true, which feeds getClaimStatus.
  /// </summary>
  protected int __idUser;

  protected bool __birthdateOk;

  protected string __phoneNumber = "";
  protected string __emergencyName = "";
  protected string __emergencyPhoneNumber = "";

  protected string __addressValue = "";
  protected string __addressCountry = "";
  protected string __addressCountryCode = "";

  protected string __addressAal1 = "";
  protected string __addressAal2 = "";
  protected float __addressLat;
  protected float __addressLng;

  protected string __addressLocality = "";
  protected string __addressPostalCode = "";
  protected string __addressStreetNumber = "";
  protected string __addressRoute = "";

  protected string __hometown = "";
  protected string __countryCode;
  /// <summary>
  /// Trimmed to its first ten characters wherever it is set from JSON, setValues or setBirthdate.
  /// Example: "1990-05-12 00:00:00" becomes "1990-05-12".
  /// </summary>
  protected string __birthdate = "0000-00-00 00:00:00";

  protected BSAgeClass.Gender __gender;

  protected int __height;
  protected int __weight;

  protected int __stance = STANCE_UNKNOWN;

  protected string __sponsors = "";
  protected string __bikeBrand = "";
  /// <summary>
  /// Kept as text. getTransponder parses it to decide whether the user has a transponder or rents
  /// one.
  /// </summary>
  protected string __transponder = "";

  protected bool __hasDisability;
  public enum Disability
  {
    Amputee,
    CerebralPalsy,
    HearingImpaired,
    MultipleSclerosis,
    PTSD,
    SpinalCordInjury,
    Stroke,
    TraumaticBrainInjury,
    VisuallyImpaired
  };
  /// <summary>
  /// Serialized as a list of enum names through exportDisabilityList, and read back through
  /// importDisabilityList.
  /// </summary>
  protected List<Disability> __disabilityList = new List<Disability>();
  protected string __disabilityOthers = "";

  public enum SizeTShirt
  {
    unknown,
    xxxs,
    xxs,
    xs,
    s,
    m,
    l,
    xl,
    xxl,
    xxxl
  };
  /// <summary>
  /// Defaults to the first member, unknown. Unparseable input is also mapped to unknown by
  /// StringToSizeTShirt.
  /// </summary>
  protected SizeTShirt __sizeTShirt;

  protected List<BSEventStory> __stories = new List<BSEventStory>();

  /// <summary>
  /// Maps a division id to a BSEventEntry.RegistrationStatus value stored as an int.
  /// </summary>
  protected Dictionary<string, int> __registrationStatus = new Dictionary<string, int>();
  /// <summary>
  /// Stays true until initFromJSON reads "memberships_ok". After that, only the value 1 keeps it
  /// true.
  /// </summary>
  protected bool __membershipOk = true;

  // ======================================================
  // CONSTRUCT
  // ======================================================

  public BSUser()
  {
  }

  /// <summary>
  /// Team sport, organisation, colour and age class are applied only when _isTeam is true. For
  /// other users the age class string and object stay null.
  /// </summary>
  public BSUser(BSUserOrigin _origin = null, bool _isGhost = false, bool _isTeam = false, string _teamSport = "", string _teamAgeClass = "", string _countryCode = "", string _teamIdOrg = "", string _teamColorPrimary = "")
  {
    __origin = _origin;
    __isGhost = _isGhost;
    __isTeam = _isTeam;
    __countryCode = _countryCode;

    if (__isTeam) {
      __teamSport = BSApp.StringToSport(_teamSport);
      __teamIdOrg = _teamIdOrg;
      __teamColorPrimary = _teamColorPrimary;
      setTeamAgeClass(_teamAgeClass);
    }
  }

  public BSUser(JSONObject _json): base(_json)
  {
  }

  /// <summary>
  /// The base call comes first. The filter key and the name registration at the end read inherited
  /// state such as __id.
  /// </summary>
  override public void initFromJSON(JSONObject _json)
  {
    base.initFromJSON(_json);

    __email = ISAWS.GetValueFromJSON(_json, "email");

    __homespotId = ISAWS.GetValueFromJSONToInt(_json, "homespot");

    // These flags are true only for the exact string "1". A missing key or any other text gives
    // false.
    __isGhost = (ISAWS.GetValueFromJSON(_json, "is_ghost") == "1");

    __isTeam = (ISAWS.GetValueFromJSON(_json, "is_team") == "1");
    __teamSport = BSApp.StringToSport(ISAWS.GetValueFromJSON(_json, "team_sport"));
    __teamSize = ISAWS.GetValueFromJSONToInt(_json, "team_roster_size");
    __teamColorPrimary = ISAWS.GetValueFromJSON(_json, "team_color_primary");
    __teamIdOrg = ISAWS.GetValueFromJSON(_json, "team_id_org");
    // Runs for every user, not only teams, so __teamAgeClassObj always reflects whatever code the
    // JSON carries.
    setTeamAgeClass(ISAWS.GetValueFromJSON(_json, "team_ageclass"));

    __mustVerify = (ISAWS.GetValueFromJSON(_json, "must_verify") == "1");

    __avatarCustomization = ISAWS.GetValueFromJSON(_json, "avatar_customization");
    __idUser = ISAWS.GetValueFromJSONToInt(_json, "id_user");

    __birthdateOk = (ISAWS.GetValueFromJSONToInt(_json, "birth_verified") == 1);

    __phoneNumber = ISAWS.GetValueFromJSON(_json, "phone_number");
    __emergencyName = ISAWS.GetValueFromJSON(_json, "emergency_name");
    __emergencyPhoneNumber = ISAWS.GetValueFromJSON(_json, "emergency_phone");

    __addressValue = ISAWS.GetValueFromJSON(_json, "address_value");
    __addressCountry = ISAWS.GetValueFromJSON(_json, "address_country");
    __addressCountryCode = ISAWS.GetValueFromJSON(_json, "address_country_code");
    __addressAal1 = ISAWS.GetValueFromJSON(_json, "address_aal1");
    __addressAal2 = ISAWS.GetValueFromJSON(_json, "address_aal2");
    __addressLat = ISAWS.GetValueFromJSONToFloat(_json, "address_lat");
    __addressLng = ISAWS.GetValueFromJSONToFloat(_json, "address_lng");
    __addressLocality = ISAWS.GetValueFromJSON(_json, "address_locality");
    __addressPostalCode = ISAWS.GetValueFromJSON(_json, "address_postal_code");
    __addressStreetNumber = ISAWS.GetValueFromJSON(_json, "address_street_number");
    __addressRoute = ISAWS.GetValueFromJSON(_json, "address_route");

    __hometown = ISAWS.GetValueFromJSON(_json, "hometown");
    __countryCode = ISAWS.GetValueFromJSON(_json, "country_code");
    __birthdate = ISAWS.GetValueFromJSON(_json, "birthdate");
    // Keeps only the date part, for example "1990-05-12" out of a longer timestamp. Shorter or
    // empty values are kept as they are.
    if (!ISString.IsEmpty(__birthdate) && __birthdate.Length >= 10) {
      __birthdate = __birthdate.Substring(0, 10);
    }

    __weight = ISAWS.GetValueFromJSONToInt(_json, "weight");
    __height = ISAWS.GetValueFromJSONToInt(_json, "height");

    __gender = BSAgeClass.StringToGender(ISAWS.GetValueFromJSON(_json, "gender"));

    __sponsors = ISAWS.GetValueFromJSON(_json, "sponsors");
    // Line feeds inside the sponsor text are replaced with ", ", so multi-line input becomes a
    // single comma-separated line.
    __sponsors = ISString.RemoveLineFeed(__sponsors, ", ");

    __bikeBrand = ISAWS.GetValueFromJSON(_json, "bike_brand");
    __transponder = ISAWS.GetValueFromJSON(_json, "transponder");

    __stance = ISAWS.GetValueFromJSONToInt(_json, "stance");
    // Must follow the read of "bike_brand". It turns an empty brand, or the text "null" in any
    // case, into "Other".
    verifyFields();

    __hasDisability = (ISAWS.GetValueFromJSONToInt(_json, "disability_on") == 1);
    importDisabilityList(ISAWS.GetValueFromJSON(_json, "disability_list"));
    __disabilityOthers = ISAWS.GetValueFromJSON(_json, "disability_other");
    __sizeTShirt = StringToSizeTShirt(ISAWS.GetValueFromJSON(_json, "size_tshirt"));

    // Clearing first means a second initFromJSON replaces the stories rather than adding to them.
    // A missing field or a non-array field leaves the list empty.
    __stories.Clear();
    if (_json.HasField("stories")) {
      List<JSONObject> sarr = _json.GetField("stories").list;
      if (sarr != null) {
        for (int i = 0; i < sarr.Count; ++i) {
          BSEventStory story = new BSEventStory(sarr[i]);
          __stories.Add(story);
        }
      }
    }

    __teamRoster.Clear();
    if (_json.HasField("roster")) {
      List<JSONObject> rarr = _json.GetField("roster").list;
      if (rarr != null) {
        for (int i = 0; i < rarr.Count; ++i) {
          var player = new BSUserRoster(rarr[i]);
          __teamRoster.Add(player);
        }
      }
    }

    // The server sends the registration status as one serialized string, which ISString turns into
    // the division-to-status map.
    __registrationStatus = ISString.DeserializeDictionaryToInt(ISAWS.GetValueFromJSON(_json, "registration_status"));
    __membershipOk = (ISAWS.GetValueFromJSONToInt(_json, "memberships_ok") == 1);

    // Load filters from server and init the filter manager
    if (_json.HasField("filters")) {
      BSStatsFilterValues userFilters = new BSStatsFilterValues(_json.GetField("filters"));
      // Filters are stored globally under the key "user:" plus the id, not on this object.
      BSApp.SetObjectFilters("user:" + __id, userFilters);
    }

    if (__isTeam) {
      // Team name is read through the global object map, so register it here
      BSApp.SetObjectName(this);
    }
  }

  /// <summary>
  /// Builds a universal age-class code from gender and age bounds, then stores it through the
  /// string overload.
  /// </summary>
  protected void setTeamAgeClass(BSAgeClass.Gender _gender, int _ageMin, int _ageMax)
  {
    string classCode = BSAgeClass.CreateCode(_gender, _ageMin, _ageMax);
    setTeamAgeClass(classCode);
  }

  /// <summary>
  /// Both the code and its parsed object are set here together. Use this method whenever the team
  /// age class changes.
  /// </summary>
  protected void setTeamAgeClass(string _universalAgeClassId)
  {
    __teamAgeClass = _universalAgeClassId;
    __teamAgeClassObj = BSAgeClass.CreateFromCode(__teamAgeClass);
  }

  protected void verifyFields()
  {
    verifyBikebrand();
  }

  protected void verifyBikebrand()
  {
    if (ISString.IsEmpty(__bikeBrand) || (__bikeBrand.ToLower() == "null")) {
      __bikeBrand = "Other";
    }
  }

  /// <summary>
  /// Replaces the whole list. Each word goes through StringToDisability, so an unrecognised name
  /// still adds an entry.
  /// </summary>
  protected void importDisabilityList(string _str)
  {
    __disabilityList.Clear();
    List<string> words = ISString.DeserializeList(_str);
    for (int i = 0; i < words.Count; ++i) {
      __disabilityList.Add(StringToDisability(words[i]));
    }
  }

  /// <summary>
  /// Writes enum names, for example "PTSD", in the format importDisabilityList reads back.
  /// </summary>
  protected string exportDisabilityList()
  {
    List<string> words = new List<string>();
    for (int i = 0; i < __disabilityList.Count; ++i) {
      words.Add(__disabilityList[i].ToString());
    }
    return ISString.Serialize(words);
  }
  
  /// <summary>
  /// Flags are written as "1" or "0" to match initFromJSON. Null roster entries are skipped, so the
  /// exported roster can be shorter than __teamRoster.
  /// </summary>
  override public JSONObject exportToJSON()
  {
    JSONObject json = base.exportToJSON();

    json.AddField("email", __email);

    json.AddField("country_code", __countryCode);
    json.AddField("hometown", __hometown);
    json.AddField("birthdate", __birthdate);

    json.AddField("gender", __gender.ToString());
    json.AddField("height", __height.ToString());
    json.AddField("weight", __weight.ToString());

    json.AddField("homespot", __homespotId.ToString());

    json.AddField("is_ghost", (__isGhost ? "1" : "0"));
    json.AddField("is_team", (__isTeam ? "1" : "0"));
    json.AddField("team_sport", __teamSport.ToString());
    json.AddField("team_ageclass", __teamAgeClass);
    json.AddField("team_roster_size", __teamSize);
    json.AddField("team_color_primary", __teamColorPrimary);
    json.AddField("team_id_org", __teamIdOrg);

    json.AddField("id_user", __idUser.ToString());

    json.AddField("birth_verified", (__birthdateOk ? "1" : "0"));

    json.AddField("phone_number", __phoneNumber);
    json.AddField("emergency_name", __emergencyName);
    json.AddField("emergency_phone", __emergencyPhoneNumber);

    json.AddField("address_value", __addressValue);
    json.AddField("address_country", __addressCountry);
    json.AddField("address_country_code", __addressCountryCode);
    json.AddField("address_aal1", __addressAal1);
    json.AddField("address_aal2", __addressAal2);
    json.AddField("address_lat", __addressLat.ToString());
    json.AddField("address_lng", __addressLng.ToString());
    json.AddField("address_locality", __addressLocality);
    json.AddField("address_postal_code", __addressPostalCode);
    json.AddField("address_street_number", __addressStreetNumber);
    json.AddField("address_route", __addressRoute);

    json.AddField("sponsors", __sponsors);
    json.AddField("bike_brand", __bikeBrand);
    json.AddField("transponder", __transponder);
    json.AddField("stance", __stance);

    json.AddField("disability_on", (__hasDisability ? "1" : "0"));
    json.AddField("disability_list", exportDisabilityList());
    json.AddField("disability_other", __disabilityOthers);
    json.AddField("size_tshirt", __sizeTShirt.ToString());

    var rosterJson = new JSONObject(JSONObject.Type.ARRAY);
    for (int i = 0; i < __teamRoster.Count; ++i) {
      if (__teamRoster[i] != null) {
        var playerJson = __teamRoster[i].exportToJSON();
        rosterJson.Add(playerJson);
      }
    }
    json.AddField("roster", rosterJson);

    return json;
  }

  /// <summary>
  /// Dictionary.Add throws on a duplicate key, so the base dictionary must not already hold any of
  /// these keys. __teamSize is written under both "team_roster_size" and "team_size".
  /// </summary>
  override public Dictionary<string, string> getValues()
  {
    Dictionary<string, string> _values = base.getValues();

    _values.Add("email", __email);

    _values.Add("hometown", __hometown);
    _values.Add("country_code", __countryCode);
    _values.Add("birthdate", __birthdate);

    _values.Add("gender", __gender.ToString());
    _values.Add("weight", __weight.ToString());
    _values.Add("height", __height.ToString());

    _values.Add("is_ghost", (__isGhost ? "1" : "0"));
    _values.Add("is_team", (__isTeam ? "1" : "0"));
    _values.Add("team_sport", __teamSport.ToString());
    _values.Add("team_roster_size", __teamSize.ToString());
    _values.Add("team_color_primary", __teamColorPrimary);
    _values.Add("team_size", __teamSize.ToString());
    _values.Add("team_id_org", __teamIdOrg);
    _values.Add("team_ageclass", __teamAgeClass);

    _values.Add("phone_number", __phoneNumber);
    _values.Add("emergency_name", __emergencyName);
    _values.Add("emergency_phone", __emergencyPhoneNumber);

    _values.Add("address_value", __addressValue);
    _values.Add("address_country", __addressCountry);
    _values.Add("address_country_code", __addressCountryCode);
    _values.Add("address_aal1", __addressAal1);
    _values.Add("address_aal2", __addressAal2);
    _values.Add("address_lat", __addressLat.ToString());
    _values.Add("address_lng", __addressLng.ToString());
    _values.Add("address_locality", __addressLocality);
    _values.Add("address_postal_code", __addressPostalCode);
    _values.Add("address_street_number", __addressStreetNumber);
    _values.Add("address_route", __addressRoute);

    _values.Add("sponsors", __sponsors);
    _values.Add("bike_brand", __bikeBrand);
    _values.Add("transponder", __transponder);
    _values.Add("stance", __stance.ToString());

    _values.Add("disability_on", (__hasDisability ? "1" : "0"));
    _values.Add("disability_list", exportDisabilityList());
    _values.Add("disability_other", __disabilityOthers);
    _values.Add("size_tshirt", __sizeTShirt.ToString());

    // The age class is split into gender, minimum and maximum only for teams with a parsed class
    // object. setValues rebuilds the class from exactly these three keys.
    if (isTeam() && (__teamAgeClassObj != null)) {
      _values.Add("team_ageclass_gender", __teamAgeClassObj.getGender().ToString());
      _values.Add("team_ageclass_age_min", __teamAgeClassObj.getAgeMin().ToString());
      _values.Add("team_ageclass_age_max", __teamAgeClassObj.getAgeMax().ToString());
    }

    if (__origin != null) {
      _values = __origin.addValues(_values);
    }
      
    return _values;
  }

  /// <summary>
  /// Only keys present in _values overwrite fields. Absent keys keep the current values, so a
  /// partial dictionary updates only part of the profile.
  /// </summary>
  override public void setValues(Dictionary<string, string> _values)
  {
    base.setValues(_values);

    if (_values.ContainsKey("email")) __email  = _values["email"];

    if (_values.ContainsKey("country_code")) __countryCode = _values["country_code"];
    if (_values.ContainsKey("hometown")) __hometown = _values["hometown"];
    if (_values.ContainsKey("birthdate")) {
      __birthdate = _values["birthdate"];
      if (!ISString.IsEmpty(__birthdate) && __birthdate.Length >= 10) {
        __birthdate = __birthdate.Substring(0, 10);
      }
    }
    if (_values.ContainsKey("height")) __height = ISString.ParseInt(_values["height"]);
    if (_values.ContainsKey("weight")) __weight = ISString.ParseInt(_values["weight"]);
    if (_values.ContainsKey("gender")) __gender = BSAgeClass.StringToGender(_values["gender"]);

    if (_values.ContainsKey("phone_number")) __phoneNumber = _values["phone_number"];
    if (_values.ContainsKey("emergency_name")) __emergencyName = _values["emergency_name"];
    if (_values.ContainsKey("emergency_phone")) __emergencyPhoneNumber = _values["emergency_phone"];

    if (_values.ContainsKey("address_value")) __addressValue = _values["address_value"];
    if (_values.ContainsKey("address_country")) __addressCountry = _values["address_country"];
    if (_values.ContainsKey("address_country_code")) __addressCountryCode = _values["address_country_code"];
    if (_values.ContainsKey("address_aal1")) __addressAal1 = _values["address_aal1"];
    if (_values.ContainsKey("address_aal2")) __addressAal2 = _values["address_aal2"];
    if (_values.ContainsKey("address_lat")) __addressLat = ISString.ParseFloat(_values["address_lat"]);
    if (_values.ContainsKey("address_lng")) __addressLng = ISString.ParseFloat(_values["address_lng"]);
    if (_values.ContainsKey("address_locality")) __addressLocality = _values["address_locality"];
    if (_values.ContainsKey("address_postal_code")) __addressPostalCode = _values["address_postal_code"];
    if (_values.ContainsKey("address_street_number")) __addressStreetNumber = _values["address_street_number"];
    if (_values.ContainsKey("address_route")) __addressRoute = _values["address_route"];

    if (_values.ContainsKey("sponsors")) __sponsors = _values["sponsors"];
    if (_values.ContainsKey("bike_brand")) __bikeBrand = _values["bike_brand"];
    if (_values.ContainsKey("transponder")) __transponder = _values["transponder"];
    if (_values.ContainsKey("stance")) __stance = ISString.ParseInt(_values["stance"]);

    if (_values.ContainsKey("disability_on")) __hasDisability = (ISString.ParseInt(_values["disability_on"]) == 1);
    if (_values.ContainsKey("disability_list")) importDisabilityList(_values["disability_list"]);
    if (_values.ContainsKey("disability_other")) __disabilityOthers = _values["disability_other"];
    if (_values.ContainsKey("size_tshirt")) __sizeTShirt = StringToSizeTShirt(_values["size_tshirt"]);

    if (_values.ContainsKey("team_color_primary")) __teamColorPrimary = _values["team_color_primary"];

    if (_values.ContainsKey("team_sport")) __teamSport = BSApp.StringToSport(_values["team_sport"]);
    // The team age class changes only when all three parts are present. A gender without ages, for
    // example, is ignored.
    if (_values.ContainsKey("team_ageclass_gender") && _values.ContainsKey("team_ageclass_age_min") && _values.ContainsKey("team_ageclass_age_max")) {
      int ageMin = ISString.ParseInt(_values["team_ageclass_age_min"]);
      // AGE_NO_MAX is passed as the second argument of ParseInt for the maximum. No such argument
      // is given for the minimum.
      int ageMax = ISString.ParseInt(_values["team_ageclass_age_max"], BSAgeClass.AGE_NO_MAX);
      // Clamps the bounds to their accepted ranges: the minimum to 0–98 and the maximum to 1–99.
      // Example: a minimum of -5 becomes AGE_NO_MIN and a maximum of 150 becomes AGE_NO_MAX.
      if ((ageMin < 0) || (ageMin > 98)) {
        ageMin = BSAgeClass.AGE_NO_MIN;
      }
      if ((ageMax < 1) || (ageMax > 99)) {
        ageMax = BSAgeClass.AGE_NO_MAX;
      }
      string ageClassCode = BSAgeClass.CreateCode(BSAgeClass.StringToGender(_values["team_ageclass_gender"]), ageMin, ageMax);
      setTeamAgeClass(ageClassCode);
    }

    // Runs last, so an id generated here is based on the name just set by the base call.
    initId();
  }

  /// <summary>
  /// Acts only when the id is null or empty, so an existing id is never replaced. Each generated id
  /// is logged through Debug.LogError.
  /// </summary>
  public void initId()
  {
    if (string.IsNullOrEmpty(__id)) {
      __id = generateId();
      Debug.LogError("We created id => " + __id);
    }
  }

  protected string generateId()
  {
    // Unity's int Random.Range excludes its upper bound, so the suffix is 1 to 98. The result
    // looks like the cleaned name, then "_", then that number.
    return GenerateUserIdFromName(__name.ToLower()) + "_" + UnityEngine.Random.Range(1, 99);
  }

  override public string getObjectType()
  {
    return OBJECT_TYPE;
  }
  
  public List<BSEventStory> getStories()
  {
    return __stories;
  }

  /// <summary>
  /// A birthdate that ParseUtcDate turns into default(DateTime) gives 0, instead of an age counted
  /// from year one. Otherwise the age is measured against BSAppConfig.Now().
  /// </summary>
  public int getAge()
  {
    DateTime birth = ISString.ParseUtcDate(__birthdate);
    if (birth == default(System.DateTime)) {
      return 0;
    }
    return BSDateTime.GetAge(birth, BSAppConfig.Now());
  }

  public BSAgeClass.Gender getGender()
  {
    return __gender;
  }

  public void setGender(BSAgeClass.Gender _gender)
  {
    __gender = _gender;
  }

  /// <summary>
  /// Applies the same ten-character date trim as initFromJSON and setValues.
  /// </summary>
  public void setBirthdate(string _birthdate)
  {
    __birthdate = _birthdate;
    if (__birthdate.Length >= 10) {
      __birthdate = __birthdate.Substring(0, 10);
    }
  }

  public bool hasDisability()
  {
    return __hasDisability;
  }

  public string getCountryCode()
  {
    return __countryCode;
  }

  public string getHometown()
  {
    return __hometown;
  }

  public int getHomeSpotId()
  {
    return __homespotId;
  }

  public ISSurfAtlasSpot getHomeSpot()
  {
    return __homespot;
  }

  public void setHomeSpot(ISSurfAtlasSpot _spot)
  {
    __homespot = _spot;
  }

  public int getHeight()
  {
    return __height;
  }

  public int getWeight()
  {
    return __weight;
  }

  public string getAvatarCustomization()
  {
    return __avatarCustomization;
  }

  public bool isGhost()
  {
    return __isGhost;
  }

  public bool isTeam()
  {
    return __isTeam;
  }

  static public string GenerateUserIdFromName(string _name)
  {
    // Lowercases the name, strips diacritics, then replaces every match of the pattern "non-word
    // character or underscore" with "_".
    return ISString.CleanString(ISString.RemoveDiacritics(_name.ToLower()), @"\W|_", "_");
  }
  
  /// <summary>
  /// An existing short name is used only if it is non-empty and at most five characters. Otherwise
  /// the result is the first initial plus the last word, for example "Mary Ann Lee" gives "M. Lee".
  /// A single-word name is returned whole.
  /// </summary>
  public string getShortName()
  {
    if (!ISString.IsEmpty(__shortName) && (__shortName.Length <= 5)) {
      return __shortName;
    }

    // Return first initial and last name
    string[] words = ISString.GetWords(__name);
    if (words.Length <= 1) {
      return __name;
    }
    return __name.Substring(0, 1).ToUpper() + ". " + words[words.Length - 1];
  }

  public bool isBirthdateVerified()
  {
    return __birthdateOk;
  }

  /// <summary>
  /// Verification here means only that a user id above zero was received.
  /// </summary>
  public bool isVerified()
  {
    return (__idUser > 0);
  }

  public string getAddressValue()
  {
    return __addressValue;
  }

  public bool mustVerify()
  {
    return __mustVerify;
  }

  /// <summary>
  /// The checks run in this order: must-verify first, then no user id, otherwise claimed.
  /// </summary>
  public ClaimStatus getClaimStatus()
  {
    if (__mustVerify) {
      return ClaimStatus.must_verify;
    }

    if (!isVerified()) {
      return ClaimStatus.not_claimed;
    }

    return ClaimStatus.claimed;
  }

  /// <summary>
  /// A division with no entry in the map reports RegistrationStatus.NONE.
  /// </summary>
  public int getRegistrationStatusForDivision(string _divisionId)
  {
    if (__registrationStatus.ContainsKey(_divisionId)) {
      return __registrationStatus[_divisionId];
    }
    return (int)BSEventEntry.RegistrationStatus.NONE;
  }

  public bool getMembershipsOk()
  {
    return __membershipOk;
  }

  /// <summary>
  /// Scans every division and returns true as soon as one entry is in the shopping cart.
  /// </summary>
  public bool hasRegistrationInShoppingCart()
  {
    foreach (KeyValuePair<string, int> pair in __registrationStatus) {
      if (pair.Value == (int)BSEventEntry.RegistrationStatus.SHOPPING_CART) {
        return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Enum.Parse is case-sensitive. Any rejected name, including null, yields Amputee.
  /// </summary>
  public static Disability StringToDisability(string _value)
  {
    try {
      return (Disability)Enum.Parse(typeof(Disability), _value);
    } catch {
      return Disability.Amputee;
    }
  }

  /// <summary>
  /// Sizes are matched by their lowercase member names, for example "xl". Any other text gives
  /// unknown.
  /// </summary>
  public static SizeTShirt StringToSizeTShirt(string _value)
  {
    try {
      return (SizeTShirt)Enum.Parse(typeof(SizeTShirt), _value);
    } catch {
      return SizeTShirt.unknown;
    }
  }

  public string getFirstName()
  {
    // The first name is the first token when the full name is split on single spaces.
    string[] names = getName().Split(' ');
    if (names.Length > 0) {
      return names[0];
    }
    return "";
  }

  public string getMiddleName()
  {
    return "";
  }

  /// <summary>
  /// Removes the first-name text from the full name and trims the rest. Example: "Mary Ann Lee"
  /// gives "Ann Lee".
  /// </summary>
  public string getLastName()
  {
    string firstName = getFirstName();
    return getName().Replace(firstName, "").Trim();
  }

  /// <summary>
  /// Prefixes the street number when one exists. Example: "12" and "Main St" give "12 Main St".
  /// Without a number, only the route is returned.
  /// </summary>
  public string getAddressStreet()
  {
    string street = __addressRoute;
    if (!ISString.IsEmpty(__addressStreetNumber)) {
      street = __addressStreetNumber + " " + street;
    }
    return street;
  }

  public string getAddressCity()
  {
    return __addressLocality;
  }

  public string getAddressState()
  {
    return __addressAal1;
  }

  public string getAddressZip()
  {
    return __addressPostalCode;
  }

  /// <summary>
  /// With _onlyNumber set, every non-digit is stripped, so "+1 (555) 010" becomes "1555010".
  /// </summary>
  public string getPhoneNumber(bool _onlyNumber = false)
  {
    if (_onlyNumber == false) {
      return __phoneNumber;
    }
    return ISString.CleanStringFromNonDigit(__phoneNumber);
  }

  public string getBirthdate()
  {
    // Converts the stored dashes to slashes, for example "1990-05-12" becomes "1990/05/12".
    return __birthdate.Replace('-', '/');
  }

  public string getBikeBrand()
  {
    return __bikeBrand;
  }
  
  public string getSponsors()
  {
    return __sponsors;
  }
  
  /// <summary>
  /// A transponder value of "0" or a negative number counts as having no transponder. The result is
  /// then "RENT", or "" when _returnEmptyIsRent is set.
  /// </summary>
  public string getTransponder(bool _returnEmptyIsRent = false)
  {
    if (ISString.ParseInt(__transponder) <= 0) {
      if (_returnEmptyIsRent == true) {
        return "";
      }
      return "RENT";
    }
    return __transponder;
  }

  public string getEmail()
  {
    return __email;
  }

  public SizeTShirt getTShirt()
  {
    return __sizeTShirt;
  }

  public string getEmergencyContact()
  {
    return __emergencyName;
  }

  public string getEmergencyPhone()
  {
    return __emergencyPhoneNumber;
  }

  public int getTeamSize()
  {
    return __teamSize;
  }

  public void setTeamSize(int _size)
  {
    __teamSize = _size;
  }

  public string getTeamAgeClass()
  {
    return __teamAgeClass;
  }
  
  public BSAgeClass getTeamAgeClassObj()
  {
    return __teamAgeClassObj;
  }

  public string getTeamIdOrganization()
  {
    return __teamIdOrg;
  }

  /// <summary>
  /// With _copy set, each player goes through the BSUserRoster copy constructor and the result is a
  /// new list. Otherwise callers get, and can change, the internal list.
  /// </summary>
  public List<BSUserRoster> getTeamRoster(bool _copy = false)
  {
    if (_copy == false) {
      return __teamRoster;
    }
    List<BSUserRoster> newRoster = new List<BSUserRoster>();
    for (int i = 0; i < __teamRoster.Count; ++i) {
      BSUserRoster player = new BSUserRoster(__teamRoster[i]);
      newRoster.Add(player);
    }
    return newRoster;
  }

  public BSApp.Sport getSport()
  {
    return __teamSport;
  }

  public string getTeamColorPrimary()
  {
    return __teamColorPrimary;
  }

  public int CompareToSearch(BSUser _bItem, string _nameToSearch)
  {
    // A null item sorts before any real user.
    if (_bItem == null) {
      return 1;
    }

    // Both names and the search text are lowercased before measuring. The user with the smaller
    // edit distance sorts first, and equal distances compare as 0.
    int myDistance = ISString.LevenshteinDistance(getName().ToLower(), _nameToSearch.ToLower());
    int otherDistance = ISString.LevenshteinDistance(_bItem.getName().ToLower(), _nameToSearch.ToLower());

    return myDistance.CompareTo(otherDistance);
}

  /// <summary>
  /// Teams sort before non-teams. Two teams are ordered by sport name, then by age class, and then
  /// by name when the class codes match. When this user is not a team, 1 is returned whatever the
  /// other item is.
  /// </summary>
  public int CompareTeams(BSUser _bItem)
  {
    if (_bItem == null) {
      return 1;
    }

    bool iAmTeam = isTeam();
    bool otherIsTeam = _bItem.isTeam();

    if (iAmTeam && otherIsTeam) {
      string mySport = getSport().ToString();
      string otherSport = _bItem.getSport().ToString();
      if (mySport == otherSport) {
        BSAgeClass myClass = getTeamAgeClassObj();
        BSAgeClass otherClass = _bItem.getTeamAgeClassObj();
        // Both teams must have a parsed age class object for this comparison to run.
        if (myClass.getCode() == otherClass.getCode()) {
          string myName = getName();
          string otherName = _bItem.getName();
          return myName.CompareTo(otherName);
        }
        return myClass.CompareTo(otherClass);
      }
      return mySport.CompareTo(otherSport);
    } else if (iAmTeam) {
      return -1;
    } else {
      return 1;
    }
  }

  public bool isPlaceHolder()
  {
    return IsPlaceholder(this);
  }

  static public bool IsPlaceholder(string _id)
  {
    // Any id beginning with the placeholder prefix counts, whether or not it carries the "t_"
    // segment.
    return _id.StartsWith("__stc_placeholder_");
  }

  static public bool IsPlaceholderTest(string _id)
  {
    // Matches the "t_" segment that CreatePlaceholderId inserts for ghost placeholders.
    return _id.Contains("_t_");
  }

  static public int GetPlaceholderNumber(string _id)
  {
    // The number is read from the last "_"-separated piece. Example: "__stc_placeholder_t_7" gives
    // 7. Ids with fewer than three pieces give -1.
    string[] split = ISString.Split(_id, '_');
    if (split.Length > 2) {
      return ISString.ParseInt(split[split.Length - 1]);
    }
    return -1;
  }

  static public bool IsPlaceholder(BSUser _user)
  {
    if (_user == null) {
      return false;
    }
    return IsPlaceholder(_user.getId());
  }

  static public string GetNameFromPlaceholderId(string _id)
  {
    return BuildPlaceholderName(GetPlaceholderNumber(_id));
  }
  
  static public string BuildPlaceholderName(int _number)
  {
    // Example: 7 gives "#7". GetNameFromPlaceholderId therefore gives "#-1" for an id without a
    // number part.
    return "#" + _number.ToString();
  }

  static public string CreatePlaceholderId(int _number, bool _isGhost = false)
  {
    // Example: number 5 with _isGhost set gives "__stc_placeholder_t_5", and without the flag
    // gives "__stc_placeholder_5".
    string id = "__stc_placeholder_";
    if (_isGhost == true) {
      id += "t_";
    }
    id += _number.ToString();
    return id;
  }

  /// <summary>
  /// Only the id and the name are set. Every other field keeps its declared default, and no JSON is
  /// read.
  /// </summary>
  static public BSUser CreatePlaceHolder(int _number, bool _isGhost = false)
  {
    string id = CreatePlaceholderId(_number, _isGhost);
    BSUser user = new BSUser();
    user.setId(id);
    user.setName(BuildPlaceholderName(_number));
    return user;
  }
}

/// <summary>
/// A user returned by a search. It adds a similarity score and readable past-event labels, and
/// hides OBJECT_TYPE with its own value.
/// </summary>
public class BSUserFindResult: BSUser
{
  public new const string OBJECT_TYPE = "UserFindResult";

  protected float __similarity;
  protected List<string> __pastEvents = new List<string>();

  // ======================================================
  // CONSTRUCT
  // ======================================================

  public BSUserFindResult()
  {
  }

  public BSUserFindResult(JSONObject _json): base(_json)
  {
  }

  override public void initFromJSON(JSONObject _json)
  {
    base.initFromJSON(_json);
    __similarity = ISAWS.GetValueFromJSONToFloat(_json, "similarity");
    // Cleared before the refill, so repeated initialisation does not stack events.
    __pastEvents.Clear();

    if (_json.HasField("events")) {
      List<JSONObject> earr = _json.GetField("events").list;
      if (earr != null) {
        for (int i = 0; i < earr.Count; ++i) {
          var event_name = ISAWS.GetValueFromJSON(earr[i], "event_name");
          var org_name = ISAWS.GetValueFromJSON(earr[i], "org_name");
          var event_year = ISAWS.GetValueFromJSONToInt(earr[i], "event_year");
          // The organisation name is prefixed, in upper case, only when the event name does not
          // already contain it, ignoring case. Example: event "Open" of org "Club" gives "CLUB
          // Open (year)".
          bool org_not_in_event = !event_name.ToLower().Contains(org_name.ToLower());

          string ppEvent = event_name + " (" + event_year.ToString() + ")";
          if (org_not_in_event == true) {
            ppEvent = org_name.ToUpper() + " " + ppEvent;
          }

          __pastEvents.Add(ppEvent);
        }
      }
    }
  }

  override public JSONObject exportToJSON()
  {
    // Exports exactly what BSUser does. Similarity and past events are not written.
    return base.exportToJSON();
  }

  override public string getObjectType()
  {
    return OBJECT_TYPE;
  }

  public string getSimilarityStr()
  {
    // Shows up to two decimals and drops trailing zeros. Example: 0.8567 gives "0.86" and 1 gives
    // "1". The decimal separator follows the current culture.
    return __similarity.ToString("0.##");
  }

  public List<string> getPastEvents()
  {
    return __pastEvents;
  }
}
