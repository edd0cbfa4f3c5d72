using UnityEngine;

/// <summary>
/// The ball. Reads the input each frame, and while the match is PLAYING hands it to one
/// PlayerTeam1 player: the owner, else the player a pass aimed at, else the one nearest the ball.
/// An owned ball sits at its owner's feet.
/// </summary>
public class Sphere : MonoBehaviour {
	public GameObject owner;
	public GameObject inputPlayer;
	public InGameState_Script inGame;
	public float fHorizontal;
	public float fVertical;
	public bool sprintButton;
	public bool bPassButton;
	public bool pressiPhonePassButton;
	public bool bShootButtonFinished;
	public bool pressiPhoneShootButton;
	public bool pressiPhoneShootButtonEnded;
	public float timeShootButtonPressed;
	private GameObject[] players;
	private GameObject selected;
	private GameObject passTarget;
	
	void Start () {
		players = GameObject.FindGameObjectsWithTag("PlayerTeam1");
	}
	
	void Update () {
		fHorizontal = Input.GetAxis("Horizontal");
		fVertical = Input.GetAxis("Vertical");
		sprintButton = Input.GetButton("Fire3");
		bPassButton = Input.GetButtonDown("Fire1") || pressiPhonePassButton;
		if(Input.GetButton("Fire2") || pressiPhoneShootButton)
			timeShootButtonPressed += Time.deltaTime;
		// A release counts for one frame only.
		bShootButtonFinished = Input.GetButtonUp("Fire2") || pressiPhoneShootButtonEnded;
		if(bShootButtonFinished){
			timeShootButtonPressed = 0;
			pressiPhoneShootButtonEnded = false;
		}
		
		if(inGame.state == InGameState_Script.InGameState.PLAYING)
			Select_Input_Player();
	}
	
	private void Select_Input_Player(){
		// Player_Script names the receiver of a pass in inputPlayer; it keeps the input while the
		// ball is on its way.
		if(owner != null)
			passTarget = null;
		else if(inputPlayer != null && inputPlayer != selected && inputPlayer.tag == "PlayerTeam1")
			passTarget = inputPlayer;
		
		GameObject chosen;
		if(owner != null && owner.tag == "PlayerTeam1"){
			chosen = owner;
		}else if(passTarget != null){
			chosen = passTarget;
		}else{
			chosen = null;
			float nearest = float.MaxValue;
			foreach(GameObject player in players){
				float distance = (player.transform.position - transform.position).magnitude;
				if(distance < nearest){
					nearest = distance;
					chosen = player;
				}
			}
		}
		inputPlayer = chosen;
		selected = chosen;
		if(chosen == null)
			return;
		Player_Script script = chosen.GetComponent<Player_Script>();
		if(script.state == Player_Script.Player_State.MOVE_AUTOMATIC || script.state == Player_Script.Player_State.RESTING)
			script.state = Player_Script.Player_State.CONTROLLING;
	}
	
	void LateUpdate () {
		if(owner != null){
			transform.position = owner.transform.position + owner.transform.forward*0.7f + new Vector3(0,GetComponent<SphereCollider>().radius,0);
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}
}
