/*
 * Checks the model directly, without an app session. Rounds are built from string value
 * dictionaries, heats and riders are made by hand, and results are read back through getters. The
 * seeding test lays seven riders into two heats of four, then checks buildSeeding's slot order for
 * each type and order. The ranking test scores one heat and re-ranks after each interference,
 * deduction and forced rank, so each expectation builds on the state left by the one before.
 */
using System;
using System.Collections.Generic;
using Xunit;

/// <summary>The model's rules that screens rest on: seeding, heat ranking, ages and age classes, event status.</summary>
public class ModelRulesTests {
	static BSEventMgtAction_round Round(int _heats, int _perHeat, string _seeding) {
		BSEventMgtAction_round round = new BSEventMgtAction_round("div1", BSEventMgtScoringRules.ScoringType.classic, 3);
		// All values go in as strings, so the counts are converted with ToString.
		round.setValues(new Dictionary<string, string> { { "nb_heats", _heats.ToString() }, { "nb_participants_per_heat", _perHeat.ToString() }, { "seeding_type", _seeding } });
		return round;
	}

	static List<int> SeedsOf(BSEventMgtHeat _heat) {
		List<int> seeds = new List<int>();
		foreach (BSEventMgtHeatParticipant p in _heat.getParticipants()) seeds.Add(p.getSeed());
		return seeds;
	}

