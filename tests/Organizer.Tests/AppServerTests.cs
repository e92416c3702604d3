using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The app layer against the backend stand-in: accounts, the store's error codes, heats from a stored draw.</summary>
[Collection("engine")]
public class AppServerTests {
	static int Wait(System.Action<System.Action<int>> _call) {
		int result = int.MinValue;
		_call(delegate (int _error) { result = _error; });
		EngineLoop.RunUntilIdle();
		return result;
	}

	[Fact]
	public void SignUpConfirmAndSignIn() {
		using (AppSession session = new AppSession()) {
			BSOrganizerApp app = (BSOrganizerApp)BSApp.Instance;
			string authId = null;
			Assert.Equal(0, Wait(delegate (System.Action<int> cb) { app.signUp("bo@club.org", "secret1", delegate (int _e, string _id) { authId = _id; cb(_e); }); }));
			Assert.Equal(0, Wait(delegate (System.Action<int> cb) { app.appUserAdmin_createOrgAndUser(authId, "Bo", "bo@club.org", "Bo Club", "soccer", cb); }));
			Assert.Equal(-2, Wait(delegate (System.Action<int> cb) { app.appUserAdmin_checkEmailAndOrg("bo@club.org", "Other", cb); }));
			Assert.Equal(BSApp.ERROR_BAD_KEY, Wait(delegate (System.Action<int> cb) { app.appUserAdmin_verifyEmail("bo@club.org", "000000x", cb); }));
			Assert.Equal(0, Wait(delegate (System.Action<int> cb) { app.appUserAdmin_verifyEmail("bo@club.org", session.PrintedCode("e-mail", "bo@club.org"), cb); }));
			Assert.Equal(-3, Wait(delegate (System.Action<int> cb) { app.signIn("bo@club.org", "wrong", delegate (int _e, string _id) { cb(_e); }); }));
			Assert.Equal(0, Wait(delegate (System.Action<int> cb) { app.signIn("bo@club.org", "secret1", delegate (int _e, string _id) { cb(_e); }); }));
		}
	}

	[Fact]
	public void StoreRefusesDuplicateEventsAndDeletingAnEventWithDivisions() {
		using (AppSession session = new AppSession()) {
			BSOrganizerApp app = (BSOrganizerApp)BSApp.Instance;
			Dictionary<string, string> values = new Dictionary<string, string> { { "id", "cup26" }, { "name", "Cup" }, { "id_organization", "org1" } };
			Assert.Equal(0, Wait(delegate (System.Action<int> cb) { app.admin_addEvent(new Dictionary<string, string>(values), cb, false); }));
			Assert.Equal(-2, Wait(delegate (System.Action<int> cb) { app.admin_addEvent(new Dictionary<string, string>(values), cb, false); }));
			Assert.Equal(0, Wait(delegate (System.Action<int> cb) { app.admin_addEventDivision(new Dictionary<string, string> { { "id", "cup26_u12" }, { "id_event", "cup26" } }, cb); }));
			Assert.Equal(-3, Wait(delegate (System.Action<int> cb) { app.admin_deleteEvent("cup26", cb); }));
		}
	}

	[Fact]
	public void ActiveHeatsComeFromTheStoredHeatDraw() {
		using (AppSession session = new AppSession()) {
			BSEventMgtAction_round round = new BSEventMgtAction_round("div1", BSEventMgtScoringRules.ScoringType.classic, 3);
			round.setValues(new Dictionary<string, string> { { "nb_heats", "3" }, { "nb_participants_per_heat", "2" } });
			BSHeatDrawData draw = new BSHeatDrawData("div1", "ev1");
			draw.addAction(round);
			List<BSEventMgtHeatParticipant> entrants = new List<BSEventMgtHeatParticipant>();
			for (int seed = 1; seed <= 6; seed++) entrants.Add(new BSEventMgtHeatParticipant("u" + seed, "Rider " + seed, seed));
			round.buildHeats(entrants, null);
			round.getRoundHeatAt(0).setStatus(BSEventMgtHeat.HeatStatus.finished);
			round.getRoundHeatAt(1).setStatus(BSEventMgtHeat.HeatStatus.running);
			session.Call("create", "{\"type\":\"events\",\"values\":{\"id\":\"ev1\",\"name\":\"Cup\"}}");
			session.Call("create", "{\"type\":\"heatdraws\",\"values\":" + draw.exportToJSON().Print() + "}");

			Dictionary<string, string> active = null;
			((BSOrganizerApp)BSApp.Instance).getAllActiveHeatsForEvent("ev1", false, false, delegate (int _e, Dictionary<string, string> _heats) { active = _heats; });
			EngineLoop.RunUntilIdle();

			Assert.Equal(2, active.Count);
			Assert.Contains("div1;" + round.getRoundHeatAt(1).getId(), active.Keys);
			Assert.DoesNotContain("div1;" + round.getRoundHeatAt(0).getId(), active.Keys);
		}
	}
}
