/*
 * Drives cutscenes on a second camera: the match intro, the goal replay and the end-of-period
 * shots. Update reads mode, which Start sets to 1 and other scripts set through setMode. Each case
 * hides the HUD Canvas, turns off the main camera, shows and animates actors, and starts timed
 * coroutines that later hand the view back to the main camera and Canvas. skipOrStop cuts every
 * pending step short. Kits come from textures named after the PlayerPrefs "Local" and "Visit"
 * teams, and setResult must be called before mode 4 because DelayEnd calls Equals on that string.
 */
using UnityEngine;
using System.Collections;

public class AnimationController : MonoBehaviour
{
    /// <summary>
    /// 0 means idle. 1 runs the intro, 2 the goal replay, 3 the "half" ending and 4 the result
    /// ending; the switch ignores any other value.
    /// </summary>
    public int mode;
    public GameObject[] players;
    public GameObject[] playerForStart;
    public GameObject[] playerForEnd;
    public Camera MainCamera;
    public GameObject SecoundCamera;
    public Material LocalPlayer;
    public Material OpponentPlayer;
    public InGameState_Script ingame;
    public GameController game_Controller_;
    public ScorerTimeHUD scorerTime;
    public GameObject Canvas;
    public GameObject FadeCanvas;
    public GameObject SkipButton;
    public AudioSource audioSource;
    public AudioClip[] Audios;
    Transform Camera_Target = null;

    /// <summary>
    /// Passed to DelayEnd in mode 4; "win", "loss" and "draw" pick a GameController handler, and
    /// any other value only restores the view.
    /// </summary>
    private string result;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

        LoadTeams();

        // Audios must hold at least one clip; it plays on this object's own AudioSource, which
        // skipOrStop stops.
        gameObject.GetComponent<AudioSource>().PlayOneShot(Audios[0]);

