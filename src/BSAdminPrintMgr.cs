using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Printing of heat draws, heats and schedules. The printer is a device: each printed document is
/// written as a text file under persistentDataPath/print/ (one file per copy, never over another).
/// </summary>
public class BSAdminPrintMgr
{
	protected BSAdminAppUI __ui;
	protected BSAdminApp __app;

	public BSAdminPrintMgr(BSAdminAppUI _ui, BSAdminApp _app)
	{
		__ui = _ui;
		__app = _app;
	}

	public bool canPrint()
	{
		return true;
	}

	/// <summary>
	/// Print menu of the selected event: heat draw of the selected division, a heat not validated
	/// yet, or the schedule.
	/// </summary>
	public void open()
	{
		Dictionary<string, string> _options = new Dictionary<string, string>();
		if (!string.IsNullOrEmpty(__ui.getSelectedEventDivision()))
		{
			_options.Add("heatdraw", ISLocalization.Localize("print_menu_heatdraw", ""));
		}
		_options.Add("heat", ISLocalization.Localize("print_menu_heat", ""));
		_options.Add("schedule", ISLocalization.Localize("print_menu_schedule", ""));
		__ui.popupInputDropDown("print_menu_title", "print_menu_label", _options, "", delegate(bool _ok, string _choice)
		{
			if (!_ok) return;
			Action<bool> _done = delegate(bool _printed)
			{
				__ui.popupInformation("print_menu_title", _printed ? "print_popup_done" : "print_popup_error");
			};
			if (_choice == "heatdraw")
			{
				print_heatDraw(__ui.getSelectedEvent(), __ui.getSelectedEventDivision(), _done);
			}
			else if (_choice == "heat")
			{
				__ui.popupInputEventActiveHeats("print_menu_title", "print_menu_heat", delegate(bool _chosen, string _idDivision, string _idHeat)
				{
					if (_chosen) __app.heat_get(_idDivision, _idHeat, delegate(BSEventMgtHeat _heat, BSEventMgtAction_round _round) { print_heat(_heat, _done); });
				}, true);
			}
			else
			{
				print_schedule(0, 0, _done);
			}
		}, false, false);
	}

	/// <summary>
	/// The rounds of a division's heat draw, then its heats not finished yet with their riders.
	/// </summary>
	public void print_heatDraw(string _idEvent, string _idDivision, Action<bool> _callback, int _nbCopies = 1)
	{
		__app.heatMgr_getDataForEvent(_idDivision, delegate(BSHeatDrawData _data)
		{
			StringBuilder _sb = new StringBuilder();
			_sb.Append(__app.getCurrentEventName()).Append('\n');
			BSEventDivision _division = __app.getDivision(_idDivision);
			_sb.Append(_division != null ? _division.getDivisionName() : _idDivision).Append("\n\n");
			List<BSEventMgtAction> _actions = _data.getActions();
			for (int _i = 0; _i < _actions.Count; _i++)
			{
				_sb.Append(_actions[_i].getInternalName()).Append('\n');
			}
			__app.getAllActiveHeatsForEvent(_idEvent, false, false, delegate(int _error, Dictionary<string, string> _heats)
			{
				_sb.Append('\n');
				for (int _i = 0; _i < _actions.Count; _i++)
				{
					BSEventMgtAction_round _round = _actions[_i] as BSEventMgtAction_round;
					if (_round == null) continue;
					foreach (BSEventMgtHeat _heat in _round.getRoundHeats())
					{
						string _key = _idDivision + ";" + _heat.getId();
						if (!_heats.ContainsKey(_key)) continue;
						_sb.Append(_heats[_key]).Append('\n');
						foreach (BSEventMgtHeatParticipant _rider in _heat.getParticipants())
						{
							_sb.Append("  #").Append(_rider.getSeed()).Append(' ').Append(_rider.getName(false, false)).Append(_rider.isJudgingEmpty() ? "" : " (" + _rider.getJudging().getJerseyColor() + ")").Append('\n');
						}
					}
				}
				_callback(write("heatdraw_" + _idDivision, _sb.ToString(), _nbCopies));
			});
		});
	}

	public void print_heat(BSEventMgtHeat _heat, Action<bool> _callback, int _nbCopies = 1, bool _print = true)
	{
		StringBuilder _sb = new StringBuilder();
		appendHeat(_sb, _heat);
		_callback(write("heat_" + _heat.getId(), _sb.ToString(), _nbCopies));
	}

	/// <summary>
	/// Heats of the current event not finished yet, in draw order, under the date of the day
	/// (_day from the event's first day) and the area when one is given.
	/// </summary>
	public void print_schedule(int _day, int _area, Action<bool> _callback, int _nbCopies = 1)
	{
		__app.getAllActiveHeatsForEvent(__ui.getSelectedEvent(), false, false, delegate(int _error, Dictionary<string, string> _heats)
		{
			StringBuilder _sb = new StringBuilder();
			_sb.Append(__app.getCurrentEventName()).Append('\n');
			_sb.Append(ISString.DateToString(BSDateTime.ParseDay(__app.getCurrentEvent().getDateStart()).AddDays(_day), false, false, false)).Append('\n');
			if (_area > 0) _sb.Append(ISLocalization.Localize("print_schedule_area", "")).Append(' ').Append(_area).Append('\n');
			_sb.Append('\n');
			foreach (KeyValuePair<string, string> _pair in _heats)
			{
				_sb.Append(_pair.Value).Append('\n');
			}
			_callback(_error == BSApp.ERROR_NONE && write("schedule_" + _day + "_" + _area, _sb.ToString(), _nbCopies));
		});
	}

	protected void appendHeat(StringBuilder _sb, BSEventMgtHeat _heat)
	{
		_sb.Append(_heat.getName()).Append('\n');
		List<BSEventMgtHeatParticipant> _participants = _heat.computeRanking();
		for (int _i = 0; _i < _participants.Count; _i++)
		{
			_sb.Append("  ").Append(BSAdminAppScoringWidget_judgeOperator.BuildRiderLine(_heat, _participants[_i])).Append('\n');
		}
		_sb.Append('\n');
	}

	/// <summary>
	/// Writes the document (one file per copy); false when it cannot be written.
	/// </summary>
	protected bool write(string _name, string _text, int _nbCopies)
	{
		try
		{
			string _folder = Path.Combine(Application.persistentDataPath, "print");
			Directory.CreateDirectory(_folder);
			string _path = Path.Combine(_folder, DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_" + ISUtils.MakePathSafe(_name) + "_");
			for (int _c = 1, _n = 1; _c <= Math.Max(1, _nbCopies); _c++, _n++)
			{
				while (File.Exists(_path + _n + ".txt")) _n++;
				File.WriteAllText(_path + _n + ".txt", _text);
			}
			return true;
		}
		catch (Exception _e)
		{
			Debug.LogError("Print failed: " + _e.Message);
			return false;
		}
	}
}
