/*
 * Builds, on each request, the list of play definitions for one sport. It also answers per-play
 * questions keyed by the play id string: which player label to show for the first, second or third
 * player input, which court location to ask for at each step, which extra input value to ask for,
 * and whether a player input is for the opposite team. The ids created in GetPlaysForSport are the
 * keys the four lookups switch on, so the same literal must be written in each place. An id a
 * lookup does not list falls through to that lookup's default (empty string, CourtLocation.empty,
 * AdditionalInputValue.none or false) instead of failing. Every member is static and keeps no
 * state, so calls can come in any order.
 */
using System.Collections.Generic;

/// <summary>
/// Stores the definition of all plays available for all sports and their information
/// </summary>
public class BSPlayConfigurationMgr
{
    /// <summary>
    /// Return the list of plays available for a given sport
    /// </summary>
    public static List<BSPlayConfiguration> GetPlaysForSport(BSApp.Sport _sport)
    {
        // Sport predicates are tested in the order soccer, basketball, handball, football, rugby,
        // and the first one that returns true decides the list. A sport that none of them accepts
        // skips every branch and gets the empty list at the end.
        if (BSSports.IsSportSoccer(_sport))
        {
            // soccerAssist is not added to the list itself. It reaches callers only as the sixth
            // constructor argument of soccer_shot_scored, while GetPlayerLblForPlay still has its
            // own case for the soccer_assist id.
            var soccerAssist = new BSPlayConfiguration("blue", "soccer_assist", "all", "", "", null, "", 2, 0, 1);
            var soccerIndirectFreekick = new BSPlayConfiguration("blue", "soccer_upcoming_indirect_freekick", "team", "", "", null, "", 0, 0, 0);
            var soccerTackle = new BSPlayConfiguration("blue", "soccer_tackle", "all", "", "", null, "", 0, 2, 0);

            // A new list and new configuration objects are built on every call, so a caller may
            // reorder or change what it receives without affecting later calls. Entries come back
            // in the order they are added below.
            List<BSPlayConfiguration> plays = new List<BSPlayConfiguration>();

            // The three soccer_upcoming plays share the seventh argument "soccer_upcoming". In the
            // same way, the penalty shots share "soccer_penalty" and the two cards share
            // "soccer_sanction". This class only stores that string and never compares it.
            plays.Add(new BSPlayConfiguration("yellow", "soccer_upcoming_corner", "team", "", "", null, "soccer_upcoming", 0, 0, 1));
            plays.Add(new BSPlayConfiguration("yellow", "soccer_upcoming_direct_freekick", "team", "", "", null, "soccer_upcoming", 0, 0, 1));
            plays.Add(new BSPlayConfiguration("yellow", "soccer_upcoming_penalty", "team", "", "", null, "soccer_upcoming", 0, 0, 1));
            plays.Add(new BSPlayConfiguration("magenta", "soccer_offside", "all", "", "", null, "", 0, 1, 1));
            // The fourth argument joins tokens with '|' (the football list also uses '!'). This
            // class passes such strings through unparsed, so changing one here changes only the
            // value stored in the configuration. The goalkeeper at the second input is also why
            // soccer_shot_scored is listed as opposite-team at index 2 in IsPlayerOppositeTeam.
            plays.Add(new BSPlayConfiguration("green", "soccer_shot_scored", "all", "oncourt_opposite|soccer_gk", "", soccerAssist, "", 2, 1, 1));
            plays.Add(new BSPlayConfiguration("red", "soccer_shot_missed_blocked", "all", "", "", null, "", 1, 0, 2));
            plays.Add(new BSPlayConfiguration("red", "soccer_shot_missed_out", "all", "", "", null, "", 1, 0, 1));
            plays.Add(new BSPlayConfiguration("red", "soccer_shot_missed_ongoal", "all", "oncourt_opposite|soccer_gk", "", null, "", 1, 0, 2));
            plays.Add(new BSPlayConfiguration("green", "soccer_shot_penalty_scored", "all", "oncourt_opposite|soccer_gk", "", null, "soccer_penalty", 2, 1, 1));
            plays.Add(new BSPlayConfiguration("red", "soccer_shot_penalty_missed", "all", "", "", null, "soccer_penalty", 1, 0, 1));
            plays.Add(new BSPlayConfiguration("red", "soccer_shot_penalty_saved", "all", "oncourt_opposite|soccer_gk", "", null, "soccer_penalty", 1, 0, 2));
            // The id "substitution" is reused by soccer, basketball, handball and rugby, with only
            // the seventh argument differing per sport. GetPlayerLblForPlay has a single case for
            // it, so every sport gets the same sub_out label at index 1 and sub_in label at index
            // 2.
            plays.Add(new BSPlayConfiguration("black", "substitution", "oncourt", "onbench", "", null, "soccer_substitution", 1, 0, 0));
            // soccer_foul has a second player input labelled who_was_fouled, and that input is
            // listed as opposite-team at index 2 in IsPlayerOppositeTeam.
            plays.Add(new BSPlayConfiguration("black", "soccer_foul", "all", "oncourt_opposite", "", null, "soccer_foul", 1, 0, 0));
            plays.Add(new BSPlayConfiguration("yellow", "soccer_yellow_card", "all", "", "", null, "soccer_sanction", 2, 0, 0));
            plays.Add(new BSPlayConfiguration("red", "soccer_red_card", "all", "", "", null, "soccer_sanction", 2, 0, 0));

            return plays;
        }
        else if (BSSports.IsSportBasketball(_sport))
        {
            // basketballAssist is one object passed to both basketball_2pt_made and
            // basketball_3pt_made. Within one returned list, those two plays therefore reference
            // the same nested instance, and a change made through one is seen through the other.
            var basketballAssist = new BSPlayConfiguration("blue", "basketball_assist", "oncourt", "", "", null, "", 2, 0, 0);
            var basketballShot2Blocked = new BSPlayConfiguration("blue", "basketball_2pt_missed_blocked", "oncourt", "oncourt_opposite", "", null, "", 1, 0, 1);
            var basketballShot3Blocked = new BSPlayConfiguration("blue", "basketball_3pt_missed_blocked", "oncourt", "oncourt_opposite", "", null, "", 1, 0, 1);
            var basketballShot2MadeAssist = new BSPlayConfiguration("blue", "basketball_2pt_made_assist", "oncourt", "oncourt", "", null, "", 2, 1, 1);
            var basketballShot3MadeAssist = new BSPlayConfiguration("blue", "basketball_3pt_made_assist", "oncourt", "oncourt", "", null, "", 2, 1, 1);
            var basketballTechnical = new BSPlayConfiguration("blue", "basketball_technical", "oncourt", "", "", null, "", 1, 0, 0);

            List<BSPlayConfiguration> plays = new List<BSPlayConfiguration>();

            // Of the made and missed shots, only the 2pt ids return basketball_shot_type from
            // GetInputValueForPlay. basketball_3pt_made, basketball_3pt_missed and the freethrow
            // ids are not listed there, so they get AdditionalInputValue.none.
            plays.Add(new BSPlayConfiguration("green", "basketball_2pt_made", "oncourt", "", "", basketballAssist, "", 2, 1, 1));
            plays.Add(new BSPlayConfiguration("red", "basketball_2pt_missed", "oncourt", "", "", null, "", 1, 0, 1));
            plays.Add(new BSPlayConfiguration("green", "basketball_3pt_made", "oncourt", "", "", basketballAssist, "", 2, 1, 1));
            plays.Add(new BSPlayConfiguration("red", "basketball_3pt_missed", "oncourt", "", "", null, "", 1, 0, 1));
            plays.Add(new BSPlayConfiguration("green", "basketball_freethrow_made", "oncourt", "", "", null, "", 2, 0, 1));
            plays.Add(new BSPlayConfiguration("red", "basketball_freethrow_missed", "oncourt", "", "", null, "", 1, 0, 1));
            // The two rebound plays share the who_rebound label and have no court location, no
            // extra input value and no second player input.
            plays.Add(new BSPlayConfiguration("yellow", "basketball_rebound_off", "oncourt", "", "", null, "", 0, 0, 1));
            plays.Add(new BSPlayConfiguration("magenta", "basketball_turnover", "oncourt", "", "", null, "", 0, 1, 1));
            // The blocked shots take a second player from "oncourt_opposite". Both the 2pt and 3pt
            // blocked ids are in the index-2 opposite-team list and have the who_block_shot label
            // at index 2.
            plays.Add(new BSPlayConfiguration("blue", "basketball_2pt_blocked", "oncourt", "oncourt_opposite", "", null, "", 1, 0, 2));
            plays.Add(new BSPlayConfiguration("yellow", "basketball_rebound_def", "oncourt", "", "", null, "", 0, 1, 3));
            plays.Add(new BSPlayConfiguration("blue", "basketball_3pt_blocked", "oncourt", "oncourt_opposite", "", null, "", 1, 0, 2));
            plays.Add(new BSPlayConfiguration("magenta", "basketball_steal", "oncourt", "oncourt_opposite", "", null, "", 0, 1, 2));
            // basketball_foul and basketball_o_foul share the seventh argument "basketball_foul".
            // Only basketball_foul passes a second player string, and only it has a second label
            // (who_was_fouled) and an opposite-team second input.
            plays.Add(new BSPlayConfiguration("black", "basketball_foul", "oncourt", "oncourt_opposite", "", null, "basketball_foul", 1, 0, 2));
            plays.Add(new BSPlayConfiguration("black", "basketball_o_foul", "oncourt", "", "", null, "basketball_foul", 1, 1, 1));
            plays.Add(new BSPlayConfiguration("black", "substitution", "oncourt", "onbench", "", null, "basketball_substitution", 1, 0, 0));

            return plays;
        }
        else if (BSSports.IsSportHandball(_sport))
        {
            // handballAssist is nested only under handball_shot_scored; handball_penalty_scored
            // passes null in that position.
            var handballAssist = new BSPlayConfiguration("blue", "handball_assist", "oncourt", "", "", null, "", 1, 0, 1);

            List<BSPlayConfiguration> plays = new List<BSPlayConfiguration>();

            // offense
            plays.Add(new BSPlayConfiguration("green", "handball_shot_scored", "oncourt", "oncourt_opposite|handball_gk", "", handballAssist, "", 2, 1, 1));
            // handball_shot_missed asks for a court location at both steps: handball_half first,
            // then handball_goal.
            plays.Add(new BSPlayConfiguration("red", "handball_shot_missed", "oncourt", "", "", null, "", 1, 2, 1));
            plays.Add(new BSPlayConfiguration("green", "handball_penalty_scored", "oncourt", "oncourt_opposite|handball_gk", "", null, "", 2, 1, 1));
            plays.Add(new BSPlayConfiguration("red", "handball_penalty_missed", "oncourt", "", "", null, "", 1, 2, 1));
            plays.Add(new BSPlayConfiguration("magenta", "handball_turnover", "all", "", "", null, "", 1, 1, 1));

            // Defense
            plays.Add(new BSPlayConfiguration("blue", "handball_shot_saved", "oncourt", "oncourt_opposite|handball_gk", "", null, "", 1, 2, 2));
            plays.Add(new BSPlayConfiguration("blue", "handball_shot_blocked", "oncourt", "", "", null, "", 1, 2, 2));
            plays.Add(new BSPlayConfiguration("blue", "handball_penalty_saved", "oncourt", "oncourt_opposite|handball_gk", "", null, "", 1, 2, 2));
            plays.Add(new BSPlayConfiguration("blue", "handball_steal", "oncourt", "oncourt_opposite", "", null, "", 1, 1, 2));
            // handball_sanction is the only handball play with two extra input values:
            // handball_foul_sanction at index 1 and handball_foul_origin at index 2.
            plays.Add(new BSPlayConfiguration("black", "handball_sanction", "all", "", "", null, "handball_sanction", 1, 0, 0));
            plays.Add(new BSPlayConfiguration("black", "substitution", "oncourt", "onbench", "", null, "handball_substitution", 1, 0, 0));

            return plays;
        }
        else if (BSSports.IsSportFootball(_sport))
        {
            // footballFumbleForced is nested only under football_fumble. footballTackle is one
            // instance shared by four plays in the returned list: pass_complete, rush,
            // kickoff_returned and punt_ret.
            var footballFumbleForced = new BSPlayConfiguration("blue", "football_fumble_forced", "all_opposite!defense", "", "", null, "", 0, 0, 0);
            var footballTackle = new BSPlayConfiguration("blue", "football_tackle", "all_opposite!defense", "", "", null, "", 0, 0, 2);

            List<BSPlayConfiguration> plays = new List<BSPlayConfiguration>();

            // Third arguments of the form "all|football_qb", "oncourt|football_k" or
            // "all|football_p" add a position token after '|'. The pass plays use the same
            // who_pass label at index 1 and differ at index 2 (who_rec, who_intent, who_rec_td).
            plays.Add(new BSPlayConfiguration("green", "football_pass_complete", "all|football_qb", "all", "", footballTackle, "football_pass", 1, 0, 1));
            plays.Add(new BSPlayConfiguration("green", "football_pass_incomplete", "all|football_qb", "all", "", null, "football_pass", 1, 0, 1));
            plays.Add(new BSPlayConfiguration("green", "football_pass_td", "all|football_qb", "all", "", null, "football_pass", 2, 0, 1));
            plays.Add(new BSPlayConfiguration("green", "football_rush", "all", "", "", footballTackle, "football_rush", 1, 0, 1));
            plays.Add(new BSPlayConfiguration("green", "football_rush_td", "all", "", "", null, "football_rush", 2, 0, 1));
            // The extra point and field goal plays come in made/missed pairs that share a seventh
            // argument. football_fg_miss is the only one with two extra inputs:
            // football_number_fg_yds at index 1 and football_missed_kick at index 2.
            plays.Add(new BSPlayConfiguration("green", "football_xp_make", "oncourt|football_k", "", "", null, "football_extra_point", 2, 0, 1));
            plays.Add(new BSPlayConfiguration("red", "football_xp_miss", "oncourt|football_k", "", "", null, "football_extra_point", 0, 0, 1));
            // None of the football plays whose third argument is "team" has a case in
            // GetPlayerLblForPlay: 2pc_make, 2pc_fail, tod, 2pc_defensive, safety and flag. Their
            // player labels therefore come back as the empty string, and their only per-play data
            // from the lookups is the extra input value.
            plays.Add(new BSPlayConfiguration("green", "football_2pc_make", "team", "", "", null, "football_2pc", 2, 0, 1));
            plays.Add(new BSPlayConfiguration("blue", "football_2pc_fail", "team", "", "", null, "football_2pc", 1, 0, 1));
            plays.Add(new BSPlayConfiguration("green", "football_fg_make", "oncourt|football_k", "", "", null, "football_field_goal", 2, 0, 1));
            plays.Add(new BSPlayConfiguration("red", "football_fg_miss", "oncourt|football_k", "", "", null, "football_field_goal", 0, 1, 1));
            // football_punt has two extra inputs: football_number_punt_yards at index 1 and
            // football_punt at index 2. football_punt_ret reuses football_number_punt_yards at
            // index 1 and adds football_number_pr_yards at index 2.
            plays.Add(new BSPlayConfiguration("blue", "football_punt", "all|football_p", "", "", null, "", 0, 0, 1));
            plays.Add(new BSPlayConfiguration("blue", "football_kickoff", "all|football_k", "", "", null, "", 0, 0, 1));
            plays.Add(new BSPlayConfiguration("red", "football_tod", "team", "", "", null, "", 0, 1, 1));
            // The nested football_fumble_forced id is listed as an opposite-team first input in
            // IsPlayerOppositeTeam, while football_fumble itself is not. The fumble_td and
            // fumble_recovered plays that follow share the who_fum_recover label and
            // football_number_yds.
            plays.Add(new BSPlayConfiguration("red", "football_fumble", "all!offense", "", "", footballFumbleForced, "", 0, 0, 1));
            plays.Add(new BSPlayConfiguration("red", "football_fumble_td", "all", "", "", null, "football_fumble_adv", 2, 0, 0));
            plays.Add(new BSPlayConfiguration("red", "football_fumble_recovered", "all", "", "", null, "football_fumble_adv", 0, 0, 0));
            // football_sack asks first for the who_got_sacked player, which IsPlayerOppositeTeam
            // marks as opposite-team at index 1. It asks second for the who_sack player, which is
            // not marked at index 2.
            plays.Add(new BSPlayConfiguration("red", "football_sack", "all_opposite!offense", "all!defense", "", null, "", 0, 0, 3));
            // Interceptions take the passer first, matching the football_qb token in the third
            // argument, and the interceptor (who_int) second. Only the first input is listed as
            // opposite-team.
            plays.Add(new BSPlayConfiguration("red", "football_int", "all_opposite|football_qb", "all!defense", "", null, "football_interception", 2, 1, 3));
            plays.Add(new BSPlayConfiguration("red", "football_int_td", "all_opposite|football_qb", "all!defense", "", null, "football_interception", 2, 1, 3));
            // The fg_blocked_ret and fg_blocked_td plays are the only entries in any list that
            // pass a non-empty fifth argument. They are also the only ids with a third player
            // label (who_ret), which IsPlayerOppositeTeam reports as not opposite-team because its
            // index-3 list is empty.
            plays.Add(new BSPlayConfiguration("blue", "football_fg_blocked_ret", "all_opposite|football_k", "all!defense", "all", null, "football_field_goal_blocked", 2, 1, 3));
            plays.Add(new BSPlayConfiguration("blue", "football_fg_blocked_td", "all_opposite|football_k", "all!defense", "all", null, "football_field_goal_blocked", 2, 1, 3));
            plays.Add(new BSPlayConfiguration("blue", "football_fg_blocked", "all_opposite|football_k", "all!defense", "", null, "football_field_goal_blocked", 0, 1, 3));
            // football_xp_block has the kicker at index 1 and the blocker at index 2. It is the
            // only football id in the index-2 opposite-team list.
            plays.Add(new BSPlayConfiguration("blue", "football_xp_block", "all|football_k", "all_opposite!defense", "", null, "", 0, 0, 2));
            plays.Add(new BSPlayConfiguration("red", "football_2pc_defensive", "team", "", "", null, "", 2, 0, 3));
            plays.Add(new BSPlayConfiguration("red", "football_safety", "team", "", "", null, "", 2, 0, 3));
            plays.Add(new BSPlayConfiguration("green", "football_kick_ret_td", "all", "", "", null, "football_kickoff_returned", 2, 1, 3));
            // The return plays pair a touchdown id with a non-scoring id under the same seventh
            // argument, and only the non-scoring one nests footballTackle. football_punt_ret uses
            // punt yards at index 1, while football_kickoff_returned uses football_number_yds.
            plays.Add(new BSPlayConfiguration("blue", "football_kickoff_returned", "all", "", "", footballTackle, "football_kickoff_returned", 0, 1, 3));
            plays.Add(new BSPlayConfiguration("green", "football_punt_ret_td", "all", "", "", null, "football_punt_ret", 2, 1, 3));
            plays.Add(new BSPlayConfiguration("blue", "football_punt_ret", "all", "", "", footballTackle, "football_punt_ret", 0, 1, 3));
            plays.Add(new BSPlayConfiguration("red", "football_punt_blocked_td", "all", "all", "", null, "football_punt_block", 2, 1, 3));
            plays.Add(new BSPlayConfiguration("magenta", "football_punt_blocked", "all", "all", "", null, "football_punt_block", 0, 1, 3));
            plays.Add(new BSPlayConfiguration("black", "football_flag", "team", "", "", null, "football_foul", 1, 0, 0));

            return plays;
        }
        else if (BSSports.IsSportRugby(_sport))
        {
            // The rugby tackle ids have who_rugby_tackle and who_got_tackle labels, and their
            // second input is listed as opposite-team in IsPlayerOppositeTeam.
            var rugbyTackleMade = new BSPlayConfiguration("blue", "rugby_tackle_made", "oncourt", "oncourt_opposite", "", null, "", 0, 0, 2);
            var rugbyTackleMissed = new BSPlayConfiguration("blue", "rugby_tackle_missed", "oncourt", "oncourt_opposite", "", null, "", 0, 0, 2);

            List<BSPlayConfiguration> plays = new List<BSPlayConfiguration>();

            // attackers
            plays.Add(new BSPlayConfiguration("green", "rugby_try", "oncourt", "", "", null, "", 2, 0, 1));
            // Rugby kick plays come in made/missed pairs grouped by the seventh argument. The
            // touch plays are grouped as "rugby_lineout", so the group string does not repeat the
            // id. All the goal kicks and rugby_penalty get rugby_full at court step 1 and nothing
            // at step 2.
            plays.Add(new BSPlayConfiguration("green", "rugby_conversion_kick_made", "oncourt", "", "", null, "rugby_conversion_kick", 2, 1, 1));
            plays.Add(new BSPlayConfiguration("red", "rugby_conversion_kick_missed", "oncourt", "", "", null, "rugby_conversion_kick", 1, 1, 1));
            plays.Add(new BSPlayConfiguration("green", "rugby_dropped_goal_made", "oncourt", "", "", null, "rugby_dropped_goal", 2, 1, 1));
            plays.Add(new BSPlayConfiguration("red", "rugby_dropped_goal_missed", "oncourt", "", "", null, "rugby_dropped_goal", 1, 1, 1));
            plays.Add(new BSPlayConfiguration("black", "rugby_penalty", "oncourt", "", "", null, "", 1, 1, 1));
            plays.Add(new BSPlayConfiguration("green", "rugby_penalty_kick_made", "oncourt", "", "", null, "rugby_penalty_kick", 2, 1, 1));
            plays.Add(new BSPlayConfiguration("red", "rugby_penalty_kick_missed", "oncourt", "", "", null, "rugby_penalty_kick", 1, 1, 1));
            plays.Add(new BSPlayConfiguration("blue", "rugby_penalty_kick_to_touch_made", "oncourt", "", "", null, "rugby_penalty_kick_to_touch", 1, 0, 1));
            plays.Add(new BSPlayConfiguration("red", "rugby_penalty_kick_to_touch_missed", "oncourt", "", "", null, "rugby_penalty_kick_to_touch", 1, 1, 1));
            // Scrum plays share the who_introduction label and touch plays share who_throw. None
            // of the four has a court location or an extra input value.
            plays.Add(new BSPlayConfiguration("yellow", "rugby_scrum_won", "oncourt", "", "", null, "rugby_scrum", 0, 0, 1));
            plays.Add(new BSPlayConfiguration("yellow", "rugby_scrum_lost", "oncourt", "", "", null, "rugby_scrum", 0, 1, 1));
            plays.Add(new BSPlayConfiguration("yellow", "rugby_touch_won", "oncourt", "", "", null, "rugby_lineout", 0, 0, 1));
            plays.Add(new BSPlayConfiguration("yellow", "rugby_touch_lost", "oncourt", "", "", null, "rugby_lineout", 0, 1, 1));
            plays.Add(new BSPlayConfiguration("red", "rugby_ball_forward", "oncourt", "", "", null, "", 0, 1, 1));
            plays.Add(new BSPlayConfiguration("magenta", "rugby_turnover", "oncourt", "", "", null, "", 0, 1, 1));

            // defense
            plays.Add(new BSPlayConfiguration("black", "rugby_penalty_defense", "oncourt", "", "", null, "", 1, 0, 3));

            // yellow cards, and red cards
            plays.Add(new BSPlayConfiguration("yellow", "rugby_yellowcard", "oncourt", "", "", null, "rugby_sanction", 2, 0, 0));
            // The yellow and red cards share the "rugby_sanction" group, the who_penalty label and
            // the rugby_penalty input value.
            plays.Add(new BSPlayConfiguration("red", "rugby_redcard", "oncourt", "", "", null, "rugby_sanction", 2, 0, 0));

            plays.Add(new BSPlayConfiguration("black", "substitution", "oncourt", "onbench", "", null, "rugby_substitution", 1, 0, 0));

            return plays;
        }

        // Reached only when no sport predicate matched. Callers get an empty list, never null, so
        // they can iterate without a check.
        return new List<BSPlayConfiguration>();
    }

