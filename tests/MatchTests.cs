/*
 * Drives whole matches through the host's command runner and checks InGameState_Script's states,
 * the ball's owner, the clock and the level-end panels. KickOff builds every match the same way:
 * quick-play preferences are set on the home scene, the match scene is opened, the intro is
 * skipped and Fire1 is pressed. KickOff also fills the inGame and ball fields. BallInOpenSpace and
 * BallAt then place a player or the ball by hand, so they only work after KickOff. Most tests then
 * advance time with wait commands and read state back from components.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : GameTest
{
	/// <summary>
	/// Filled by KickOff from the main camera; null until then, so BallAt and the tests that read
	/// it must follow KickOff.
	/// </summary>
	InGameState_Script inGame;
	/// <summary>
	/// The ball's Sphere, also set by KickOff; tests write its owner and position and read its
	/// velocity and shot charge directly.
	/// </summary>
	Sphere ball;

	/// <summary>Quick play Brazil against Argentina, intro skipped, kicked off.</summary>
	void KickOff()
	{
		Open("Home");
		// The preferences are written after Home has run its first frame, so the match scene
		// opened next reads quick play with Brazil at home and Argentina away.
		PlayerPrefs.SetString("Mode", "QuickPlay");
		PlayerPrefs.SetString("Local", "Brazil");
		PlayerPrefs.SetString("Visit", "Argentina");
		Open("Football_Match");
		inGame = Get<InGameState_Script>("Main Camera");
		ball = Get<Sphere>("Ball");
		// Skipping the intro and waiting 0.2 seconds must reach READY_TO_KICK; the kick-off then
		// holds Fire1 for 0.1 seconds before releasing it.
		Run("tap AnimationController skipOrStop", "wait 0.2");
		Assert.Equal(InGameState_Script.InGameState.READY_TO_KICK, inGame.state);
		Run("press Fire1", "wait 0.1", "release Fire1");
		Assert.Equal(InGameState_Script.InGameState.PLAYING, inGame.state);
	}

	/// <summary>Kicked off, then the player with input given the ball in open space.</summary>
	GameObject BallInOpenSpace()
	{
		KickOff();
		// Two seconds of play pass before the input player is moved to (25, 0, -30) and handed the
		// ball, replacing whatever possession play had produced.
		Run("wait 2");
		GameObject player = ball.inputPlayer;
		player.transform.position = new Vector3(25, 0, -30);
		ball.owner = player;
		return player;
	}

	/// <summary>The ball free at a spot, last touched by the named object.</summary>
	void BallAt(Vector3 position, string lastTouched)
	{
		// The owner is cleared first so the ball is free. The position and the zeroed velocity are
		// set, and a single Engine.Step lets the game judge the spot with the chosen last toucher.
		ball.owner = null;
		ball.transform.position = position;
		ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
		inGame.lastTouched = Program.Find(lastTouched, false);
		Engine.Step();
	}

	[Fact]
	public void A_match_runs_from_kick_off_through_half_time_to_full_time()
	{
		// Seeding Unity's random generator with 7 fixes the random draws the match takes from it
		// during the long loop below.
		Random.InitState(7);
		KickOff();
		Assert.Equal("Textures/player_Brazil_texture", Get<AnimationController>("AnimationController").LocalPlayer.mainTexture.name);
		// Holding Vertical and Fire3 for one second must leave the input player in CONTROLLING.
		Run("axis Vertical 1", "press Fire3", "wait 1", "axis Vertical 0", "release Fire3");
		Assert.Equal(Player_Script.Player_State.CONTROLLING, ball.inputPlayer.GetComponent<Player_Script>().state);
		// Up to 200 one-second waits, pressing Fire1 whenever a kick-off is pending, until
		// LevelComplete shows; the clock must then read 90:00.
		for (int i = 0; i < 200 && !Active("LevelComplete"); i++)
		{
			if (inGame.state == InGameState_Script.InGameState.READY_TO_KICK) Run("press Fire1", "wait 0.1", "release Fire1");
			Run("wait 1");
		}
		Assert.Empty(Engine.Errors);
		Assert.Equal("90:00", Get<Text>("Time").text);
		// The panel follows the score: a home lead shows CompleteText, a home deficit shows
		// GameOverText, and a draw shows TimesUpText. For example, 2-1 picks CompleteText.
		string expected = inGame.score_local > inGame.score_visiting ? "CompleteText" : inGame.score_local < inGame.score_visiting ? "GameOverText" : "TimesUpText";
		Assert.True(Program.Find(expected, false).activeSelf);
		Assert.Contains("Brazil " + inGame.score_local + " - " + inGame.score_visiting + " Argentina", Get<Text>("Score").text);
	}

	[Fact]
	public void Steering_sprinting_and_a_held_shot_move_the_player_and_the_ball()
	{
		GameObject player = BallInOpenSpace();
		Run("wait 0.1");
		// The start point is taken after a 0.1-second step, so the movement from the handoff
		// itself is not counted.
		Vector3 start = player.transform.position;
		Run("axis Horizontal -1", "wait 0.5");
		Vector3 walked = player.transform.position - start;
		Run("press Fire3", "wait 0.5", "release Fire3", "axis Horizontal 0");
		Vector3 sprinted = player.transform.position - start - walked;
		// Both displacements point toward negative x, so sprinted.x < walked.x * 1.2 requires the
		// sprint to cover over 20% more. For example, a walk of -2 needs a sprint below -2.4.
		Assert.True(walked.x < -1 && sprinted.x < walked.x * 1.2f);
		Assert.Equal(player, ball.owner);
		// Holding Fire2 for half a second charges timeShootButtonPressed past 0.4; releasing it
		// must shoot, leaving the ball without an owner and moving faster than 10.
		Run("press Fire2", "wait 0.5");
		Assert.True(ball.timeShootButtonPressed > 0.4f);
		Run("release Fire2", "wait 0.5");
		Assert.Null(ball.owner);
		Assert.True(ball.GetComponent<Rigidbody>().velocity.magnitude > 10);
	}

	[Fact]
	public void A_shot_held_on_the_touch_button_fires_while_another_finger_is_down()
	{
		BallInOpenSpace();
		// Each touch is given as x, y and phase. One finger stays still at (730, 90) on the shot
		// button while another moves at (100, 300).
		Run("touch 730 90 Stationary 100 300 Moved", "wait 0.5");
		Assert.True(ball.timeShootButtonPressed > 0.4f);
		// The button finger ends while the other keeps moving, then all touches lift; the shot
		// must fire from that end phase.
		Run("touch 100 300 Moved 730 90 Ended", "wait 0.1", "touch none", "wait 0.4");
		Assert.Null(ball.owner);
		Assert.True(ball.GetComponent<Rigidbody>().velocity.magnitude > 10);
	}

	[Fact]
	public void A_teammate_in_automatic_movement_turns_toward_its_aim_on_the_left()
	{
		KickOff();
		Run("wait 1");
		// The teammate is whichever of Player2 and Player3 is not the input player.
		GameObject owner = ball.inputPlayer, mate = Program.Find(ball.inputPlayer.name == "Player3" ? "Player2" : "Player3", false);
		Player_Script script = mate.GetComponent<Player_Script>();
		script.state = Player_Script.Player_State.MOVE_AUTOMATIC;
		mate.transform.position = script.initialPosition;
		mate.transform.rotation = Quaternion.identity;
		// The owner and the ball sit 30 units toward negative x from the mate's start, so after
		// one step the mate's forward.x must be below -0.1.
		owner.transform.position = ball.transform.position = script.initialPosition + new Vector3(-30, 0, 0);
		ball.owner = owner;
		Engine.Step();
		Assert.True(mate.transform.forward.x < -0.1f);
	}

	[Fact]
	public void A_free_ball_between_the_posts_is_a_goal_for_the_side_attacking_that_goal()
	{
		KickOff();
		// At z = 53, inside the posts and last touched by Player1, the ball counts for the home
		// side and play goes to PREPARE_TO_KICK_OFF.
		BallAt(new Vector3(1, 1, 53), "Player1");
		Assert.Equal(1, inGame.score_local);
		Assert.True(inGame.scoredbylocal);
		Assert.Equal(InGameState_Script.InGameState.PREPARE_TO_KICK_OFF, inGame.state);
		Engine.Step();
		Assert.True(Active("SecondCamera"));
		// The side that conceded kicks off, and opponents do not wait for a button.
		Run("wait 7.2");
		Assert.Equal(InGameState_Script.InGameState.PLAYING, inGame.state);
		// The other end, z = -53, counts for the visitors, making the score text 1 - 1.
		BallAt(new Vector3(-2, 0.5f, -53), "Oponent2");
		Assert.Equal(1, inGame.score_visiting);
		Assert.True(inGame.scoredbyvisiting);
		Assert.Equal("Brazil 1 - 1 Argentina", Get<Text>("Score").text);
	}

	[Fact]
	public void Over_the_line_off_target_a_defender_touch_gives_a_corner_else_a_goal_kick()
	{
		KickOff();
		// At x = 12 the ball is over the line but wide. An opponent's touch gives the home side a
		// corner from (33.5, 0.11, 52). Positions are compared as strings, so differences below
		// Vector3.ToString's rounding pass.
		BallAt(new Vector3(12, 0.11f, 53), "Oponent3");
		Assert.Equal(InGameState_Script.InGameState.CORNER_CHASING, inGame.state);
		Assert.Equal("PlayerTeam1", inGame.candidateToThrowIn.tag);
		Assert.Equal(new Vector3(33.5f, 0.11f, 52f).ToString(), ball.transform.position.ToString());
		// Up to 400 waits of a tenth of a second, 40 seconds in all, for the corner to be taken;
		// the taker must end in PASSING.
		for (int i = 0; i < 400 && inGame.state != InGameState_Script.InGameState.PLAYING; i++) Run("wait 0.1");
		Assert.Equal(InGameState_Script.InGameState.PLAYING, inGame.state);
		Assert.Equal(Player_Script.Player_State.PASSING, inGame.candidateToThrowIn.GetComponent<Player_Script>().state);

		// A touch by the opposing keeper gives the same corner as any other opponent's touch.
		BallAt(new Vector3(12, 0.11f, 53), "KeeperOponent");
		Assert.Equal(InGameState_Script.InGameState.CORNER_CHASING, inGame.state);
		Assert.Equal(new Vector3(33.5f, 0.11f, 52f).ToString(), ball.transform.position.ToString());

		// The state is set to PLAYING by hand, so the next placement is judged from open play and
		// not from the corner still in progress.
		inGame.state = InGameState_Script.InGameState.PLAYING;
		// Wide at the home end and last touched by an opponent, the ball gives a goal kick to
		// Keeper. It runs two seconds, kicks for two more, then play resumes with the ball beyond
		// z = -40.
		BallAt(new Vector3(-1, 3, -53), "Oponent1");
		Assert.Equal(InGameState_Script.InGameState.GOAL_KICK_RUNNING, inGame.state);
		Assert.Equal("Keeper", inGame.candidateToThrowIn.name);
		Run("wait 2");
		Assert.Equal(InGameState_Script.InGameState.GOAL_KICK_KICKING, inGame.state);
		Run("wait 2");
		Assert.Equal(InGameState_Script.InGameState.PLAYING, inGame.state);
		Assert.True(ball.transform.position.z > -40);

		// Past the side at x = 40, the ball is set back to x = 34 and play carries on.
		BallAt(new Vector3(40, 0.11f, 10), "Player1");
		Assert.Equal(34f, ball.transform.position.x);
		Assert.Equal(InGameState_Script.InGameState.PLAYING, inGame.state);
	}

	[Theory]
	[InlineData(2, 1, "LevelComplete", 0)]
	[InlineData(0, 1, "GameOver", 0)]
	[InlineData(1, 1, "GameOver", 1)]
	public void Full_time_ends_the_level_by_the_score(int local, int visiting, string levelEnd, int timeUp)
	{
		KickOff();
		inGame.score_local = local;
		inGame.score_visiting = visiting;
		ScorerTimeHUD clock = Get<ScorerTimeHUD>("ScorerTime");
		// The clock is set to 89:59 with the score forced. Nine seconds later LevelEnd and timeUp
		// must hold the result: a win stores LevelComplete, a loss stores GameOver, and a draw
		// stores GameOver with timeUp 1.
		clock.minutes = 89;
		clock.seconds = 59;
		Run("wait 9");
		Assert.Equal(levelEnd, PlayerPrefs.GetString("LevelEnd"));
		Assert.Equal(timeUp, PlayerPrefs.GetInt("timeUp"));
		Assert.True(Active("LevelComplete"));
	}

	[Fact]
	public void Half_time_comes_once_and_the_clock_goes_on_from_45()
	{
		KickOff();
		ScorerTimeHUD clock = Get<ScorerTimeHUD>("ScorerTime");
		// One second before 45:00: half a second later the clock shows 45:00 and is disabled, and
		// SecondCamera is active.
		clock.minutes = 44;
		clock.seconds = 59;
		Run("wait 0.5");
		Assert.Equal("45:00", Get<Text>("Time").text);
		Assert.True(Active("SecondCamera"));
		Assert.False(clock.enabled);
		// The state is put back to PLAYING so the break can end; after it the clock runs past 45,
		// and half time does not trigger again.
		inGame.state = InGameState_Script.InGameState.PLAYING;
		Run("wait 8");
		Assert.False(Active("SecondCamera"));
		Assert.True(clock.enabled);
		Run("wait 2");
		Assert.True(clock.minutes > 45);
		Assert.False(Active("SecondCamera"));
		Assert.False(Active("LevelComplete"));
	}

	[Fact]
	public void Level_complete_panel_prompts_for_a_rating_every_second_time_until_rated_and_goes_on()
	{
		KickOff();
		// Clears the kick-off output so that later Contains checks see only what the taps print.
		Printed();
		Run("tap GameController LevelCompleted");
		Assert.True(Active("CompleteText") || !Active("Dialogue"));
		// The first level end asks for a rating; Yes opens the store page and shows Next.
		Assert.True(Active("RateDialog"));
		Run("tap LevelComplete RateDialogYesButton_YesButton_OnClickListener");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.football.leaguesoccer.sports", Printed());
		Assert.True(Active("Next"));
		// Refresh reloads the match scene. The second end, a time-up, shows no rating prompt and
		// no Next. The Next listener still shows an interstitial and moves to Select_Team.
		Run("tap LevelComplete RefreshButton_OnClickListener");
		Assert.Equal("Football_Match", Engine.CurrentScene);
		Assert.False(Active("LevelComplete"));
		Run("tap GameController TimesUp");
		Assert.False(Active("RateDialog"));
		Assert.True(Active("TimesUpText"));
		Assert.False(Active("Next"));
		Run("tap LevelComplete NextButton_OnClickListener", "wait 1");
		Assert.Contains("[AdMob] interstitial shown", Printed());
		Assert.Equal("Select_Team", Engine.CurrentScene);
		Open("Football_Match");
		Run("tap GameController LevelFailed");
		// Rated already, so the third match does not ask again.
		Assert.False(Active("RateDialog"));
		Assert.True(Program.Find("GameOverText", false).activeSelf);
		Run("tap LevelComplete homeButton_OnClickListener");
		Assert.Equal("Home", Engine.CurrentScene);
	}
}
