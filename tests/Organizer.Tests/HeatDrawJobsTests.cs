using System.Collections.Generic;
using System.IO;
using Xunit;

/// <summary>Jobs J23–J25 and J30: a division's heat draw, its rounds, heats and scores, a round's results, the validation.</summary>
[Collection("engine")]
public class HeatDrawJobsTests {
	static JSONObject Call(AppSession _app, string _action, string _json) { return _app.Call(_action, _json.Replace('\'', '"'))["data"]; }
	static void Run(AppSession _app, params string[] _commands) { foreach (string c in _commands) _app.Do(c); }

	/// <summary>
	/// A new organizer whose organization has the live event "spring" (ended on _dateEnd, none: still running) with the
	/// divisions "open" (Open Men) and "women", judged by 3 judges, Open Men with _nbRiders riders seeded in order
	/// ("Rider 1" …), and the organization's heat-draw template "tp1": 2 heats of 4 (the best 2 of each go on), then a final of 4.
	/// </summary>
	static AppSession Start(int _nbRiders, string _dateEnd = "2020-05-01") {
		AppSession app = new AppSession();
		app.SignUp();
		string org = app.OrgId();
		app.Seed("events", "{'id':'spring','id_organization':'" + org + "','name':'Spring Open','status':'1','date_end':'" + _dateEnd + "','is_private':'0'}");
		app.Seed("divisions", "{'id':'spring_open','id_event':'spring','name':'Open Men','scoring_type':'classic','nb_judges':'3','tour_divisions':'t1'}");
		app.Seed("divisions", "{'id':'spring_women','id_event':'spring','name':'Open Women','scoring_type':'classic','nb_judges':'3'}");
		for (int i = 1; i <= _nbRiders; i++) {
			app.Seed("users", "{'id':'u" + i + "','name':'Rider " + i + "'}");
			app.Seed("participants", "{'id':'p" + i + "','id_user':'u" + i + "','id_division':'spring_open','id_event':'spring','seed':'" + i + "','label':'main','prize_money':'0'}");
		}
		app.Seed("tpl_heatdraws", "{'id':'tp1','id_organization':'" + org + "','name':'Two rounds','scoring_type':'classic','is_public':'0'}");
		app.Seed("heatdraws", Plan("template_tp1", "").exportToJSON().Print());
		return app;
	}

	/// <summary>A plan of 2 heats of 4 then a final of 4.</summary>
	static BSHeatDrawData Plan(string _key, string _event) {
		BSHeatDrawData plan = new BSHeatDrawData(_key, _event);
		plan.addAction(BSRoundTemplate.CreateFromTemplate(_key, BSEventMgtScoringRules.ScoringType.classic, 3, BSRoundTemplate.FindTemplate("heats_2x4")) as BSEventMgtAction);
		plan.addAction(BSRoundTemplate.CreateFromTemplate(_key, BSEventMgtScoringRules.ScoringType.classic, 3, BSRoundTemplate.FindTemplate("final_1x4")) as BSEventMgtAction);
		return plan;
	}

	/// <summary>The event list, the event, its divisions, then the heat draw of the division at that index.</summary>
	static void OpenDraw(AppSession _app, int _division) {
		Run(_app, "onMenuClicked page_admin_event_list", "clickItem 0", "onMenuClicked page_event_divisions", "clickItem " + _division, "selectOption heatdraw");
	}

	/// <summary>Open Men's draw made from the template and saved, then the division's rounds.</summary>
	static void DrawAndOpenRounds(AppSession _app) {
		OpenDraw(_app, 0);
		Run(_app, "onBtnOk", "onBtnOk", "onBtnSave", "onMenuClicked page_event_rounds", "onBtnCancel");
	}

	static BSHeatDrawData Stored(AppSession _app, string _key) {
		return new BSHeatDrawData(Call(_app, "get", "{'type':'heatdraws','id':'" + _key + "'}"));
	}

	/// <summary>The names in a stored heat, in slot order.</summary>
	static string Heat(AppSession _app, string _key, int _round, int _heat) {
		List<string> names = new List<string>();
		foreach (BSEventMgtHeatParticipant p in Stored(_app, _key).getRounds()[_round].getRoundHeatAt(_heat).getParticipants()) names.Add(p.getName(false, false));
		return string.Join(", ", names);
	}