    /// <summary>
    /// Returns the input label (player 1, player 2 or player 3) for the play and the index (1,2,3)
    /// </summary>
    public static string GetPlayerLblForPlay(string _playId, int _index)
    {
        // Starts as the empty string, which is what callers get for an unknown id, an id with no
        // entry at this index, or an index other than 1, 2 or 3.
        string lbl = "";
        if (_index == 1)
        {
            // A C# string switch compares with ordinal, case-sensitive equality, so ids must match
            // exactly. A duplicate case label in one switch is a compile error, so each id can
            // appear at most once per index. The cases also cover ids that reach callers only
            // nested inside another play, such as soccer_assist or football_tackle.
            switch (_playId)
            {
                case "soccer_upcoming_corner": lbl = "headjudge_ballsports_playerselection_who_kick"; break;
                case "soccer_upcoming_direct_freekick": lbl = "headjudge_ballsports_playerselection_who_kick"; break;
                case "soccer_upcoming_penalty": lbl = "headjudge_ballsports_playerselection_who_kick"; break;
                case "soccer_offside": lbl = "headjudge_ballsports_playerselection_who_offside"; break;
                case "soccer_shot_scored": lbl = "headjudge_ballsports_playerselection_who_scored"; break;
                case "soccer_shot_missed_blocked": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "soccer_shot_missed_out": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "soccer_shot_missed_ongoal": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "soccer_shot_penalty_scored": lbl = "headjudge_ballsports_playerselection_who_scored"; break;
                case "soccer_shot_penalty_missed": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "soccer_shot_penalty_saved": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                // One case serves the substitution play of every sport that has one.
                case "substitution": lbl = "headjudge_ballsports_playerselection_who_sub_out"; break;
                case "soccer_foul": lbl = "headjudge_ballsports_playerselection_who_fouled"; break;
                case "soccer_yellow_card": lbl = "headjudge_ballsports_playerselection_who_yellow"; break;
                case "soccer_red_card": lbl = "headjudge_ballsports_playerselection_who_red"; break;
                case "soccer_assist": lbl = "headjudge_ballsports_playerselection_who_assist"; break;
                case "soccer_upcoming_indirect_freekick": lbl = "headjudge_ballsports_playerselection_who_kick"; break;
                case "soccer_tackle": lbl = "headjudge_ballsports_playerselection_who_tackle"; break;

                case "basketball_2pt_made": lbl = "headjudge_ballsports_playerselection_who_scored"; break;
                case "basketball_2pt_missed": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "basketball_3pt_made": lbl = "headjudge_ballsports_playerselection_who_scored"; break;
                case "basketball_3pt_missed": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "basketball_freethrow_made": lbl = "headjudge_ballsports_playerselection_who_scored"; break;
                case "basketball_freethrow_missed": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "basketball_rebound_off": lbl = "headjudge_ballsports_playerselection_who_rebound"; break;
                case "basketball_turnover": lbl = "headjudge_ballsports_playerselection_who_turnover"; break;
                case "basketball_2pt_blocked": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "basketball_rebound_def": lbl = "headjudge_ballsports_playerselection_who_rebound"; break;
                case "basketball_3pt_blocked": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "basketball_steal": lbl = "headjudge_ballsports_playerselection_who_turnover"; break;
                case "basketball_assist": lbl = "headjudge_ballsports_playerselection_who_assist"; break;
                case "basketball_foul": lbl = "headjudge_ballsports_playerselection_who_fouled"; break;
                case "basketball_o_foul": lbl = "headjudge_ballsports_playerselection_who_fouled"; break;
                case "basketball_2pt_missed_blocked": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "basketball_3pt_missed_blocked": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "basketball_2pt_made_assist": lbl = "headjudge_ballsports_playerselection_who_scored"; break;
                case "basketball_3pt_made_assist": lbl = "headjudge_ballsports_playerselection_who_scored"; break;
                case "basketball_technical": lbl = "headjudge_ballsports_playerselection_who_technical"; break;

                case "handball_shot_scored": lbl = "headjudge_ballsports_playerselection_who_scored"; break;
                case "handball_shot_missed": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "handball_penalty_scored": lbl = "headjudge_ballsports_playerselection_who_scored"; break;
                case "handball_penalty_missed": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "handball_turnover": lbl = "headjudge_ballsports_playerselection_who_turnover"; break;
                case "handball_shot_saved": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "handball_shot_blocked": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "handball_penalty_saved": lbl = "headjudge_ballsports_playerselection_who_shot"; break;
                case "handball_steal": lbl = "headjudge_ballsports_playerselection_who_turnover"; break;
                case "handball_sanction": lbl = "headjudge_ballsports_playerselection_who_sanction"; break;
                case "handball_assist": lbl = "headjudge_ballsports_playerselection_who_assist"; break;

                case "football_pass_complete": lbl = "headjudge_ballsports_playerselection_who_pass"; break;
                case "football_pass_incomplete": lbl = "headjudge_ballsports_playerselection_who_pass"; break;
                case "football_pass_td": lbl = "headjudge_ballsports_playerselection_who_pass"; break;
                case "football_rush": lbl = "headjudge_ballsports_playerselection_who_rush"; break;
                case "football_rush_td": lbl = "headjudge_ballsports_playerselection_who_rush_td"; break;
                case "football_punt": lbl = "headjudge_ballsports_playerselection_who_punt"; break;
                case "football_fumble": lbl = "headjudge_ballsports_playerselection_who_fum"; break;
                case "football_fumble_forced": lbl = "headjudge_ballsports_playerselection_who_fum_forced"; break;
                // football_fumble asks who fumbled, while the touchdown and recovered fumble plays
                // ask who recovered. The forced-fumble player is labelled under its own nested id.
                case "football_fumble_td": lbl = "headjudge_ballsports_playerselection_who_fum_recover"; break;
                case "football_fumble_recovered": lbl = "headjudge_ballsports_playerselection_who_fum_recover"; break;
                case "football_sack": lbl = "headjudge_ballsports_playerselection_who_got_sacked"; break;
                case "football_int": lbl = "headjudge_ballsports_playerselection_who_pass"; break;
                case "football_int_td": lbl = "headjudge_ballsports_playerselection_who_pass"; break;
                case "football_fg_blocked_ret": lbl = "headjudge_ballsports_playerselection_who_kicker"; break;
                case "football_fg_blocked_td": lbl = "headjudge_ballsports_playerselection_who_kicker"; break;
                case "football_fg_blocked": lbl = "headjudge_ballsports_playerselection_who_kicker"; break;
                case "football_xp_block": lbl = "headjudge_ballsports_playerselection_who_kicked"; break;
                case "football_kick_ret_td": lbl = "headjudge_ballsports_playerselection_who_return"; break;
                case "football_kickoff_returned": lbl = "headjudge_ballsports_playerselection_who_return"; break;
                case "football_punt_ret_td": lbl = "headjudge_ballsports_playerselection_who_pr"; break;
                case "football_punt_ret": lbl = "headjudge_ballsports_playerselection_who_pr"; break;
                case "football_punt_blocked_td": lbl = "headjudge_ballsports_playerselection_who_block"; break;
                case "football_punt_blocked": lbl = "headjudge_ballsports_playerselection_who_block"; break;
                case "football_tackle": lbl = "headjudge_ballsports_playerselection_who_tackle"; break;

                case "rugby_try": lbl = "headjudge_ballsports_playerselection_who_scored"; break;
                case "rugby_conversion_kick_made": lbl = "headjudge_ballsports_playerselection_who_kicked"; break;
                case "rugby_conversion_kick_missed": lbl = "headjudge_ballsports_playerselection_who_kicked"; break;
                case "rugby_dropped_goal_made": lbl = "headjudge_ballsports_playerselection_who_kicked"; break;
                case "rugby_dropped_goal_missed": lbl = "headjudge_ballsports_playerselection_who_kicked"; break;
                case "rugby_penalty": lbl = "headjudge_ballsports_playerselection_who_penalty"; break;
                case "rugby_penalty_kick_made": lbl = "headjudge_ballsports_playerselection_who_kicked"; break;
                case "rugby_penalty_kick_missed": lbl = "headjudge_ballsports_playerselection_who_kicked"; break;
                case "rugby_penalty_kick_to_touch_made": lbl = "headjudge_ballsports_playerselection_who_kicked"; break;
                case "rugby_penalty_kick_to_touch_missed": lbl = "headjudge_ballsports_playerselection_who_kicked"; break;
                case "rugby_scrum_won": lbl = "headjudge_ballsports_playerselection_who_introduction"; break;
                case "rugby_scrum_lost": lbl = "headjudge_ballsports_playerselection_who_introduction"; break;
                case "rugby_touch_won": lbl = "headjudge_ballsports_playerselection_who_throw"; break;
                case "rugby_touch_lost": lbl = "headjudge_ballsports_playerselection_who_throw"; break;
                case "rugby_ball_forward": lbl = "headjudge_ballsports_playerselection_who_rugby_turnover"; break;
                case "rugby_turnover": lbl = "headjudge_ballsports_playerselection_who_rugby_turnover"; break;
                case "rugby_penalty_defense": lbl = "headjudge_ballsports_playerselection_who_penalty"; break;
                case "rugby_yellowcard": lbl = "headjudge_ballsports_playerselection_who_penalty"; break;
                case "rugby_redcard": lbl = "headjudge_ballsports_playerselection_who_penalty"; break;
                case "rugby_tackle_made": lbl = "headjudge_ballsports_playerselection_who_rugby_tackle"; break;
                case "rugby_tackle_missed": lbl = "headjudge_ballsports_playerselection_who_rugby_tackle"; break;
            }
        }
        else if (_index == 2)
        {
            // Having a label here does not by itself make the input opposite-team. For example,
            // football_sack is labelled who_sack at index 2 but is listed as opposite-team only at
            // index 1, and the basketball made_assist plays have an index-2 label but are in
            // neither opposite-team list.
            switch (_playId)
            {
                case "soccer_shot_scored": lbl = "headjudge_ballsports_playerselection_who_goalie"; break;
                case "soccer_shot_missed_ongoal": lbl = "headjudge_ballsports_playerselection_who_goalie"; break;
                case "soccer_shot_penalty_scored": lbl = "headjudge_ballsports_playerselection_who_goalie"; break;
                case "soccer_shot_penalty_saved": lbl = "headjudge_ballsports_playerselection_who_goalie"; break;
                case "substitution": lbl = "headjudge_ballsports_playerselection_who_sub_in"; break;
                case "soccer_foul": lbl = "headjudge_ballsports_playerselection_who_was_fouled"; break;

                case "basketball_2pt_blocked": lbl = "headjudge_ballsports_playerselection_who_block_shot"; break;
                case "basketball_3pt_blocked": lbl = "headjudge_ballsports_playerselection_who_block_shot"; break;
                case "basketball_steal": lbl = "headjudge_ballsports_playerselection_who_steal"; break;
                case "basketball_foul": lbl = "headjudge_ballsports_playerselection_who_was_fouled"; break;
                case "basketball_2pt_missed_blocked": lbl = "headjudge_ballsports_playerselection_who_block_shot"; break;
                case "basketball_3pt_missed_blocked": lbl = "headjudge_ballsports_playerselection_who_block_shot"; break;
                case "basketball_2pt_made_assist": lbl = "headjudge_ballsports_playerselection_who_assist"; break;
                case "basketball_3pt_made_assist": lbl = "headjudge_ballsports_playerselection_who_assist"; break;

                case "handball_shot_scored": lbl = "headjudge_ballsports_playerselection_who_goalie"; break;
                case "handball_penalty_scored": lbl = "headjudge_ballsports_playerselection_who_goalie"; break;
                case "handball_shot_saved": lbl = "headjudge_ballsports_playerselection_who_goalie"; break;
                case "handball_penalty_saved": lbl = "headjudge_ballsports_playerselection_who_goalie"; break;
                case "handball_steal": lbl = "headjudge_ballsports_playerselection_who_steal"; break;

                case "football_pass_complete": lbl = "headjudge_ballsports_playerselection_who_rec"; break;
                case "football_pass_incomplete": lbl = "headjudge_ballsports_playerselection_who_intent"; break;
                case "football_pass_td": lbl = "headjudge_ballsports_playerselection_who_rec_td"; break;
                case "football_sack": lbl = "headjudge_ballsports_playerselection_who_sack"; break;
                case "football_int": lbl = "headjudge_ballsports_playerselection_who_int"; break;
                case "football_int_td": lbl = "headjudge_ballsports_playerselection_who_int"; break;
                case "football_fg_blocked_ret": lbl = "headjudge_ballsports_playerselection_who_block"; break;
                case "football_fg_blocked_td": lbl = "headjudge_ballsports_playerselection_who_block"; break;
                case "football_fg_blocked": lbl = "headjudge_ballsports_playerselection_who_block"; break;
                case "football_xp_block": lbl = "headjudge_ballsports_playerselection_who_block"; break;
                case "football_punt_blocked_td": lbl = "headjudge_ballsports_playerselection_who_recover"; break;
                case "football_punt_blocked": lbl = "headjudge_ballsports_playerselection_who_recover"; break;

                case "rugby_tackle_made": lbl = "headjudge_ballsports_playerselection_who_got_tackle"; break;
                case "rugby_tackle_missed": lbl = "headjudge_ballsports_playerselection_who_got_tackle"; break;
            }
        }
        else if (_index == 3)
        {
            // Only the two returned or touchdown blocked field goal plays have a third input.
            // Every other id yields the empty string at index 3.
            switch (_playId)
            {
                case "football_fg_blocked_ret": lbl = "headjudge_ballsports_playerselection_who_ret"; break;
                case "football_fg_blocked_td": lbl = "headjudge_ballsports_playerselection_who_ret"; break;
            }
        }
        return lbl;
    }

