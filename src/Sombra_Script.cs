using UnityEngine;

public class Sombra_Script : MonoBehaviour {
	public Vector3 prueba;
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Resets rotation each frame after movement so the shadow stays flat on the pitch.
	/// </summary>
	void LateUpdate(){
		transform.rotation = Quaternion.Euler(-90,0,0);
	}
}
