/*
 * Runs the event-management journeys end to end on a fresh AppSession. Start gives a signed-up
 * organizer on the organization page, optionally with organization flags set and the program
 * relaunched; the tests then seed records on the server as other users would and drive pages with
 * host commands. Results are checked both on screen and in stored records read back through the
 * backend protocol. The helpers write protocol JSON with single quotes, read one field or a
 * filtered list, and seed an event, its divisions or users. The "engine" collection makes these
 * tests run one at a time over the shared engine state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using UnityEngine;
using Xunit;

/// <summary>Jobs J12–J22: events, their menu, divisions, participants, athletes and teams, imports, rosters, single games.</summary>
[Collection("engine")]
public class EventJobsTests {
	/// <summary>A new organizer on the organization's page; the flags given (is_validated, is_light…) are set on the organization and the program relaunched.</summary>
	static AppSession Start(params string[] _flags) {
		AppSession app = new AppSession();
		app.SignUp();
		// Flags are set only when some are given, because SetOrgFlags also relaunches the program.
		if (_flags.Length > 0) app.SetOrgFlags(_flags);
		return app;
	}

	/// <summary>A backend call with the JSON written with single quotes; answers its data.</summary>
	static JSONObject Call(AppSession _app, string _action, string _json) { return _app.Call(_action, _json.Replace('\'', '"'))["data"]; }
	/// <summary>
	/// Null when the get answers no data or the record lacks the field, which is how the tests
	/// check that a record was deleted.
	/// </summary>
	static string Field(AppSession _app, string _type, string _id, string _field) {
		JSONObject data = Call(_app, "get", "{'type':'" + _type + "','id':'" + _id + "'}");
		return data == null || !data.HasField(_field) ? null : data[_field].str;
	}
	/// <summary>
	/// Lists one type filtered on a single field equal to a value and answers the items array; an
	/// empty array gives Count 0.
	/// </summary>
	static JSONObject Items(AppSession _app, string _type, string _field, string _value) {
		return Call(_app, "list", "{'type':'" + _type + "','where':{'" + _field + "':'" + _value + "'}}")["items"];
	}
	/// <summary>
	/// Each command goes through Do, so frames run until idle before the next command is given.
	/// </summary>
	static void Run(AppSession _app, params string[] _commands) { foreach (string c in _commands) _app.Do(c); }

	/// <summary>Event "cup" of the organization (over when _over), with the divisions given ("id:name", team divisions of soccer).</summary>
	static void SeedEvent(AppSession _app, bool _over = false, params string[] _divisions) {
		// A finished event uses a fixed past day, otherwise today in yyyy-MM-dd; start and end are
		// always the same day.
		string day = _over ? "2020-01-01" : DateTime.Today.ToString("yyyy-MM-dd");
		// The event id is always "cup" and it starts private.
		_app.Seed("events", "{'id':'cup','id_organization':'" + _app.OrgId() + "','name':'Spring Cup','location_name':'Biarritz','is_private':'1','date_start':'" + day + "','date_end':'" + day + "'}");
		foreach (string d in _divisions) {
			// "open:Open" becomes division id cup_open with id_division open and name Open;
			// is_team is "1" only when the id part is exactly "teams".
			string[] parts = d.Split(':');
			_app.Seed("divisions", "{'id':'cup_" + parts[0] + "','id_event':'cup','id_division':'" + parts[0] + "','name':'" + parts[1] + "','sport':'soccer','is_team':'" + (parts[0] == "teams" ? "1" : "0") + "'}");
		}
	}

	static void SeedUsers(AppSession _app, params string[] _names) {
		// The id is the first word lowercased, so "Kai Lenny" gets id kai; every seeded user is a
		// man and not a team.
		foreach (string n in _names) _app.Seed("users", "{'id':'" + n.Split(' ')[0].ToLower() + "','name':'" + n + "','gender':'man','is_team':'0'}");
	}

	/// <summary>The event list's Add, then the form (type: "0" normal, "1" test).</summary>
	static void AddEvent(AppSession _app, string _id, string _type = "0") {
		// The event name is "Cup " plus the id, so AddEvent(app, "cup1") stores the name "Cup
		// cup1".
		Run(_app, "onMenuClicked page_admin_event_list", "onBtnAdd", "selectOption " + _type, "setFormValue id " + _id, "setFormValue name \"Cup " + _id + "\"", "setFormValue location_name Biarritz", "onFormSubmit");
	}

	/// <summary>The event list, the event "cup", then the participants of its first division.</summary>
	static void OpenParticipants(AppSession _app) {
		// Both clickItem 0 steps pick the first row: the first event in the list, then its first
		// division.
		Run(_app, "onMenuClicked page_admin_event_list", "clickItem 0", "onMenuClicked page_event_divisions", "clickItem 0", "selectOption participants");
	}

	static int ImageWidth(AppSession _app, string _path) {
		using (HttpClient http = new HttpClient()) {
			Texture2D tex = new Texture2D(2, 2);
			// The texture starts at 2x2 and takes the downloaded image's size; if the bytes are
			// not an image, LoadImage fails and the width stays 2.
			tex.LoadImage(http.GetByteArrayAsync(_app.Server.Url + "images/" + _path).Result);
			return tex.width;
		}
	}

	[Fact]
	public void J12_EventListOpensAnEventAndTheMenuReopensTheLastOne() {
		using (AppSession app = Start()) {
			app.Seed("events", "{'id':'e1','id_organization':'" + app.OrgId() + "','name':'Spring Cup'}");
			app.Seed("events", "{'id':'e2','id_organization':'" + app.OrgId() + "','name':'Summer Cup'}");
			app.Do("onMenuClicked page_admin_event_list");
			Assert.Contains("Spring Cup", app.Render());
			// Row 1 is the second seeded event, so the menu opened here is for "Summer Cup".
			app.Do("clickItem 1");
			Assert.Equal("page_event_menu", app.Screen);
			Assert.Contains("Summer Cup", app.Render());

			// Leaving for the organization page and asking for the last event is expected to
			// reopen that same event.
			Run(app, "onMenuClicked page_org_edit", "onMenuClicked page_admin_last_event");
			Assert.Equal("page_event_menu", app.Screen);
			Assert.Contains("Summer Cup", app.Render());

			// Another organization has not that last event.
			app.Seed("organizations", "{'name':'Beach Club','admins':['" + Items(app, "users", "email", "ann@club.org")[0]["id"].str + "']}");
			app.Launch();
			// After the relaunch, the title opens the organization list and row 1 picks the newly
			// seeded organization.
			Run(app, "onBtnTitle", "clickItem 1");
			Assert.DoesNotContain("org_menu_btn_last_event", app.Render());
		}
	}

	[Fact]
	public void J13_CreateAnEventCopiesTheOrgImagesAndRefusesATakenId() {
		using (AppSession app = Start()) {
			// The organization's profile picture is uploaded first, so the event profile checked
			// below can only come from a copy.
			app.PutImage("organizer/profile_" + app.OrgId() + ".jpg");
			app.Seed("tpl_divisions", "{'id_organization':'" + app.OrgId() + "','id_division':'open','name':'Open'}");
			AddEvent(app, "cup1");
			Assert.Equal("page_division_add_multi", app.Screen);
			Assert.Equal("Cup cup1", Field(app, "events", "cup1", "name"));
			// 16 is the width PutImage stores, so the event's profile is expected to be a copy of
			// the organization's picture.
			Assert.Equal(16, ImageWidth(app, "events/profile_cup1.jpg"));

			// The only template is selected: saved, it leaves the page without a question.
			app.Do("onBtnSave");
			// The same id a second time keeps the form open with the id-exists error.
			AddEvent(app, "cup1");
			Assert.Equal("page_event_add", app.Screen);
			Assert.Contains("common_form_error_id_exists", app.Render());

			app.Do("onBtnOk");
			// Type "1" creates a test event, stored with is_test set to "1".
			AddEvent(app, "trial", "1");
			Assert.Equal("1", Field(app, "events", "trial", "is_test"));
		}
	}

	[Fact]
	public void J13_LightOrganizationCreatesASingleGameWithItsDivision() {
		using (AppSession app = Start("is_light")) {
			AddEvent(app, "derby");
			// A light organization stores the event as type "1" together with a division whose id
			// is the event id.
			Assert.Equal("1", Field(app, "events", "derby", "event_type"));
			Assert.Equal("derby", Field(app, "divisions", "derby", "id_event"));
			Assert.Equal("page_event_menu", app.Screen);
			Assert.Contains("home: ", app.Render());
		}
	}

	[Fact]
	public void J13_AnImportedEventPreselectsTheTemplatesOfItsSportCodes() {
		using (AppSession app = Start("third_party")) {
			// Each entry splits into id, name and sport code; u12 gets an empty code, so only open
			// can match the imported division's OPEN_M.
			foreach (string d in new string[] { "open:Open:OPEN_M", "u12:Under 12:" }) app.Seed("tpl_divisions", "{'id':'" + d.Split(':')[0] + "','id_organization':'" + app.OrgId() + "','name':'" + d.Split(':')[1] + "','division_sport_code':'" + d.Split(':')[2] + "'}");
			app.Seed("import_events", "{'id':'fed','id_organization':'" + app.OrgId() + "','name':'Fed Open','divisions':[{'id':'x','division_sport_code':'OPEN_M'}]}");
			// Type 0 followed by two OKs is the path for taking the imported event; only the
			// location is filled in by hand.
			Run(app, "onMenuClicked page_admin_event_list", "onBtnAdd", "selectOption 0", "onBtnOk", "onBtnOk", "setFormValue location_name Lacanau", "onFormSubmit");
			Assert.Equal("page_division_add_multi", app.Screen);
			// "> Open" is how a preselected template shows in the rendered text.
			Assert.Contains("> Open", app.Render());
			Assert.DoesNotContain("> Under 12", app.Render());
		}
	}

	[Fact]
	public void J14_EventMenuPublishesRunsAndCopiesItsLinks() {
		using (AppSession app = Start()) {
			SeedEvent(app);
			Run(app, "onMenuClicked page_admin_event_list", "clickItem 0", "onMenuUnlock");
			// Unlocking is refused while the organization is not validated.
			Assert.Contains("event_menu_popup_error_org_not_validated", app.Render());

			// All four pictures are uploaded before the flag is set, so unlocking can go through
			// once the organization is validated.
			foreach (string img in new[] { "events/banner_cup", "events/profile_cup", "organizer/banner_" + app.OrgId(), "organizer/profile_" + app.OrgId() }) app.PutImage(img + ".jpg");
			app.SetOrgFlags("is_validated");
			// The relaunch done by SetOrgFlags ends on the organization page; the last-event entry
			// reopens "cup" there.
			Run(app, "onMenuClicked page_admin_last_event", "onMenuUnlock");
			// Unlocking publishes the event: is_private goes from "1" to "0".
			Assert.Equal("0", Field(app, "events", "cup", "is_private"));
			Assert.Contains("event_menu_btn_lock", app.Render());

			app.Do("onMenuGoLive");
			// Going live stores status "1"; putting it on hold then stores status_sub "2".
			Assert.Equal("1", Field(app, "events", "cup", "status"));
			app.Do("onMenuGoOnHold");
			Assert.Equal("2", Field(app, "events", "cup", "status_sub"));

			Run(app, "onBtnAction", "selectOption eventid", "onBtnOk");
			Assert.Equal("cup", GUIUtility.systemCopyBuffer);
			// The first OK closes the popup of the previous copy; the iframe snippet is only
			// required to contain the event id.
			Run(app, "onBtnOk", "onBtnAction", "selectOption eventiframe", "onBtnOk", "onBtnOk");
			Assert.Contains("cup", GUIUtility.systemCopyBuffer);
		}
	}

	[Fact]
	public void J14_FinishedEventIsValidatedAndExportedPerDivision() {
		using (AppSession app = Start()) {
			// third_party is set through a plain update because SetOrgFlags can only store "1";
			// Launch then makes the program read the new value.
			Call(app, "update", "{'type':'organizations','id':'" + app.OrgId() + "','values':{'third_party':'federation'}}");
			app.Launch();
			SeedEvent(app, true, "open:Open", "women:Women");
			Run(app, "onMenuClicked page_admin_event_list", "clickItem 0", "onMenuExportFFS", "onBtnOk");
			Assert.Contains("event_menu_popup_export_success", app.Render());
			// The export stores one record per division, keyed by the division id.
			Assert.Equal("cup_women", Field(app, "exports", "cup_women", "id_division"));

			Run(app, "onBtnOk", "onMenuValidateResults");
			Assert.Equal("page_event_review", app.Screen);
		}
	}

	[Fact]
	public void J14_DeleteIsRefusedWhileTheEventHasDivisions() {
		using (AppSession app = Start()) {
			SeedEvent(app, false, "open:Open");
			// Deleting the event is refused while it still has a division.
			Run(app, "onMenuClicked page_admin_event_list", "clickItem 0", "onBtnAction", "selectOption delete", "onBtnOk", "onBtnOk");
			Assert.Contains("event_menu_delete_popup_error_content_divisions", app.Render());

			// The division is removed through the protocol, so the second attempt finds the event
			// empty and deletes it.
			Call(app, "delete", "{'type':'divisions','id':'cup_open'}");
			Run(app, "onBtnOk", "onBtnAction", "selectOption delete", "onBtnOk", "onBtnOk");
			Assert.Equal("page_admin_event_list", app.Screen);
			Assert.Null(Field(app, "events", "cup", "name"));
		}
	}

	[Fact]
	public void J15_EditTheEventItsLocationAndPrintItsSchedule() {
		using (AppSession app = Start()) {
			SeedEvent(app);
			app.Seed("spots", "{'id':'101','name':'Grande Plage'}");
			// An empty name is refused with the required error and the edit page stays open.
			Run(app, "onMenuClicked page_admin_event_list", "clickItem 0", "onMenuEventEdit", "setFormValue name \"\"", "onFormSubmit");
			Assert.Equal("page_event_edit", app.Screen);
			Assert.Contains("common_form_error_required", app.Render());
			Run(app, "setFormValue name \"Autumn Cup\"", "onFormSubmit");
			Assert.Equal("page_event_menu", app.Screen);
			Assert.Equal("Autumn Cup", Field(app, "events", "cup", "name"));

			// Row 1 of the event menu opens the location search; "plage" is expected to list the
			// seeded spot as row 0.
			Run(app, "clickItem 1", "setFormValue search plage", "clickItem 0", "onBtnOk");
			Assert.Equal("page_event_menu", app.Screen);
			Assert.Contains("Autumn Cup", app.Render());
			Assert.Equal("101", Field(app, "events", "cup", "spot_id"));

			Run(app, "onMenuClicked page_event_schedule", "clickItem 0");
			Assert.Contains("print_popup_done", app.Render());
			// Printing writes files under the app data folder's print directory; the first one is
			// expected to hold the event name.
			string[] printed = Directory.GetFiles(Path.Combine(app.Folder, "app", "print"));
			Assert.Contains("Autumn Cup", File.ReadAllText(printed[0]));
		}
	}

	[Fact]
	public void J16_AddDivisionsFromTemplatesAndOneByOne() {
		using (AppSession app = Start()) {
			app.Seed("tpl_divisions", "{'id':'open','id_organization':'" + app.OrgId() + "','id_division':'open','name':'Open Men','sport':'surf'}");
			app.Seed("tpl_divisions", "{'id':'women','id_organization':'" + app.OrgId() + "','id_division':'women','name':'Open Women','sport':'surf'}");
			AddEvent(app, "cup");
			// Both templates are selected before saving, so both become divisions of the new
			// event.
			Run(app, "clickItem 0", "clickItem 1", "onBtnSave");
			Assert.Equal("page_event_divisions", app.Screen);
			Assert.Contains("Open Women", app.Render());

			// The division id is prefixed with the event id, so id u12 is stored as cup_u12.
			string[] addOne = { "onBtnAdd", "selectOption one", "setFormValue id u12", "setFormValue id_division u12", "setFormValue name \"Under 12\"", "onFormSubmit" };
			Run(app, addOne);
			Assert.Equal("Under 12", Field(app, "divisions", "cup_u12", "name"));
			app.Do("onMenuClicked page_event_divisions");
			Run(app, addOne);
			Assert.Contains("division_add_form_error_division_exists", app.Render());
			// Confirming the duplicate keeps it under the id suffixed "*2".
			app.Do("onBtnOk");
			Assert.Equal("cup", Field(app, "divisions", "cup_u12*2", "id_event"));

			// Row 1 is the second division of the event.
			Run(app, "onMenuClicked page_event_divisions", "clickItem 1", "selectOption participants");
			Assert.Equal("page_participant_list", app.Screen);
		}
	}

	[Fact]
	public void J17_EditAndDeleteADivision() {
		using (AppSession app = Start()) {
			SeedEvent(app, false, "open:Open");
			Run(app, "onMenuClicked page_admin_event_list", "clickItem 0", "onMenuClicked page_event_divisions", "clickItem 0", "selectOption edit");
			Run(app, "setFormValue name \"Open Men\"", "onFormSubmit");
			Assert.Equal("page_event_divisions", app.Screen);
			Assert.Equal("Open Men", Field(app, "divisions", "cup_open", "name"));

			// The edit form's delete button, confirmed with OK, removes the division record.
			Run(app, "clickItem 0", "selectOption edit", "clickButton division_edit_btn_delete", "onBtnOk");
			Assert.Equal("page_event_divisions", app.Screen);
			Assert.Null(Field(app, "divisions", "cup_open", "name"));
		}
	}

	[Fact]
	public void J18_AddParticipantsMoveTheirSeedsAndEditOne() {
		using (AppSession app = Start("is_validated")) {
			SeedEvent(app, false, "open:Open");
			SeedUsers(app, "Kai Lenny", "John Florence");
			OpenParticipants(app);
			// Two users are picked through the search and cart; their seeds follow the order
			// picked, so john gets seed 2.
			Run(app, "addParticipant", "m_searchInput.setValue kai", "clickItem 0", "m_searchInput.setValue john", "clickItem 0", "onBtnCart", "onBtnConfirm");
			Assert.Equal("page_participant_list", app.Screen);
			Assert.Equal("2", Items(app, "participants", "id_user", "john")[0]["seed"].str);

			// Row 0 is the waiting-list separator (no heat draw yet): John is row 2.
			Run(app, "clickItem 2", "onBtnSeedUp", "onBtnSave");
			Assert.Equal("1", Items(app, "participants", "id_user", "john")[0]["seed"].str);
			// john now holds row 1: seed-down is undone, then john is swapped with kai, chosen by
			// participant id, so kai ends with seed 1.
			Run(app, "clickItem 1", "onBtnSeedDown", "onBtnUndo", "onBtnSeedSwap", "selectOption " + Items(app, "participants", "id_user", "kai")[0]["id"].str, "onBtnOk", "onBtnSave");
			Assert.Equal("1", Items(app, "participants", "id_user", "kai")[0]["seed"].str);

			// Row 1 now holds kai, whose bib is set to 42.
			Run(app, "clickItem 1", "onBtnParticipantEdit", "selectOption edit_info", "setFormValue bib 42", "onFormSubmit");
			Assert.Equal("page_participant_list", app.Screen);
			Assert.Equal("42", Items(app, "participants", "id_user", "kai")[0]["bib"].str);
		}
	}

	[Fact]
	public void J18_ConfirmMoveRemoveReseedAndExportParticipants() {
		using (AppSession app = Start("is_validated")) {
			SeedEvent(app, false, "open:Open", "women:Women");
			SeedUsers(app, "Kai Lenny", "John Florence", "Kelly Slater");
			app.Seed("participants", "{'id':'p1','id_user':'kai','id_division':'cup_open','seed':'1'}");
			// p2 belongs to an order and waits for confirmation, which lets the confirm action
			// apply to it.
			app.Seed("participants", "{'id':'p2','id_user':'john','id_division':'cup_open','seed':'2','id_order':'o1','registration_status':'notconfirmed'}");
			app.Seed("participants", "{'id':'p3','id_user':'kelly','id_division':'cup_open','seed':'3'}");
			// A tour whose ranking puts Kelly first.
			app.Seed("tours", "{'id':'t','id_organization':'" + app.OrgId() + "','name':'Tour'}");
			app.Seed("tour_divisions", "{'id':'td','id_tour':'t','id_division':'open','sport':'soccer','name':'Open'}");
			app.Seed("tour_stops", "{'id_tour_division':'td','id_division':'old_open'}");
			// The C# text \\' becomes \' and then \" after the quote replace, so tour_points is
			// stored as the string {"td":500}.
			app.Seed("participants", "{'id_user':'kelly','id_division':'old_open','tour_points':'{\\'td\\':500}'}");
			OpenParticipants(app);

			// Row 2 is p2, because row 0 is the waiting-list separator.
			Run(app, "clickItem 2", "onBtnParticipantEdit", "selectOption reg_confirm", "onBtnOk");
			Assert.Equal("confirmed", Field(app, "participants", "p2", "registration_status"));
			// The participant moves to the women division while the list still shows the open one.
			Run(app, "onBtnParticipantEdit", "selectOption change_division", "selectOption cup_women", "onBtnOk");
			Assert.Equal("cup_women", Field(app, "participants", "p2", "id_division"));
			// Row 1 is p1, and the manual removal deletes its record.
			Run(app, "clickItem 1", "onBtnParticipantEdit", "selectOption remove_manual", "onBtnOk");
			Assert.Null(Field(app, "participants", "p1", "id_user"));

			// Seeding from tour division td puts kelly, the only one with tour points, in seed 1.
			Run(app, "onBtnAction", "selectOption seed_tour", "selectOption td", "onBtnOk", "onBtnSave");
			Assert.Equal("1", Field(app, "participants", "p3", "seed"));

			string file = Path.Combine(app.Folder, "open.csv");
			// The export writes a CSV at the path given to setValue.
			Run(app, "onBtnAction", "selectOption export", "setValue " + file, "onBtnOk");
			Assert.Contains("Kelly Slater", File.ReadAllText(file));
		}
	}

	[Fact]
	public void J18_ParticipantsOfARealEventNeedAValidatedOrganization() {
		using (AppSession app = Start()) {
			SeedEvent(app, false, "open:Open");
			OpenParticipants(app);
			// The event is not a test event and the organization is not validated, so adding is
			// refused with a popup.
			app.Do("addParticipant");
			Assert.Equal("page_participant_list", app.Screen);
			Assert.Contains("event_menu_popup_error_org_not_validated", app.Render());
		}
	}

	[Fact]
	public void J19_CreateAnAthleteFromTheSearchAndEnterIt() {
		using (AppSession app = Start("is_validated")) {
			SeedEvent(app, false, "open:Open");
			OpenParticipants(app);
			// A search with no matches offers creating a user in row 0.
			Run(app, "addParticipant", "m_searchInput.setValue zed", "clickItem 0");
			Assert.Equal("page_user_add", app.Screen);
			Run(app, "setFormValue name \"Zed Ray\"", "setFormValue email zed@ray.org", "setFormValue country_code FR", "onFormSubmit");
			Assert.Equal("page_user_add", app.Screen);
			// Without a birthdate the form is refused with the date error.
			Assert.Contains("common_form_error_date", app.Render());

			Run(app, "setFormValue birthdate 2001-02-03", "onFormSubmit");
			Assert.Equal("page_user_search_or_add", app.Screen);
			app.Do("onBtnConfirm");
			Assert.Contains("Zed Ray", app.Render());
			// The new user is stored with the e-mail entered in the form.
			Assert.Equal("zed@ray.org", Call(app, "list", "{'type':'users','q':'Zed'}")["items"][0]["email"].str);
		}
	}

	[Fact]
	public void J20_ImportParticipantsFromACsvFile() {
		using (AppSession app = Start("is_validated")) {
			SeedEvent(app, false, "open:Open");
			SeedUsers(app, "Kelly Slater");
			string csv = Path.Combine(app.Folder, "riders.csv");
			// The CSV has a header, two riders and a blank row, which is expected to add nothing.
			File.WriteAllText(csv, "Name,Gender,Birth\nKelly Slater,man,1972-02-11\nLaird Hamilton,man,1964-03-02\n,,\n");
			OpenParticipants(app);
			// Each setValue maps a column index to a user field before the rows are matched.
			Run(app, "onBtnAction", "selectOption import", "setValue " + csv, "onBtnOk", "setValue 0 full_name", "setValue 1 gender", "setValue 2 birthdate", "onBtnOk");
			Assert.Equal("page_user_match", app.Screen);
			// "-> " marks a row matched to an existing user; the second rider has no user yet and
			// is created.
			Assert.Contains("-> Kelly Slater", app.Render());

			Run(app, "onBtnSave", "onBtnOk");
			Assert.Equal("page_participant_list", app.Screen);
			// Two participants: one matched, one created; the blank row adds none.
			Assert.Equal(2, Items(app, "participants", "id_division", "cup_open").Count);
			Assert.Contains("laird hamilton", app.Render().ToLower());
		}
	}

	[Fact]
	public void J20_AUserMatchedByTwoRowsIsImportedOnceWithTheLastRowsTag() {
		using (AppSession app = Start("is_validated")) {
			SeedEvent(app, false, "open:Open");
			SeedUsers(app, "Kelly Slater");
			string csv = Path.Combine(app.Folder, "riders.csv");
			// Both rows match the same seeded user and differ only in their tag.
			File.WriteAllText(csv, "Name,Gender,Tag\nKelly Slater,man,A1\nKelly Slater,man,B2\n");
			OpenParticipants(app);
			Run(app, "onBtnAction", "selectOption import", "setValue " + csv, "onBtnOk", "setValue 0 full_name", "setValue 1 gender", "setValue 2 tag", "onBtnOk", "onBtnSave", "onBtnOk");
			Assert.Equal("page_participant_list", app.Screen);
			// The single participant carries the tag of the last row, B2.
			Assert.Equal("B2", Items(app, "participants", "id_division", "cup_open")[0]["tag"].str);
		}
	}

	[Fact]
	public void J21_ManageATeamRosterBySearchAndEditAnEntry() {
		using (AppSession app = Start("is_validated")) {
			SeedEvent(app, false, "teams:Teams");
			SeedUsers(app, "Kai Lenny");
			app.Seed("users", "{'id':'lions','name':'Red Lions','is_team':'1','team_sport':'soccer'}");
			app.Seed("participants", "{'id_user':'lions','id_division':'cup_teams','seed':'1','is_team':'1'}");
			OpenParticipants(app);
			// Row 1 is the team, because row 0 is the separator.
			Run(app, "clickItem 1", "onBtnParticipantEdit", "selectOption manage_roster");
			Assert.Equal("page_roster_list", app.Screen);
			Run(app, "onBtnAdd", "selectOption search", "onBtnOk", "m_searchInput.setValue kai", "clickItem 0", "onBtnCart", "onBtnConfirm");
			Assert.Contains("Kai Lenny", app.Render());

			Run(app, "clickItem 0", "setFormValue number 7", "setFormValue position soccer_gk", "onFormSubmit");
			// The roster row shows the shirt number before the name.
			Assert.Contains("#7 Kai Lenny", app.Render());
			Assert.Equal("soccer_gk", Items(app, "rosters", "id_team", "lions")[0]["position"].str);

			// The entry's remove button, confirmed with OK, deletes its roster record.
			Run(app, "clickItem 0", "clickButton user_roster_edit_btn_remove", "onBtnOk");
			Assert.Equal(0, Items(app, "rosters", "id_team", "lions").Count);
		}
	}

	[Fact]
	public void J21_ARosterWhoseTeamIsGoneOffersNoAdd() {
		List<string> exceptions = new List<string>();
		// Collects any log message containing "Exception"; the stack trace and log type are
		// ignored.
		Application.LogCallback log = delegate(string _text, string _stack, LogType _type) { if (_text.Contains("Exception")) exceptions.Add(_text); };
		using (AppSession app = Start("is_validated")) {
			SeedEvent(app, false, "teams:Teams");
			app.Seed("users", "{'id':'lions','name':'Red Lions','is_team':'1','team_sport':'soccer'}");
			app.Seed("participants", "{'id_user':'lions','id_division':'cup_teams','seed':'1','is_team':'1'}");
			OpenParticipants(app);
			Run(app, "clickItem 1", "onBtnParticipantEdit");
			// Another organizer deletes the team while its actions are offered.
			Call(app, "delete", "{'type':'users','id':'lions'}");
			// The handler is attached only around these steps, so only their log output is
			// checked.
			Application.logMessageReceived += log;
			Run(app, "selectOption manage_roster", "onBtnAdd", "selectOption import", "onBtnOk");
			Application.logMessageReceived -= log;
			Assert.Equal("page_roster_list", app.Screen);
			// The roster page stays open and no exception is logged even though the team is gone.
			Assert.Empty(exceptions);
		}
	}

	[Fact]
	public void J22_SetTheTwoTeamsOfASingleGame() {
		using (AppSession app = Start("is_light", "is_validated")) {
			app.Seed("users", "{'id':'sharks','name':'Blue Sharks','is_team':'1','team_sport':'soccer'}");
			AddEvent(app, "derby");
			app.Do("onMenuScoring");
			// Scoring cannot start before both teams are set.
			Assert.Contains("event_menu_popup_start_scoring_no_teams", app.Render());

			// Rows: edit, location, unlock, scoring, the teams separator, home (own team), away.
			Run(app, "onBtnOk", "clickItem 5", "selectOption ***NEW***", "setFormValue name \"Red Lions\"", "onFormSubmit");
			Assert.Contains("home: Red Lions", app.Render());
			// Row 6 is away, chosen through the search.
			Run(app, "clickItem 6", "m_searchInput.setValue shark", "clickItem 0", "onBtnOk");
			Assert.Contains("away: Blue Sharks", app.Render());
			// The away team is entered with seed 2, after home.
			Assert.Equal("2", Items(app, "participants", "id_user", "sharks")[0]["seed"].str);

			Run(app, "clickItem 6", "selectOption edit_info", "onBtnOk", "setFormValue bib 9", "onFormSubmit");
			Assert.Equal("9", Items(app, "participants", "id_user", "sharks")[0]["bib"].str);
			// Removing the away team leaves only the home participant in the game's division.
			Run(app, "clickItem 6", "selectOption remove_manual", "onBtnOk", "onBtnOk");
			Assert.Equal(0, Items(app, "participants", "id_user", "sharks").Count);
			Assert.Equal(1, Items(app, "participants", "id_division", "derby").Count);
		}
	}
}