    /// <summary>
    /// Returns the court location for the play and the index (1,2,3)
    /// </summary>
    public static BSSports.CourtLocation GetCourtLocationForPlay(string _playId, int _step)
    {
        // CourtLocation.empty is the fallback for unlisted ids and for any _step other than 1 or
        // 2. The parameter is named _step but is used the same way as _index in the sibling
        // lookups.
        var courtLocation = BSSports.CourtLocation.empty;

        // Example: soccer_shot_scored gives soccer at step 1 and soccer_goal at step 2.
        // soccer_shot_penalty_scored already gives soccer_goal at step 1 and gets empty at step 2,
        // because it has no step-2 case.
        if (_step == 1)
        {
            switch (_playId)
            {
                case "soccer_shot_scored": courtLocation = BSSports.CourtLocation.soccer; break;
                case "soccer_shot_missed_blocked": courtLocation = BSSports.CourtLocation.soccer; break;
                case "soccer_shot_missed_out": courtLocation = BSSports.CourtLocation.soccer; break;
                case "soccer_shot_missed_ongoal": courtLocation = BSSports.CourtLocation.soccer; break;
                case "soccer_shot_penalty_scored": courtLocation = BSSports.CourtLocation.soccer_goal; break;
                case "soccer_shot_penalty_missed": courtLocation = BSSports.CourtLocation.soccer_goal_out_only; break;
                case "soccer_shot_penalty_saved": courtLocation = BSSports.CourtLocation.soccer_goal; break;

                // Basketball plays have only a step-1 location, chosen by shot value. Each 2pt id
                // maps to basketball_2pt and each 3pt id to basketball_3pt, while freethrows are
                // not listed and get empty.
                case "basketball_2pt_made": courtLocation = BSSports.CourtLocation.basketball_2pt; break;
                case "basketball_2pt_missed": courtLocation = BSSports.CourtLocation.basketball_2pt; break;
                case "basketball_3pt_made": courtLocation = BSSports.CourtLocation.basketball_3pt; break;
                case "basketball_3pt_missed": courtLocation = BSSports.CourtLocation.basketball_3pt; break;
                case "basketball_2pt_blocked": courtLocation = BSSports.CourtLocation.basketball_2pt; break;
                case "basketball_3pt_blocked": courtLocation = BSSports.CourtLocation.basketball_3pt; break;
                case "basketball_2pt_missed_blocked": courtLocation = BSSports.CourtLocation.basketball_2pt; break;
                case "basketball_3pt_missed_blocked": courtLocation = BSSports.CourtLocation.basketball_3pt; break;
                case "basketball_2pt_made_assist": courtLocation = BSSports.CourtLocation.basketball_2pt; break;
                case "basketball_3pt_made_assist": courtLocation = BSSports.CourtLocation.basketball_3pt; break;

                case "handball_shot_scored": courtLocation = BSSports.CourtLocation.handball_half; break;
                case "handball_shot_missed": courtLocation = BSSports.CourtLocation.handball_half; break;
                // Handball penalties use handball_goal_inside when scored but handball_goal when
                // missed or saved. The open-play shots repeat that split at step 2, and
                // handball_shot_blocked stops after step 1.
                case "handball_penalty_scored": courtLocation = BSSports.CourtLocation.handball_goal_inside; break;
                case "handball_penalty_missed": courtLocation = BSSports.CourtLocation.handball_goal; break;
                case "handball_shot_saved": courtLocation = BSSports.CourtLocation.handball_half; break;
                case "handball_shot_blocked": courtLocation = BSSports.CourtLocation.handball_half; break;
                case "handball_penalty_saved": courtLocation = BSSports.CourtLocation.handball_goal; break;

                case "rugby_conversion_kick_made": courtLocation = BSSports.CourtLocation.rugby_full; break;
                case "rugby_conversion_kick_missed": courtLocation = BSSports.CourtLocation.rugby_full; break;
                case "rugby_dropped_goal_made": courtLocation = BSSports.CourtLocation.rugby_full; break;
                case "rugby_dropped_goal_missed": courtLocation = BSSports.CourtLocation.rugby_full; break;
                case "rugby_penalty": courtLocation = BSSports.CourtLocation.rugby_full; break;
                case "rugby_penalty_kick_made": courtLocation = BSSports.CourtLocation.rugby_full; break;
                case "rugby_penalty_kick_missed": courtLocation = BSSports.CourtLocation.rugby_full; break;
            }
        }
        else if (_step == 2)
        { // shot goal direction
            // soccer_shot_missed_blocked has a step-1 location but no step-2 case, so its second
            // location is empty. soccer_shot_missed_out narrows step 2 to soccer_goal_out_only.
            switch (_playId)
            {
                case "soccer_shot_scored": courtLocation = BSSports.CourtLocation.soccer_goal; break;
                case "soccer_shot_missed_out": courtLocation = BSSports.CourtLocation.soccer_goal_out_only; break;
                case "soccer_shot_missed_ongoal": courtLocation = BSSports.CourtLocation.soccer_goal; break;

                case "handball_shot_scored": courtLocation = BSSports.CourtLocation.handball_goal_inside; break;
                case "handball_shot_missed": courtLocation = BSSports.CourtLocation.handball_goal; break;
                case "handball_shot_saved": courtLocation = BSSports.CourtLocation.handball_goal; break;
            }
        }

        return courtLocation;
    }

