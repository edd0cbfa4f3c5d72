using UnityEngine;

public class Shoot_Script : MonoBehaviour {

	public GameObject sphere;
	// Update is called once per frame
	void Update () {
		// The flags are cleared once a frame, and any touch on the button sets them.
		sphere.GetComponent<Sphere>().pressiPhoneShootButton =false;
		sphere.GetComponent<Sphere>().pressiPhoneShootButtonEnded = false;
		for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.touches [i];
				// Stationary means held, which feeds the shot-power timer; Ended releases the
				// shot.
				if (touch.phase == TouchPhase.Stationary && GetComponent<GUITexture>().HitTest(touch.position)) {
					sphere.GetComponent<Sphere>().pressiPhoneShootButton = true;
				}
				
				if (touch.phase == TouchPhase.Ended && GetComponent<GUITexture>().HitTest(touch.position)) {
					sphere.GetComponent<Sphere>().pressiPhoneShootButtonEnded = true;
				}
			}
	}
}