	[Fact]
	public void RoundSeedsRankedEntrantsIntoHeatsByItsSeedingTypeOrderAndSwap() {
		List<BSEventMgtHeatParticipant> entrants = new List<BSEventMgtHeatParticipant>();
		for (int seed = 1; seed <= 7; seed++) entrants.Add(new BSEventMgtHeatParticipant("u" + seed, "Rider " + seed, seed));

		BSEventMgtAction_round round = Round(2, 4, "classic");
		round.buildHeats(entrants, new string[] { "red", "white", "yellow", "blue" });
		// The snake puts index 7 (seed 8) in heat 1, and there is no eighth entrant, so heat 1
		// holds only seeds 1, 4 and 5.
		Assert.Equal(new List<int> { 1, 4, 5 }, SeedsOf(round.getRoundHeatAt(0)));
		Assert.Equal(new List<int> { 2, 3, 6, 7 }, SeedsOf(round.getRoundHeatAt(1)));
		// Jerseys follow slot order, so the fourth slot of heat 2 gets the fourth colour.
		Assert.Equal("blue", round.getRoundHeatAt(1).getParticipants()[3].getJudging().getJerseyColor());

		// Heat by heat, 0-based: the classic snake is 0 3 4 7 | 1 2 5 6.
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, round.buildSeeding(BSEventMgtAction_round.SeedingType.sequence, "", BSEventMgtAction_round.SeedingOrder.lowest_to_highest, false));
		// The custom string "1,0" lists heat 1 first, so its slots 1 2 5 6 come before 0 3 4 7.
		Assert.Equal(new[] { 1, 2, 5, 6, 0, 3, 4, 7 }, round.buildSeeding(BSEventMgtAction_round.SeedingType.custom, "1,0", BSEventMgtAction_round.SeedingOrder.lowest_to_highest, false));
		Assert.Equal(new[] { 1, 2, 5, 6, 0, 3, 4, 7 }, round.buildSeeding(BSEventMgtAction_round.SeedingType.classic, "", BSEventMgtAction_round.SeedingOrder.highest_to_lowest, false));
		// With the last argument true, each heat's slots come out reversed: 0 3 4 7 becomes 7 4 3
		// 0.
		Assert.Equal(new[] { 7, 4, 3, 0, 6, 5, 2, 1 }, round.buildSeeding(BSEventMgtAction_round.SeedingType.classic, "", BSEventMgtAction_round.SeedingOrder.lowest_to_highest, true));
		// Index 7 is given twice, but the expected order places it once and fills the other slots
		// with the unused indices in ascending order.
		Assert.Equal(new[] { 7, 0, 1, 2, 3, 4, 5, 6 }, round.buildSeeding(BSEventMgtAction_round.SeedingType.custom_full, "7,7,0", BSEventMgtAction_round.SeedingOrder.lowest_to_highest, true));
	}

	[Fact]
	public void HeatRankingAveragesJudgesCountsBestRunsBreaksTiesAndAppliesInterferencesDeductionsAndForcedRanks() {
		BSEventMgtHeat heat = new BSEventMgtHeat("h1", "div1", "r1", 0, 20, 2);
		BSEventMgtHeatParticipant a = new BSEventMgtHeatParticipant("a", "A", 1);
		BSEventMgtHeatParticipant b = new BSEventMgtHeatParticipant("b", "B", 2);
		BSEventMgtHeatParticipant c = new BSEventMgtHeatParticipant("c", "C", 3);
		heat.addParticipant(a); heat.addParticipant(b); heat.addParticipant(c);
		// a: runs 6 (two judges averaged) and 4 -> 10; b: 7, 2, 1 -> best two 9; c: 5 and 5 -> 10, tie with a broken by the best run.
		a.setJudgeScore(0, 0, 5); a.setJudgeScore(0, 1, 7); a.setJudgeScore(1, 0, 4); a.setJudgeScore(1, 1, 4);
		// The first argument is the run and the second the judge. b's three runs come from judge 0
		// alone, so only its 7 and 2 count.
		b.setJudgeScore(0, 0, 7); b.setJudgeScore(1, 0, 2); b.setJudgeScore(2, 0, 1);
		c.setJudgeScore(0, 0, 5); c.setJudgeScore(1, 0, 5);
		Assert.Equal(new[] { a, c, b }, heat.computeRanking());
		Assert.Equal(9f, b.getTotal());
		Assert.Equal(2, c.getRank());

		// A first interference halves a's lowest counted run, a second one removes it.
		heat.addInterference(new BSEventMgtHeatInterference("a", 0, -1));
		// a counts 6 and 4, and halving the 4 gives 6 + 2 = 8.
		Assert.Equal(8f, heat.getTotal(a));
		heat.addInterference(new BSEventMgtHeatInterference("a", 1, 0));
		// Removing the 4 leaves 6.
		Assert.Equal(6f, heat.getTotal(a));
		// A deduction brings c to 9, level with b, whose best run is higher.
		c.getDeductions().Add("late;1");
		// c falls from 10 to 9, level with b, and b's best run of 7 beats c's 5. a is last on 6.
		Assert.Equal(new[] { b, c, a }, heat.computeRanking());
		Assert.Equal(9f, c.getTotal());
		// A forced rank takes its place; the others fill the free places in order.
		heat.setForcedRanks(new[] { 1, 0, 0 });
		// Forced ranks go in the order riders were added, with 0 meaning none. a is placed first,
		// and b and c keep their computed order for places 2 and 3.
		Assert.Equal(new[] { a, b, c }, heat.computeRanking());
		Assert.Equal(3, c.getRank());
	}

	[Fact]
	public void AgeChangesOnTheBirthday() {
		DateTime birth = new DateTime(2000, 6, 15);
		// One day before the birthday, the 26th year is not yet complete.
		Assert.Equal(25, BSDateTime.GetAge(birth, new DateTime(2026, 6, 14)));
		Assert.Equal(26, BSDateTime.GetAge(birth, new DateTime(2026, 6, 15)));
	}

	[Fact]
	public void AgeClassesCompareByAgeThenGender() {
		// A class rebuilt from its code compares like one constructed directly.
		BSAgeClass u12 = BSAgeClass.CreateFromCode(BSAgeClass.CreateCode(BSAgeClass.Gender.man, 0, 12));
		BSAgeClass u16 = new BSAgeClass(BSAgeClass.Gender.man, 0, 16);
		BSAgeClass u16w = new BSAgeClass(BSAgeClass.Gender.woman, 0, 16);
		Assert.True(u12.CompareTo(u16) < 0);
		// Only inequality is asserted; the sign between genders is left open.
		Assert.NotEqual(0, u16.CompareTo(u16w));
		Assert.Equal(0, u16.CompareTo(new BSAgeClass(BSAgeClass.Gender.man, 0, 16)));
	}

	[Fact]
	public void EventRealStatusComesFromItsStatusAndDates() {
		// Dates are taken relative to BSAppConfig.Now, so the results do not depend on the day the
		// test runs.
		string past = BSAppConfig.Now().AddDays(-3).ToString("yyyy-MM-dd");
		string future = BSAppConfig.Now().AddDays(3).ToString("yyyy-MM-dd");
		BSEvent ended = new BSEvent("org", false, BSEvent.TYPE_NORMAL);
		ended.setValues(new Dictionary<string, string> { { "date_start", past }, { "date_end", past }, { "status", ((int)BSOrganizationEvent.Status.live).ToString() } });
		BSEvent coming = new BSEvent("org", false, BSEvent.TYPE_NORMAL);
		coming.setValues(new Dictionary<string, string> { { "date_start", future }, { "date_end", future } });
		BSEvent live = new BSEvent("org", false, BSEvent.TYPE_NORMAL);
		live.setValues(new Dictionary<string, string> { { "date_start", past }, { "date_end", future }, { "status", ((int)BSOrganizationEvent.Status.live).ToString() } });

		// The event is live with its end date passed, so it reads as over and awaits validation.
		Assert.Equal(BSOrganizationEvent.Status.over, ended.getRealStatus());
		Assert.True(ended.isPendingValidation());
		// No status is set, yet the future dates alone make the event upcoming.
		Assert.Equal(BSOrganizationEvent.Status.upcoming, coming.getRealStatus());
		Assert.True(live.isRunningOrOnHold());
	}
}
