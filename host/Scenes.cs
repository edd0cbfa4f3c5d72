// The game's scenes, built from code as the engine's scene files would hold them (the scene files
// are not in the repository). Each object is named so that the host's tap and show reach it.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The 2018 groups, A to H, four teams each in their places 1 to 4.</summary>
	public static readonly string[] Teams = {
		"Russia", "Saudi Arabia", "Egypt", "Uruguay",
		"Portugal", "Spain", "Morocco", "Iran",
		"France", "Australia", "Peru", "Denmark",
		"Argentina", "Iceland", "Croatia", "Nigeria",
		"Brazil", "Switzerland", "Costa Rica", "Serbia",
		"Germany", "Mexico", "Sweden", "South Korea",
		"Belgium", "Panama", "Tunisia", "England",
		"Poland", "Senegal", "Colombia", "Japan" };

	/// <summary>
	/// Maps each scene name to the method that builds it. Loading maps to an empty builder, so
	/// loading it builds nothing.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes["Loading"] = delegate { };
		Engine.Scenes["Home"] = Home;
		Engine.Scenes["ModeSelection"] = ModeSelectionScene;
		Engine.Scenes["Select_Team"] = SelectTeam;
		Engine.Scenes["TeamSelection"] = TeamSelectionScene;
		Engine.Scenes["Football_Match"] = FootballMatch;
	}

	/// <summary>
	/// With rect set, the object gets a RectTransform for UI. Parenting with worldPositionStays
	/// false keeps local values. Deactivation comes after parenting, so an inactive object still
	/// sits under its parent.
	/// </summary>
	static GameObject New(string name, Transform parent, bool active = true, bool rect = false)
	{
		GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Texts are always UI objects and may start inactive; buttons from NewButton always start
	/// active.
	/// </summary>
	static Text NewText(string name, Transform parent, string text, bool active = true)
	{
		Text t = New(name, parent, active, true).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Button NewButton(string name, Transform parent)
	{
		return New(name, parent, true, true).AddComponent<Button>();
	}

	static AudioSource Music(Transform parent)
	{
		return New("Music", parent).AddComponent<AudioSource>();
	}

	/// <summary>
	/// Sprites carry only a name and no image; Program.Describe prints that name.
	/// </summary>
	static Sprite NewSprite(string name)
	{
		return new Sprite { name = name };
	}

	/// <summary>One ShieldMenu flag a team, named like the team; only the one at active is on.</summary>
	static ShieldMenu[] Flags(Transform parent, int active, bool marker)
	{
		// One flag per entry of Teams, 32 in all, each a UI object with an Image.
		ShieldMenu[] flags = new ShieldMenu[Teams.Length];
		for (int i = 0; i < Teams.Length; i++)
		{
			// A negative active turns all flags on, and an index turns on only that flag. 32, one
			// past the end, leaves all of them off.
			GameObject go = New(Teams[i], parent, active < 0 || i == active, true);
			go.AddComponent<Image>();
			ShieldMenu flag = go.AddComponent<ShieldMenu>();
			// Integer division groups teams in fours. Index 13 gives 'A' + 3 = 'D', so Group_Name
			// is GroupD and shortGroup is D2, from 13 % 4 + 1.
			char letter = (char)('A' + i / 4);
			flag.nameTeam = Teams[i];
			flag.Group_Name = "Group" + letter;
			flag.shortGroup = letter + (i % 4 + 1).ToString();
			// The marker child starts hidden.
			if (marker) New("Marker", go.transform, false, true);
			flags[i] = flag;
		}
		return flags;
	}

	static ShieldMenu[] Group(ShieldMenu[] flags, int group)
	{
		// Returns the four consecutive flags of a group; group 1, for example, is flags 4 to 7.
		return new[] { flags[group * 4], flags[group * 4 + 1], flags[group * 4 + 2], flags[group * 4 + 3] };
	}

	static void Home()
	{
		// The loading screen, music, sound toggle and RemoveAds button hang under MainMenu. The
		// two ads managers are separate root objects.
		GameObject menu = New("MainMenu", null);
		MainMenu_ main = menu.AddComponent<MainMenu_>();
		main.Loading_ = New("Loading_", menu.transform, false);
		main.SoundOnOff = New("SoundOnOff", menu.transform, true, true);
		main.SoundOnOff.AddComponent<Image>();
		main.SoundOn = NewSprite("SoundOn");
		main.SoundOff = NewSprite("SoundOff");
		main.audioSources = new[] { Music(menu.transform) };
		All_Ads_Manager ads = New("All_Ads_Manager", null).AddComponent<All_Ads_Manager>();
		ads.show_Banner = true;
		ads.preload_Admob_Interstitial = true;
		ads.Remove_Ads_Button = NewButton("RemoveAds", menu.transform).gameObject;
		New("Adcolony_Manager", null).AddComponent<Adcolony_Manager>();
	}

	static void ModeSelectionScene()
	{
		GameObject go = New("ModeSelection", null);
		ModeSelection mode = go.AddComponent<ModeSelection>();
		mode.Loading_ = New("Loading_", go.transform, false);
		mode.audioSources = new[] { Music(go.transform) };
	}

	/// <summary>The selection screen's panels, sound toggle and match-time dropdown.</summary>
	static Final_Selection_ FinalSelection()
	{
		// Shared by Select_Team and TeamSelection. The error text, loading screen and continue
		// panel start hidden, and PlayerPanel is where each scene adds its carousels.
		GameObject go = New("Final_Selection", null);
		Final_Selection_ final = go.AddComponent<Final_Selection_>();
		final.error_text = NewText("ErrorText", go.transform, "Choose two different teams", false);
		final.Loading_ = New("Loading_", go.transform, false);
		final.continuePanel = New("ContinuePanel", go.transform, false);
		NewButton("Continue", final.continuePanel.transform);
		NewButton("New", final.continuePanel.transform);
		final.playerPanel = New("PlayerPanel", go.transform);
		final.pointTable = NewButton("PointTableButton", go.transform);
		final.SoundOnOff = New("SoundOnOff", go.transform, true, true);
		// The toggle starts with the SoundOn sprite, which is also stored in SoundOn.
		final.SoundOnOff.AddComponent<Image>().sprite = final.SoundOn = NewSprite("SoundOn");
		final.SoundOff = NewSprite("SoundOff");
		final.audioSources = new[] { Music(go.transform) };
		// The Dropdown sits on Final_Selection itself, the object whose Dropdown Program.Tap fills
		// for a method that takes one.
		go.AddComponent<Dropdown>();
		return final;
	}

	static void SelectTeam()
	{
		Final_Selection_ final = FinalSelection();
		// The local carousel starts on Teams[16] and the visiting one on Teams[12], each showing
		// only that flag.
		Carousel(final.playerPanel.transform, "LocalTeam", "Local", 16);
		Carousel(final.playerPanel.transform, "VisitTeam", "Visit", 12);
	}

	static void Carousel(Transform parent, string name, string localOrVisit, int start)
	{
		GameObject go = New(name, parent);
		TeamSelection carousel = go.AddComponent<TeamSelection>();
		carousel.localOrVisit = localOrVisit;
		carousel.national_Flag = Flags(go.transform, start, false);
		carousel.current_Team_Index = start;
		// Button names are prefixed with the carousel's name, such as LocalTeamNext, so tap and
		// show can tell the two carousels apart.
		carousel.Next_TeamSelection_Button = NewButton(name + "Next", go.transform);
		carousel.Previous_TeamSelection_Button = NewButton(name + "Previous", go.transform);
	}

	static void TeamSelectionScene()
	{
		Final_Selection_ final = FinalSelection();
		GameObject go = New("WorldCup_TeamSelection", null);
		WorldCup_TeamSelection cup = go.AddComponent<WorldCup_TeamSelection>();
		cup.localOrVisit = "Local";
		// A single carousel over all 32 flags, starting at 16, with unprefixed Next and Previous
		// buttons. The eight groups are cut from the same flags.
		cup.national_Flag = Flags(final.playerPanel.transform, 16, false);
		cup.current_Team_Index = 16;
		cup.Next_TeamSelection_Button = NewButton("Next", final.playerPanel.transform);
		cup.Previous_TeamSelection_Button = NewButton("Previous", final.playerPanel.transform);
		cup.GroupA = Group(cup.national_Flag, 0);
		cup.GroupB = Group(cup.national_Flag, 1);
		cup.GroupC = Group(cup.national_Flag, 2);
		cup.GroupD = Group(cup.national_Flag, 3);
		cup.GroupE = Group(cup.national_Flag, 4);
		cup.GroupF = Group(cup.national_Flag, 5);
		cup.GroupG = Group(cup.national_Flag, 6);
		cup.GroupH = Group(cup.national_Flag, 7);
		// A root-level point table in mode 1.
		NewPointTable(null, 1);
	}

	/// <summary>Points table (four rows of a name and five digits), bracket map with 20 slots a
	/// side, winner panel with its own hidden flags.</summary>
	static PointTable NewPointTable(Transform parent, int mode)
	{
		GameObject go = New("PointTable", parent);
		PointTable table = go.AddComponent<PointTable>();
		table.mode = mode;
		// The points panel, round map and winner panel start hidden. Each of the four rows has a
		// blank team text and five counters at 0.
		table.pointTable = New("PointsPanel", go.transform, false);
		for (int row = 0; row < 4; row++)
		{
			GameObject r = New("Row" + (row + 1), table.pointTable.transform);
			NewText("Team", r.transform, "");
			foreach (string column in new[] { "Played", "Won", "Drawn", "Lost", "Points" })
			{
				NewText(column, r.transform, "0");
			}
		}
		table.roundMap = New("RoundMap", go.transform, false, true);
		table.Map_Left = Slots(New("Map_Left", table.roundMap.transform, true, true).transform);
		table.Map_Right = Slots(New("Map_Right", table.roundMap.transform, true, true).transform);
		// Map flags are all on (active −1) with hidden markers. Winner-panel flags all start off,
		// because 32 matches no index.
		table.map_Flag = Flags(New("MapFlags", table.roundMap.transform, true, true).transform, -1, true);
		table.winner_panel = New("WinnerPanel", go.transform, false, true);
		NewText("KnockedOut", table.winner_panel.transform, "Knocked out", false);
		table.national_Flag = Flags(table.winner_panel.transform, 32, false);
		// 32 entries, all null.
		table.Group = new ShieldMenu[32];
		return table;
	}

	/// <summary>Five slots a group: two teams, then quarter-final, semi-final and final places.</summary>
	static GameObject[] Slots(Transform side)
	{
		GameObject[] slots = new GameObject[20];
		for (int i = 0; i < 20; i++)
		{
			// anchoredPosition is (i % 5, i / 5), five slots per group. Slot7, for example, sits
			// at (2, 1): third place in the second group.
			slots[i] = New("Slot" + i, side, true, true);
			((RectTransform)slots[i].transform).anchoredPosition = new Vector2(i % 5, i / 5);
		}
		return slots;
	}
}
