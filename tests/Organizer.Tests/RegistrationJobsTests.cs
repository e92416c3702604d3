/*
 * Tests registration discounts and orders, tours and their stops and rankings, memberships and
 * members on an organization that Start sets up with the registration, tour and membership flags.
 * Records are seeded straight into storage with Seed, then driven through the pages with Do and
 * checked on screen with Render or through the list and get API calls. Count reads a type's total
 * from the list API and FirstId takes the id of the first listed record. OpenEvent seeds an event
 * with open registration and leaves the session on its event menu; SeedTour seeds a tour division
 * and an event division sharing id_division and sport, which the stop and ranking tests build on.
 */
using System.IO;
using System.Net.Http;
using UnityEngine;
using Xunit;

/// <summary>Jobs J31–J32 and J34–J39: registration discounts and orders, tours, memberships and members.</summary>
[Collection("engine")]
public class RegistrationJobsTests {
	/// <summary>A new user's organization using registration, tours and memberships (set by the admin tool).</summary>
	static AppSession Start() {
		// The caller owns the returned session and disposes it through its using block.
		AppSession app = new AppSession();
		app.SignUp();
		app.SetOrgFlags("use_registration", "use_tours", "use_memberships");
		return app;
	}

	static int Count(AppSession _app, string _type) {
		// Uses the total field, not the number of returned items, so the count does not depend on
		// how many items one list call returns.
		return (int)_app.Call("list", "{\"type\":\"" + _type + "\"}").GetField("data").GetField("total").n;
	}

	static string FirstId(AppSession _app, string _type) {
		// Takes element 0 of the returned items, so it needs at least one record of the type to
		// exist.
		return _app.Call("list", "{\"type\":\"" + _type + "\"}").GetField("data").GetField("items").list[0].GetField("id").str;
	}

	/// <summary>An event of the organization with open registration, opened from the event list.</summary>
	static void OpenEvent(AppSession _app) {
		// The seeded event must be the organization's first listed event, because the event list
		// is opened and item 0 clicked; the assertion below checks that the event menu was
		// reached.
		_app.Seed("events", "{'id':'spring','name':'Spring Cup','id_organization':'" + _app.OrgId() + "','registration_status':'Open'}");
		_app.Do("onMenuClicked page_admin_event_list");
		_app.Do("clickItem 0");
		Assert.Equal("page_event_menu", _app.Screen);
	}

	/// <summary>A tour with one division (from a template), and an event division of the same age class and sport.</summary>
	static void SeedTour(AppSession _app) {
		_app.Seed("tours", "{'id':'wt','name':'World Tour','id_organization':'" + _app.OrgId() + "'}");
		// The tour division and the event division below share id_division u18 and sport soccer;
		// J35 expects that event division to be offered as a stop and J36 ranks by it.
		_app.Seed("tour_divisions", "{'id':'wt_u18','id_tour':'wt','name':'U18','id_division':'u18','sport':'soccer'}");
		_app.Seed("events", "{'id':'spring','name':'Spring Cup','id_organization':'" + _app.OrgId() + "'}");
		_app.Seed("divisions", "{'id':'spring_u18','id_event':'spring','name':'U18','id_division':'u18','sport':'soccer'}");
	}

	[Fact]
	public void MainMenuOffersToursAndMembersOnlyWhenTheOrganizationUsesThem() {
		// The first session has no organization flags and the second comes from Start, so the same
		// menu is checked without and then with tours and memberships.
		using (AppSession app = new AppSession()) {
			app.SignUp();
			Assert.DoesNotContain("org_menu_btn_tours", app.Render());
			Assert.DoesNotContain("org_menu_btn_members", app.Render());
		}
		using (AppSession app = Start()) {
			Assert.Contains("org_menu_btn_tours", app.Render());
			Assert.Contains("org_menu_btn_members", app.Render());
		}
	}