	/// <summary>Judge 1's score of the first run of each rider of the first round's heat, as judges' devices store them.</summary>
	static void Score(AppSession _app, int _heat, params float[] _bySlot) {
		BSHeatDrawData plan = Stored(_app, "spring_open");
		List<BSEventMgtHeatParticipant> riders = plan.getRounds()[0].getRoundHeatAt(_heat).getParticipants();
		for (int i = 0; i < _bySlot.Length; i++) riders[i].setJudgeScore(0, 0, _bySlot[i]);
		Call(_app, "update", "{'type':'heatdraws','id':'spring_open','values':" + plan.exportToJSON().Print().Replace('"', '\'') + "}");
	}

	[Fact]
	public void J23_RoundsAddedLinkedAndSeededDrawTheParticipantsIntoTheFirstRound() {
		using (AppSession app = Start(8)) {
			OpenDraw(app, 0);
			Assert.Contains("eventaction_list_popup_createrounds_title", app.Render());
			// Two single rounds from round templates ("add more" once).
			Run(app, "selectOption single_round", "onBtnOk", "selectOption heats_2x4", "onBtnOk", "onFormSubmit",
				"onBtnOk", "selectOption final_1x4", "onBtnOk", "onFormSubmit", "onBtnCancel");
			Assert.Equal("page_eventaction_list", app.Screen);
			Assert.Contains("round_template_final_1x4", app.Render());
			Run(app, "onBtnLink", "onFormSubmit", "onFormSubmit", "onBtnAdvancement");
			Assert.Contains("heat 1: 1 (red), 4 (white), 5 (yellow), 8 (blue)", app.Render());
			// Custom full layout, then seeds 4 and 2 swapped by clicking them.
			Run(app, "m_type.setValue custom_full", "item0.onSeedClicked 1", "item1.onSeedClicked 0");
			Assert.Contains("heat 2: 4 (red), 3 (white), 6 (yellow), 7 (blue)", app.Render());
			Run(app, "onBtnSave", "onBtnSave", "onBtnSave");
			Assert.Equal("Rider 1, Rider 2, Rider 5, Rider 8", Heat(app, "spring_open", 0, 0));
			Assert.Equal("Rider 4, Rider 3, Rider 6, Rider 7", Heat(app, "spring_open", 0, 1));
		}
	}

	[Fact]
	public void J23_DrawCopiedFromATemplateOrFromAnotherEventsDivision() {
		using (AppSession app = Start(5)) {
			app.Seed("events", "{'id':'winter','id_organization':'" + app.OrgId() + "','name':'Winter Pro'}");
			app.Seed("divisions", "{'id':'winter_open','id_event':'winter','name':'Winter Open'}");
			app.Seed("heatdraws", Plan("winter_open", "winter").exportToJSON().Print());
			for (int i = 1; i <= 3; i++) app.Seed("participants", "{'id':'w" + i + "','id_user':'u" + i + "','id_division':'spring_women','id_event':'spring','seed':'" + i + "','label':'" + (i < 3 ? "main" : "waitinglist") + "'}");
			OpenDraw(app, 0);
			// No public template: OK chooses nothing.
			Run(app, "selectOption template_public", "onBtnOk", "onBtnOk");
			Assert.DoesNotContain("round_template", app.Render());
			Run(app, "onBtnAdd", "onBtnOk");
			Assert.Contains("> Two rounds", app.Render());
			Run(app, "onBtnOk");
			Assert.Equal("Rider 1, Rider 4, Rider 5", Heat(app, "spring_open", 0, 0));
			// The women's draw copied from the other event's division; the waiting list stays out.
			Run(app, "onMenuClicked page_event_divisions", "onBtnCancel", "clickItem 1", "selectOption heatdraw", "selectOption event", "onBtnOk",
				"selectOption winter", "onBtnOk", "selectOption winter_open", "onBtnOk");
			Assert.Contains("round_template_final_1x4", app.Render());
			Assert.Equal("Rider 1", Heat(app, "spring_women", 0, 0));
			Assert.Equal("Rider 2", Heat(app, "spring_women", 0, 1));
		}
	}

