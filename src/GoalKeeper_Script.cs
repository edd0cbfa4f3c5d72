using UnityEngine;

/// <summary>
/// Goalkeeper: keeps to its goal line following the ball sideways within the posts, runs for a
/// ball that comes near, catches a low ball it touches, kicks it upfield a moment later and walks
/// back to its place. Area_Script sends it back (GO_ORIGIN) when it leaves its penalty area;
/// InGameState_Script drives it during a goal kick.
/// </summary>
public class GoalKeeper_Script : MonoBehaviour {
	public enum GoalKeeper_State{RESTING,GO_BALL,HOLD_BALL,GO_ORIGIN,GOAL_KICK};
	private const float POST_X = 3.0f;
	public GoalKeeper_State state;
	public Sphere sphere;
	public InGameState_Script inGame;
	public float reach = 8.0f;
	public Vector3 origin;
	private float timeToKick;
	
	void Start () {
		origin = transform.position;
		state = GoalKeeper_State.RESTING;
	}
	
	void Update () {
		Vector3 ball = sphere.transform.position;
		switch(state){
		case GoalKeeper_State.RESTING:
			Move_To(new Vector3(Mathf.Clamp(ball.x,-POST_X,POST_X),origin.y,origin.z),3.0f,"rest");
			transform.LookAt(new Vector3(ball.x,transform.position.y,ball.z));
			if(sphere.owner == null && inGame.state == InGameState_Script.InGameState.PLAYING && (ball-origin).magnitude < reach)
				state = GoalKeeper_State.GO_BALL;
			break;
		case GoalKeeper_State.GO_BALL:
			Move_To(new Vector3(ball.x,origin.y,ball.z),5.0f,"running");
			if(sphere.owner != null || (ball-origin).magnitude > reach*1.5f)
				state = GoalKeeper_State.GO_ORIGIN;
			break;
		case GoalKeeper_State.HOLD_BALL:
			timeToKick -= Time.deltaTime;
			if(sphere.owner != gameObject){
				state = GoalKeeper_State.GO_ORIGIN;
			}else if(timeToKick < 0){
				Kick_Upfield();
				state = GoalKeeper_State.GO_ORIGIN;
			}
			break;
		case GoalKeeper_State.GO_ORIGIN:
			if(Move_To(origin,3.0f,"running"))
				state = GoalKeeper_State.RESTING;
			break;
		case GoalKeeper_State.GOAL_KICK:
			break;
		}
	}
	
	/// <summary>
	/// Walks toward target at speed; true once there.
	/// </summary>
	public bool Move_To(Vector3 target,float speed,string clip){
		Vector3 way = target-transform.position;
		way.y = 0;
		if(way.magnitude < 0.2f){
			GetComponent<Animation>().Play("rest");
			return true;
		}
		if(!GetComponent<Animation>().IsPlaying(clip))
			GetComponent<Animation>().Play(clip);
		transform.position += way.normalized*Mathf.Min(speed*Time.deltaTime,way.magnitude);
		return false;
	}
	
	/// <summary>
	/// Sends the held ball high toward the halfway line.
	/// </summary>
	public void Kick_Upfield(){
		sphere.owner = null;
		inGame.lastTouched = gameObject;
		float upfield = origin.z > 0 ? -1.0f : 1.0f;
		sphere.GetComponent<Rigidbody>().velocity = new Vector3(0,8,upfield*22);
	}
	
	void OnCollisionStay(Collision coll){
		if(coll.collider.gameObject.tag != "Ball" || inGame.state != InGameState_Script.InGameState.PLAYING)
			return;
		if((state == GoalKeeper_State.RESTING || state == GoalKeeper_State.GO_BALL) && coll.collider.transform.position.y < 1.5f){
			sphere.owner = gameObject;
			inGame.lastTouched = gameObject;
			timeToKick = 1.0f;
			state = GoalKeeper_State.HOLD_BALL;
		}
	}
}