    /// <summary>
    /// Returns the input needed(radio buttons/keyboard) for the play and the index (1,2,3).
    /// </summary>
    public static BSSports.AdditionalInputValue GetInputValueForPlay(string _playId, int _index)
    {
        // Each case returns directly, so nothing needs a break or can be overwritten. Unknown ids,
        // unlisted id/index pairs and indices other than 1 and 2 all reach the final none.
        if (_index == 1)
        {
            switch (_playId)
            {
                case "soccer_shot_scored": return BSSports.AdditionalInputValue.soccer_shot_type;
                case "soccer_shot_missed_blocked": return BSSports.AdditionalInputValue.soccer_shot_type;
                case "soccer_shot_missed_out": return BSSports.AdditionalInputValue.soccer_shot_type;
                case "soccer_shot_missed_ongoal": return BSSports.AdditionalInputValue.soccer_shot_type;

                case "basketball_2pt_made": return BSSports.AdditionalInputValue.basketball_shot_type;
                case "basketball_2pt_missed": return BSSports.AdditionalInputValue.basketball_shot_type;
                case "basketball_turnover": return BSSports.AdditionalInputValue.basketball_turnover;
                case "basketball_2pt_blocked": return BSSports.AdditionalInputValue.basketball_shot_type;
                case "basketball_2pt_missed_blocked": return BSSports.AdditionalInputValue.basketball_shot_type;
                case "basketball_2pt_made_assist": return BSSports.AdditionalInputValue.basketball_shot_type;

                case "handball_shot_scored": return BSSports.AdditionalInputValue.handball_offense;
                case "handball_shot_missed": return BSSports.AdditionalInputValue.handball_offense;
                case "handball_turnover": return BSSports.AdditionalInputValue.handball_turnover;
                case "handball_shot_saved": return BSSports.AdditionalInputValue.handball_offense;
                case "handball_shot_blocked": return BSSports.AdditionalInputValue.handball_offense;
                case "handball_sanction": return BSSports.AdditionalInputValue.handball_foul_sanction;

                // Most football yardage plays share football_number_yds. Field goals use
                // football_number_fg_yds, punts and punt returns use football_number_punt_yards,
                // and the set-piece plays (2pc, safety, flag, kickoff) each have a dedicated
                // value.
                case "football_pass_complete": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_pass_incomplete": return BSSports.AdditionalInputValue.football_incompleted_pass;
                case "football_pass_td": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_rush": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_rush_td": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_xp_miss": return BSSports.AdditionalInputValue.football_missed_kick;
                case "football_2pc_make": return BSSports.AdditionalInputValue.football_2pt_make;
                case "football_2pc_fail": return BSSports.AdditionalInputValue.football_2pt_fail;
                case "football_fg_make": return BSSports.AdditionalInputValue.football_number_fg_yds;
                case "football_fg_miss": return BSSports.AdditionalInputValue.football_number_fg_yds;
                case "football_punt": return BSSports.AdditionalInputValue.football_number_punt_yards;
                case "football_kickoff": return BSSports.AdditionalInputValue.football_kickoff;
                case "football_fumble_td": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_fumble_recovered": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_int": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_int_td": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_fg_blocked_ret": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_fg_blocked_td": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_2pc_defensive": return BSSports.AdditionalInputValue.football_2pt_defense;
                case "football_safety": return BSSports.AdditionalInputValue.football_safety;
                case "football_kick_ret_td": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_kickoff_returned": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_punt_ret_td": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_punt_ret": return BSSports.AdditionalInputValue.football_number_punt_yards;
                case "football_punt_blocked_td": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_punt_blocked": return BSSports.AdditionalInputValue.football_number_yds;
                case "football_flag": return BSSports.AdditionalInputValue.football_flag;

                // The rugby penalty, penalty_defense and both card plays map to rugby_penalty.
                // rugby_ball_forward and rugby_turnover each have their own value.
                case "rugby_penalty": return BSSports.AdditionalInputValue.rugby_penalty;
                case "rugby_ball_forward": return BSSports.AdditionalInputValue.rugby_ball_forward;
                case "rugby_turnover": return BSSports.AdditionalInputValue.rugby_turnover;
                case "rugby_penalty_defense": return BSSports.AdditionalInputValue.rugby_penalty;
                case "rugby_yellowcard": return BSSports.AdditionalInputValue.rugby_penalty;
                case "rugby_redcard": return BSSports.AdditionalInputValue.rugby_penalty;
            }
        }
        else if (_index == 2)
        {
            switch (_playId)
            {
                // Exactly four plays have a second extra input. Each is also listed at index 1, so
                // a caller walking indices from 1 upward sees both.
                case "handball_sanction": return BSSports.AdditionalInputValue.handball_foul_origin;
                case "football_fg_miss": return BSSports.AdditionalInputValue.football_missed_kick;
                case "football_punt": return BSSports.AdditionalInputValue.football_punt;
                case "football_punt_ret": return BSSports.AdditionalInputValue.football_number_pr_yards;
            }
        }

        return BSSports.AdditionalInputValue.none;
    }

