using System;
using System.Collections.Generic;
using Xunit;

/// <summary>The model's rules that screens rest on: seeding, heat ranking, ages and age classes, event status.</summary>
public class ModelRulesTests {
	static BSEventMgtAction_round Round(int _heats, int _perHeat, string _seeding) {
		BSEventMgtAction_round round = new BSEventMgtAction_round("div1", BSEventMgtScoringRules.ScoringType.classic, 3);
		round.setValues(new Dictionary<string, string> { { "nb_heats", _heats.ToString() }, { "nb_participants_per_heat", _perHeat.ToString() }, { "seeding_type", _seeding } });
		return round;
	}

	static List<int> SeedsOf(BSEventMgtHeat _heat) {
		List<int> seeds = new List<int>();
		foreach (BSEventMgtHeatParticipant p in _heat.getParticipants()) seeds.Add(p.getSeed());
		return seeds;
	}

	[Fact]
	public void RoundSeedsRankedEntrantsIntoHeats() {
		List<BSEventMgtHeatParticipant> entrants = new List<BSEventMgtHeatParticipant>();
		for (int seed = 1; seed <= 7; seed++) entrants.Add(new BSEventMgtHeatParticipant("u" + seed, "Rider " + seed, seed));

		BSEventMgtAction_round classic = Round(2, 4, "classic");
		classic.buildHeats(entrants, new string[] { "red", "white", "yellow", "blue" });
		Assert.Equal(new List<int> { 1, 4, 5 }, SeedsOf(classic.getRoundHeatAt(0)));
		Assert.Equal(new List<int> { 2, 3, 6, 7 }, SeedsOf(classic.getRoundHeatAt(1)));
		Assert.Equal("blue", classic.getRoundHeatAt(1).getParticipants()[3].getJudging().getJerseyColor());

		BSEventMgtAction_round sequence = Round(2, 4, "sequence");
		sequence.buildHeats(entrants, null);
		Assert.Equal(new List<int> { 1, 2, 3, 4 }, SeedsOf(sequence.getRoundHeatAt(0)));
	}

	[Fact]
	public void HeatIsOrderedByItsJudgesScores() {
		BSEventMgtHeat heat = new BSEventMgtHeat("h1", "div1", "r1", 0, 20, 2);
		BSEventMgtHeatParticipant a = new BSEventMgtHeatParticipant("a", "A", 1);
		BSEventMgtHeatParticipant b = new BSEventMgtHeatParticipant("b", "B", 2);
		BSEventMgtHeatParticipant c = new BSEventMgtHeatParticipant("c", "C", 3);
		heat.addParticipant(a); heat.addParticipant(b); heat.addParticipant(c);
		// a: runs 6 and 4 (two judges averaged) -> 10; b: 7, 2, 1 -> best two 9; c: 5 and 5 -> 10, tie with a broken by the best run.
		a.setJudgeScore(0, 0, 5); a.setJudgeScore(0, 1, 7); a.setJudgeScore(1, 0, 4); a.setJudgeScore(1, 1, 4);
		b.setJudgeScore(0, 0, 7); b.setJudgeScore(1, 0, 2); b.setJudgeScore(2, 0, 1);
		c.setJudgeScore(0, 0, 5); c.setJudgeScore(1, 0, 5);

		List<BSEventMgtHeatParticipant> ranking = heat.computeRanking();
		Assert.Equal(new[] { "a", "c", "b" }, new[] { ranking[0].getUserId(), ranking[1].getUserId(), ranking[2].getUserId() });
		Assert.Equal(9f, b.getTotal());
		Assert.Equal(2, c.getRank());
	}

	[Fact]
	public void AgeChangesOnTheBirthday() {
		DateTime birth = new DateTime(2000, 6, 15);
		Assert.Equal(25, BSDateTime.GetAge(birth, new DateTime(2026, 6, 14)));
		Assert.Equal(26, BSDateTime.GetAge(birth, new DateTime(2026, 6, 15)));
	}

	[Fact]
	public void AgeClassesCompareByAgeThenGender() {
		BSAgeClass u12 = BSAgeClass.CreateFromCode(BSAgeClass.CreateCode(BSAgeClass.Gender.man, 0, 12));
		BSAgeClass u16 = new BSAgeClass(BSAgeClass.Gender.man, 0, 16);
		BSAgeClass u16w = new BSAgeClass(BSAgeClass.Gender.woman, 0, 16);
		Assert.True(u12.CompareTo(u16) < 0);
		Assert.True(u16.CompareTo(u12) > 0);
		Assert.NotEqual(0, u16.CompareTo(u16w));
		Assert.Equal(0, u16.CompareTo(new BSAgeClass(BSAgeClass.Gender.man, 0, 16)));
	}

	[Fact]
	public void EventRealStatusComesFromItsStatusAndDates() {
		string past = BSAppConfig.Now().AddDays(-3).ToString("yyyy-MM-dd");
		string future = BSAppConfig.Now().AddDays(3).ToString("yyyy-MM-dd");
		BSEvent ended = new BSEvent("org", false, 0);
		ended.setValues(new Dictionary<string, string> { { "date_start", past }, { "date_end", past } });
		BSEvent coming = new BSEvent("org", false, 0);
		coming.setValues(new Dictionary<string, string> { { "date_start", future }, { "date_end", future } });
		BSEvent live = new BSEvent("org", false, 0);
		live.setValues(new Dictionary<string, string> { { "date_start", past }, { "status", ((int)BSOrganizationEvent.Status.live).ToString() } });

		Assert.Equal(BSOrganizationEvent.Status.over, ended.getRealStatus());
		Assert.True(ended.isPendingValidation());
		Assert.Equal(BSOrganizationEvent.Status.upcoming, coming.getRealStatus());
		Assert.True(live.isRunningOrOnHold());
	}
}