	[Fact]
	public void J31_AddsEditsAndDeletesRegistrationDiscounts() {
		using (AppSession app = Start()) {
			OpenEvent(app);
			app.Do("onMenuRegDiscounts");
			app.Do("onBtnAction");
			// Submitting the empty discount form must show the required-field error, and only the
			// completed form reaches the list.
			app.Do("onFormSubmit");
			Assert.Contains("common_form_error_required", app.Render());
			app.Do("setFormValue code EARLY");
			app.Do("setFormValue amount 10");
			app.Do("onFormSubmit");
			Assert.Equal("page_event_reg_discount_list", app.Screen);
			// Discounts are listed as the code followed by the amount as a negative number.
			Assert.Contains("EARLY -10", app.Render());
			app.Do("onBtnAction");
			app.Do("setFormValue code TEAM");
			app.Do("setFormValue amount 5");
			app.Do("onFormSubmit");
			Assert.Contains("TEAM -5", app.Render());

			// Edit with no discount selected must leave the list screen unchanged.
			app.Do("onBtnEdit");
			Assert.Equal("page_event_reg_discount_list", app.Screen);
			app.Do("clickItem 0");
			app.Do("onBtnEdit");
			app.Do("setFormValue amount 15");
			app.Do("onFormSubmit");
			Assert.Contains("EARLY -15", app.Render());
			// A total of 2 after the edit shows that the amount change updated EARLY instead of
			// adding a third discount.
			Assert.Equal(2, Count(app, "discounts"));

			app.Do("clickItem 0");
			app.Do("onBtnDelete");
			app.Do("onBtnOk");
			Assert.DoesNotContain("EARLY", app.Render());
			Assert.Contains("TEAM -5", app.Render());
			// Deleting item 0, EARLY, leaves only TEAM in both the list and the stored total.
			Assert.Equal(1, Count(app, "discounts"));
		}
	}

	[Fact]
	public void J32_ListsTheEventsOrdersAndExportsThem() {
		using (AppSession app = Start()) {
			app.Seed("orders", "{'id':'o1','id_event':'spring','item_type':'0','name':'Bob Ray','amount':'40','status':'paid'}");
			app.Seed("orders", "{'id':'o2','id_event':'spring','item_type':'0','name':'Ann Lee','amount':'25','status':'pending'}");
			// The third order belongs to event "other", so only the two spring orders may appear
			// on the spring event's order list.
			app.Seed("orders", "{'id':'o3','id_event':'other','item_type':'0','name':'Cid Moe','amount':'40','status':'paid'}");
			OpenEvent(app);
			app.Do("onMenuRegOrders");
			Assert.Contains("Bob Ray 40 event_reg_orders_status_paid", app.Render());
			Assert.Contains("Ann Lee 25 event_reg_orders_status_pending", app.Render());
			Assert.DoesNotContain("Cid Moe", app.Render());

			// The export is opened and cancelled first, and no popup must remain open afterwards.
			app.Do("onBtnAction");
			app.Do("selectOption export");
			app.Do("onBtnCancel");
			Assert.DoesNotContain("popup:", app.Render());
			app.Do("onBtnAction");
			app.Do("selectOption export");
			string file = Path.Combine(app.Folder, "orders.csv");
			app.Do("setValue " + file);
			app.Do("onBtnOk");
			// Exported rows join id, event, item type, name, amount and status with semicolons, in
			// that order.
			Assert.Contains("o1;spring;0;Bob Ray;40;paid", File.ReadAllText(file));
			// Three lines are expected in the exported file for the two spring orders.
			Assert.Equal(3, File.ReadAllLines(file).Length);
		}
	}

	[Fact]
	public void J34_AddsATourWithTheOrganizationImagesAndEditsIt() {
		using (AppSession app = Start()) {
			// An organization profile image is placed on the server first; creating the tour
			// copies it to tours/profile_wt.jpg, as the file check after submit shows.
			app.PutImage("organizer/profile_" + app.OrgId() + ".jpg");
			// The division template seeded here is what the multi-division page offers after the
			// tour is created.
			app.Seed("tpl_divisions", "{'id':'u18','id_organization':'" + app.OrgId() + "','name':'U18','id_division':'u18','sport':'soccer'}");
			app.Do("onMenuClicked page_admin_tour_list");
			app.Do("onBtnAction");
			app.Do("selectOption 0");
			app.Do("setFormValue id wt");
			app.Do("setFormValue name \"World Tour\"");
			app.Do("onFormSubmit");
			Assert.Equal("page_division_add_multi", app.Screen);
			Assert.True(File.Exists(Path.Combine(app.Folder, "server", "images", "tours", "profile_wt.jpg")));
			// Saving the multi-division page creates the tour's divisions from the template, so
			// U18 is listed on the tour's division page.
			app.Do("save");
			Assert.Equal("page_tour_divisions", app.Screen);
			Assert.Contains("U18", app.Render());

			// A second tour is seeded so the tour list shows two entries before one is opened and
			// renamed.
			app.Seed("tours", "{'id':'nt','name':'Night Tour','id_organization':'" + app.OrgId() + "'}");
			app.Do("onMenuClicked page_admin_tour_list");
			Assert.Contains("Night Tour", app.Render());
			Assert.Contains("World Tour", app.Render());
			app.Do("clickItem 0");
			Assert.Equal("page_tour_menu", app.Screen);
			app.Do("onMenuEdit");
			app.Do("setFormValue name \"World Tour 26\"");
			app.Do("onFormSubmit");
			Assert.Equal("page_tour_menu", app.Screen);
			Assert.Contains("World Tour 26", app.Render());
			// The rename is checked through the list API with a name filter, so exactly one stored
			// tour must carry the new name.
			Assert.Equal(1, (int)app.Call("list", "{\"type\":\"tours\",\"where\":{\"name\":\"World Tour 26\"}}").GetField("data").GetField("total").n);
		}
	}

