/*
 * Runs one footballer as a state machine, driven each frame from Update: stamina regenerates, the
 * stamina and shot-power sliders follow the head, and the current Player_State chooses movement,
 * animation and ball actions. A PlayerTeam1 player in CONTROLLING reads its input from the shared
 * sphere object, while an OponentTeam player in OPONENT_ATTACK steers toward goalPosition and
 * passes or shoots on a timer or by distance. Passing and shooting let go of the ball partway
 * through the animation by clearing sphere.owner and setting the ball's Rigidbody velocity.
 * OnCollisionStay gives ownership back when the ball touches the player low down while the player
 * is selectable. Team is read from the object tag, and Start fills the team arrays and
 * initialPosition that later states depend on.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Player_Script : MonoBehaviour {
	public enum TypePlayer{DEFENDER,MIDDLER,ATTACKER};
	public enum Player_State{PREPARE_TO_KICK_OFF,KICK_OFFER,RESTING,GO_ORIGIN,CONTROLLING,PASSING,SHOOTING,MOVE_AUTOMATIC,ONE_STEP_BACK,STOLE_BALL,OPONENT_ATTACK,PICK_BALL,CHANGE_DIRECTION,THROW_IN,CORNER_KICK,TACKLE};
	/// <summary>
	/// Dividing stamina by this gives a speed factor clamped between STAMINA_MIN and STAMINA_MAX.
	/// For example, stamina 64 gives 1.0, stamina 80 gives 1.25 and clamps to 1.0, and stamina 20
	/// gives 0.31 and clamps to 0.5, so a worn-out player still moves at half speed.
	/// </summary>
	private const float STAMINA_DIVIDER = 64;
	private const float STAMINA_MIN = 0.5f;
	private const float STAMINA_MAX = 1.0f;
	/// <summary>
	/// Besides setting the offset from the spawn point to initialPosition, this value also serves
	/// as the shooting range, the steering gain in MOVE_AUTOMATIC and STOLE_BALL, and the ball
	/// speed for a pass with no target.
	/// </summary>
	private const float initialDisplacement = 20.0f;
	public string Name;
	[HideInInspector]
	public bool temporallyUnselectable = true;
	[HideInInspector]
	public float timeToBeSelectable = 1.0f;
	public TypePlayer type;
	public float maxDistanceFromPosition = 20.0f;
	public Vector3 actualVelocityPlayer;
	private Vector3 oldVelocityPlayer;
	public Sphere sphere;
	/// <summary>
	/// This counts up in MOVE_AUTOMATIC and is reset to zero when the player reaches its spot, so a
	/// player who has stopped waits more than a second before running again.
	/// </summary>
	private float timeToRemove = 3;
	private float timeToPass = 1;
	public float Speed = 1.0f;
	public float Strong = 1.0f;
	public float Control = 1.0f;
	public float stamina = 64.0f;
	private GameObject[] players;
	private GameObject[] oponents;
	public Vector3 resetPosition;
	public Vector3 initialPosition;
	private float inputSteer;
	public Transform goalPosition;
	public Transform headTransform;
	public Player_State state;
	public Transform hand_bone;
	public InGameState_Script inGame;
	public Texture barTexture;
	public Texture barStaminaTexture;
	public Slider StaminaSlider;
	public Slider PlayerBarSlider;
	/// <summary>
	/// The shot-power bar value is timeShootButtonPressed*128, capped at 63. For example, 0.25 s of
	/// pressing gives 32, and 0.5 s gives 64, which caps to 63.
	/// </summary>
	int barPosition;
	Quaternion initialRotation;
	/// <summary>
	/// Awake runs before any Start, so other scripts see PREPARE_TO_KICK_OFF from the first frame,
	/// and any clip that plays automatically is stopped.
	/// </summary>
	private void Awake (){
		GetComponent<Animation>().Stop();
		state = Player_State.PREPARE_TO_KICK_OFF;
	}
	// Use this for initialization
	void Start () {
		
		// Both arrays are fetched once here, so objects tagged later are never considered as pass
		// targets or by NoOneInFront. For an opponent, oponents is its own team.
		players = GameObject.FindGameObjectsWithTag("PlayerTeam1");
		oponents = GameObject.FindGameObjectsWithTag("OponentTeam");
		resetPosition = transform.position;
		// A PlayerTeam1 player's home spot is 20 units ahead along +z and an opponent's is 20
		// units along -z. With any other tag, initialPosition keeps whatever value it already had.
		if(gameObject.tag == "PlayerTeam1")
			initialPosition = new Vector3(transform.position.x,transform.position.y,transform.position.z+initialDisplacement);
					
		if(gameObject.tag == "OponentTeam")
			initialPosition = new Vector3(transform.position.x,transform.position.y,transform.position.z-initialDisplacement);
		
		GetComponent<Animation>()["jump_backwards_bucle"].speed = 1.5f;
		GetComponent<Animation>()["starting"].speed = 1.0f;
		GetComponent<Animation>()["starting_ball"].speed = 1.0f;
		GetComponent<Animation>()["running"].speed = 1.2f;
		GetComponent<Animation>()["running_ball"].speed = 1.0f;
		GetComponent<Animation>()["pass"].speed = 1.8f;
		GetComponent<Animation>()["rest"].speed = 1.0f;
		GetComponent<Animation>()["turn"].speed = 1.3f;
		GetComponent<Animation>()["tackle"].speed = 2.0f;
		GetComponent<Animation>()["fight"].speed = 1.2f;
			
		GetComponent<Animation>().Play("rest");
		// LateUpdate combines this body-and-head rotation with the look rotation when it aims the
		// head.
		initialRotation = transform.rotation * headTransform.rotation;
	}
	
	private void Case_Controlling(){
		
		// Only the player that sphere names as inputPlayer reacts to input. A controlled player
		// that loses that role drops to MOVE_AUTOMATIC.
		if(sphere.inputPlayer == gameObject){
			if(sphere.fVertical != 0 || sphere.fHorizontal != 0){
				oldVelocityPlayer = actualVelocityPlayer;
				
				
				// Input axes come from inGame's transform, so movement follows that object's frame
				// rather than the player's. The look point keeps the player's own height so LookAt
				// only turns around the vertical axis.
				Vector3 fixedRight = inGame.transform.right;
				Vector3 fixedForward = inGame.transform.forward;
				
				fixedRight*=sphere.fHorizontal;
				fixedForward*=sphere.fVertical;

				Vector3 lookPointerPosition =transform.position+fixedRight+fixedForward;
				lookPointerPosition.y = transform.position.y;
				// Speed is 5 normally but 1 on the frame a start animation begins. The running
				// clip only replaces the start clip once the start clip has finished.
				float speedValue = 5.0f;
				if(sphere.owner == gameObject){
					if(GetComponent<Animation>().IsPlaying("rest")){
						GetComponent<Animation>().Play("starting_ball");
						speedValue = 1;
					}
					if(!GetComponent<Animation>().IsPlaying("starting_ball"))
						GetComponent<Animation>().Play("running_ball");
				}else{
					if(GetComponent<Animation>().IsPlaying("rest")){
						GetComponent<Animation>().Play("starting");
						speedValue = 1;
					}
					if(!GetComponent<Animation>().IsPlaying("starting"))
						GetComponent<Animation>().Play("running");
				
				}
				
				float sprintValue = 1;
				if(sphere.sprintButton)
					sprintValue = 1.5f;
				transform.LookAt(lookPointerPosition);
				// Worked example: stamina 64, Speed 1, sprint pressed and deltaTime 0.02 give
				// 5*0.02*1*1*1.5 = 0.15 units this frame.
				float staminaValue = Mathf.Clamp(stamina/STAMINA_DIVIDER,STAMINA_MIN,STAMINA_MAX);
				actualVelocityPlayer = transform.forward*speedValue*Time.deltaTime*staminaValue*Speed*sprintValue;
				transform.position += actualVelocityPlayer;
				// A negative dot product means the direction turned by more than 90 degrees. For
				// the ball owner, the ball is released and pushed along the new input direction,
				// because -transform.forward after the flip equals the direction LookAt set. The
				// body faces back for the turn clip, and the collider stays off until
				// CHANGE_DIRECTION ends so the player cannot recollect the ball at once.
				float dotValue = Vector3.Dot(oldVelocityPlayer.normalized ,actualVelocityPlayer.normalized);
				
				if(dotValue < 0 && sphere.owner == gameObject){
					GetComponent<Animation>().Play("turn");
					
					state = Player_State.CHANGE_DIRECTION;
					transform.forward= -transform.forward;
					sphere.owner = null;
					
					gameObject.GetComponent<CapsuleCollider>().enabled = false;
					sphere.gameObject.GetComponent<Rigidbody>().AddForce(-transform.forward.x*1500,-transform.forward.y*1500,-transform.forward.z*1500);
				}
					
			}else{
				GetComponent<Animation>().Play("rest");
			}
			
			// Clearing the touch flags makes one press start only one pass or shot. The same pass
			// button starts a tackle instead when this player does not own the ball.
			if(sphere.bPassButton && sphere.owner == gameObject){
				GetComponent<Animation>().Play("pass");
				timeToBeSelectable = 2.0f;
				state = Player_State.PASSING;
				sphere.pressiPhonePassButton = false;
			}
			if(sphere.bShootButtonFinished && sphere.owner == gameObject){
				GetComponent<Animation>().Play("shoot");
				timeToBeSelectable = 2.0f;
				state = Player_State.SHOOTING;	
				sphere.pressiPhoneShootButton = false;
				sphere.bShootButtonFinished = false;
			}
			
			if(sphere.bPassButton && sphere.owner != gameObject ){
				GetComponent<Animation>().Play("tackle");
				state = Player_State.TACKLE;
				sphere.pressiPhonePassButton = false;
			}
		}else{
			state = Player_State.MOVE_AUTOMATIC;
		}
	}
	
	/// <summary>
	/// Returns true as soon as any listed object lies ahead of this player (positive local z), and
	/// false for an empty array. The player itself sits at local z 0 and so never counts.
	/// </summary>
	bool NoOneInFront(GameObject[] team_players){
		foreach(GameObject player in team_players){
			Vector3 localTarget = transform.InverseTransformPoint(player.transform.position);
			if(localTarget.z > 0.0f)
				return true;
		}
		return false;
	}
	
	private void Case_Oponent_Attack(){
					
		actualVelocityPlayer = transform.forward*5*Time.deltaTime;
		GetComponent<Animation>().Play("running_ball");
		Vector3 localTarget = transform.InverseTransformPoint(goalPosition.position);
		// x divided by distance is the sine of the bearing, multiplied by a 10-degree gain each
		// frame. For example, a goal 45 degrees to the right gives 0.707, so the player turns 7.07
		// degrees.
		inputSteer  = localTarget.x/localTarget.magnitude;
		transform.Rotate(0.0f,inputSteer*10.0f,0.0f);
		
		float staminaValue = Mathf.Clamp(stamina/STAMINA_DIVIDER,STAMINA_MIN,STAMINA_MAX);
		transform.position += transform.forward*4*Time.deltaTime*staminaValue*Speed;
		timeToPass -=Time.deltaTime;
		// Once the timer has run out, a pass happens only when some teammate is ahead, and the
		// timer is re-rolled to between 1 and 5 seconds.
		if(timeToPass<0 && NoOneInFront(oponents)){
			timeToPass = Random.Range(1.0f,5.0f);
			state = Player_State.PASSING;
			GetComponent<Animation>().Play("pass");
			timeToBeSelectable = 1.0f;
			temporallyUnselectable = true;
		}
		float distanceGoal = (goalPosition.position-transform.position).magnitude;
		Vector3 localTargetGoal = transform.InverseTransformPoint(goalPosition.position);
		
			
		// Within 20 units with the goal ahead, the player shoots. This check comes after the pass
		// check, so if both hold in one frame the state ends as SHOOTING.
		if(distanceGoal< initialDisplacement && localTargetGoal.z>0){

			state = Player_State.SHOOTING;
			GetComponent<Animation>().Play("shoot");
			timeToBeSelectable = 1.0f;
			temporallyUnselectable = true;
		}
	}
	
	/// <summary>
	/// This runs in LateUpdate, after animation has posed the bones, so the head override is not
	/// lost this frame. The head only tracks a point 1 unit above the ball while the ball is in
	/// front of the body, and its z angle is then forced to -90.
	/// </summary>
	private void LateUpdate(){
		Vector3 from = transform.InverseTransformPoint(sphere.gameObject.transform.position);
		if(from.z >0){
			Quaternion q = Quaternion.LookRotation(sphere.transform.position + new Vector3(0,1,0) - headTransform.position);
			headTransform.rotation = q * initialRotation;
			headTransform.eulerAngles = new Vector3(headTransform.eulerAngles.x,headTransform.eulerAngles.y,-90);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Stamina gains 2 per second and is clamped to 1..80. The ball owner then loses 5 per
		// second, or 7.5 when sprinting, for a net of -3 or -5.5 per second. Because the drain
		// follows the clamp, stamina can dip below 1 until the next frame.
		stamina += 2*Time.deltaTime;
		stamina = Mathf.Clamp(stamina,1,80);
		if(sphere.owner == gameObject){
			StaminaSlider.gameObject.SetActive(true);
			
			Vector3 screenSlider = Camera.main.WorldToScreenPoint(headTransform.position+new Vector3(0,1.0f,0));
			StaminaSlider.gameObject.transform.position = screenSlider;
			StaminaSlider.value = stamina ;
			
			float sprintValue = 1;
			if(sphere.sprintButton)
				sprintValue = 1.5f;
			stamina-= 5.0f*sprintValue*Time.deltaTime;
		}else if(sphere.owner == null){
			// The slider is hidden only when nobody owns the ball. If another player owns it, this
			// player's slider keeps its last state.
			StaminaSlider.gameObject.SetActive(false);
		}
		
		if(sphere.timeShootButtonPressed>0  && sphere.inputPlayer == gameObject){
			PlayerBarSlider.gameObject.SetActive(true);
			Vector3 screenSlider = Camera.main.WorldToScreenPoint(headTransform.position+new Vector3(0,0.8f,0));
			PlayerBarSlider.gameObject.transform.position = screenSlider;
			PlayerBarSlider.value = barPosition;
			barPosition = (int)(sphere.timeShootButtonPressed*128);
			if(barPosition>=63)
			   barPosition = 63;
		}else if(sphere.inputPlayer == null || sphere.timeShootButtonPressed <= 0){
			PlayerBarSlider.gameObject.SetActive(false);
		}
	
		switch(state){
		case Player_State.PREPARE_TO_KICK_OFF:
			// Only x and z of the ball are used, so the player turns in place without tilting.
			transform.LookAt(new Vector3(sphere.transform.position.x,transform.position.y,sphere.transform.position.z));
		break;
		case Player_State.KICK_OFFER:
			// A human kicker waits for the pass button, an opponent kicker passes at once, and in
			// either case the match state switches to PLAYING.
			if(sphere.bPassButton || gameObject.tag == "OponentTeam")
			{
					
				GetComponent<Animation>().Play("pass");
				timeToBeSelectable = 2.0f;
				state = Player_State.PASSING;
				inGame.state = InGameState_Script.InGameState.PLAYING;
			}
			break;
		// THROW_IN and CORNER_KICK do nothing here, so the player stays put until its state is set
		// from outside.
		case Player_State.THROW_IN:
			
			
			break;
		case Player_State.CORNER_KICK:
			
			break;
		// After the turn clip, the collider comes back on and the facing flips back to the input
		// direction before control resumes.
		case Player_State.CHANGE_DIRECTION:
			if(!GetComponent<Animation>().IsPlaying("turn")){
				gameObject.GetComponent<CapsuleCollider>().enabled = true;
				transform.forward=-transform.forward;
				GetComponent<Animation>().Play("rest");
				state = Player_State.CONTROLLING;
			}
			break;
		case Player_State.CONTROLLING:
			if(gameObject.tag == "PlayerTeam1"){
				Case_Controlling();	
			}
			break;
		case Player_State.OPONENT_ATTACK:
			Case_Oponent_Attack();
			break;
		case Player_State.PICK_BALL:
			transform.position+= transform.forward*Time.deltaTime*5;
			if(!GetComponent<Animation>().IsPlaying("fight")){
				if(gameObject.tag == "OponentTeam"){
					state = Player_State.OPONENT_ATTACK;
				}else{
					state = Player_State.MOVE_AUTOMATIC;
				}
			}
			break;
		case Player_State.SHOOTING:
			if(!GetComponent<Animation>().IsPlaying("shoot")){
				state = Player_State.MOVE_AUTOMATIC;
			}
			// The ball leaves the foot 20% of the way through the clip, and only if this player
			// still owns it. Horizontal speed is 30 along the facing, with a fixed lift of 5 for
			// human shots and a random lift of 4 to 10 for opponents.
			if(GetComponent<Animation>()["shoot"].normalizedTime > 0.2f && sphere.owner == gameObject){
				
				state = Player_State.MOVE_AUTOMATIC;
				sphere.owner = null;
				
				if(gameObject.tag == "PlayerTeam1"){
					sphere.GetComponent<Rigidbody>().velocity = new Vector3(transform.forward.x*30, 5, transform.forward.z*30);
					barPosition = 0;
				}else{
					float vertical_velocity = Random.Range(4.0f,10.0f);
					sphere.GetComponent<Rigidbody>().velocity = new Vector3(transform.forward.x*30, vertical_velocity, transform.forward.z*30);
				}
			}
			break;
		case Player_State.PASSING:
			if(!GetComponent<Animation>().IsPlaying("pass")){
				state = Player_State.MOVE_AUTOMATIC;
			}
			
			if(GetComponent<Animation>()["pass"].normalizedTime > 0.3f && sphere.owner == gameObject){
				sphere.owner = null;
				// The value 1000 marks that no target was found. Team 1 picks the teammate ahead
				// who is less than 5 units to the side, closest within 15, and smallest to the
				// side. Opponents score distance plus sideways offset, so a mate at local (3,0,8)
				// scores 11.5 and beats one at (0,0,12), which scores 12.
				GameObject target = null;
				float targetAngle  = 1000;
				if(gameObject.tag == "PlayerTeam1"){
					foreach(GameObject target_player in players){
						if(target_player != gameObject){
							Vector3 targetTransform = transform.InverseTransformPoint(target_player.transform.position);
							float targetDistance = targetTransform.magnitude;
							float targetAngleActual = Mathf.Abs(targetTransform.x);
							if(targetTransform.z > 0 && targetAngleActual < 5 &&  targetDistance < 15 && targetAngleActual < targetAngle){
								targetAngle = targetAngleActual;
								target = target_player;
							}
						}
					}
				}else{
					foreach(GameObject target_player in oponents){
						if(target_player != gameObject){
							Vector3 targetTransform = transform.InverseTransformPoint(target_player.transform.position);
							float targetDistance = targetTransform.magnitude;
							float targetAngleActual = Mathf.Abs(targetTransform.x);
							if(targetTransform.z > 0 && targetAngleActual < 15){
								if(targetDistance+targetAngleActual < targetAngle){
									
									targetAngle = targetDistance+targetAngleActual;
									target = target_player;
								}
							}
						}
					}
				}
				if(targetAngle != 1000){
				
					sphere.inputPlayer= target;
					Vector3 direction = (target.transform.position - transform.position).normalized;
					// Worked example: a target 10 units away gives 14, clamped to 15 horizontal
					// speed with a lift of 3, while a target 25 away gives 35 with a lift of 7.
					float distance = (target.transform.position - transform.position).magnitude*1.4f;
					distance = Mathf.Clamp(distance,15,40);
					sphere.GetComponent<Rigidbody>().velocity = new Vector3(direction.x*distance,distance/5,direction.z*distance);
				}else{
					
					sphere.GetComponent<Rigidbody>().velocity = transform.forward*initialDisplacement;
				}
			}
			break;
		case Player_State.GO_ORIGIN:
			GetComponent<Animation>().Play("running");
			Vector3 localTargetOrigin = transform.InverseTransformPoint(initialPosition);
			// A target straight behind gives a sine of 0, so the steer is forced to 10, which
			// means a 100-degree turn, so the player does not run away forever. The speed adds a
			// stamina-scaled 3 to a flat 3 units per second.
			inputSteer = localTargetOrigin.x/localTargetOrigin.magnitude;
			if(inputSteer == 0 && localTargetOrigin.z<0)
				inputSteer = 10;
			transform.Rotate(0.0f,inputSteer*10.0f,0.0f);
			float staminaValue = Mathf.Clamp(stamina/STAMINA_DIVIDER,STAMINA_MIN,STAMINA_MAX);
			transform.position += transform.forward*3*Time.deltaTime*staminaValue*Speed;
			transform.position += transform.forward*3*Time.deltaTime;
			if(localTargetOrigin.magnitude < 1.0f){
				state = Player_State.MOVE_AUTOMATIC;
			}
			break;
		case Player_State.MOVE_AUTOMATIC:
			timeToRemove += Time.deltaTime;
			float actualDistance = (transform.position - initialPosition).magnitude;
			
			float distanceTargetSphere = (transform.position - sphere.transform.position).magnitude;
			// Beyond maxDistanceFromPosition from home, the player turns back toward home.
			// Otherwise it aims at home pushed maxDistanceFromPosition toward the ball, and it
			// backs off with a jump once the ball is closer than 2.
			if(actualDistance>maxDistanceFromPosition){
				Vector3 localTargetReturn = transform.InverseTransformPoint(initialPosition);
				inputSteer = localTargetReturn.x/localTargetReturn.magnitude;
				if(inputSteer == 0 && localTargetReturn.z<0)
					inputSteer = 10;
				transform.Rotate(0.0f,inputSteer*initialDisplacement,0.0f);
				GetComponent<Animation>().Play("running");
				float staminaReturn = Mathf.Clamp(stamina/STAMINA_DIVIDER,STAMINA_MIN,STAMINA_MAX);
				transform.position += transform.forward*5.5f*Time.deltaTime*staminaReturn*Speed;
			}else{
				Vector3 pointTarget = sphere.transform.position;
				Vector3 direction = (pointTarget - transform.position).normalized;
				Vector3 objectivo = initialPosition + direction*maxDistanceFromPosition;
				
				Vector3 targetTransform = objectivo;
				if(distanceTargetSphere > 5){
					targetTransform = transform.InverseTransformPoint(objectivo);
				}else if(distanceTargetSphere < 5 && distanceTargetSphere>2){
					targetTransform = transform.InverseTransformPoint(transform.position);
				}else if(distanceTargetSphere<2){
					
					GetComponent<Animation>().Play("jump_backwards_bucle");
					state = Player_State.ONE_STEP_BACK;
					break;
				}
				inputSteer = targetTransform.x/targetTransform.magnitude;
				if(inputSteer == 0 && targetTransform.z<0)
					inputSteer = 10;
				if(inputSteer!=0)
					transform.Rotate(0.0f,inputSteer*initialDisplacement,0.0f);
				
				// Within 1.5 units of the aim point, the player stops, faces the ball and resets
				// timeToRemove.
				if(targetTransform.magnitude < 1.5f){
					transform.LookAt(new Vector3(sphere.transform.position.x,transform.position.y,sphere.transform.position.z));
					GetComponent<Animation>().Play("rest");
					timeToRemove = 0;
				}else if(timeToRemove > 1){
					
					GetComponent<Animation>().Play("running");
					staminaValue = Mathf.Clamp(stamina/STAMINA_DIVIDER,STAMINA_MIN,STAMINA_MAX);
					transform.position += transform.forward*5.5f*Time.deltaTime*staminaValue*Speed;
					
				}
			}
			break;
		case Player_State.RESTING:
			transform.LookAt(new Vector3(sphere.transform.position.x,transform.position.y,sphere.transform.position.z));
			GetComponent<Animation>().Play("rest");
			break;
		case Player_State.ONE_STEP_BACK:
			
			if(!GetComponent<Animation>().IsPlaying("jump_backwards_bucle")){
				state = Player_State.MOVE_AUTOMATIC;
			}
			// The player moves backward at 4 units per second while the jump clip plays.
			transform.position-=transform.forward*Time.deltaTime*4;
			
			break;
		case Player_State.STOLE_BALL:
			Vector3 localTargetSphere = transform.InverseTransformPoint(sphere.transform.position);
			inputSteer = localTargetSphere.x/localTargetSphere.magnitude;
			
			// The player chases the ball with a gain of 20 degrees per frame times the sine of the
			// bearing, at a stamina-scaled 4.5 units per second.
			transform.Rotate(0.0f,inputSteer*initialDisplacement,0.0f);
			GetComponent<Animation>().Play("running");
			staminaValue = Mathf.Clamp(stamina/STAMINA_DIVIDER,STAMINA_MIN,STAMINA_MAX);
			transform.position += transform.forward*4.5f*Time.deltaTime*staminaValue*Speed;
			break;
		case Player_State.TACKLE:
			if(GetComponent<Animation>().IsPlaying("tackle")){
				// The lunge speed falls from 10 toward 0 as the tackle clip progresses. For
				// example, at normalizedTime 0.5 it is 5 units per second.
				transform.position += transform.forward * (Time.deltaTime * (1.0f-GetComponent<Animation>()["tackle"].normalizedTime))* 10;
			}else{
				GetComponent<Animation>().Play("rest");
				temporallyUnselectable = false;
				state = Player_State.MOVE_AUTOMATIC;
			}
			break;
		}
		
		// This runs after the switch, so the false set in TACKLE lasts only if the countdown has
		// already passed zero.
		timeToBeSelectable -= Time.deltaTime;
		if(timeToBeSelectable < 0){
			temporallyUnselectable = false;
		}else{
			temporallyUnselectable = true;
		}
			
	}
	void OnCollisionStay(Collision coll){
		// This runs on every physics step while the ball touches the player. The ball is claimed
		// only when it lies below 0.35 in the player's local space. Opponents then switch to
		// attacking, while a Team 1 player keeps its state.
		if(coll.collider.transform.gameObject.tag == "Ball" && !temporallyUnselectable){
				
			inGame.lastTouched = gameObject;
			
			if(state == Player_State.TACKLE){
				sphere.transform.position += transform.forward;
			}
							
				
			Vector3 spherePosition = transform.InverseTransformPoint(sphere.gameObject.transform.position);
			if(spherePosition.y<0.35f){
				coll.rigidbody.rotation = Quaternion.identity;
				GameObject target = coll.collider.transform.gameObject;
				target.GetComponent<Sphere>().owner = gameObject;
				
				if(gameObject.tag == "OponentTeam"){
					state = Player_State.OPONENT_ATTACK;
				}
			
			}
		}
	}
	
}
