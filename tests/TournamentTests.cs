/*
 * Plays the World Cup mode through its menus and point table, which keep the whole cup in
 * PlayerPrefs. Group records sit under keys such as E1, fixture strings under round1 and round2,
 * alongside round, groupStage, WorldCup and Game values. Some tests tap through scenes with
 * ToTeamSelection, Play and Next, ending each match by tapping a GameController result instead of
 * playing it. Others open TeamSelection and call PointTable or WorldCup_TeamSelection methods
 * directly after writing the preferences those methods read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TournamentTests : GameTest
{
	void ToTeamSelection()
	{
		Open("Home");
		Run("tap MainMenu PlayButton_OnClickListener", "wait 1", "tap ModeSelection ModeSelection_Btn WorldCup", "wait 0");
	}

	/// <summary>Play pressed, the match ended as won, lost or drawn.</summary>
	void Play(string end)
	{
		// Starts the current fixture from team selection, then ends it at once with the given
		// result and runs one frame.
		Run("tap WorldCup_TeamSelection Worldcup", "tap Final_Selection WorldCup_Play");
		Assert.Equal("Football_Match", Engine.CurrentScene);
		Run("tap GameController " + end, "wait 0");
	}

	void Next()
	{
		Run("tap LevelComplete NextButton_OnClickListener", "wait 1");
		Assert.Equal("TeamSelection", Engine.CurrentScene);
	}

	/// <summary>
	/// Only the flag on display is active; the first active flag's team is returned, or null if
	/// none is active.
	/// </summary>
	static string Shown(ShieldMenu[] flags)
	{
		foreach (ShieldMenu flag in flags)
		{
			if (flag.gameObject.activeSelf) return flag.nameTeam;
		}
		return null;
	}

	[Fact]
	public void A_new_cup_sets_up_the_first_group_fixture_and_continue_resumes_it()
	{
		ToTeamSelection();
		// A new cup opens on PlayerPanel with the table button disabled. The first fixture is
		// Brazil against Switzerland in GroupE, marked UnComplete.
		Assert.True(Active("PlayerPanel"));
		Assert.False(Get<Button>("PointTableButton").interactable);
		Run("tap WorldCup_TeamSelection Worldcup", "tap Final_Selection WorldCup_Play");
		Assert.Equal("Brazil", PlayerPrefs.GetString("Local"));
		Assert.Equal("Switzerland", PlayerPrefs.GetString("Visit"));
		Assert.Equal("GroupE", PlayerPrefs.GetString("LocalGroup"));
		Assert.Equal("UnComplete", PlayerPrefs.GetString("Game"));
		Assert.Equal("Football_Match", Engine.CurrentScene);
		Run("tap GameController LevelCompleted", "wait 0");
		Run("tap LevelComplete homeButton_OnClickListener");
		// Returning to World Cup mode shows ContinuePanel with Brazil; Old resumes, and winning
		// the next fixture brings Costa Rica and groupStage 2.
		Run("tap MainMenu PlayButton_OnClickListener", "wait 1", "tap ModeSelection ModeSelection_Btn WorldCup", "wait 0");
		Assert.True(Active("ContinuePanel"));
		Assert.Equal("Brazil", Shown(Get<WorldCup_TeamSelection>("WorldCup_TeamSelection").national_Flag));
		Run("tap Final_Selection WorldCup_Selection Old");
		Play("LevelCompleted");
		Assert.Equal("Costa Rica", PlayerPrefs.GetString("Visit"));
		Assert.Equal(2, PlayerPrefs.GetInt("groupStage"));
	}

	[Fact]
	public void Group_results_update_the_table_and_a_whole_cup_ends_with_the_winner()
	{
		ToTeamSelection();
		Play("LevelCompleted");
		Assert.True(Active("PointsPanel"));
		Assert.Equal("Brazil", Get<Transform>("Row1").GetChild(0).GetComponent<Text>().text);
		Assert.Equal("3", Get<Transform>("Row1").GetChild(5).GetComponent<Text>().text);
		Assert.Equal("0", Get<Transform>("Row2").GetChild(5).GetComponent<Text>().text);
		// Records are five digits: played, won, drawn, lost and points. The other pair's simulated
		// match gives one 11003 and one 10010 in either order, so they are sorted before
		// comparing.
		List<string> others = new List<string> { PlayerPrefs.GetString("E3"), PlayerPrefs.GetString("E4") };
		others.Sort();
		Assert.Equal(new List<string> { "10010", "11003" }, others);
		Next();
		Run("tap PointTable showPointTable");
		Assert.True(Active("PointsPanel"));
		// A draw after a win makes E1 21104: two played, one won, one drawn, none lost, four
		// points.
		Play("TimesUp");
		Assert.Equal("21104", PlayerPrefs.GetString("E1"));
		Next();
		Play("LevelCompleted");
		// After the third group win, round1 lists the teams through in pairs of characters, with
		// Brazil's E1 starting at index 28.
		Assert.StartsWith("E1", PlayerPrefs.GetString("round1").Substring(28));
		Next();
		Run("tap PointTable showMap");
		Assert.True(Active("RoundMap"));
		Assert.True(Program.Find("Brazil(Clone)", false).activeInHierarchy);
		// Rounds 2 to 5 are knockout wins. After the fifth, the winner panel shows Brazil and
		// WorldCup is End; Next then starts a New cup.
		for (int round = 2; round <= 5; round++)
		{
			Play("LevelCompleted");
			Assert.Equal(round, PlayerPrefs.GetInt("round"));
			if (round < 5) Next();
		}
		Assert.True(Active("WinnerPanel"));
		Assert.False(Active("KnockedOut"));
		Assert.Equal("Brazil", Shown(Get<PointTable>("PointTable").national_Flag));
		Assert.Equal("End", PlayerPrefs.GetString("WorldCup"));
		Next();
		Assert.True(Active("PlayerPanel"));
		Assert.Equal("New", PlayerPrefs.GetString("WorldCup"));
	}

	[Fact]
	public void The_knockout_variant_runs_from_round_one_to_the_final()
	{
		ToTeamSelection();
		for (int round = 1; round <= 5; round++)
		{
			// Set again on every pass because Next reloads TeamSelection; groupStage must stay 0
			// while round counts 1 to 5.
			Run("set WorldCup_TeamSelection Knockout true");
			Play("LevelCompleted");
			Assert.Equal(round, PlayerPrefs.GetInt("round"));
			Assert.Equal(0, PlayerPrefs.GetInt("groupStage"));
			if (round < 5) Next();
		}
		Assert.Equal("Brazil", Shown(Get<PointTable>("PointTable").national_Flag));
	}

	[Fact]
	public void Losing_a_knockout_match_ends_the_cup_with_a_random_champion()
	{
		ToTeamSelection();
		Play("LevelCompleted");
		Next();
		Play("LevelCompleted");
		Next();
		Play("LevelCompleted");
		Next();
		// Three group wins, then a loss in the first knockout match: KnockedOut shows a champion
		// other than Brazil, and Next resets the cup with the table button disabled.
		Play("LevelFailed");
		Assert.True(Active("KnockedOut"));
		string champion = Shown(Get<PointTable>("PointTable").national_Flag);
		Assert.NotNull(champion);
		Assert.NotEqual("Brazil", champion);
		Assert.Equal("End", PlayerPrefs.GetString("WorldCup"));
		Next();
		Assert.Equal("New", PlayerPrefs.GetString("WorldCup"));
		Assert.False(Get<Button>("PointTableButton").interactable);
	}

	static void Records(params string[] records)
	{
		// The player is always E1 and the opponent E2; the four records are written to E1 to E4 in
		// order.
		PlayerPrefs.SetString("LocalShortGroup", "E1");
		PlayerPrefs.SetString("VisitShortGroup", "E2");
		for (int i = 0; i < 4; i++) PlayerPrefs.SetString("E" + (i + 1), records[i]);
	}

	[Theory]
	[InlineData("LevelComplete", 0, "11003", "10010")]
	[InlineData("GameOver", 0, "10010", "11003")]
	[InlineData("GameOver", 1, "10101", "10101")]
	public void A_group_match_adds_played_won_drawn_lost_and_points(string levelEnd, int timeUp, string player, string opponent)
	{
		Open("TeamSelection");
		// E3 starts at 00000 and must end as 11003, the value placed in E31, while E1 and E2 take
		// the match result.
		Records("00000", "00000", "00000", "00000");
		PlayerPrefs.SetInt("round", 1);
		PlayerPrefs.SetInt("groupStage", 1);
		PlayerPrefs.SetString("LevelEnd", levelEnd);
		// A win gives 11003 to the player and 10010 to the opponent, a loss reverses them, and
		// GameOver with timeUp 1 is a draw at 10101 each.
		PlayerPrefs.SetInt("timeUp", timeUp);
		PlayerPrefs.SetString("E31", "11003");
		Get<PointTable>("PointTable").PlayerTeamPoints();
		Assert.Equal(player, PlayerPrefs.GetString("E1"));
		Assert.Equal(opponent, PlayerPrefs.GetString("E2"));
		Assert.Equal("11003", PlayerPrefs.GetString("E3"));
	}

	[Theory]
	[InlineData("33009", "31023", "31023", "30030", "E1E2")]
	[InlineData("30103", "33009", "32016", "32016", "E2E3")]
	[InlineData("22006", "33009", "00000", "00000", "E2E1")]
	public void The_two_best_points_go_through_ties_to_the_earlier(string e1, string e2, string e3, string e4, string through)
	{
		Open("TeamSelection");
		// The two highest point totals go through, higher first, and ties go to the earlier key.
		// In row two E2 has 9, then E3 and E4 tie on 6, so E3 joins it.
		Records(e1, e2, e3, e4);
		PlayerPrefs.SetString("round1", "A1A2");
		Get<PointTable>("PointTable").pointToResult();
		Assert.Equal("A1A2" + through, PlayerPrefs.GetString("round1"));
		PlayerPrefs.SetString("round1", "");
		// WorldCup_TeamSelection's own pointToResult must append the same pair to an emptied
		// round1.
		Get<WorldCup_TeamSelection>("WorldCup_TeamSelection").pointToResult();
		Assert.Equal(through, PlayerPrefs.GetString("round1"));
	}

	[Fact]
	public void Simulated_matches_send_distinct_teams_through_and_score_the_other_pair()
	{
		Open("TeamSelection");
		WorldCup_TeamSelection cup = Get<WorldCup_TeamSelection>("WorldCup_TeamSelection");
		WorldCup_TeamSelection.Selected_country_Player_Group = "GroupE";
		for (int i = 0; i < 20; i++)
		{
			PlayerPrefs.SetString("round1", "");
			// Each of twenty runs appends four characters to round1: two different two-character
			// team codes.
			cup.Simulate_Match(cup.GroupA, 0, 4, "round1", 2, 0);
			string through = PlayerPrefs.GetString("round1");
			Assert.Equal(4, through.Length);
			Assert.NotEqual(through.Substring(0, 2), through.Substring(2));
		}
		Records("00000", "00000", "00000", "00000");
		// With the records reset, this GroupE call writes one win and one loss to E31 and E41 in
		// some order.
		cup.Simulate_Match(cup.GroupE, 2, 4, "", 1, 1);
		List<string> pair = new List<string> { PlayerPrefs.GetString("E31"), PlayerPrefs.GetString("E41") };
		pair.Sort();
		Assert.Equal(new List<string> { "10010", "11003" }, pair);
	}

	[Fact]
	public void Teams_through_move_to_the_front_of_their_groups()
	{
		Open("TeamSelection");
		WorldCup_TeamSelection cup = Get<WorldCup_TeamSelection>("WorldCup_TeamSelection");
		ShieldMenu[] group = { cup.GroupA[0], cup.GroupA[1], cup.GroupA[2], cup.GroupA[3] };
		// changeOrder moves the given flag to the given index; these two moves must leave Egypt,
		// Russia, Saudi Arabia and Uruguay.
		cup.changeOrder(group, group[2], 1);
		cup.changeOrder(group, group[1], 0);
		Assert.Equal(new[] { "Egypt", "Russia", "Saudi Arabia", "Uruguay" }, System.Array.ConvertAll(group, f => f.name));

		PlayerPrefs.SetString("WorldCup", "Old");
		PlayerPrefs.SetString("Local", "Brazil");
		PlayerPrefs.SetString("LocalGroup", "GroupE");
		PlayerPrefs.SetString("LocalShortGroup", "E1");
		PlayerPrefs.SetInt("round", 1);
		PlayerPrefs.SetInt("groupStage", 3);
		// A saved cup in round 1 with groupStage 3 and a full round1. Worldcup must put GroupA's
		// teams through first, pick Switzerland as opponent and write a 14-character round2.
		PlayerPrefs.SetString("round1", "A4A3B1B2C1C2D1D2F1F2G1G2H1H2E1E2");
		cup.Worldcup();
		Assert.Equal(new[] { "Uruguay", "Egypt" }, new[] { cup.GroupA[0].name, cup.GroupA[1].name });
		Assert.Equal("Switzerland", WorldCup_TeamSelection.Selected_country_Opponent);
		Assert.Equal(14, PlayerPrefs.GetString("round2").Length);
	}

	[Fact]
	public void An_unfinished_match_is_played_again()
	{
		ToTeamSelection();
		Play("LevelCompleted");
		Next();
		// Opening the second fixture and backing out shows groupStage 2. Each later visit to World
		// Cup mode puts it back to 1, and the resumed match is again Costa Rica, giving E1 22006.
		Run("tap WorldCup_TeamSelection Worldcup", "tap Final_Selection Back_Button");
		Assert.Equal(2, PlayerPrefs.GetInt("groupStage"));
		for (int visit = 0; visit < 2; visit++)
		{
			Run("tap MainMenu PlayButton_OnClickListener", "wait 1", "tap ModeSelection ModeSelection_Btn WorldCup", "wait 0");
			Assert.Equal(1, PlayerPrefs.GetInt("groupStage"));
			Run("tap Final_Selection Back_Button");
		}
		Run("tap MainMenu PlayButton_OnClickListener", "wait 1", "tap ModeSelection ModeSelection_Btn WorldCup", "tap Final_Selection WorldCup_Selection Old");
		Play("LevelCompleted");
		Assert.Equal("Costa Rica", PlayerPrefs.GetString("Visit"));
		Assert.Equal("22006", PlayerPrefs.GetString("E1"));
	}

	[Fact]
	public void An_unfinished_knockout_opener_is_played_again()
	{
		ToTeamSelection();
		Run("set WorldCup_TeamSelection Knockout true");
		Play("LevelFailed");
		Next();
		// The knockout opener behaves alike: after a loss and an abandoned visit, a resumed win
		// leaves round 1 and a 32-character round1.
		Run("set WorldCup_TeamSelection Knockout true", "tap WorldCup_TeamSelection Worldcup", "tap Final_Selection Back_Button");
		Run("tap MainMenu PlayButton_OnClickListener", "wait 1", "tap ModeSelection ModeSelection_Btn WorldCup", "set WorldCup_TeamSelection Knockout true", "tap Final_Selection WorldCup_Selection Old");
		Play("LevelCompleted");
		Assert.Equal(1, PlayerPrefs.GetInt("round"));
		Assert.Equal(32, PlayerPrefs.GetString("round1").Length);
	}

	[Fact]
	public void The_final_shows_its_winner()
	{
		Open("TeamSelection");
		// A lost final in round 5 puts the opponent in D1, Argentina, on the winner panel and ends
		// the cup.
		PlayerPrefs.SetInt("round", 5);
		PlayerPrefs.SetString("LocalShortGroup", "E1");
		PlayerPrefs.SetString("VisitShortGroup", "D1");
		PlayerPrefs.SetString("LevelEnd", "GameOver");
		PointTable table = Get<PointTable>("PointTable");
		table.PlayerTeamPoints();
		Assert.True(Active("WinnerPanel"));
		Assert.Equal("Argentina", Shown(table.national_Flag));
		Assert.Equal("End", PlayerPrefs.GetString("WorldCup"));
	}
}