	[Fact]
	public void J35_AddsTourDivisionsFromTemplatesAndTheirStops() {
		using (AppSession app = Start()) {
			SeedTour(app);
			// Fall Cup has a division with the same id_division and sport as the tour division, so
			// it can take over the stop later.
			app.Seed("events", "{'id':'fall','name':'Fall Cup','id_organization':'" + app.OrgId() + "'}");
			app.Seed("divisions", "{'id':'fall_u18','id_event':'fall','name':'U18','id_division':'u18','sport':'soccer'}");
			app.Seed("tpl_divisions", "{'id':'u21','id_organization':'" + app.OrgId() + "','name':'U21','id_division':'u21','sport':'soccer'}");
			app.Do("onMenuClicked page_admin_tour_list");
			app.Do("clickItem 0");
			app.Do("onMenuAddDivisions");
			// Saving adds the seeded U21 template as a second tour division next to wt_u18.
			app.Do("save");
			Assert.Equal("page_tour_divisions", app.Screen);
			Assert.Contains("U21", app.Render());

			app.Do("clickItem 0");
			Assert.Equal("page_tour_division_menu", app.Screen);
			app.Do("onMenuAddStop");
			// The add-stop form proposes Spring Cup's U18 division, the matching division seeded
			// by SeedTour.
			Assert.Contains("[Spring Cup – U18 v]", app.Render());
			app.Do("onFormSubmit");
			Assert.Equal("page_tour_division_menu", app.Screen);
			Assert.Contains("Spring Cup – U18", app.Render());

			// Deleting the tour division while it has a stop must be refused with the stops error.
			app.Do("onMenuEdit");
			app.Do("onBtnAction");
			app.Do("onBtnOk");
			Assert.Contains("tour_division_menu_delete_popup_error_content_stops", app.Render());
			app.Do("onBtnOk");
			app.Do("onBtnBack");

			// Item 4 opens the stop; switching its event division to fall_u18 moves the wt_u18
			// link from spring_u18 to fall_u18, as the two get calls confirm.
			app.Do("clickItem 4");
			app.Do("setFormValue id_division fall_u18");
			app.Do("onFormSubmit");
			Assert.DoesNotContain("wt_u18", app.Call("get", "{\"type\":\"divisions\",\"id\":\"spring_u18\"}").GetField("data").Print());
			Assert.Contains("wt_u18", app.Call("get", "{\"type\":\"divisions\",\"id\":\"fall_u18\"}").GetField("data").Print());
			app.Do("clickItem 4");
			Assert.Equal("page_tour_division_stop_edit", app.Screen);
			app.Do("onBtnDelete");
			app.Do("onBtnOk");
			// With its stop deleted, the tour division can be deleted; of the two tour divisions
			// (wt_u18 and the added U21) one must remain.
			Assert.Equal(0, Count(app, "tour_stops"));
			app.Do("onMenuEdit");
			app.Do("onBtnAction");
			app.Do("onBtnOk");
			Assert.Equal(1, Count(app, "tour_divisions"));
		}
	}

