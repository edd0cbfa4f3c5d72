/*
 * Moves the camera only during set pieces, after other updates each frame. For kick-offs and goal
 * kicks it eases toward the target plus an offset. For corners it sits behind candidateToThrowIn.
 * In every other state it stays where it is.
 */
using UnityEngine;

public class Camera_Script : MonoBehaviour {

    public Transform target;
    public Vector3 targetOffsetPos;
    Vector3 oldPos;

	// Use this for initialization
	void Start () {
	
	}
	
	void LateUpdate ()
    {
        if (GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.READY_TO_KICK ||
            GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.GOAL_KICK_RUNNING ||
            GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.GOAL_KICK_KICKING ||
            GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.PREPARE_TO_KICK_OFF)
        {
            oldPos = transform.position;

            Vector3 targetPos = new Vector3(target.position.x + targetOffsetPos.x, target.position.y + targetOffsetPos.y, target.position.z + targetOffsetPos.z);
            // Each frame covers 5% of the remaining gap, so the speed depends on frame rate; for
            // example, from 10 units away it moves 0.5, then 0.475.
            float updatedPosX = Mathf.Lerp(oldPos.x, targetPos.x, 0.05f);
            float updatedPosY = Mathf.Lerp(oldPos.y, targetPos.y, 0.05f);
            float updatedPosZ = Mathf.Lerp(oldPos.z, targetPos.z, 0.05f);
            transform.position = new Vector3(updatedPosX, updatedPosY, updatedPosZ);

            transform.LookAt(target);
        }

        if (GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.CORNER_CHASING ||
            GetComponent<InGameState_Script>().state == InGameState_Script.InGameState.CORNER_DOING)
        {
            GameObject candidate = GetComponent<InGameState_Script>().candidateToThrowIn;
            // Without a candidate, the camera keeps its last position and aim.
            if (candidate)
            {
                // The camera jumps, with no easing, to 15 units behind and 3 above the candidate,
                // facing the target.
                transform.position = candidate.transform.position - candidate.transform.forward * 15.0f + candidate.transform.up * 3.0f;
                transform.LookAt(target);
            }
        }
	}
}
