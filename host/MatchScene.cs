// The Football_Match scene, built from code as the engine's scene file would hold it: camera,
// ball, four outfield players and a keeper a side, cutscene players and cameras, the HUD and the
// inactive level-complete panel.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Parallel to PlayerClipLengths. The clip at each index gets the length at the same index, so
	/// the two arrays must keep the same size and order. Clips reads lengths[i] for every names[i].
	/// </summary>
	static readonly string[] PlayerClips = { "jump_backwards_bucle", "starting", "starting_ball", "running", "running_ball", "pass", "rest", "turn", "tackle", "fight", "shoot" };
	static readonly float[] PlayerClipLengths = { 0.8f, 0.3f, 0.3f, 0.7f, 0.7f, 0.6f, 2f, 0.5f, 1f, 1f, 0.8f };

	/// <summary>
	/// Adds one Animation to go and one clip per name, with its paired length. Players, keepers,
	/// the walk-out group and the second camera all get their clips this way.
	/// </summary>
	static Animation Clips(GameObject go, string[] names, float[] lengths)
	{
		Animation animation = go.AddComponent<Animation>();
		for (int i = 0; i < names.Length; i++)
		{
			animation.AddClip(names[i], lengths[i]);
		}
		return animation;
	}

	/// <summary>
	/// Builds the match in dependency order. The camera with the referee comes first, then the ball
	/// that holds the referee, then the sliders and goal markers the players take, then both teams
	/// and keepers, then the HUD and controller. The cutscene controller, which takes all of these,
	/// comes last.
	/// </summary>
	static void FootballMatch()
	{
		GameObject cameraObject = New("Main Camera", null);
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0, 10, -20);
		Camera mainCamera = cameraObject.AddComponent<Camera>();
		// The referee (InGameState_Script) lives on the camera object, so every inGame reference
		// here points at the camera.
		InGameState_Script inGame = cameraObject.AddComponent<InGameState_Script>();

		GameObject ball = New("Ball", null);
		ball.tag = "Ball";
		// The ball sits on the centre spot at a height equal to the collider radius set below, so
		// it rests on the ground. Kick_Off puts it back the same way.
		ball.transform.position = new Vector3(0, 0.11f, 0);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<SphereCollider>().radius = 0.11f;
		Sphere sphere = ball.AddComponent<Sphere>();
		sphere.inGame = inGame;
		New("Shadow", ball.transform).AddComponent<Sombra_Script>();
		// The link runs both ways: the ball holds the referee and the referee holds the ball.
		inGame.sphere = sphere;

		Camera_Script follow = cameraObject.AddComponent<Camera_Script>();
		follow.target = ball.transform;
		// The camera follows the ball, not a player, keeping an offset of 8 up and 12 back along
		// -z.
		follow.targetOffsetPos = new Vector3(0, 8, -12);

		GameObject canvas = New("Canvas", null, true, true);
		Slider stamina = New("StaminaSlider", canvas.transform, false, true).AddComponent<Slider>();
		Slider shotBar = New("ShotBar", canvas.transform, false, true).AddComponent<Slider>();
		// Goal markers sit on the goal lines: z = +52.5 is the goal PlayerTeam1 attacks, and z =
		// -52.5 is the other. Each outfield player gets the goal it attacks as goalPosition.
		Transform goalOponent = New("GoalOponent", null).transform;
		goalOponent.position = new Vector3(0, 0, InGameState_Script.HALF_LENGTH);
		Transform goalLocal = New("GoalLocal", null).transform;
		goalLocal.position = new Vector3(0, 0, -InGameState_Script.HALF_LENGTH);

		// Local kick-off places, in the same order as types. The opponents take the same places
		// negated, a reflection through the centre spot. For example, (8, 0, -10) becomes (-8, 0,
		// 10), so each side starts in its own half.
		Vector3[] places = { new Vector3(-1, 0, -3), new Vector3(8, 0, -10), new Vector3(-8, 0, -10), new Vector3(0, 0, -22) };
		Player_Script.TypePlayer[] types = { Player_Script.TypePlayer.ATTACKER, Player_Script.TypePlayer.MIDDLER, Player_Script.TypePlayer.MIDDLER, Player_Script.TypePlayer.DEFENDER };
		// Each pass adds one player per side with the same role, giving four outfield players a
		// side. Both teams share one stamina slider and one shot bar.
		for (int i = 0; i < 4; i++)
		{
			OutfieldPlayer("Player" + (i + 1), "PlayerTeam1", places[i], types[i], goalOponent, sphere, inGame, stamina, shotBar);
			OutfieldPlayer("Oponent" + (i + 1), "OponentTeam", -places[i], types[i], goalLocal, sphere, inGame, stamina, shotBar);
		}
		// Side -1 puts the local keeper at z = -51.5 in front of GoalLocal, and side 1 puts the
		// opponent keeper at z = 51.5. Keeper tags differ from the outfield tags, so the referee's
		// lookups by PlayerTeam1 and OponentTeam never include keepers.
		inGame.keeper = Keeper("Keeper", "GoalKeeper", -1, sphere, inGame);
		inGame.keeperOponent = Keeper("KeeperOponent", "GoalKeeper_Oponent", 1, sphere, inGame);

		GameObject scorer = New("ScorerTime", canvas.transform, true, true);
		ScorerTimeHUD hud = scorer.AddComponent<ScorerTimeHUD>();
		hud.timeText = NewText("Time", scorer.transform, "00:00");
		hud.scoreText = NewText("Score", scorer.transform, "");
		hud.inGame = inGame;

		GameObject shoot = New("ShootButton", canvas.transform, true, true);
		shoot.AddComponent<GUITexture>().pixelInset = new Rect(680, 40, 100, 100);
		shoot.AddComponent<Shoot_Script>().sphere = ball;
		Text kickOff = NewText("KickOffText", canvas.transform, "Kick off!");
		kickOff.gameObject.AddComponent<AnimateText>().alphaValue = 1.5f;

		GameObject controllerObject = New("GameController", null);
		GameController controller = controllerObject.AddComponent<GameController>();
		// The panel is built inactive; GameController.EndLevel turns it on when a match ends.
		controller.levelCompletePanel = LevelCompletePanel();

		// Built last because it takes the camera, referee, controller, HUD and canvas. The referee
		// and the HUD then each get a reference back to it.
		AnimationController cutscenes = Cutscenes(mainCamera, inGame, controller, hud, canvas);
		inGame.animationController = cutscenes;
		hud.animationController = cutscenes;
	}

	/// <summary>A player's body facing the centre spot: its clips and a capsule of that reach.</summary>
	static GameObject Body(string name, string tag, Vector3 place, string[] clips, float[] lengths, float reach)
	{
		GameObject go = New(name, null);
		go.tag = tag;
		go.transform.position = place;
		// Looking at the origin turns every player and keeper toward the centre spot, so the two
		// sides face each other.
		go.transform.LookAt(new Vector3(0, 0, 0));
		Clips(go, clips, lengths);
		CapsuleCollider body = go.AddComponent<CapsuleCollider>();
		// The capsule centre is half a unit up. Its radius is the reach argument: 0.6 for outfield
		// players and 1.0 for keepers.
		body.center = new Vector3(0, 0.5f, 0);
		body.radius = reach;
		return go;
	}

	static void OutfieldPlayer(string name, string tag, Vector3 place, Player_Script.TypePlayer type, Transform goal, Sphere sphere, InGameState_Script inGame, Slider stamina, Slider shotBar)
	{
		GameObject go = Body(name, tag, place, PlayerClips, PlayerClipLengths, 0.6f);
		Player_Script player = go.AddComponent<Player_Script>();
		player.Name = name;
		player.type = type;
		player.sphere = sphere;
		player.inGame = inGame;
		player.goalPosition = goal;
		// Head and hand are empty children at fixed local offsets (1.7 up; 0.3 right and 1.2 up),
		// so they move and turn with the body.
		player.headTransform = New("Head", go.transform).transform;
		player.headTransform.localPosition = new Vector3(0, 1.7f, 0);
		player.hand_bone = New("Hand", go.transform).transform;
		player.hand_bone.localPosition = new Vector3(0.3f, 1.2f, 0);
		player.StaminaSlider = stamina;
		player.PlayerBarSlider = shotBar;
	}

	/// <summary>A keeper on its goal line (side -1 the -z goal) and its penalty-area trigger.</summary>
	static GoalKeeper_Script Keeper(string name, string tag, float side, Sphere sphere, InGameState_Script inGame)
	{
		// The keeper stands one unit in from the goal line: for side 1, 1 × (52.5 − 1) = 51.5.
		// Keepers get only rest and running, the two clips GoalKeeper_Script.Move_To plays.
		GameObject go = Body(name, tag, new Vector3(0, 0, side * (InGameState_Script.HALF_LENGTH - 1)), new[] { "rest", "running" }, new[] { 2f, 0.7f }, 1.0f);
		GoalKeeper_Script keeper = go.AddComponent<GoalKeeper_Script>();
		keeper.sphere = sphere;
		keeper.inGame = inGame;
		GameObject area = New(name + "Area", null);
		// The trigger is centred 8.25 short of the goal line and is 16.5 deep. For side 1 it spans
		// z 36 to 52.5, so it ends on the goal line. It is 40.3 wide and 4 high, centred 1 up.
		area.transform.position = new Vector3(0, 1, side * (InGameState_Script.HALF_LENGTH - 8.25f));
		BoxCollider box = area.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(40.3f, 4, 16.5f);
		area.AddComponent<Area_Script>();
		return keeper;
	}

	static GameObject CutscenePlayer(string name, Transform parent, bool mover, bool animator, bool clips)
	{
		// Every cutscene object is built inactive. Each flag adds one optional part: a rest clip,
		// an Animator, or a hoMove with two waypoints.
		GameObject go = New(name, parent, false);
		if (clips) Clips(go, new[] { "rest" }, new[] { 2f });
		if (animator) go.AddComponent<Animator>();
		if (mover)
		{
			hoMove move = go.AddComponent<hoMove>();
			move.waypoints = new[] { new Vector3(0, 0, 45), new Vector3(10, 0, 40) };
		}
		return go;
	}

	static AnimationController Cutscenes(Camera mainCamera, InGameState_Script inGame, GameController controller, ScorerTimeHUD hud, GameObject canvas)
	{
		GameObject go = New("AnimationController", null);
		go.AddComponent<AudioSource>();
		AnimationController cutscenes = go.AddComponent<AnimationController>();
		cutscenes.MainCamera = mainCamera;
		cutscenes.ingame = inGame;
		cutscenes.game_Controller_ = controller;
		cutscenes.scorerTime = hud;
		cutscenes.Canvas = canvas;
		// Four celebrating players, each with an Animator and a hoMove but no clips.
		cutscenes.players = new GameObject[4];
		string[] celebrating = { "player", "player1", "player2", "player3" };
		for (int i = 0; i < 4; i++)
		{
			cutscenes.players[i] = CutscenePlayer(celebrating[i], null, true, true, false);
		}
		GameObject walkOut = New("StartPlayers", null);
		// The 17-second walk_out clip sits on the parent, so both start players move as one group
		// under it.
		Clips(walkOut, new[] { "walk_out" }, new[] { 17f });
		cutscenes.playerForStart = new[] { CutscenePlayer("StartLocal", walkOut.transform, true, false, true), CutscenePlayer("StartVisit", walkOut.transform, false, false, true) };
		cutscenes.playerForEnd = new[] { CutscenePlayer("EndLocal", null, true, true, false), CutscenePlayer("EndVisit", null, true, true, false) };
		cutscenes.SecoundCamera = New("SecondCamera", null, false);
		cutscenes.SecoundCamera.AddComponent<Camera>();
		// These clip lengths line up with the referee's timers: 5 + 17 = 22 s is INTRO_TIME, and 7
		// s is GOAL_CUTSCENE_TIME.
		Clips(cutscenes.SecoundCamera, new[] { "Start Animation", "Start Animation 1", "Goal Animation" }, new[] { 5f, 17f, 7f });
		// The kit materials and the whistle clip are created empty and only given names.
		cutscenes.LocalPlayer = new Material { name = "LocalKit" };
		cutscenes.OpponentPlayer = new Material { name = "OpponentKit" };
		cutscenes.FadeCanvas = New("FadeCanvas", null, false, true);
		cutscenes.SkipButton = NewButton("SkipButton", null).gameObject;
		cutscenes.audioSource = New("Crowd", null, false).AddComponent<AudioSource>();
		cutscenes.Audios = new[] { new AudioClip { name = "whistle" } };
		return cutscenes;
	}

	static GameObject LevelCompletePanel()
	{
		GameObject panel = New("LevelComplete", null, false, true);
		LevelCompleteScript level = panel.AddComponent<LevelCompleteScript>();
		level.dialogue = New("Dialogue", panel.transform, true, true);
		// The three result texts start inactive under the dialogue, and the rate dialog and
		// loading object start inactive under the panel.
		level.CompleteText = NewText("CompleteText", level.dialogue.transform, "You won!", false).gameObject;
		level.overText = NewText("GameOverText", level.dialogue.transform, "Game over", false).gameObject;
		level.TimesUptext = NewText("TimesUpText", level.dialogue.transform, "Time's up", false).gameObject;
		level.homeButton = NewButton("Home", level.dialogue.transform).gameObject;
		level.RefreshButton = NewButton("Retry", level.dialogue.transform).gameObject;
		level.NextButton = NewButton("Next", level.dialogue.transform).gameObject;
		level.RateDialog = New("RateDialog", panel.transform, false, true);
		level.RateDialogYesButton = NewButton("Yes", level.RateDialog.transform).gameObject;
		level.RateDialogNoButton = NewButton("No", level.RateDialog.transform).gameObject;
		level.Loading = New("Loading_", panel.transform, false);
		level.audioSources = new[] { Music(panel.transform) };
		// Mode 0 here; the team-selection scene builds its table with mode 1.
		NewPointTable(panel.transform, 0);
		New("All_Ads_Manager", panel.transform).AddComponent<All_Ads_Manager>().show_Pause_Gameover_Add = true;
		return panel;
	}
}