    /// <summary>
    /// Specify if the input is for a player of the opposite team
    /// </summary>
    public static bool IsPlayerOppositeTeam(int _index, string _play)
    {
        // Argument order here is (_index, _play), the reverse of the other lookups' (id, index). A
        // call with the two swapped does not compile, because the types differ. values stays null
        // for any index other than 1, 2 or 3.
        List<string> values = null;
        if (_index == 1)
        {
            // Both lists are rebuilt on every call. Index 1 holds plays whose first player input
            // is for the opposite team; for example, football_sack is here and its index-1 label
            // is who_got_sacked. Two of the ids, football_fumble_forced and football_tackle, exist
            // only as configurations nested inside other plays.
            var oppositeTeam = new List<string>();
            oppositeTeam.Add("football_fumble_forced");
            oppositeTeam.Add("football_sack");
            oppositeTeam.Add("football_int");
            oppositeTeam.Add("football_int_td");
            oppositeTeam.Add("football_fg_blocked_ret");
            oppositeTeam.Add("football_fg_blocked_td");
            oppositeTeam.Add("football_fg_blocked");
            oppositeTeam.Add("football_tackle");

            values = oppositeTeam;
        }
        else if (_index == 2)
        {
            // Index 2 lists plays whose second role is from the other team, for example the
            // goalkeeper facing a soccer shot or the blocker of a basketball shot.
            var oppositeSecondRole = new List<string>();
            oppositeSecondRole.Add("soccer_shot_scored");
            oppositeSecondRole.Add("soccer_shot_missed_ongoal");
            oppositeSecondRole.Add("soccer_shot_penalty_scored");
            oppositeSecondRole.Add("soccer_shot_penalty_saved");
            oppositeSecondRole.Add("soccer_foul");

            oppositeSecondRole.Add("basketball_2pt_blocked");
            oppositeSecondRole.Add("basketball_3pt_blocked");
            oppositeSecondRole.Add("basketball_steal");
            oppositeSecondRole.Add("basketball_foul");
            oppositeSecondRole.Add("basketball_2pt_missed_blocked");
            oppositeSecondRole.Add("basketball_3pt_missed_blocked");

            oppositeSecondRole.Add("handball_shot_scored");
            oppositeSecondRole.Add("handball_penalty_scored");
            oppositeSecondRole.Add("handball_shot_saved");
            oppositeSecondRole.Add("handball_penalty_saved");
            oppositeSecondRole.Add("handball_steal");

            // football_xp_block is the only football id whose second input is opposite-team; its
            // index-2 label is who_block.
            oppositeSecondRole.Add("football_xp_block");

            oppositeSecondRole.Add("rugby_tackle_made");
            oppositeSecondRole.Add("rugby_tackle_missed");

            values = oppositeSecondRole;
        }
        else if (_index == 3)
        {
            // Index 3 is accepted but lists no play. football_fg_blocked_ret and
            // football_fg_blocked_td, the only ids with a third input, therefore get false here.
            values = new List<string>();
        }

        // Only an index outside 1 to 3 leaves values null, and that case returns false instead of
        // throwing.
        if (values == null) return false;

        // List.Contains uses string equality, so ids must match exactly. Example:
        // IsPlayerOppositeTeam(1, "football_int") is true, IsPlayerOppositeTeam(2, "football_int")
        // is false, and IsPlayerOppositeTeam(2, "soccer_foul") is true.
        return values.Contains(_play);
    }
}