	[Fact]
	public void J24_HeatScoreCorrectionsChangeTheRankingAndThePrintedHeat() {
		using (AppSession app = Start(8)) {
			DrawAndOpenRounds(app);
			Run(app, "clickItem 0", "selectOption heats");
			Assert.Contains("heat 2 (pending): 1. Rider 2 0.00, 2. Rider 3 0.00", app.Render());
			Run(app, "clickItem 0", "onBtnEditScore 1 0", "setValue 8", "onBtnOk");
			Assert.Contains("Rider 4 (white): rank 1, 8.00 | run 1: 8.00", app.Render());
			// 11 is above the maximum and refused; then a second judge: (6 + 10) / 2 ties with 8 and the lower seed wins.
			Run(app, "onBtnEditScore 0 0", "setValue 11", "setValue 6", "onBtnOk", "onBtnEditScore 0 0", "setJudge 1", "setValue 10", "onBtnOk");
			Assert.Contains("Rider 1 (red): rank 1, 8.00", app.Render());
			Assert.Contains("Rider 4 (white): rank 2, 8.00", app.Render());
			Assert.Equal(2, Stored(app, "spring_open").getRounds()[0].getRoundHeatAt(0).getParticipants()[1].getRank());
			Run(app, "onBtnAction");
			Assert.Contains("print_popup_done", app.Render());
			string[] printed = Directory.GetFiles(Path.Combine(app.Folder, "app", "print"));
			Assert.Contains("Rider 4", File.ReadAllText(printed[0]));
			Run(app, "onBtnOk", "onBtnBack");
			Assert.Contains("heat 1 (pending): 1. Rider 1 8.00, 2. Rider 4 8.00", app.Render());
		}
	}

	[Fact]
	public void J25_RoundResultsCycleTheirColumnAndExportToTheFileAsked() {
		using (AppSession app = Start(8)) {
			DrawAndOpenRounds(app);
			Score(app, 0, 5, 7, 2, 1);
			Score(app, 1, 3, 9, 4, 6);
			Run(app, "clickItem 0", "selectOption results");
			Assert.Contains("1. Rider 3  9.00", app.Render());
			Assert.Contains("2. Rider 4  7.00", app.Render());
			Run(app, "onBtnChangeDataType");
			Assert.Contains("common_round_result_data_result_", app.Render());
			string folder = Path.Combine(app.Folder, "out");
			Run(app, "onBtnAction", "selectOption export_excel", "onBtnOk", "setValue " + Path.Combine(folder, "heats"), "onBtnOk");
			string[] lines = File.ReadAllLines(Path.Combine(folder, "heats.csv"));
			Assert.Equal(9, lines.Length);
			Assert.Equal("1\tRider 3\t9.00\t9.00\t", lines[1]);
			// An empty path exports nothing and keeps the folder remembered.
			Run(app, "onBtnAction", "selectOption export_excel", "onBtnOk", "setValue \"\"", "onBtnOk");
			Run(app, "onBtnAction", "selectOption export_excel", "onBtnOk");
			Assert.Contains(Path.Combine(folder, "round_template_heats_2x4_-_common_round_name_results.csv"), app.Render());
		}
	}

	[Fact]
	public void J30_ReviewedPrizesAndPointsAreStoredWhenTheSummaryValidates() {
		using (AppSession app = Start(8)) {
			DrawAndOpenRounds(app);
			Score(app, 0, 5, 7, 2, 1);
			Score(app, 1, 3, 9, 4, 6);
			app.Seed("tours", "{'id':'pro','name':'Pro Tour'}");
			app.Seed("tour_divisions", "{'id':'t1','id_tour':'pro','name':'Open'}");
			// The event went live and its end date has passed: it is over and waits for its validation.
			Run(app, "onMenuClicked page_admin_event_list", "clickItem 0");
			Assert.Contains("event_menu_btn_validate", app.Render());
			Run(app, "clickItem 2");
			Assert.Equal("page_event_review", app.Screen);
			Assert.Contains("1/2 - Open Men", app.Render());
			// Edit with no participant chosen does nothing.
			Run(app, "onBtnEdit", "clickItem 3", "m_inputPrizeMoney.setValue 500", "m_inputTourPoints.setValue 120", "onBtnEdit");
			Assert.Contains("Rider 4 – 500 – Pro Tour – Open: 120", app.Render());
			Run(app, "onBtnNext");
			Assert.Contains("2/2 - Open Women", app.Render());
			Run(app, "onBtnNext");
			Assert.Equal("page_event_summary", app.Screen);
			Assert.Contains("Open Men: 1. Rider 3 9.00, 2. Rider 4 7.00, 3. Rider 7 6.00", app.Render());
			Run(app, "onBtnAction", "onBtnCancel");
			Assert.Equal("0", Call(app, "get", "{'type':'participants','id':'p4'}")["prize_money"].str);
			Run(app, "onBtnAction", "onBtnOk");
			JSONObject rider4 = Call(app, "get", "{'type':'participants','id':'p4'}");
			Assert.Equal("500", rider4["prize_money"].str);
			Assert.Equal(120, new BSOrganizationEventParticipant(rider4).getTourPoints("t1"));
			Assert.Equal("1", Call(app, "get", "{'type':'events','id':'spring'}")["is_validated"].str);
			Assert.DoesNotContain("SettingsRight", app.Render());
		}
	}

