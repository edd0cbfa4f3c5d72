/*
 * Checks the menu scenes (home, mode selection and quick-play team selection) by tapping their
 * listeners. It then reads PlayerPrefs, the current scene, sprite names and the lines the game
 * prints. The sound choice travels between scenes only through the Sound preference, and ad calls
 * are checked only by their printed lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void Home_opens_with_sound_on_and_sets_up_the_ad_networks_once()
	{
		Open("Home");
		// With empty PlayerPrefs, Home stores On and shows the SoundOn sprite.
		Assert.Equal("On", PlayerPrefs.GetString("Sound"));
		Assert.Equal("SoundOn", Get<Image>("SoundOnOff").sprite.name);
		// Nothing is cleared between the two visits, so the counts below cover both; the extra
		// step runs before counting.
		Open("Home");
		Engine.Step();
		// Each visit asks AdColony for one interstitial; handlers attached once report each answer once.
		string printed = Printed();
		Assert.Equal(2, Count(printed, "RequestAd_Interstitial Request Ad"));
		Assert.Equal(2, Count(printed, "AdColony.Ads.OnRequestInterstitial called"));
	}

	[Fact]
	public void Sound_off_on_home_is_kept_on_the_other_screens()
	{
		Open("Home");
		// Turning sound off stores Off and disables the Music source. Later screens read the
		// preference and keep the music off until Final_Selection toggles it back to On.
		Run("tap MainMenu soundOnOff");
		Assert.Equal("Off", PlayerPrefs.GetString("Sound"));
		Assert.Equal("SoundOff", Get<Image>("SoundOnOff").sprite.name);
		Assert.False(Get<AudioSource>("Music").enabled);
		Run("tap MainMenu PlayButton_OnClickListener", "wait 1");
		Assert.False(Get<AudioSource>("Music").enabled);
		// wait 0 runs the team-selection scene's first frame, so its sound button must already
		// show the stored Off.
		Run("tap ModeSelection ModeSelection_Btn QuickPlay", "wait 0");
		Assert.Equal("SoundOff", Get<Image>("SoundOnOff").sprite.name);
		Assert.False(Get<AudioSource>("Music").enabled);
		Run("tap Final_Selection soundOnOff");
		Assert.Equal("On", PlayerPrefs.GetString("Sound"));
		Assert.True(Get<AudioSource>("Music").enabled);
	}

	[Fact]
	public void Play_shows_the_loading_panel_and_an_interstitial_then_mode_selection()
	{
		Open("Home");
		Printed();
		// Play shows Loading_ at once and stays on Home; the scene changes and an interstitial
		// prints only after the one-second wait.
		Run("tap MainMenu PlayButton_OnClickListener");
		Assert.True(Active("Loading_"));
		Assert.Equal("Home", Engine.CurrentScene);
		Run("wait 1");
		Assert.Contains("[AdMob] interstitial shown", Printed());
		Assert.Equal("ModeSelection", Engine.CurrentScene);
	}

	[Fact]
	public void Home_buttons_open_their_pages_and_exit_quits()
	{
		Open("Home");
		Printed();
		// Each of the four taps prints an OpenURL line; one Printed call collects them all.
		Run("tap MainMenu MoreButton_OnClickListener", "tap MainMenu RateDialogYesButton_YesButton_OnClickListener", "tap MainMenu Privacy", "tap MainMenu FeedbackButton_OnClickListener");
		string printed = Printed();
		Assert.Contains("OpenURL: market://search?q=pub:Sample+Games", printed);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.football.leaguesoccer.sports&hl=en", printed);
		Assert.Contains("OpenURL: http://studio.example/privacy.html", printed);
		Assert.Contains("OpenURL: mailto:?subject=Feedback%3A%20com.football.leaguesoccer.sports", printed);
		// Exit's yes sets QuitRequested; back then loads the Loading scene.
		Run("tap MainMenu Exit_YesButton_OnClickListener");
		Assert.True(Engine.QuitRequested);
		Run("tap MainMenu back");
		Assert.Equal("Loading", Engine.CurrentScene);
	}

	[Fact]
	public void Choosing_a_mode_stores_it_and_opens_its_team_selection()
	{
		Open("ModeSelection");
		Printed();
		// Quick play stores Mode and goes to Select_Team after an interstitial from another ad
		// network; World Cup goes to TeamSelection instead.
		Run("tap ModeSelection ModeSelection_Btn QuickPlay");
		Assert.Contains("[Chartboost] interstitial shown", Printed());
		Assert.Equal("QuickPlay", PlayerPrefs.GetString("Mode"));
		Assert.Equal("Select_Team", Engine.CurrentScene);
		Open("ModeSelection");
		Run("tap ModeSelection ModeSelection_Btn WorldCup");
		Assert.Equal("TeamSelection", Engine.CurrentScene);
	}

	[Fact]
	public void Quick_play_browses_teams_refuses_the_same_team_and_loads_the_match()
	{
		Open("ModeSelection");
		Run("tap ModeSelection ModeSelection_Btn QuickPlay");
		// One Next on the home carousel shows Switzerland and enables Previous; twenty Previous
		// taps on the away carousel reach its first team and disable Previous there.
		Run("tap LocalTeam Next_Team_Selection");
		Assert.True(Active("Switzerland"));
		Assert.True(Get<Button>("LocalTeamPrevious").interactable);
		for (int i = 0; i < 20; i++) Run("tap VisitTeam Previous_Team_Selection");
		Assert.False(Get<Button>("VisitTeamPrevious").interactable);
		// Seventeen Previous taps bring the home carousel to Russia, the away team too, so
		// Final_Selection shows ErrorText, stores no Local and stays on the scene.
		for (int i = 0; i < 17; i++) Run("tap LocalTeam Previous_Team_Selection");
		Assert.Equal("Russia", TeamSelection.Selected_country_Player);
		Run("tap Final_Selection Final_Selection");
		Assert.True(Active("ErrorText"));
		Assert.Equal("", PlayerPrefs.GetString("Local"));
		Assert.Equal("Select_Team", Engine.CurrentScene);
		// 31 Next taps reach the home carousel's last team, Japan, and disable Next; changeTime 2
		// stores Time 2.
		for (int i = 0; i < 31; i++) Run("tap LocalTeam Next_Team_Selection");
		Assert.False(Get<Button>("LocalTeamNext").interactable);
		Run("tap Final_Selection changeTime 2");
		Assert.Equal(2, PlayerPrefs.GetInt("Time"));
		Run("tap Final_Selection Final_Selection");
		Assert.Equal("Japan", PlayerPrefs.GetString("Local"));
		Assert.Equal("Russia", PlayerPrefs.GetString("Visit"));
		Assert.Equal("Football_Match", Engine.CurrentScene);
	}

	[Fact]
	public void Quick_play_keeps_the_teams_shown_first()
	{
		PlayerPrefs.SetString("Mode", "QuickPlay");
		// Loaded without running its first frame, so the shown flags can be moved before the
		// scene's first frame runs.
		Engine.Load("Select_Team");
		TeamSelection[] carousels = { Get<TeamSelection>("LocalTeam"), Get<TeamSelection>("VisitTeam") };
		foreach (TeamSelection carousel in carousels)
		{
			// Each carousel hides its current flag and shows the one four places earlier.
			// Final_Selection must store those shown teams, at indices 12 and 8.
			carousel.national_Flag[carousel.current_Team_Index].gameObject.SetActive(false);
			carousel.current_Team_Index -= 4;
			carousel.national_Flag[carousel.current_Team_Index].gameObject.SetActive(true);
		}
		Run("wait 0", "tap Final_Selection Final_Selection");
		Assert.Equal(carousels[0].national_Flag[12].nameTeam, PlayerPrefs.GetString("Local"));
		Assert.Equal(carousels[1].national_Flag[8].nameTeam, PlayerPrefs.GetString("Visit"));
	}

	[Fact]
	public void Back_on_team_selection_goes_home()
	{
		Open("Select_Team");
		Run("tap Final_Selection Back_Button");
		Assert.Equal("Home", Engine.CurrentScene);
	}
}
