using UnityEngine;

/// <summary>
/// The match's referee, on the main camera. PlayerTeam1 attacks +z and OponentTeam -z on a pitch
/// of 105 x 68 around the origin. It sets up kick-offs, hands a free ball to the nearest opponent,
/// and rules on a ball over a goal line: goal, corner or goal kick.
/// </summary>
public class InGameState_Script : MonoBehaviour {
	public enum InGameState{PREPARE_TO_KICK_OFF,READY_TO_KICK,PLAYING,CORNER_CHASING,CORNER_DOING,GOAL_KICK_RUNNING,GOAL_KICK_KICKING};
	public const float HALF_LENGTH = 52.5f;
	public const float HALF_WIDTH = 34.0f;
	public const float GOAL_HALF_WIDTH = 3.66f;
	public const float GOAL_HEIGHT = 2.44f;
	private const float INTRO_TIME = 22.0f;
	private const float GOAL_CUTSCENE_TIME = 7.0f;
	private const float SET_PIECE_TIME = 1.5f;
	public InGameState state;
	/// <summary>
	/// Countdown to the next step of a kick-off or set piece; AnimationController.skipOrStop sets it
	/// to 0 to end the intro.
	/// </summary>
	public float timeToChangeState;
	public GameObject candidateToThrowIn;
	public GameObject lastTouched;
	public bool scoredbylocal;
	public bool scoredbyvisiting;
	public int score_local;
	public int score_visiting;
	public Sphere sphere;
	public AnimationController animationController;
	public GoalKeeper_Script keeper;
	public GoalKeeper_Script keeperOponent;
	private GameObject[] players;
	private GameObject[] oponents;
	private GameObject chaser;
	private GoalKeeper_Script goalKicker;
	/// <summary>
	/// The side that kicks off next: PlayerTeam1 at the start, then the side that conceded.
	/// </summary>
	private string kickOffTeam = "PlayerTeam1";
	
	void Start () {
		players = GameObject.FindGameObjectsWithTag("PlayerTeam1");
		oponents = GameObject.FindGameObjectsWithTag("OponentTeam");
		state = InGameState.PREPARE_TO_KICK_OFF;
		timeToChangeState = INTRO_TIME;
	}
	
	void Update () {
		switch(state){
		case InGameState.PREPARE_TO_KICK_OFF:
			timeToChangeState -= Time.deltaTime;
			if(timeToChangeState <= 0){
				Kick_Off();
				state = InGameState.READY_TO_KICK;
			}
			break;
		case InGameState.PLAYING:
			foreach(GameObject player in players){
				if(Script(player).state == Player_Script.Player_State.PREPARE_TO_KICK_OFF)
					Script(player).state = Player_Script.Player_State.MOVE_AUTOMATIC;
			}
			foreach(GameObject oponent in oponents){
				if(Script(oponent).state == Player_Script.Player_State.PREPARE_TO_KICK_OFF)
					Script(oponent).state = Player_Script.Player_State.MOVE_AUTOMATIC;
			}
			Chase_Ball();
			Check_Ball_Out();
			break;
		case InGameState.CORNER_CHASING:
			Vector3 toBall = sphere.transform.position - candidateToThrowIn.transform.position;
			toBall.y = 0;
			if(sphere.owner == candidateToThrowIn || toBall.magnitude < 1.0f){
				Player_Script taker = Script(candidateToThrowIn);
				sphere.owner = candidateToThrowIn;
				taker.state = Player_Script.Player_State.CORNER_KICK;
				candidateToThrowIn.transform.LookAt(new Vector3(taker.goalPosition.position.x,candidateToThrowIn.transform.position.y,taker.goalPosition.position.z));
				candidateToThrowIn.GetComponent<Animation>().Play("rest");
				timeToChangeState = SET_PIECE_TIME;
				state = InGameState.CORNER_DOING;
			}
			break;
		case InGameState.CORNER_DOING:
			timeToChangeState -= Time.deltaTime;
			if(timeToChangeState <= 0){
				Player_Script taker = Script(candidateToThrowIn);
				candidateToThrowIn.GetComponent<Animation>().Play("pass");
				taker.timeToBeSelectable = 2.0f;
				taker.state = Player_Script.Player_State.PASSING;
				state = InGameState.PLAYING;
			}
			break;
		case InGameState.GOAL_KICK_RUNNING:
			if(goalKicker.Move_To(sphere.transform.position - (sphere.transform.position - goalKicker.origin).normalized*0.7f,4.0f,"running")){
				sphere.owner = goalKicker.gameObject;
				goalKicker.transform.LookAt(new Vector3(0,goalKicker.transform.position.y,0));
				timeToChangeState = SET_PIECE_TIME;
				state = InGameState.GOAL_KICK_KICKING;
			}
			break;
		case InGameState.GOAL_KICK_KICKING:
			timeToChangeState -= Time.deltaTime;
			if(sphere.owner != goalKicker.gameObject){
				goalKicker.state = GoalKeeper_Script.GoalKeeper_State.GO_ORIGIN;
				state = InGameState.PLAYING;
			}else if(timeToChangeState <= 0){
				goalKicker.Kick_Upfield();
				goalKicker.state = GoalKeeper_Script.GoalKeeper_State.GO_ORIGIN;
				state = InGameState.PLAYING;
			}
			break;
		}
	}
	
