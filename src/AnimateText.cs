/*
 * Moves a Text upward at moveSpeed units per second while alphaValue counts down in elapsed
 * seconds, then deactivates the object once it drops below zero; disabling it restores the
 * starting countdown and position.
 */
using UnityEngine;
using UnityEngine.UI;


public class AnimateText : MonoBehaviour {

    public Text txt;
    public float alphaValue;
    private float old_AlphaValue;
    private Vector3 old_Position;
    public float moveSpeed = 100f;

	// Use this for initialization
	void Start () {
        txt = GetComponent<Text>();
        old_AlphaValue = alphaValue;
        old_Position = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

        if (alphaValue <= 0)
        {
                txt.transform.Translate(new Vector2(0.0f, 0.0f));
        }
        else
        {
            txt.transform.Translate(new Vector2(0.0f, moveSpeed) * Time.deltaTime);
            alphaValue -= Time.deltaTime;
            txt.color = Color.green;

            if (alphaValue < 0)
            {
                this.gameObject.SetActive(false);
            }

            Debug.Log("fade");
        }
        
	}
    
    /// <summary>
    /// Restores the values cached in Start, so re-enabling the object replays the same rise from
    /// the same spot, for example two seconds and 200 units with alphaValue 2 and the default
    /// speed.
    /// </summary>
    private void OnDisable()
    {
        alphaValue = old_AlphaValue;
        transform.position = old_Position;
    }
}