	[Fact]
	public void EndedHeatsSendTheirBestTwoIntoTheFinalWhichRanksTheDivision() {
		using (AppSession app = Start(8, "")) {
			DrawAndOpenRounds(app);
			// The head judge scores and ends both heats of round 1 (heat 1: Riders 1, 4, 5, 8; heat 2: Riders 2, 3, 6, 7).
			Run(app, "onMenuClicked page_admin_event_list", "clickItem 0", "clickItem 4");
			foreach (string[] scores in new[] { new[] { "5", "7", "2" }, new[] { "3", "9", "0", "6" } }) {
				Run(app, "onBtnOk", "onBtnStart", "onBtnOk");
				for (int slot = 0; slot < scores.Length; slot++) Run(app, "onBtnScore " + slot + " 0", "setValue " + scores[slot], "onBtnOk");
				Run(app, "onBtnEnd", "onBtnAddHeat");
			}
			Assert.Equal("Rider 4, Rider 3, Rider 1, Rider 7", Heat(app, "spring_open", 1, 0));
			Run(app, "onBtnOk", "onBtnStart", "onBtnOk", "onBtnScore 3 0", "setValue 8", "onBtnOk", "onBtnScore 1 0", "setValue 4", "onBtnOk", "onBtnEnd");
			Run(app, "onMenuClicked page_event_rounds", "onBtnCancel", "clickItem 1", "selectOption heats");
			Assert.Contains("heat 1 (finished): 1. Rider 7 8.00, 2. Rider 3 4.00, 3. Rider 1 0.00, 4. Rider 4 0.00", app.Render());
			app.Call("update", "{\"type\":\"events\",\"id\":\"spring\",\"values\":{\"date_end\":\"2020-05-01\"}}");
			Run(app, "onMenuClicked page_admin_event_list", "clickItem 0", "clickItem 2", "onBtnNext", "onBtnNext");
			Assert.Contains("Open Men: 1. Rider 7 8.00, 2. Rider 3 4.00, 3. Rider 1 0.00, 4. Rider 4 0.00, 5. Rider 2 3.00, 6. Rider 5 2.00", app.Render());
		}
	}

	[Fact]
	public void SavingTheDrawRedrawsTheFirstRoundOnlyUntilOneOfItsHeatsHasStarted() {
		using (AppSession app = Start(5)) {
			OpenDraw(app, 0);
			Run(app, "onBtnOk", "onBtnOk");
			Assert.Equal("Rider 2, Rider 3", Heat(app, "spring_open", 0, 1));
			app.Seed("users", "{'id':'u6','name':'Rider 6'}");
			app.Seed("participants", "{'id':'p6','id_user':'u6','id_division':'spring_open','id_event':'spring','seed':'6','label':'main'}");
			Run(app, "onBtnSave");
			Assert.Equal("Rider 2, Rider 3, Rider 6", Heat(app, "spring_open", 0, 1));
			// A run scored: the heats stay as they are from then on.
			Run(app, "onMenuClicked page_event_rounds", "onBtnCancel", "clickItem 0", "selectOption heats", "clickItem 1", "onBtnEditScore 0 0", "setValue 5", "onBtnOk");
			app.Seed("users", "{'id':'u7','name':'Rider 7'}");
			app.Seed("participants", "{'id':'p7','id_user':'u7','id_division':'spring_open','id_event':'spring','seed':'1','label':'main'}");
			Run(app, "onMenuClicked page_eventaction_list", "onBtnSave");
			Assert.Equal("Rider 2, Rider 3, Rider 6", Heat(app, "spring_open", 0, 1));
			Assert.Equal(5f, Stored(app, "spring_open").getRounds()[0].getRoundHeatAt(1).getParticipants()[0].getTotal());
		}
	}
}