	Player_Script Script(GameObject player){
		return player.GetComponent<Player_Script>();
	}
	
	GameObject Nearest(GameObject[] team,Vector3 point){
		GameObject nearest = null;
		float distance = float.MaxValue;
		foreach(GameObject player in team){
			float d = (player.transform.position - point).magnitude;
			if(d < distance){
				distance = d;
				nearest = player;
			}
		}
		return nearest;
	}
	
	/// <summary>
	/// Everyone back to their kick-off places and the ball to the centre; the kicking side's player
	/// nearest the centre takes it in KICK_OFFER.
	/// </summary>
	void Kick_Off(){
		foreach(GameObject player in players){
			player.transform.position = Script(player).resetPosition;
			Script(player).state = Player_Script.Player_State.PREPARE_TO_KICK_OFF;
		}
		foreach(GameObject oponent in oponents){
			oponent.transform.position = Script(oponent).resetPosition;
			Script(oponent).state = Player_Script.Player_State.PREPARE_TO_KICK_OFF;
		}
		keeper.transform.position = keeper.origin;
		keeper.state = GoalKeeper_Script.GoalKeeper_State.RESTING;
		keeperOponent.transform.position = keeperOponent.origin;
		keeperOponent.state = GoalKeeper_Script.GoalKeeper_State.RESTING;
		sphere.transform.position = new Vector3(0,sphere.GetComponent<SphereCollider>().radius,0);
		sphere.GetComponent<Rigidbody>().velocity = Vector3.zero;
		chaser = null;
		
		bool local = kickOffTeam == "PlayerTeam1";
		GameObject kicker = Nearest(local ? players : oponents,Vector3.zero);
		float toward = local ? 1.0f : -1.0f;
		kicker.transform.position = new Vector3(0,0,-0.7f*toward);
		kicker.transform.LookAt(new Vector3(0,0,toward));
		Script(kicker).state = Player_Script.Player_State.KICK_OFFER;
		sphere.owner = kicker;
		sphere.inputPlayer = local ? kicker : null;
	}
	
	/// <summary>
	/// The opponent nearest a ball that no opponent owns runs for it; an opponent that lost the ball
	/// goes back to its automatic play.
	/// </summary>
	void Chase_Ball(){
		foreach(GameObject oponent in oponents){
			if(Script(oponent).state == Player_Script.Player_State.OPONENT_ATTACK && sphere.owner != oponent)
				Script(oponent).state = Player_Script.Player_State.MOVE_AUTOMATIC;
		}
		GameObject nearest = null;
		if(sphere.owner == null || sphere.owner.tag != "OponentTeam")
			nearest = Nearest(oponents,sphere.transform.position);
		if(nearest != chaser){
			if(chaser != null && Script(chaser).state == Player_Script.Player_State.STOLE_BALL)
				Script(chaser).state = Player_Script.Player_State.MOVE_AUTOMATIC;
			chaser = nearest;
		}
		if(chaser != null && (Script(chaser).state == Player_Script.Player_State.MOVE_AUTOMATIC || Script(chaser).state == Player_Script.Player_State.RESTING))
			Script(chaser).state = Player_Script.Player_State.STOLE_BALL;
	}
	
