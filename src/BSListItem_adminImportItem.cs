using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row of an imported line: name, gender and birthdate, and what the import will do with it
/// (create a new user, or the matched user's name).
/// </summary>
public class BSListItem_adminImportItem : BSListItem
{
	/// <summary>
	/// "gender, birthdate" from the parts that are set (a birthdate only when it is a valid
	/// date); the gender is shown through its localization key "common_gender_" + gender when
	/// _localize is set. "" when neither is known.
	/// </summary>
	public static string BuildUserDescription(string _gender, string _birthdate, bool _localize)
	{
		List<string> _parts = new List<string>();
		if (!ISString.IsEmpty(_gender)) {
			_parts.Add(_localize ? ISLocalization.Localize("common_gender_" + _gender) : _gender);
		}
		if (ISString.IsValidDate(_birthdate)) {
			_parts.Add(_birthdate);
		}
		return ISString.Serialize(_parts, ", ", true);
	}

	protected override string buildLabel()
	{
		BSAdminImportItem _line = __item as BSAdminImportItem;
		if (_line == null) {
			return base.buildLabel();
		}
		string _txt = _line.getName();
		string _details = BuildUserDescription(_line.getGender(), _line.getBirthdate(), true);
		if (!ISString.IsEmpty(_details)) {
			_txt += " (" + _details + ")";
		}
		if (_line.getMatch() == BSAdminImportItem.OPTION_NEW_USER) {
			_txt += " -> " + ISLocalization.Localize("user_match_popup_options_action_new");
		} else if (_line.getUser() != null) {
			_txt += " -> " + _line.getUser().getName();
		}
		return _txt;
	}
}