	[Fact]
	public void J36_RanksATourDivisionByTheTourPointsOfItsStops() {
		using (AppSession app = Start()) {
			SeedTour(app);
			app.Seed("tour_stops", "{'id':'s1','id_tour_division':'wt_u18','id_event':'spring','id_division':'spring_u18'}");
			app.Seed("users", "{'id':'u1','name':'Bob Ray'}");
			app.Seed("users", "{'id':'u2','name':'Cid Moe'}");
			// Only s1 links spring_u18 to wt_u18, so p1's 30 and p2's 50 count while p3's 90 in
			// fall_u18 is left out, and p2's wt_u21:90 entry belongs to another tour division.
			app.Seed("participants", "{'id':'p1','id_division':'spring_u18','id_user':'u1','tour_points':'wt_u18:30'}");
			app.Seed("participants", "{'id':'p2','id_division':'spring_u18','id_user':'u2','tour_points':'wt_u18:50,wt_u21:90'}");
			app.Seed("participants", "{'id':'p3','id_division':'fall_u18','id_user':'u1','tour_points':'wt_u18:90'}");
			app.Seed("tour_divisions", "{'id':'wt_u21','id_tour':'wt','name':'U21','id_division':'u21','sport':'soccer'}");
			app.Do("onMenuClicked page_admin_tour_list");
			app.Do("clickItem 0");
			app.Do("onMenuClicked page_tour_ranking");
			string screen = app.Render();
			// The expected ranking is therefore Cid Moe with 50 ahead of Bob Ray with 30, not Bob
			// Ray with 120.
			Assert.Contains("1. Cid Moe 50", screen);
			Assert.Contains("2. Bob Ray 30", screen);
			Assert.True(screen.IndexOf("Cid Moe") < screen.IndexOf("Bob Ray"));

			// Switching to wt_u21, which has no stops, shows its name but none of the spring
			// riders.
			app.Do("onBtnTitle");
			app.Do("selectOption wt_u21");
			Assert.Contains("U21", app.Render());
			Assert.DoesNotContain("Cid Moe", app.Render());
		}
	}

	[Fact]
	public void J37_AddsAMembershipAndItsTypesAndRefusesDeletingATypeInUse() {
		using (AppSession app = Start()) {
			// The seeded membership ended in 2001 and is not expected on the membership list,
			// while the newly added one is.
			app.Seed("memberships", "{'id':'old','name':'Season 2001','id_organization':'" + app.OrgId() + "','date_end':'2001-12-31'}");
			app.Do("onMenuClicked page_member_search");
			// The membership list is reached through the member search page.
			app.Do("onMenuClicked page_membership_list");
			app.Do("onBtnAction");
			app.Do("setFormValue name \"Season 26\"");
			app.Do("onFormSubmit");
			Assert.Contains("Season 26", app.Render());
			Assert.DoesNotContain("Season 2001", app.Render());

			// Item 0 opens Season 26, where two types are added: Adult priced 90 and Junior
			// without a price.
			app.Do("clickItem 0");
			app.Do("onBtnAction");
			app.Do("setFormValue name Adult");
			app.Do("setFormValue price 90");
			app.Do("onFormSubmit");
			Assert.Equal("page_membership_menu", app.Screen);
			app.Do("onBtnAction");
			app.Do("setFormValue name Junior");
			app.Do("onFormSubmit");
			Assert.Contains("Adult", app.Render());
			Assert.Contains("Junior", app.Render());
			app.Do("onMenuEdit");
			app.Do("setFormValue name \"Season 2026\"");
			app.Do("onFormSubmit");
			Assert.Contains("Season 2026", app.Render());

			// The seeded member references the first listed membership type, so deleting a type on
			// the page opened by item 2 must be refused.
			app.Seed("members", "{'id':'m1','id_organization':'" + app.OrgId() + "','id_membership_type':'" + FirstId(app, "membership_types") + "','name':'Bob Ray'}");
			app.Do("clickItem 2");
			Assert.Equal("page_membership_type_add", app.Screen);
			app.Do("onBtnDelete");
			app.Do("onBtnOk");
			Assert.Contains("membership_type_add_delete_popup_error_content_used", app.Render());
			// The refused delete leaves both types stored.
			Assert.Equal(2, Count(app, "membership_types"));
		}
	}

