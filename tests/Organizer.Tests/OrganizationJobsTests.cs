/*
 * Signs up a fresh organizer per test and drives the organization pages through AppSession,
 * sending handler names with arguments via Do and checking the current page via Screen and the
 * text from Render, where labels appear as localization keys and form field values inside square
 * brackets. The tests cover the profile and its images, the payment page, age classes, division
 * and heat-draw templates, rewards and teams. Organization flags are switched on with SetOrgFlags
 * before the pages that need them are opened. Each session is created in a using block, so it is
 * disposed at the end of its test.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs J06–J11: the organization's profile and images, age classes, templates, rewards, teams.</summary>
[Collection("engine")]
public class OrganizationJobsTests {
	/// <summary>
	/// Returns null when the callback has not run, true or false otherwise, so an assertion on the
	/// result also fails if the image check never answered.
	/// </summary>
	static bool? OrgImagesFound(AppSession _app) {
		bool? found = null;
		BSAdminAppUI.GetInstance().checkImgForOrganizer(_app.OrgId(), delegate(bool _ok) { found = _ok; });
		// The image check answers through a callback, so the engine loop is pumped until idle
		// before found is read; without it found would still be null.
		EngineLoop.RunUntilIdle();
		return found;
	}

	[Fact]
	public void J06_EditsTheProfileAndUploadsTheOrganizationImages() {
		using (AppSession app = new AppSession()) {
			app.SignUp();
			// An empty name is submitted first so the required-field error is checked before the
			// valid values are saved.
			app.Do("setFormValue name \"\"");
			app.Do("onFormSubmit");
			Assert.Contains("common_form_error_required", app.Render());
			app.Do("setFormValue name \"Surf Club North\"");
			app.Do("setFormValue phone_number 5550100");
			app.Do("onFormSubmit");
			// Launch runs between saving and checking, so the bracketed field value and the name
			// are read from the screen shown after it.
			app.Launch();
			Assert.Contains("[5550100]", app.Render());
			Assert.Contains("Surf Club North", app.Render());

			string picture = Path.Combine(app.Folder, "logo.png");
			// A 16×12 JPEG-encoded texture written into the session folder serves as the file
			// handed to the picker.
			File.WriteAllBytes(picture, new Texture2D(16, 12).EncodeToJPG());
			app.Do("onMenuClicked page_org_menu");
			// Item 1 is uploaded first while the organization has no profile image; the check
			// stays false and the no-profile error is shown, and only after item 0 is uploaded
			// does the check turn true.
			app.Do("clickItem 1");
			app.Do("setValue " + picture);
			app.Do("onBtnOk");
			Assert.False(OrgImagesFound(app));
			Assert.Contains("event_menu_popup_error_public_no_profile_org", app.Render());
			app.Do("onBtnOk");
			Assert.Equal("page_org_menu", app.Screen);
			app.Do("clickItem 0");
			app.Do("setValue " + picture);
			app.Do("onBtnOk");
			Assert.True(OrgImagesFound(app));
		}
	}

	[Fact]
	public void J06_PaymentPageIsOfferedWhenTheOrganizationUsesRegistration() {
		using (AppSession app = new AppSession()) {
			app.SignUp();
			Assert.Contains("page_org_menu", app.Render());
			// The payment entry is absent until the use_registration flag is set on the next line.
			Assert.DoesNotContain("page_org_edit_payment", app.Render());
			app.SetOrgFlags("use_registration");
			app.Do("onMenuClicked page_org_edit_payment");
			app.Do("setFormValue payment_currency EUR");
			app.Do("onFormSubmit");
			app.Launch();
			app.Do("onMenuClicked page_org_edit_payment");
			Assert.Contains("[EUR]", app.Render());
		}
	}

	[Fact]
	public void J07_AddsRenamesAndDeletesAgeClasses() {
		using (AppSession app = new AppSession()) {
			app.SignUp();
			app.Do("onMenuClicked page_org_menu");
			app.Do("clickItem 2");
			// Each pass adds one age class, deriving its name from the id: "u14".Substring(1)
			// gives "14", so the name is "Under 14".
			foreach (string age in new string[] { "u12", "u14", "u16" }) {
				app.Do("onBtnAction");
				app.Do("setFormValue id_ageclass " + age);
				app.Do("setFormValue name \"Under " + age.Substring(1) + "\"");
				app.Do("onFormSubmit");
			}
			Assert.Equal("page_org_ageclass_list", app.Screen);
			// Item 1 is u14; an empty rename must be refused before "Under 14 years" is accepted,
			// and item 0 (Under 12) is then deleted.
			app.Do("clickItem 1");
			app.Do("onBtnEdit \"\"");
			Assert.Contains("common_form_error_required", app.Render());
			app.Do("onBtnOk");
			app.Do("onBtnEdit \"Under 14 years\"");
			app.Do("clickItem 0");
			app.Do("onBtnDelete");
			app.Do("onBtnOk");
			string list = app.Render();
			Assert.DoesNotContain("Under 12", list);
			Assert.Contains("Under 14 years", list);
			Assert.Contains("Under 16", list);
		}
	}

	[Fact]
	public void J08_AddsCopiesEditsAndDeletesDivisionTemplates() {
		using (AppSession app = new AppSession()) {
			app.SignUp();
			app.Do("onMenuClicked page_org_menu");
			app.Do("clickItem 3");
			app.Do("onBtnAction");
			// An empty submit has to keep the add page open, which the next assertion checks.
			app.Do("onFormSubmit");
			Assert.Equal("page_org_tpl_division_add", app.Screen);
			app.Do("setFormValue id u12m");
			app.Do("setFormValue id_division u12");
			app.Do("setFormValue name \"U12 Men\"");
			app.Do("onFormSubmit");
			// The copy of u12m keeps its id_division and gets its own id and name, and item 1, the
			// copy, is then renamed to U12 Girls.
			app.Do("clickItem 0");
			app.Do("onBtnCopy");
			app.Do("setFormValue id u12w");
			app.Do("setFormValue name \"U12 Women\"");
			app.Do("onFormSubmit");
			app.Do("clickItem 1");
			app.Do("onBtnEdit");
			app.Do("setFormValue name \"U12 Girls\"");
			app.Do("onFormSubmit");
			Assert.Contains("U12 Men", app.Render());
			Assert.Contains("U12 Girls", app.Render());
			// Deleting item 0 removes U12 Men and must leave the edited copy in place.
			app.Do("clickItem 0");
			app.Do("onBtnDelete");
			app.Do("onBtnOk");
			Assert.DoesNotContain("U12 Men", app.Render());
			Assert.Contains("U12 Girls", app.Render());
		}
	}

	[Fact]
	public void J09_HeatDrawTemplatesAndTheirDrawEditor() {
		using (AppSession app = new AppSession()) {
			app.SignUp();
			app.Do("onMenuClicked page_org_menu");
			app.Do("clickItem 4");
			app.Do("onBtnAction");
			app.Do("setFormValue name \"Four rounds\"");
			app.Do("onFormSubmit");
			app.Do("onBtnAction");
			app.Do("setFormValue name \"Time trial\"");
			// The chosen scoring type shows up later on the edit form as the localization key
			// common_scoring_type_GreedyTime.
			app.Do("setFormValue scoring_type GreedyTime");
			app.Do("onFormSubmit");
			app.Do("clickItem 1");
			app.Do("onBtnEdit");
			Assert.Contains("common_scoring_type_GreedyTime", app.Render());
			app.Do("setFormValue name \"Time trial x2\"");
			app.Do("onFormSubmit");
			Assert.Contains("Time trial x2", app.Render());
			app.Do("clickItem 0");
			// The draw editor opens the event action list with its create-rounds popup; the
			// following close, back and cancel steps lead back to the template list so item 0 can
			// be deleted.
			app.Do("onBtnEditDraw");
			Assert.Equal("page_eventaction_list", app.Screen);
			Assert.Contains("eventaction_list_popup_createrounds_title", app.Render());
			app.Do("onBtnClose");
			app.Do("onBtnBack");
			app.Do("onBtnCancel");
			app.Do("clickItem 0");
			app.Do("onBtnDelete");
			app.Do("onBtnOk");
			Assert.DoesNotContain("Four rounds", app.Render());
			Assert.Contains("Time trial x2", app.Render());
		}
	}

	[Fact]
	public void J10_RewardsAreCopiedEditedAndARewardInUseIsNotDeleted() {
		using (AppSession app = new AppSession()) {
			app.SignUp();
			app.Do("onMenuClicked page_org_menu");
			app.Do("clickItem 5");
			app.Do("onBtnAction");
			app.Do("setFormValue name Gold");
			app.Do("setFormValue amount 500");
			app.Do("onFormSubmit");
			app.Do("clickItem 0");
			app.Do("onBtnCopy");
			app.Do("setFormValue name Silver");
			app.Do("onFormSubmit");
			Assert.Equal("page_org_reward_list", app.Screen);
			app.Do("clickItem 1");
			app.Do("onBtnEdit");
			app.Do("setFormValue amount 250");
			app.Do("onFormSubmit");
			app.Do("clickItem 1");
			app.Do("onBtnEdit");
			Assert.Contains("[250]", app.Render());
			app.Do("onBtnBack");

			// The id of Gold is read through the list API with a name filter, so the seeded
			// division references that exact reward and its delete must be refused.
			string gold = app.Call("list", "{\"type\":\"rewards\",\"where\":{\"name\":\"Gold\"}}").GetField("data").GetField("items")[0].GetField("id").str;
			app.Seed("divisions", "{'id_event':'e1','id_reward':'" + gold + "'}");
			app.Do("clickItem 0");
			app.Do("onBtnDelete");
			app.Do("onBtnOk");
			Assert.Contains("org_reward_list_popup_delete_error_used", app.Render());
			app.Do("onBtnOk");
			// Item 1, Silver, has no division pointing at it, so its delete succeeds while Gold
			// stays.
			app.Do("clickItem 1");
			app.Do("onBtnDelete");
			app.Do("onBtnOk");
			Assert.Contains("Gold", app.Render());
			Assert.DoesNotContain("Silver", app.Render());
		}
	}

	[Fact]
	public void J11_ALightOrganizationAddsAndEditsItsTeams() {
		using (AppSession app = new AppSession()) {
			app.SignUp();
			// The team list is opened from the main menu after the is_light flag is set.
			app.SetOrgFlags("is_light");
			app.Do("onMenuClicked page_org_team_list");
			app.Do("onBtnAction");
			app.Do("setFormValue name \"Red Sharks\"");
			app.Do("onFormSubmit");
			// With one team listed, clicking item 1 leads to adding Blue Whales and clicking item
			// 0 to renaming Red Sharks, as the final assertions expect.
			app.Do("clickItem 1");
			app.Do("setFormValue name \"Blue Whales\"");
			app.Do("onFormSubmit");
			app.Do("clickItem 0");
			app.Do("setFormValue name \"Red Sharks FC\"");
			app.Do("onFormSubmit");
			Assert.Equal("page_org_team_list", app.Screen);
			Assert.Contains("Red Sharks FC", app.Render());
			Assert.Contains("Blue Whales", app.Render());
		}
	}
}
