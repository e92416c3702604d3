/*
 * Tests head-judge scoring, single-game scoring, the crew pages, the launcher scene, printing and
 * the active-heat query against a session that Seeded builds in one batch call. That session has
 * heat event ev1 with division ev1_open, whose heat draw holds a seeding action followed by a
 * two-heat final, and single game game1 between teams Reds and Blues, with player p1 wearing 9 for
 * Reds. Heat and the RIDER format string build the heat JSON; StoredHeat reads a heat back from
 * the stored heat draw; Printed finds the text files written under the print folder of
 * persistentDataPath. Tests open pages by list position from the event list where Seeded leaves
 * them.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs J26–J29 and J33: head-judge and single-game scoring, crew pages, the launcher scene, printing; the heats the pickers offer.</summary>
[Collection("engine")]
public class ScoringJobsTests {
	/// <summary>
	/// Formatted with the app's own clock, so the event's start date and the date in the schedule
	/// printout compare equal.
	/// </summary>
	static readonly string TODAY = BSAppConfig.Now().ToString("yyyy-MM-dd");
	/// <summary>
	/// Braces are doubled for string.Format; {0} fills both id and id_user, followed by name, seed,
	/// jersey colour and slot.
	/// </summary>
	const string RIDER = "{{\"id\":\"{0}\",\"id_user\":\"{0}\",\"name\":\"{1}\",\"seed\":{2},\"jersey_color\":\"{3}\",\"slot\":{4}}}";

	/// <summary>
	/// Builds one heat of round_1 in ev1_open with a duration of 20; for example Heat(1, 0, riders)
	/// gives id "round_1_h1" with status 0.
	/// </summary>
	static string Heat(int _index, int _status, string _riders) {
		return "{\"id\":\"round_1_h" + _index + "\",\"id_division\":\"ev1_open\",\"id_round\":\"round_1\",\"index\":" + _index + ",\"status\":" + _status + ",\"duration\":20,\"participants\":[" + _riders + "]}";
	}

	/// <summary>
	/// A signed-up organizer with a heat event (division "Open", a final of two heats of two riders, pending
	/// unless other statuses are given) and a soccer single game between two teams; ends on the event list.
	/// </summary>
	static AppSession Seeded(int _firstHeatStatus = 0, int _secondHeatStatus = 0) {
		AppSession app = new AppSession();
		app.SignUp();
		string org = app.OrgId();
		// Heat 0 pairs Anna (seed 1, red) with Bea (seed 4, blue); heat 1 pairs Cleo (seed 2, red)
		// with Dana (seed 3, blue).
		string h0 = Heat(0, _firstHeatStatus, string.Format(RIDER, "u1", "Anna Lopez", 1, "red", 0) + "," + string.Format(RIDER, "u2", "Bea Kim", 4, "blue", 1));
		string h1 = Heat(1, _secondHeatStatus, string.Format(RIDER, "u3", "Cleo Diaz", 2, "red", 0) + "," + string.Format(RIDER, "u4", "Dana Roy", 3, "blue", 1));
		// Event type 0 dated today carries the heat draw, event type 1 is the soccer single game,
		// and the two team users enter game1 as participants seeded 1 and 2.
		string ops = "[{\"op\":\"create\",\"type\":\"events\",\"values\":{\"id\":\"ev1\",\"name\":\"Summer Pro\",\"date_start\":\"" + TODAY + "\",\"id_organization\":\"" + org + "\",\"event_type\":\"0\",\"status\":\"1\",\"is_private\":\"0\"}},"
			+ "{\"op\":\"create\",\"type\":\"divisions\",\"values\":{\"id\":\"ev1_open\",\"id_event\":\"ev1\",\"name\":\"Open\"}},"
			+ "{\"op\":\"create\",\"type\":\"heatdraws\",\"values\":{\"id\":\"ev1_open\",\"id_event\":\"ev1\",\"actions\":[{\"type\":\"seeding\",\"id\":\"seeding\"},"
			+ "{\"type\":\"round\",\"id\":\"round_1\",\"name\":\"Final\",\"creation_order\":1,\"nb_heats\":2,\"nb_participants_per_heat\":2,\"tricks\":\"air,spin\",\"heats\":[" + h0 + "," + h1 + "]}]}},"
			+ "{\"op\":\"create\",\"type\":\"events\",\"values\":{\"id\":\"game1\",\"name\":\"Cup Final\",\"id_organization\":\"" + org + "\",\"event_type\":\"1\",\"single_game_sport\":\"soccer\",\"status\":\"0\",\"is_private\":\"0\"}},"
			+ "{\"op\":\"create\",\"type\":\"divisions\",\"values\":{\"id\":\"game1\",\"id_event\":\"game1\",\"name\":\"Cup\"}},"
			+ "{\"op\":\"create\",\"type\":\"users\",\"values\":{\"id\":\"t1\",\"name\":\"Reds\",\"is_team\":\"1\",\"team_sport\":\"soccer\"}},"
			+ "{\"op\":\"create\",\"type\":\"users\",\"values\":{\"id\":\"t2\",\"name\":\"Blues\",\"is_team\":\"1\",\"team_sport\":\"soccer\"}},"
			+ "{\"op\":\"create\",\"type\":\"users\",\"values\":{\"id\":\"p1\",\"name\":\"Ian Cole\"}},"
			+ "{\"op\":\"create\",\"type\":\"rosters\",\"values\":{\"id\":\"r1\",\"id_team\":\"t1\",\"id_user\":\"p1\",\"number\":\"9\"}},"
			+ "{\"op\":\"create\",\"type\":\"participants\",\"values\":{\"id_division\":\"game1\",\"id_event\":\"game1\",\"id_user\":\"t1\",\"is_team\":\"1\",\"seed\":\"1\"}},"
			+ "{\"op\":\"create\",\"type\":\"participants\",\"values\":{\"id_division\":\"game1\",\"id_event\":\"game1\",\"id_user\":\"t2\",\"is_team\":\"1\",\"seed\":\"2\"}}]";
		// The batch must report error 0, so a rejected create stops the test here instead of
		// failing later on a missing record.
		Assert.Equal(0, (int)app.Call("batch", "{\"ops\":" + ops + "}").GetField("error").n);
		app.Do("onMenuClicked page_admin_event_list");
		return app;
	}

	static JSONObject StoredHeat(AppSession _app, string _division, int _index) {
		JSONObject draw = _app.Call("get", "{\"type\":\"heatdraws\",\"id\":\"" + _division + "\"}").GetField("data");
		// Takes action 1 because action 0 of the seeded draw is the seeding action and action 1
		// the round holding the heats.
		return draw.GetField("actions").list[1].GetField("heats").list[_index];
	}

	static string[] Printed(string _name) {
		string folder = Path.Combine(Application.persistentDataPath, "print");
		// Returns an empty array when nothing has been printed yet, and matches files whose names
		// contain the given name between underscores.
		return Directory.Exists(folder) ? Directory.GetFiles(folder, "*_" + _name + "_*.txt") : new string[0];
	}

	[Fact]
	public void J26_HeadJudgeScoresEndsAndValidatesAHeatThenStartsTheNext() {
		using (AppSession app = Seeded()) {
			app.Do("clickItem 0");
			app.Do("clickItem 4");
			Assert.Equal("page_headjudge_scoring", app.Screen);
			app.Do("selectOption ev1_open;round_1_h0");
			app.Do("onBtnOk");
			app.Do("onBtnAction");
			// Auto start and auto print are switched on, so ending the heat should start heat 1
			// and print one copy of heat 0.
			app.Do("m_autoStartNext.set_isOn 1");
			app.Do("m_autoPrint.set_isOn 1");
			app.Do("m_nbPrintCopies.setValue 1");
			app.Do("onBtnOk");
			app.Do("onBtnStart");
			Assert.Contains("headjudge_scoring_ask_nbjudges_title", app.Render());
			app.Do("onBtnOk");
			// Each entry gives the rider and run to score, the score and the judge: Anna's run 1
			// gets 6 and 8 from judges 0 and 1 (average 7), her run 2 gets 5, and Bea's run 1 gets
			// 9.
			foreach (string[] score in new string[][] { new[] { "0 0", "6", "0" }, new[] { "0 0", "8", "1" }, new[] { "0 1", "5", "0" }, new[] { "1 0", "9", "0" } }) {
				app.Do("onBtnScore " + score[0]);
				app.Do("setValue 11");
				app.Do("setJudge " + score[2]);
				app.Do("setValue " + score[1]);
				app.Do("onBtnOk");
			}
			// Anna's total 12 is the sum 7 + 5.
			Assert.Contains("0: #1 Anna Lopez (red) – popup_input_score_run 1: 7 [6 8], popup_input_score_run 2: 5 [5] – headjudge_scoring_total 12", app.Render());
			app.Do("onBtnInterferences");
			app.Do("onBtnAdd");
			app.Do("setRider 1");
			app.Do("onBtnOk");
			// A late deduction of 1 on Anna and the interference on Bea change the stored totals:
			// Anna 12 − 1 = 11 and Bea 4.5 instead of 9.
			app.Do("onBtnAddDeduction 0 late 1");
			Assert.Contains("Anna Lopez – late -1; Bea Kim – popup_input_score_run 1 – popup_interference_set_judge 0;", app.Render());
			app.Do("onBtnClose");
			// Ending the heat brings up heat 1 with Cleo and the judge-count question again, and
			// after confirming, heat 1 is running.
			app.Do("onBtnEnd");
			Assert.Contains("Cleo Diaz", app.Render());
			Assert.Contains("headjudge_scoring_ask_nbjudges_title", app.Render());
			app.Do("onBtnOk");
			Assert.Contains("common_heat_status_running", app.Render());
			Assert.DoesNotContain("Anna Lopez", app.Render());

			JSONObject heat = StoredHeat(app, "ev1_open", 0);
			Assert.Equal((int)BSEventMgtHeat.HeatStatus.finished, (int)heat.GetField("status").n);
			JSONObject anna = heat.GetField("participants").list[0];
			Assert.Equal(1, (int)anna.GetField("rank").n);
			Assert.Equal(11f, (float)anna.GetField("total").n);
			Assert.Equal(4.5f, (float)heat.GetField("participants").list[1].GetField("total").n);
			Assert.Equal((int)BSEventMgtHeat.HeatStatus.running, (int)StoredHeat(app, "ev1_open", 1).GetField("status").n);
			// Auto print leaves exactly one printout of heat 0, and it lists Anna.
			Assert.Contains("#1 Anna Lopez", File.ReadAllText(Assert.Single(Printed("heat_round_1_h0"))));
		}
	}

	[Fact]
	public void J26_ReviewModeForcesRanksAndEntersWorkoutAndTricks() {
		// The first heat is stored as finished, so it is reviewed from the entry at item 5 instead
		// of being scored live.
		using (AppSession app = Seeded((int)BSEventMgtHeat.HeatStatus.finished)) {
			app.Do("clickItem 0");
			app.Do("clickItem 5");
			Assert.Contains("headjudge_scoring_review_mode", app.Render());
			app.Do("selectOption ev1_open;round_1_h0");
			app.Do("onBtnOk");
			app.Do("onBtnStart");
			Assert.Contains("common_heat_status_finished", app.Render());
			app.Do("onBtnTricksScore 0 0");
			app.Do("setValue 7");
			app.Do("onBtnTricks");
			// The round allows only "air,spin", so of spin, loop and air only spin+air are
			// expected in the display.
			app.Do("addTrick spin");
			app.Do("addTrick loop");
			app.Do("addTrick air");
			app.Do("onBtnOk");
			app.Do("onBtnOk");
			Assert.Contains("popup_input_score_run 1: 7 [7] spin+air", app.Render());
			app.Do("onBtnForceRank");
			// Forced ranks 2,1 put Anna second and Bea first, and both the forced_ranks string and
			// Bea's rank 1 are checked in storage.
			app.Do("setValue 2,1");
			app.Do("onBtnOk");
			Assert.Contains("0: #2 Anna Lopez", app.Render());
			// Reps 12 and time 95.5 are entered for rider 1, Bea, and read back on the workout
			// info popup.
			app.Do("onBtnWorkoutFinal 1");
			app.Do("setReps 12");
			app.Do("setTime 95.5");
			app.Do("onBtnOk");
			app.Do("onBtnWorkoutInfo");
			Assert.Contains("Bea Kim: 12 / 95.5 / 0", app.Render());
			app.Do("onBtnClose");
			app.Do("onBtnValidate");
			// After validation no heat is left loaded on the page.
			Assert.Contains("headjudge_scoring_no_heat", app.Render());
			JSONObject heat = StoredHeat(app, "ev1_open", 0);
			Assert.Equal("2,1", heat.GetField("forced_ranks").str);
			Assert.Equal(1, (int)heat.GetField("participants").list[1].GetField("rank").n);
		}
	}

	[Fact]
	public void J27_SingleGameRecordsPlaysLineUpAndScore() {
		using (AppSession app = Seeded()) {
			// Item 1 on the event list is the single game, and item 3 on its menu opens
			// single-game scoring.
			app.Do("clickItem 1");
			app.Do("clickItem 3");
			Assert.Equal("page_scoring_singlegame", app.Screen);
			Assert.Contains("4 soccer_shot_scored", app.Render());
			app.Do("m_scoring.onBtnStart");
			// Adding all to Reds' lineup puts p1 in it, which the stored lineup check at the end
			// relies on.
			app.Do("m_scoring.onBtnLineUp 0");
			app.Do("onBtnAddAll");
			app.Do("onBtnOk");
			app.Do("m_scoring.onBtnPlay 0 4 0");
			app.Do("m_scoring.onBtnPlay 1 13");
			// Three plays are entered but only two are stored, with Reds' scored shot credited to
			// #9 and a yellow card for Blues.
			app.Do("m_scoring.onBtnPlay 1 99");
			app.Do("m_scoring.onBtnScore 0");
			app.Do("setValue 1000");
			app.Do("setValue 2");
			app.Do("onBtnOk");
			app.Do("m_scoring.onBtnEnd");
			string shown = app.Render();
			Assert.Contains("Reds – Blues", shown);
			// The stored score is 2 – 0.
			Assert.Contains("2 – 0 (common_heat_status_finished)", shown);
			Assert.Contains("Reds soccer_shot_scored #9; Blues soccer_yellow_card", shown);
			JSONObject game = StoredHeat(app, "game1", 0);
			Assert.Equal(2, game.GetField("plays").list.Count);
			Assert.True(game.GetField("participants").list[0].GetField("lineup").HasField("p1"));
		}
	}

	[Fact]
	public void J28_CrewPagesOfEachRoleWithNoHeadJudgeConnected() {
		using (AppSession app = Seeded()) {
			app.Do("clickItem 0");
			app.Do("clickItem 4");
			app.Do("onBtnCancel");
			app.Do("onBtnServer");
			Assert.Equal("page_headjudge_server", app.Screen);
			Assert.Contains("headjudge_server_nb_judges 0 / 5", app.Render());
			Assert.Contains("headjudge_server_no_crew", app.Render());
			// Each row gives the role value picked on the crew popup, the page its judging button
			// must open and the label that page must show.
			string[,] roles = { { "102", "page_judge_scoring", "judge_client_type_judge #3" }, { "2", "page_judge_pbp", "judge_client_type_playbyplay" },
				{ "3", "page_judge_priority", "judge_client_type_priority" }, { "6", "page_judge_beach_commentator", "judge_client_type_beach" },
				{ "802", "page_judge_replay_operator", "judge_client_type_replay_ctrl #2" } };
			for (int i = 0; i < roles.GetLength(0); i++) {
				// Every pass joins as Zoe in one role, checks the no-head-judge notice on the
				// client page, opens the role's page and returns to the client page for the next
				// role.
				app.Do("onBtnCrew");
				app.Do("selectOption " + roles[i, 0]);
				app.Do("setValue Zoe");
				app.Do("onBtnOk");
				Assert.Equal("page_judge_client", app.Screen);
				Assert.Contains("judge_page_no_headjudge", app.Render());
				app.Do("onBtnJudging");
				Assert.Equal(roles[i, 1], app.Screen);
				Assert.Contains("Zoe", app.Render());
				Assert.Contains(roles[i, 2], app.Render());
				app.Do("onBtnClient");
			}
			// Cancelling a new role choice keeps the last role, the replay operator #2.
			app.Do("onBtnCrew");
			app.Do("selectOption 3");
			app.Do("onBtnCancel");
			Assert.Contains("judge_client_type_replay_ctrl #2", app.Render());
		}
	}

	[Fact]
	public void J29_EventCrewOpensTheLauncherSceneInPlaceOfTheMainScene() {
		List<string> errors = new List<string>();
		// Collects every message that is not a plain Log, so warnings, errors and exceptions fail
		// the test; it is attached only around the crew button.
		Application.LogCallback log = delegate(string _text, string _stack, LogType _type) { if (_type != LogType.Log) errors.Add(_text); };
		using (AppSession app = new AppSession()) {
			app.Do("onNext");
			Application.logMessageReceived += log;
			app.Do("onBtnEventCrew");
			Application.logMessageReceived -= log;
			// The render must consist of the launcher scene line alone.
			Assert.Equal("== scene: launcher", app.Render().Trim());
			Assert.Empty(errors);
		}
	}

	[Fact]
	public void J33_PrintsTheHeatDrawAHeatAndTheSchedule() {
		using (AppSession app = Seeded()) {
			app.Do("clickItem 0");
			// The heat draw is printed twice so two separate draw files are expected; the heat
			// choice also needs a heat picked, here ev1_open;round_1_h1.
			foreach (string choice in new[] { "heatdraw", "heatdraw", "heat", "schedule" }) {
				app.Do("onBtnAction");
				app.Do("selectOption print");
				app.Do("onBtnOk");
				app.Do("selectOption " + choice);
				app.Do("onBtnOk");
				if (choice == "heat") {
					app.Do("selectOption ev1_open;round_1_h1");
					app.Do("onBtnOk");
				}
				Assert.Contains("print_popup_done", app.Render());
				app.Do("onBtnOk");
			}
			string[] draws = Printed("heatdraw_ev1_open");
			Assert.Equal(2, draws.Length);
			// The draw printout lists heat 2 with Cleo and Dana under their seeds 2 and 3.
			Assert.Contains("Open – Final – common_heat_number 2\n  #2 Cleo Diaz (red)\n  #3 Dana Roy (blue)", File.ReadAllText(draws[0]));
			Assert.Contains("#1 Cleo Diaz (red)", File.ReadAllText(Assert.Single(Printed("heat_round_1_h1"))));
			// The schedule printout shows the event name followed by today's date.
			Assert.Contains("Summer Pro\n" + TODAY, File.ReadAllText(Assert.Single(Printed("schedule_0_0"))));
		}
	}

	[Fact]
	public void ActiveHeatsLeaveOutTheFinishedOnes() {
		// Heat 0 is finished and heat 1 running, so the active heats must hold heat 1 alone.
		using (AppSession app = Seeded((int)BSEventMgtHeat.HeatStatus.finished, (int)BSEventMgtHeat.HeatStatus.running)) {
			Dictionary<string, string> active = null;
			((BSOrganizerApp)BSApp.Instance).getAllActiveHeatsForEvent("ev1", false, false, delegate (int _e, Dictionary<string, string> _heats) { active = _heats; });
			// The active heats arrive through a callback, so the engine loop is pumped until idle
			// before the keys are compared.
			EngineLoop.RunUntilIdle();
			// Keys join division id and heat id with a semicolon, the same form the heat pickers
			// take in selectOption.
			Assert.Equal(new[] { "ev1_open;round_1_h1" }, active.Keys);
		}
	}
}