	[Fact]
	public void J38_FindsListsPagesExportsAndEditsMembers() {
		using (AppSession app = Start()) {
			string org = app.OrgId();
			app.Seed("memberships", "{'id':'s26','name':'Season 26','id_organization':'" + org + "'}");
			app.Seed("membership_types", "{'id':'adult','name':'Adult','id_membership':'s26','id_organization':'" + org + "'}");
			app.Seed("membership_types", "{'id':'junior','name':'Junior','id_membership':'s26','id_organization':'" + org + "'}");
			app.Seed("members", "{'id':'m0','id_organization':'" + org + "','id_membership':'s26','id_membership_type':'adult','id_user':'u0','name':'Bob Ray','email':'bob@ray.org'}");
			// Together with Bob Ray this seeds 51 members: one adult and 50 juniors.
			for (int i = 1; i <= 50; i++) {
				app.Seed("members", "{'id':'m" + i + "','id_organization':'" + org + "','id_membership':'s26','id_membership_type':'junior','id_user':'u" + i + "','name':'Kid " + i + "'}");
			}

			app.Do("onMenuClicked page_member_search");
			app.Do("m_searchType.setValue email");
			app.Do("m_searchInput.setValue bo");
			// Searching by email, the text "bo" finds nothing while "bob@" finds Bob Ray.
			Assert.DoesNotContain("Bob Ray", app.Render());
			app.Do("m_searchInput.setValue bob@");
			Assert.Contains("Bob Ray", app.Render());
			app.Do("clickItem 0");
			Assert.Equal("page_member_edit", app.Screen);
			Assert.Contains("Season 26 – Adult", app.Render());
			app.Do("clickItem 0");
			// Moving Bob Ray to Junior leaves Adult with 0 members and Junior with 51, as the list
			// page shows later.
			app.Do("setFormValue id_membership_type junior");
			app.Do("onFormSubmit");
			Assert.Equal("page_member_edit", app.Screen);
			Assert.Contains("Season 26 – Junior", app.Render());

			app.Do("onMenuClicked page_member_list");
			// The 51 members span two list pages, so the page label reads 1 / 2 and then 2 / 2.
			Assert.Contains("1 / 2", app.Render());
			app.Do("onBtnPageNext");
			Assert.Contains("2 / 2", app.Render());
			app.Do("m_listTypes.setValue adult");
			Assert.Contains("Adult (0)", app.Render());
			Assert.DoesNotContain("Kid", app.Render());
			app.Do("m_listTypes.setValue junior");
			Assert.Contains("Junior (51)", app.Render());

			app.Do("onBtnAction");
			string file = Path.Combine(app.Folder, "members.csv");
			app.Do("setValue " + file);
			app.Do("onBtnOk");
			// The export is expected to hold 52 lines for the 51 members.
			Assert.Equal(52, File.ReadAllLines(file).Length);
		}
	}

	[Fact]
	public void J39_SetsTheRaceNumbersOfAMembershipsMembers() {
		using (AppSession app = Start()) {
			string org = app.OrgId();
			app.Seed("memberships", "{'id':'s25','name':'Season 25','id_organization':'" + org + "'}");
			app.Seed("memberships", "{'id':'s26','name':'Season 26','id_organization':'" + org + "'}");
			// Bob Ray is in Season 25, so filtering by Season 26 must hide him even though his
			// name matches the search.
			app.Seed("members", "{'id':'m1','id_organization':'" + org + "','id_membership':'s25','name':'Bob Ray'}");
			app.Seed("members", "{'id':'m2','id_organization':'" + org + "','id_membership':'s26','name':'Bob Lee'}");
			app.Seed("members", "{'id':'m3','id_organization':'" + org + "','id_membership':'s26','name':'Bob Kay','race_number':'12'}");
			app.Do("onMenuClicked page_member_search");
			app.Do("onMenuClicked page_member_racenumber");
			app.Do("m_membershipList.setValue s26");
			// Picking the membership alone shows no member; the search text has to be entered
			// before any appear.
			Assert.DoesNotContain("Bob", app.Render());
			app.Do("m_searchInput.setValue bob");
			Assert.Contains("Bob Lee #", app.Render());
			// Members without a race number are shown with a bare #, and Bob Kay shows his seeded
			// 12.
			Assert.Contains("Bob Kay #12", app.Render());
			Assert.DoesNotContain("Bob Ray", app.Render());

			// Item 0 is Bob Lee; the number entered on the popup is saved to his member record as
			// the string "7".
			app.Do("clickItem 0");
			app.Do("setValue 7");
			app.Do("onBtnOk");
			Assert.Contains("Bob Lee #7", app.Render());
			Assert.Equal("7", app.Call("get", "{\"type\":\"members\",\"id\":\"m2\"}").GetField("data").GetField("race_number").str);
		}
	}
}
