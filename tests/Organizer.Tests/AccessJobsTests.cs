using System.Text.RegularExpressions;
using Xunit;

/// <summary>Jobs J01–J05: first launch, sign-in, sign-up, settings and sign-out, organizations.</summary>
[Collection("engine")]
public class AccessJobsTests {
	[Fact]
	public void J01_FirstLaunchPresentsTheAppThenSignIn() {
		using (AppSession app = new AppSession()) {
			Assert.Equal("page_presentation", app.Screen);
			app.Do("onNext");
			Assert.Equal("page_signin", app.Screen);
			// After the presentation page has been passed once, a relaunch is expected to open
			// sign-in directly.
			app.Launch();
			Assert.Equal("page_signin", app.Screen);
		}
	}

	[Fact]
	public void J02_SignInRememberedWrongPasswordAndRecovery() {
		using (AppSession app = new AppSession()) {
			app.SignUp();
			// Sign-out takes three steps: open the action menu, pick signout, then confirm with
			// OK.
			app.Do("onBtnAction");
			app.Do("selectOption signout");
			app.Do("onBtnOk");
			Assert.Equal("page_signin", app.Screen);

			app.Do("setFormValue email ann@club.org");
			app.Do("setFormValue password wrong1");
			app.Do("onFormSubmit");
			// A wrong password keeps the user on sign-in and shows the password error key in the
			// rendered text.
			Assert.Equal("page_signin", app.Screen);
			Assert.Contains("signin_error_password", app.Render());

			app.Do("setFormValue password secret1");
			// Remember-me is set before the successful submit, so the relaunch below is expected
			// to restore the session on the organization page.
			app.Do("setRememberMe true");
			app.Do("onFormSubmit");
			Assert.Equal("page_org_edit", app.Screen);

			app.Launch();
			Assert.Equal("page_org_edit", app.Screen);
			app.Do("onBtnAction");
			app.Do("selectOption signout");
			app.Do("onBtnOk");
			// After sign-out, the remembered e-mail is expected to be shown already filled in on
			// the sign-in form.
			Assert.Contains("[ann@club.org]", app.Render());

			// The quoted empty argument clears the e-mail, so asking for recovery shows the
			// enter-your-e-mail message instead of sending anything.
			app.Do("setFormValue email \"\"");
			app.Do("onForgotPassword");
			Assert.Contains("signin_forget_password_input_email", app.Render());
			app.Do("onBtnClose");
			app.Do("setFormValue email ann@club.org");
			app.Do("onForgotPassword");
			app.Do("onBtnOk");
			Assert.NotNull(app.PrintedCode("recovery", "ann@club.org"));
			Assert.Contains("signin_forget_password_ok", app.Render());
		}
	}

	[Fact]
	public void J03_SignUpConfirmsTheEmailAndOpensTheOrganization() {
		using (AppSession app = new AppSession()) {
			// Ninety users with the same display name (ids ann_lee_1 to ann_lee_90) exist before
			// sign-up, and the rest of the test expects the new account to be created anyway.
			for (int i = 1; i <= 90; i++) {
				app.Seed("users", "{'id':'ann_lee_" + i + "','name':'Ann Lee'}");
			}
			app.Do("onNext");
			app.Do("onSignUp");
			foreach (string field in new[] { "name \"Ann Lee\"", "email ann@club.org", "password secret1", "password_confirm secret1", "org_name \"Surf Club\"", "org_sport soccer" }) {
				app.Do("setFormValue " + field);
			}
			app.Do("onFormSubmit");
			Assert.Equal("page_signup_confirm_email", app.Screen);
			string first = app.PrintedCode("e-mail", "ann@club.org");

			// 000000 is not the printed code, so the confirm page answers with the no-match popup.
			app.Do("setFormValue code 000000");
			app.Do("onFormSubmit");
			Assert.Contains("check_email_popup_error_nomatch", app.Render());
			app.Do("onBtnClose");
			app.Do("onResendCode");
			app.Do("onBtnClose");
			// PrintedCode returns the last match in the console, so after a resend it is expected
			// to differ from the first code.
			Assert.NotEqual(first, app.PrintedCode("e-mail", "ann@club.org"));
			app.Do("setFormValue code " + app.PrintedCode("e-mail", "ann@club.org"));
			app.Do("onFormSubmit");
			Assert.Equal("page_org_edit", app.Screen);
			Assert.Contains("[Surf Club]", app.Render());

			app.Do("onBtnAction");
			app.Do("selectOption signout");
			app.Do("onBtnOk");
			app.Do("onSignUp");
			foreach (string field in new[] { "name Bo", "email ann@club.org", "password secret2", "password_confirm secret2", "org_name Other", "org_sport soccer" }) {
				app.Do("setFormValue " + field);
			}
			// The e-mail is already taken by the account created above; the error popup's OK leads
			// back to sign-in.
			app.Do("onFormSubmit");
			Assert.Contains("signup_popup_error_already_used", app.Render());
			app.Do("onBtnOk");
			Assert.Equal("page_signin", app.Screen);
		}
	}

	[Fact]
	public void J04_SettingsShowTheVersionAndSignOut() {
		using (AppSession app = new AppSession()) {
			app.SignUp();
			app.Do("onBtnAction");
			Assert.Contains("org_menu_version_info_good", app.Render());
			app.Do("selectOption signout");
			app.Do("onBtnOk");
			Assert.Equal("page_signin", app.Screen);
			// Sign-out leaves nothing that reopens the session on the next launch.
			app.Launch();
			Assert.Equal("page_signin", app.Screen);
		}
	}

	[Fact]
	public void J05_SwitchingOrganizationIsKeptAfterARestart() {
		using (AppSession app = new AppSession()) {
			app.SignUp();
			// The user's id is looked up through the protocol so the seeded organization can list
			// that user as admin.
			string userId = app.Call("list", "{\"type\":\"users\",\"where\":{\"email\":\"ann@club.org\"}}").GetField("data").GetField("items")[0].GetField("id").str;
			app.Seed("organizations", "{'name':'Beach Club','admins':['" + userId + "']}");
			app.Launch();
			Assert.Contains("org_menu_btn_events", app.Render());

			app.Do("onBtnTitle");
			Assert.Equal("page_org_list", app.Screen);
			// A reload empties the list before it adds.
			app.Do("reloadContent");
			app.Do("reloadContent true");
			// Regex.Matches counts every occurrence in the rendered text, so Single fails if the
			// organization was listed twice by the two reloads.
			Assert.Single(Regex.Matches(app.Render(), "Beach Club"));
			// Index 1 is expected to be the seeded organization, stored after the one created by
			// sign-up.
			app.Do("clickItem 1");
			Assert.Equal("page_org_edit", app.Screen);
			Assert.Contains("[Beach Club]", app.Render());

			// The organization picked from the list is expected to stay current after a restart.
			app.Launch();
			Assert.Contains("[Beach Club]", app.Render());
		}
	}
}