        mode = 1;
    }

    // Update is called once per frame
    void Update()
    {
        switch (mode)
        {
            case 1:
                {

                    Canvas.SetActive(false);
                    MainCamera.enabled = false;
                    SecoundCamera.SetActive(true);

                    SecoundCamera.GetComponent<Animation>().Play("Start Animation");

                    // Both coroutines run side by side: StartAnimation brings in the on-pitch
                    // actors at 4 s, and DelayStart hands control back at 22 s.
                    StartCoroutine(DelayStart());
                    StartCoroutine(StartAnimation());

                    // Resetting to 0 makes each case fire once; left set, the block would restart
                    // its coroutines on every frame.
                    mode = 0;
                }
                break;
            case 2:
                {

                    // The match clock stops for the replay, and DelayGoalEnd turns it back on.
                    scorerTime.enabled = false;
                    GoalLoadTeams();

                    Canvas.SetActive(false);
                    MainCamera.enabled = false;

                    // -1 sets every bit of the culling mask, so the replay camera renders all
                    // layers.
                    SecoundCamera.GetComponent<Camera>().cullingMask = -1;
                    SecoundCamera.SetActive(true);
                                      
                    SecoundCamera.GetComponent<Animation>().Play("Goal Animation");

                    // Celebrations are keyed by GameObject name, and names other than these four
                    // only move. "player" gets two steps, Celebration 1 at 1.5 s and then 3 at 2
                    // s.
                    foreach (GameObject i in players)
                    { 
                        i.SetActive(true);
                        i.GetComponent<hoMove>().StartMove();
                        Animator anim = i.GetComponent<Animator>();
                        if (i.name.Equals("player"))
                        {
                            StartCoroutine(Delay(anim, 1.5f, 1));
                            StartCoroutine(Delay(anim, 2f, 3));
                        }
                        
                        if (i.name.Equals("player1"))
                        {
                            StartCoroutine(Delay(anim, 2f, 2));
                        }
                        if (i.name.Equals("player2"))
                        {
                            StartCoroutine(Delay(anim, 2f, 4));
                        }
                        if (i.name.Equals("player3"))
                        {
                            StartCoroutine(Delay(anim, 2f, 5));
                        }
                    }
                    StartCoroutine(DelayGoalEnd());
                    mode = 0;
                }
                break;
            case 3:
                {
                    LoadTeams();

                    Canvas.SetActive(false);
                    MainCamera.enabled = false;

                    // A fixed pose for the end shots, because cases 3 and 4 play no camera
                    // Animation clip.
                    SecoundCamera.transform.position = new Vector3(50f, 4.5f, 0f);
                    SecoundCamera.transform.eulerAngles = new Vector3(15f, 270f, 0f);
                    SecoundCamera.SetActive(true);
                  
                    foreach (GameObject i in playerForEnd)
                    {
                        i.SetActive(true);
                        i.GetComponent<Animator>().SetInteger("Celebration", 6);
                    }
                                       
                    // Case 3 differs from case 4 only in passing "half" and not starting hoMove on
                    // the actors.
                    StartCoroutine(DelayEnd("half"));

                    mode = 0;
                }
                break;
            case 4:
                {
                    LoadTeams();

                    Canvas.SetActive(false);
                    MainCamera.enabled = false;

                    SecoundCamera.transform.position = new Vector3(50f, 4.5f, 0f);
                    SecoundCamera.transform.eulerAngles = new Vector3(15f, 270f, 0f);
                    SecoundCamera.SetActive(true);

                    foreach (GameObject i in playerForEnd)
                    {
                        i.SetActive(true);
                        i.GetComponent<hoMove>().StartMove(); 
                        i.GetComponent<Animator>().SetInteger("Celebration", 6);
                    }
                    
                    StartCoroutine(DelayEnd(result));
                    
                    mode = 0;
                }
                break;
        }

    }

    /// <summary>
    /// Assigns one texture to both the main and emission maps, loaded from
    /// Textures/player_&lt;team&gt;_texture; for example, Local "X" loads
    /// Textures/player_X_texture. A missing resource leaves null through the as-cast. The materials
    /// are assets, so every renderer sharing them changes.
    /// </summary>
    private void LoadTeams()
    {
        LocalPlayer.mainTexture = Resources.Load("Textures/player_" + PlayerPrefs.GetString("Local") + "_texture") as Texture2D;
        LocalPlayer.SetTexture("_EmissionMap",Resources.Load("Textures/player_" + PlayerPrefs.GetString("Local") + "_texture") as Texture2D);

        OpponentPlayer.mainTexture = Resources.Load("Textures/player_" + PlayerPrefs.GetString("Visit") + "_texture") as Texture2D;
        OpponentPlayer.SetTexture("_EmissionMap", Resources.Load("Textures/player_" + PlayerPrefs.GetString("Visit") + "_texture") as Texture2D);
    }

    /// <summary>
    /// Changes only the LocalPlayer material, giving it the scoring side's kit. If both flags or
    /// neither are set, the texture from the last load stays.
    /// </summary>
    private void GoalLoadTeams()
    {
        if (ingame.scoredbylocal && !ingame.scoredbyvisiting)
        {
            LocalPlayer.mainTexture = Resources.Load("Textures/player_" + PlayerPrefs.GetString("Local") + "_texture") as Texture2D;
            LocalPlayer.SetTexture("_EmissionMap", Resources.Load("Textures/player_" + PlayerPrefs.GetString("Local") + "_texture") as Texture2D);
        }

        if (!ingame.scoredbylocal && ingame.scoredbyvisiting)
        {
            LocalPlayer.mainTexture = Resources.Load("Textures/player_" + PlayerPrefs.GetString("Visit") + "_texture") as Texture2D;
            LocalPlayer.SetTexture("_EmissionMap", Resources.Load("Textures/player_" + PlayerPrefs.GetString("Visit") + "_texture") as Texture2D);
        }
    }

    public void setMode(int mode)
    {

        this.mode = mode;
    }

    public void setResult(string result)
    {
        this.result = result;
    }

    /// <summary>
    /// Sets the Animator's Celebration integer to c after d seconds. When several run on one
    /// animator, the last to fire wins.
    /// </summary>
    IEnumerator Delay(Animator animator, float d, int c)
    {
        yield return new WaitForSeconds(d);
        animator.SetInteger("Celebration", c);


    }

    /// <summary>
    /// The fade starts in parallel, so the fade canvas shows from 7 s to 8 s and covers the camera
    /// switch made at 7 s.
    /// </summary>
    IEnumerator DelayGoalEnd()
    {
        StartCoroutine(DelayFade(7f));
        yield return new WaitForSeconds(7f);

        SecoundCamera.SetActive(false);
        MainCamera.enabled = true;

        // Actors are hidden and their hoMove reset, so the next goal can call StartMove on them
        // again.
        for (int i = 0; i < players.Length; i++)
        {
            players[i].SetActive(false);
            players[i].GetComponent<hoMove>().Reset();
        }
        scorerTime.enabled = true;
        Canvas.SetActive(true);

    }

    /// <summary>
    /// From case 1: at 4 s the fade canvas shows and the actors appear resting; at 5 s the second
    /// camera clip starts and the fade lifts; at 21 s DelayFade covers 21–22 s, hiding DelayStart's
    /// switch at 22 s.
    /// </summary>
    IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(4f);

        FadeCanvas.SetActive(true);

        // Uses the parent of the first start actor, so playerForStart must be non-empty and its
        // first item must have a parent with an Animation.
        playerForStart[0].transform.parent.GetComponent<Animation>().Play();

        foreach (GameObject i in playerForStart)
        {
            i.SetActive(true);
            // Not every start actor has hoMove; those without it only get the rest clip.
            if (i.GetComponent<hoMove>())
            {
                i.GetComponent<hoMove>().Pause();
            }
            i.GetComponent<Animation>().Play("rest");
        }

        yield return new WaitForSeconds(1f);

        SecoundCamera.GetComponent<Animation>().Play("Start Animation 1");
        FadeCanvas.SetActive(false);
        StartCoroutine(DelayFade(16f));


    }

    /// <summary>
    /// Shows FadeCanvas for one second, starting after delay seconds.
    /// </summary>
    IEnumerator DelayFade(float delay)
    {
        yield return new WaitForSeconds(delay);
        FadeCanvas.SetActive(true);
        yield return new WaitForSeconds(1f);
        FadeCanvas.SetActive(false);

    }

    IEnumerator DelayStart()
    {
        yield return new WaitForSeconds(22f);

        SecoundCamera.SetActive(false);
        MainCamera.enabled = true;

        foreach (GameObject i in playerForStart)
        {
            i.SetActive(false);
        }

        Canvas.SetActive(true);
        // The object of audioSource is switched on when play resumes, as skipOrStop also does.
        audioSource.gameObject.SetActive(true);
        SkipButton.SetActive(false);
    }

    /// <summary>
    /// After 8 s, "win", "loss" and "draw" call the GameController end handlers, and "half" sets
    /// the clock to 45:00 and restarts it. Matching is case-sensitive, and any other string goes
    /// straight to restoring the view.
    /// </summary>
    IEnumerator DelayEnd(string res)
    {
        yield return new WaitForSeconds(8f);

        if (res.Equals("win"))
        {
            game_Controller_.LevelCompleted();
        }
        else if (res.Equals("loss"))
        {
            game_Controller_.LevelFailed();
        }
        else if (res.Equals("draw"))
        {
            game_Controller_.TimesUp();
        }
        else if (res.Equals("half"))
        {
            scorerTime.minutes = 45;
            scorerTime.seconds = 0;
            scorerTime.enabled=true;
        }

        SecoundCamera.SetActive(false);
        MainCamera.enabled = true;

        foreach (GameObject i in playerForEnd)
        {
            i.SetActive(false);
            i.GetComponent<hoMove>().Reset();
        }
        Canvas.SetActive(true);

    }

    /// <summary>
    /// StopAllCoroutines cancels every pending Delay, fade and end step on this component, then the
    /// normal view is restored at once. It hides only playerForStart, not the goal or end actors,
    /// and it sets timeToChangeState on InGameState_Script to 0.
    /// </summary>
    public void skipOrStop()
    {
        StopAllCoroutines();

        Canvas.SetActive(true);
        ingame.timeToChangeState = 0f;
        MainCamera.enabled = true;
        SecoundCamera.SetActive(false);
        gameObject.GetComponent<AudioSource>().Stop();
        audioSource.gameObject.SetActive(true);

        foreach (GameObject i in playerForStart)
        {
            i.SetActive(false);
        }
        SkipButton.SetActive(false);
    }
}
