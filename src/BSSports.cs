/*
 * Static lookup tables for the supported sports: which group a sport belongs to, how many players
 * are on court, which optional features a sport has, which extra choices a play input offers, and
 * which playing positions exist and how they are classed. The group tests go through
 * BSApp.GetGroupFromSport, while the player count and feature tests compare individual BSApp.Sport
 * values, so a sport is covered by them only once it is listed here. No state is kept, and each
 * list-returning method builds a new List on every call, so callers may change it freely. Unknown
 * input yields 0, an empty string or an empty list rather than an error.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

public class BSSports
{
	/// <summary>
	/// Each of these five tests compares the group that BSApp.GetGroupFromSport assigns to the
	/// sport, so a variant such as soccer5 counts as soccer only if BSApp maps it to that group.
	/// </summary>
	public static bool IsSportSoccer(BSApp.Sport _sport)			{ return BSApp.GetGroupFromSport(_sport)==BSApp.SportGroup.soccer; }
	public static bool IsSportBasketball(BSApp.Sport _sport)		{ return BSApp.GetGroupFromSport(_sport)==BSApp.SportGroup.basketball; }
	public static bool IsSportHandball(BSApp.Sport _sport)			{ return BSApp.GetGroupFromSport(_sport)==BSApp.SportGroup.handball; }
	public static bool IsSportFootball(BSApp.Sport _sport)			{ return BSApp.GetGroupFromSport(_sport)==BSApp.SportGroup.football; }
	public static bool IsSportRugby(BSApp.Sport _sport)			{ return BSApp.GetGroupFromSport(_sport)==BSApp.SportGroup.rugby; }
	/// <summary>
	/// Switches on the exact sport, not its group, so each variant has its own count; for example,
	/// soccer7 gives 7 and basketball3 gives 3. Any sport without a case falls through to 0.
	/// </summary>
	public static int GetNbPlayersOnCourtForSport(BSApp.Sport _sport)
	{
		switch(_sport)
		{
			case BSApp.Sport.soccer:			return 11;
			case BSApp.Sport.soccer3:			return 3;
			case BSApp.Sport.soccer5:			return 5;
			case BSApp.Sport.soccer7:			return 7;
			case BSApp.Sport.soccer9:			return 9;
			case BSApp.Sport.basketball:		return 5;
			case BSApp.Sport.basketball3:		return 3;
			case BSApp.Sport.handball:			return 7;
			case BSApp.Sport.football:			return 11;
			case BSApp.Sport.football7:			return 7;
			case BSApp.Sport.footballflag:	return 7;
			case BSApp.Sport.rugby:				return 15;
			case BSApp.Sport.rugbyleague:		return 13;
			case BSApp.Sport.rugby7:			return 7;
		}
		return 0;
	}

	/// <summary>
	/// These are the kinds of extra input a play can ask for. Members after none=0 are numbered by
	/// position, so inserting a member anywhere but the end changes the numeric value of every
	/// member after it.
	/// </summary>
	public enum AdditionalInputValue
	{
		none=0,
		number_time,
		basketball_shot_type,
		soccer_shot_type,
		football_number_yds,
		handball_offense,
		handball_turnover,
		handball_foul_sanction,
		handball_foul_origin,
		football_number_fg_yds,
		football_incompleted_pass,
		football_missed_kick,
		football_2pt_fail,
		football_2pt_make,
		football_flag,
		football_2pt_defense,
		football_safety,
		football_kickoff,
		football_punt,
		soccer_corner_side,
		basketball_ft_number_att,
		basketball_ft_number_count,
		basketball_turnover,
		football_number_pr_yards,
		rugby_penalty,
		rugby_ball_forward,
		rugby_turnover,
		football_number_punt_yards
	};
	/// <summary>
	/// Returns the fixed choices for a selection-type input. Eight members have no case: none,
	/// number_time, the four football_number_* values and the two basketball_ft_number_* values.
	/// These, and any value outside the enum, get an empty list.
	/// </summary>
	public static List<string> GetPlayInputValues(AdditionalInputValue _type)
	{
		switch(_type)
		{
		// The order of the Add calls is the order of the returned list, so reordering them changes
		// which index each choice has.
		case AdditionalInputValue.basketball_shot_type:
			{
				List<string> list = new List<string>();
				list.Add("layup");
				list.Add("dunk");
				list.Add("jumpshot");
				return list;
			}
		// Some ids repeat across lists: kick is in the soccer shot, handball turnover and rugby
		// turnover lists, steal is in both turnover lists, and intercepted is in two of the
		// 2-point lists. A returned string alone therefore does not tell which input it came from;
		// the AdditionalInputValue is needed too.
		case AdditionalInputValue.soccer_shot_type:
			{
				List<string> list = new List<string>();
				list.Add("kick");
				list.Add("head");
				return list;
			}
		case AdditionalInputValue.handball_offense:
			{
				List<string> list = new List<string>();
				list.Add("half_court");
				list.Add("fastbreak_direct");
				return list;
			}
		case AdditionalInputValue.handball_turnover:
			{
				List<string> list = new List<string>();
				list.Add("travel");
				list.Add("double_dribble");
				list.Add("kick");
				list.Add("bad_pass");
				list.Add("steal");
				list.Add("charge");
				list.Add("crossing");
				list.Add("foul");
				return list;
			}
		case AdditionalInputValue.handball_foul_sanction:
			{
				List<string> list = new List<string>();
				list.Add("yellow");
				list.Add("suspension");
				list.Add("red");
				list.Add("blue");
				return list;
			}
		case AdditionalInputValue.handball_foul_origin:
			{
				List<string> list = new List<string>();
				list.Add("unsportsmanlike");
				list.Add("assault");
				list.Add("faulty_sub");
				return list;
			}
		case AdditionalInputValue.football_incompleted_pass:
			{
				List<string> list = new List<string>();
				list.Add("inaccurate");
				list.Add("thow_away");
				list.Add("deflected");
				list.Add("spiked");
				return list;
			}
		case AdditionalInputValue.football_missed_kick:
			{
				List<string> list = new List<string>();
				list.Add("short");
				list.Add("wide_left");
				list.Add("wide_right");
				return list;
			}
		case AdditionalInputValue.football_2pt_fail:
			{
				List<string> list = new List<string>();
				list.Add("incomplete_pass");
				list.Add("delected_pass");
				list.Add("complete_short");
				list.Add("rushed_short");
				list.Add("intercepted");
				return list;
			}
		case AdditionalInputValue.football_2pt_make:
			{
				List<string> list = new List<string>();
				list.Add("completed_pass");
				list.Add("rush");
				return list;
			}
		case AdditionalInputValue.football_2pt_defense:
			{
				List<string> list = new List<string>();
				list.Add("intercepted");
				list.Add("fumble_recovery");
				return list;
			}
		// At 15 entries this is the longest list; rugby_penalty has 14 and basketball_turnover 11.
		case AdditionalInputValue.football_flag:
			{
				List<string> list = new List<string>();
				list.Add("holding_offense");
				list.Add("holding_defense");
				list.Add("false_start");
				list.Add("offsides");
				list.Add("neutral_zone");
				list.Add("offenseive_pi");
				list.Add("defensive_pi");
				list.Add("facemask");
				list.Add("personal_foul");
				list.Add("illegal_touching");
				list.Add("intentional_grounding");
				list.Add("delay_game");
				list.Add("roughing_passer");
				list.Add("roughing_kicker");
				list.Add("12_players");
				return list;
			}
		case AdditionalInputValue.football_safety:
			{
				List<string> list = new List<string>();
				list.Add("sacked");
				list.Add("fumbled_out");
				list.Add("bad_snap");
				list.Add("tfl");
				list.Add("throw_away");
				return list;
			}
		// football_kickoff and football_punt return equal contents, but each call still builds its
		// own List object.
		case AdditionalInputValue.football_kickoff:
			{
				List<string> list = new List<string>();
				list.Add("touchback");
				list.Add("oob");
				return list;
			}
		case AdditionalInputValue.football_punt:
			{
				List<string> list = new List<string>();
				list.Add("touchback");
				list.Add("oob");
				return list;
			}
		case AdditionalInputValue.soccer_corner_side:
			{
				List<string> list = new List<string>();
				list.Add("left");
				list.Add("right");
				return list;
			}
		case AdditionalInputValue.basketball_turnover:
			{
				List<string> list = new List<string>();
				list.Add("steal");
				list.Add("out_of_bounds");
				list.Add("double_dribble");
				list.Add("traveling");
				list.Add("backcourt");
				list.Add("3sec");
				list.Add("5sec");
				list.Add("shot_clock");
				list.Add("illegal_screen");
				list.Add("offensive_foul");
				list.Add("technical_foul");
				return list;
			}
		case AdditionalInputValue.rugby_penalty:
			{
				List<string> list = new List<string>();
				list.Add("no_ball_release");
				list.Add("no_tackled_release");
				list.Add("side_entrance");
				list.Add("illegal_collapse");
				list.Add("scrum_infringements");
				list.Add("offside");
				list.Add("tackling_infringements");
				list.Add("violent_play");
				list.Add("ball_throwing");
				list.Add("tackling_without_ball");
				list.Add("obstruction");
				list.Add("no_retreat");
				list.Add("unsportsmanlike_conduct");
				list.Add("other_decisions");
				return list;
			}
		case AdditionalInputValue.rugby_ball_forward:
			{
				List<string> list = new List<string>();
				list.Add("throwing");
				list.Add("knocking");
				return list;
			}
		case AdditionalInputValue.rugby_turnover:
			{
				List<string> list = new List<string>();
				list.Add("bad_pass");
				list.Add("kick");
				return list;
			}
		}
		return new List<string>();
	}

	/// <summary>
	/// The six feature tests list exact sports rather than groups. Soccer variants have target
	/// location, subs, fouls and sanctions. Basketball variants have subs, fouls, timeouts and the
	/// offense/defense split. Handball has everything except fouls. The three football sports have
	/// only timeouts and the split. The three rugby sports have subs, sanctions and the split.
	/// </summary>
	public static bool SportHasTargetLocation(BSApp.Sport _sport)		{ return _sport == BSApp.Sport.soccer || _sport == BSApp.Sport.soccer3 || _sport == BSApp.Sport.soccer5 || _sport == BSApp.Sport.soccer7 || _sport == BSApp.Sport.soccer9 || _sport == BSApp.Sport.handball; }
	public static bool SportHasSub(BSApp.Sport _sport)					{ return _sport == BSApp.Sport.soccer || _sport == BSApp.Sport.soccer3 || _sport == BSApp.Sport.soccer5 || _sport == BSApp.Sport.soccer7 || _sport == BSApp.Sport.soccer9 || _sport == BSApp.Sport.basketball || _sport == BSApp.Sport.basketball3 || _sport == BSApp.Sport.handball || _sport == BSApp.Sport.rugby || _sport == BSApp.Sport.rugbyleague || _sport == BSApp.Sport.rugby7; }
	public static bool SportHasFouls(BSApp.Sport _sport)				{ return _sport == BSApp.Sport.soccer || _sport == BSApp.Sport.soccer3 || _sport == BSApp.Sport.soccer5 || _sport == BSApp.Sport.soccer7 || _sport == BSApp.Sport.soccer9 || _sport == BSApp.Sport.basketball || _sport == BSApp.Sport.basketball3; }
	public static bool SportHasSanctions(BSApp.Sport _sport)			{ return _sport == BSApp.Sport.soccer || _sport == BSApp.Sport.soccer3 || _sport == BSApp.Sport.soccer5 || _sport == BSApp.Sport.soccer7 || _sport == BSApp.Sport.soccer9 || _sport == BSApp.Sport.handball || _sport == BSApp.Sport.rugby || _sport == BSApp.Sport.rugbyleague || _sport == BSApp.Sport.rugby7; }
	/// <summary>
	/// Every soccer variant is false both here and in SportSplitOffenseDefense, and only soccer
	/// variants are false there among the sports listed.
	/// </summary>
	public static bool SportHasTimeouts(BSApp.Sport _sport)				{ return _sport == BSApp.Sport.basketball || _sport == BSApp.Sport.basketball3 || _sport == BSApp.Sport.handball || _sport == BSApp.Sport.football || _sport == BSApp.Sport.football7 || _sport == BSApp.Sport.footballflag; }
	public static bool SportSplitOffenseDefense(BSApp.Sport _sport)		{ return _sport == BSApp.Sport.basketball || _sport == BSApp.Sport.basketball3 || _sport == BSApp.Sport.handball || _sport == BSApp.Sport.football || _sport == BSApp.Sport.football7 || _sport == BSApp.Sport.footballflag || _sport == BSApp.Sport.rugby || _sport == BSApp.Sport.rugbyleague || _sport == BSApp.Sport.rugby7; }
	
	/// <summary>
	/// Court or goal areas by sport. empty is 0 and the rest are numbered in declaration order, so
	/// the same rule about inserting members applies.
	/// </summary>
	public enum CourtLocation
	{
		empty=0,
		basketball,
		basketball_2pt,
		basketball_3pt,
		soccer,
		soccer_goal,
		soccer_goal_out_only,
		soccer_goal_w_out,
		handball_full,
		handball_half,
		handball_goal,
		handball_goal_inside,
		rugby_full,
	};

	/// <summary>
	/// Maps a shirt number to a default position id for soccer-group sports (1 to 11) and
	/// rugby-group sports (1 to 15); for example, 10 gives soccer_am in soccer and rugby_flyhalf in
	/// rugby. Checks run in order and the first match returns. Any other sport, or a number outside
	/// those ranges such as 0 or 16, gives an empty string. Every id returned also appears in the
	/// list GetPlayingPositionsForSport builds for that group.
	/// </summary>
	public static string GetPlayingPositionForNumber(BSApp.Sport _sport, int _number)
	{
		if(_number==11 && IsSportSoccer(_sport))		return "soccer_lw";
		if(_number==9 && IsSportSoccer(_sport))		return "soccer_ss";
		if(_number==10 && IsSportSoccer(_sport))		return "soccer_am";
		if(_number==8 && IsSportSoccer(_sport))		return "soccer_cm";
		if(_number==7 && IsSportSoccer(_sport))		return "soccer_rm";
		if(_number==6 && IsSportSoccer(_sport))		return "soccer_dm";
		if(_number==3 && IsSportSoccer(_sport))		return "soccer_lb";
		if(_number==4 && IsSportSoccer(_sport))		return "soccer_cb";
		if(_number==2 && IsSportSoccer(_sport))		return "soccer_rb";
		if(_number==5 && IsSportSoccer(_sport))		return "soccer_sw";
		if(_number==1 && IsSportSoccer(_sport))		return "soccer_gk";

		// Rugby numbers map one to one onto the rugby list in GetPlayingPositionsForSport, in the
		// same order, so number n is entry n-1 of that list.
		if(_number==1 && IsSportRugby(_sport))		return "rugby_loose";
		if(_number==2 && IsSportRugby(_sport))		return "rugby_hooker";
		if(_number==3 && IsSportRugby(_sport))		return "rugby_tight";
		if(_number==4 && IsSportRugby(_sport))		return "rugby_lock4";
		if(_number==5 && IsSportRugby(_sport))		return "rugby_lock5";
		if(_number==6 && IsSportRugby(_sport))		return "rugby_flanker6";
		if(_number==7 && IsSportRugby(_sport))		return "rugby_flanker7";
		if(_number==8 && IsSportRugby(_sport))		return "rugby_eight";
		if(_number==9 && IsSportRugby(_sport))		return "rugby_scrum";
		if(_number==10 && IsSportRugby(_sport))		return "rugby_flyhalf";
		if(_number==11 && IsSportRugby(_sport))		return "rugby_wing11";
		if(_number==12 && IsSportRugby(_sport))		return "rugby_incenter";
		if(_number==13 && IsSportRugby(_sport))		return "rugby_outcenter";
		if(_number==14 && IsSportRugby(_sport))		return "rugby_wing14";
		if(_number==15 && IsSportRugby(_sport))		return "rugby_fullback";
		return "";
	}

	/// <summary>
	/// Builds the full position list for the sport's group, testing soccer, basketball, handball,
	/// football and rugby in that order; a sport in none of them gets an empty list. The lists hold
	/// 16 soccer, 5 basketball, 7 handball, 22 football and 15 rugby ids.
	/// </summary>
	public static List<string> GetPlayingPositionsForSport(BSApp.Sport _sport)
	{
		if(BSSports.IsSportSoccer(_sport))
		{
			List<string> position_ids = new List<string>();
			position_ids.Add("soccer_cf");
			position_ids.Add("soccer_lw");
			position_ids.Add("soccer_ss");
			position_ids.Add("soccer_rw");
			position_ids.Add("soccer_am");
			position_ids.Add("soccer_lm");
			position_ids.Add("soccer_cm");
			position_ids.Add("soccer_rm");
			position_ids.Add("soccer_dm");
			position_ids.Add("soccer_lwb");
			position_ids.Add("soccer_rwb");
			position_ids.Add("soccer_lb");
			position_ids.Add("soccer_cb");
			position_ids.Add("soccer_rb");
			position_ids.Add("soccer_sw");
			position_ids.Add("soccer_gk");
			return position_ids;
		}
		if(BSSports.IsSportBasketball(_sport))
		{
			List<string> position_ids = new List<string>();
			position_ids.Add("basketball_pg");
			position_ids.Add("basketball_sg");
			position_ids.Add("basketball_sf");
			position_ids.Add("basketball_pf");
			position_ids.Add("basketball_c");
			return position_ids;
		}
		if(BSSports.IsSportHandball(_sport))
		{
			List<string> position_ids = new List<string>();
			position_ids.Add("handball_lw");
			position_ids.Add("handball_lb");
			position_ids.Add("handball_cb");
			position_ids.Add("handball_rb");
			position_ids.Add("handball_rw");
			position_ids.Add("handball_p");
			position_ids.Add("handball_gk");
			return position_ids;
		}
		if(BSSports.IsSportFootball(_sport))
		{
			List<string> position_ids = new List<string>();
			position_ids.Add("football_qb");
			position_ids.Add("football_eb");
			position_ids.Add("football_fb");
			position_ids.Add("football_wr");
			position_ids.Add("football_te");
			position_ids.Add("football_lt");
			position_ids.Add("football_lg");
			position_ids.Add("football_c");
			position_ids.Add("football_rg");
			position_ids.Add("football_rt");
			position_ids.Add("football_re");
			position_ids.Add("football_dt");
			position_ids.Add("football_le");
			position_ids.Add("football_rolb");
			position_ids.Add("football_mlb");
			position_ids.Add("football_lolb");
			position_ids.Add("football_cb");
			position_ids.Add("football_fs");
			position_ids.Add("football_ss");
			position_ids.Add("football_p");
			position_ids.Add("football_k");
			position_ids.Add("football_ls");
			return position_ids;
		}
		if(BSSports.IsSportRugby(_sport))
		{
			List<string> position_ids = new List<string>();
			position_ids.Add("rugby_loose");
			position_ids.Add("rugby_hooker");
			position_ids.Add("rugby_tight");
			position_ids.Add("rugby_lock4");
			position_ids.Add("rugby_lock5");
			position_ids.Add("rugby_flanker6");
			position_ids.Add("rugby_flanker7");
			position_ids.Add("rugby_eight");
			position_ids.Add("rugby_scrum");
			position_ids.Add("rugby_flyhalf");
			position_ids.Add("rugby_wing11");
			position_ids.Add("rugby_incenter");
			position_ids.Add("rugby_outcenter");
			position_ids.Add("rugby_wing14");
			position_ids.Add("rugby_fullback");
			return position_ids;
		}
		return new List<string>();
	}

	/// <summary>
	/// Classifies a position id by trying three switches in turn: goalkeeper ids, football ids,
	/// then rugby ids. Because every id carries its sport prefix, no label appears in two switches,
	/// so their order does not change the result. Ids not named, such as every basketball id or
	/// soccer_cf, return an empty string.
	/// </summary>
	public static string GetPlayingPositionType(string _position)
	{
		{
			// Only the two goalkeeper ids get a type here; every other soccer and handball
			// position falls through all three switches.
			switch(_position)
			{
			case "soccer_gk":		return "goal keeper";
			case "handball_gk":		return "goal keeper";
			}
		}
		{
			// All 22 football ids are covered: qb through rt (10) give offense, re through ss (9)
			// give defense, and p, k and ls give special teams.
			switch(_position)
			{
			case "football_qb":		return "offense";
			case "football_eb":		return "offense";
			case "football_fb":		return "offense";
			case "football_wr":		return "offense";
			case "football_te":		return "offense";
			case "football_lt":		return "offense";
			case "football_lg":		return "offense";
			case "football_c":		return "offense";
			case "football_rg":		return "offense";
			case "football_rt":		return "offense";
			case "football_re":		return "defense";
			case "football_dt":		return "defense";
			case "football_le":		return "defense";
			case "football_rolb":		return "defense";
			case "football_mlb":		return "defense";
			case "football_lolb":		return "defense";
			case "football_cb":		return "defense";
			case "football_fs":		return "defense";
			case "football_ss":		return "defense";
			case "football_p":		return "special teams";
			case "football_k":		return "special teams";
			case "football_ls":		return "special teams";
			}
		}
		{
			// Rugby numbers 1 to 8 are forwards and 9 to 15 are backs, following the mapping in
			// GetPlayingPositionForNumber.
			switch(_position)
			{
				case "rugby_loose":
				case "rugby_hooker":
				case "rugby_tight":
				case "rugby_lock4":
				case "rugby_lock5":
				case "rugby_flanker6":
				case "rugby_flanker7":
				case "rugby_eight":
				return "forwards";

				case "rugby_scrum":
				case "rugby_flyhalf":
				case "rugby_wing11":
				case "rugby_incenter":
				case "rugby_outcenter":
				case "rugby_wing14":
				case "rugby_fullback":
				return "backs";
			}
		}
		return "";
	}
}
