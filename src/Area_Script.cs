/*
 * When a goalkeeper of either side leaves this trigger volume, its state is switched to GO_ORIGIN
 * so that it heads back.
 */
using UnityEngine;

public class Area_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerExit(Collider coll) {
        if (coll.gameObject.tag == "GoalKeeper" || coll.gameObject.tag == "GoalKeeper_Oponent")
        {
            coll.gameObject.GetComponent<GoalKeeper_Script>().state = GoalKeeper_Script.GoalKeeper_State.GO_ORIGIN;
        }
    }
}