	/// <summary>
	/// A free ball over a goal line: a goal between the posts and under the bar; elsewhere a corner
	/// when the defending side touched it last, else a goal kick. A ball over a side line stops on
	/// that line. Nothing is ruled while the clock stands for a cutscene or after full time.
	/// </summary>
	public void Check_Ball_Out(){
		if(sphere.owner != null || !animationController.scorerTime.enabled)
			return;
		Vector3 ball = sphere.transform.position;
		Rigidbody body = sphere.GetComponent<Rigidbody>();
		if(Mathf.Abs(ball.x) > HALF_WIDTH){
			sphere.transform.position = new Vector3(ball.x > 0 ? HALF_WIDTH : -HALF_WIDTH,ball.y,ball.z);
			body.velocity = Vector3.zero;
		}
		if(Mathf.Abs(ball.z) <= HALF_LENGTH)
			return;
		// Over the +z line PlayerTeam1 attacks and OponentTeam defends.
		bool plusZ = ball.z > 0;
		body.velocity = Vector3.zero;
		if(Mathf.Abs(ball.x) < GOAL_HALF_WIDTH && ball.y < GOAL_HEIGHT){
			Goal(plusZ);
			return;
		}
		GoalKeeper_Script defendingKeeper = plusZ ? keeperOponent : keeper;
		string defending = plusZ ? "OponentTeam" : "PlayerTeam1";
		if(lastTouched != null && (lastTouched.tag == defending || lastTouched == defendingKeeper.gameObject))
			Corner(plusZ,ball.x > 0 ? 1.0f : -1.0f);
		else
			Goal_Kick(plusZ,defendingKeeper);
	}
	
	void Goal(bool byLocal){
		scoredbylocal = byLocal;
		scoredbyvisiting = !byLocal;
		if(byLocal)
			score_local++;
		else
			score_visiting++;
		kickOffTeam = byLocal ? "OponentTeam" : "PlayerTeam1";
		animationController.setMode(2);
		timeToChangeState = GOAL_CUTSCENE_TIME;
		state = InGameState.PREPARE_TO_KICK_OFF;
	}
	
	void Corner(bool plusZ,float side){
		float radius = sphere.GetComponent<SphereCollider>().radius;
		sphere.transform.position = new Vector3(side*(HALF_WIDTH-0.5f),radius,(plusZ ? 1.0f : -1.0f)*(HALF_LENGTH-0.5f));
		candidateToThrowIn = Nearest(plusZ ? players : oponents,sphere.transform.position);
		Everyone_Back(candidateToThrowIn);
		Script(candidateToThrowIn).state = Player_Script.Player_State.STOLE_BALL;
		state = InGameState.CORNER_CHASING;
	}
	
	void Goal_Kick(bool plusZ,GoalKeeper_Script defendingKeeper){
		float radius = sphere.GetComponent<SphereCollider>().radius;
		sphere.transform.position = new Vector3(0,radius,(plusZ ? 1.0f : -1.0f)*(HALF_LENGTH-5.5f));
		goalKicker = defendingKeeper;
		goalKicker.state = GoalKeeper_Script.GoalKeeper_State.GOAL_KICK;
		candidateToThrowIn = goalKicker.gameObject;
		Everyone_Back(null);
		state = InGameState.GOAL_KICK_RUNNING;
	}
	
	/// <summary>
	/// Before a set piece every outfield player but the taker returns to its place.
	/// </summary>
	void Everyone_Back(GameObject taker){
		chaser = null;
		foreach(GameObject player in players){
			if(player != taker)
				Script(player).state = Player_Script.Player_State.GO_ORIGIN;
		}
		foreach(GameObject oponent in oponents){
			if(oponent != taker)
				Script(oponent).state = Player_Script.Player_State.GO_ORIGIN;
		}
	}
}
