/*
 * Runs the menu and in-game interface of a Unity scene. Awake reads saved preferences, decides
 * from the loaded level whether the home-page fields are used, and starts Facebook and Google Play
 * Games sign-in. Start then restores the chosen environment, the scroll step and the music/sound
 * button art in level 1. Tap handlers and named coroutines only set target positions, and Update
 * eases the menu, option buttons and Facebook panel toward those targets with SmoothDamp every
 * frame. Facebook requests pass through static flags on FbScript: the public tap methods raise
 * them, and OnGUI performs each call and clears its flag.
 */
using UnityEngine;
using System.Collections;
public class UIManager : MonoBehaviour {

	/// <summary>
	/// Set in the Inspector and spliced into the rate and more-games URLs; CID also picks which URL
	/// pair Start uses.
	/// </summary>
	public int PID ;
	public int CID ;
	/// <summary>
	/// Game-over screen objects that GameOverIE reveals one after another, 0.8 s apart.
	/// </summary>
	public GameObject game_over;			public GameObject yourScore;	public GameObject yourScoreData;	public GameObject maxScoreOb;
	public GameObject exit;
	public GameObject menu;
	public GameObject exit_button;
	public GameObject info;
	public GameObject leaderboard;
	public GameObject help_popup;
	public GameObject optionContainer;
	public GameObject select_sprite;
	public GameObject fbPanel;
	public GameObject fbConnect;
	public GameObject playBtn;
	public UILabel scoreUIL;
	public AudioListener audioListener;
	/// <summary>
	/// SetEnvironment indexes skyBoxes, ambientColors and fogColors with the same index, so all
	/// three arrays must cover every saved environment index.
	/// </summary>
	public Material[] skyBoxes;
	public Color[] ambientColors;
    public Color[] fogColors;
    /// <summary>
    /// Its value is turned into a step index that selects the environment, both on load and while
    /// the player scrolls.
    /// </summary>
    public UIScrollBar uiScrollBar;
    public PlayerController playerController;

    private Skybox skyBox;
	private AutoFade autoFade;

    private int maxScore;
    int scene;
    int sound;
    int music;
    int alpha;
    int score;
    int optionTapCount;
    int envCount;
    /// <summary>
    /// Step index last applied through EnvChange; Update compares the scrollbar against it every
    /// frame to detect a change.
    /// </summary>
    int savedScrollValue;
    /// <summary>
    /// SmoothDamp velocity for the menu; it must persist between frames for the easing toward
    /// menuPos to stay smooth.
    /// </summary>
    private Vector3 menuVelocity = Vector3.zero;
    private Vector3 menuPos = new Vector3();
	private PlayerDummy playerDummy;

	/// <summary>
	/// Per-button SmoothDamp velocities, carried from frame to frame; numbers 1–5 pair with
	/// optionContainer children 1–5 in Update.
	/// </summary>
	private Vector3 optionMenuVelocity_1 = Vector3.zero;
	private Vector3 optionMenuVelocity_2 = Vector3.zero;
	private Vector3 optionMenuVelocity_3 = Vector3.zero;
	private Vector3 optionMenuVelocity_4 = Vector3.zero;
	private Vector3 optionMenuVelocity_5 = Vector3.zero;
	private Vector3 optionMenuVelocity_6 = Vector3.zero;
	private Vector3 optionMenuVelocity_7 = Vector3.zero;
	private Vector3 fbPanelVelocity = Vector3.zero;
	private Vector3 v9 = Vector3.zero;
	/// <summary>
	/// Target for fbPanel outside level 1; it starts at y -600, and GameOverIE raises it to -130 so
	/// Update slides the panel up.
	/// </summary>
	private Vector3 fbPanelPos = new Vector3 (0, -600, 0);
	private string rateItURL;
    private string moreGameURL;

	/// <summary>
	/// Lets Update switch the leaderboard button to Normal only once per sign-in; it is set back to
	/// true on any frame where the user is not authenticated.
	/// </summary>
	private bool _once ;
	private bool _ld ;
	/// <summary>
	/// True in every level other than 1 and false in level 1; it gates score tracking and the
	/// leaderboard checks.
	/// </summary>
	private bool _homePage ;
	/// <summary>
	/// Whether the option menu is open; OptionsTap flips it, and ExitTap and HelpIE force it to
	/// false before collapsing the menu.
	/// </summary>
	private bool _optionTap ;
	private bool _fbLogin ;
	private bool _fbShare ;
	private bool _fbInvite ;

	/// <summary>
	/// Both are set to 0.05 s in Start: the first is the pause between fan-out steps, the second is
	/// the SmoothDamp smoothing time.
	/// </summary>
	private float optionMenuWaitTime ;
	private float optionMenuTransitionTime ;
	/// <summary>
	/// Target y for each option button; only 1–5 drive transforms in Update, and 0 means stacked at
	/// the container origin.
	/// </summary>
	private float optionMenuPos_1 ;
    private float optionMenuPos_2 ;
    private float optionMenuPos_3 ;
    private float optionMenuPos_4 ;
    private float optionMenuPos_5 ;
    private float optionMenuPos_6 ;
    private float optionMenuPos_7 ;
    private float optionMenuPos_8 ;

    /// <summary>
    /// Update raises this toward 0.6 at one third per second, reaching it in about 1.8 s.
    /// </summary>
    private float helpBgAlpha ;
	private float helpSpriteAlpha_0 ;
	private float helpSpriteAlpha_1 ;
	private float helpSpriteAlpha_2 ;
	private float helpSpriteAlpha_3 ;
	private float helpSpriteAlpha_4 ;

	/// <summary>
	/// Cached in Start from help_popup children 0–4 and 10, and only in level 1.
	/// </summary>
	private UI2DSprite help_0 ;
	private UI2DSprite help_1 ;
	private UI2DSprite help_2 ;
	private UI2DSprite help_3 ;
	private UI2DSprite help_4 ;
	private UI2DSprite help_10 ;
	private EnvironmentManager em ;
	private RaycastHit hit ;
	// Use this for initialization

	void Start () {

		fbPanelPos = new Vector3 (0, -600, 0);
		// The frame rate is capped at 30.
		Application.targetFrameRate = 30;

		optionMenuTransitionTime = 0.05f;
		optionMenuWaitTime = 0.05f;

		// Awake disables the listener and Start enables it again, so it is off only between those
		// two calls.
		audioListener.enabled = true;
		_optionTap = false;
		em = Camera.main.GetComponent<EnvironmentManager> ();

        // CID chooses between the two pairs of rate and more-games URLs.
        if (CID == 10003)
        {
            rateItURL = "https://play.google.com/store/apps/details?id=com.example.spacejam3dorbit";
            moreGameURL = "https://play.google.com/store/apps/developer?id=Example+Game+Studio";
        }
        else
        {
            rateItURL = "http://www.gamestudio.example/wap/index.aspx?Cid=" + CID + "&Appid=" + PID + "";
            moreGameURL = "http://www.gamestudio.example/wap/index.aspx?Cid=" + CID + "";
        }
        _once = true;

		// First-run tutorial check: a stored marker int is compared and then written, so HelpTap
		// runs on the first launch only. HelpIE waits 0.3 s before it first uses help_0, so the
		// sprite fields assigned further down are set by then.
		if (PlayerPrefs.GetInt ("helpInit") != 19) {
			HelpTap ();
			PlayerPrefs.SetInt ("helpInit", 19);
		}

		if (Application.loadedLevel == 1) {
            uiScrollBar.alpha = 1;
			// The leaderboard starts disabled; Update enables it once Social reports the user as
			// authenticated.
			leaderboard.GetComponent<UIButton> ().state = UIButtonColor.State.Disabled;

			SetEnvironment (PlayerPrefs.GetInt ("Environmet"));
			// Converts the saved step into a 0–1 value: with 5 steps and a saved step of 2, the
			// value is 2 / 4 = 0.5.
			uiScrollBar.value =PlayerPrefs.GetInt ("savedScrollValue")*1.0f /(uiScrollBar.numberOfSteps-1) ;

			// Child order in help_popup matters: indexes 0–4 and 10 must be UI2DSprite objects for
			// the fades.
			help_0 =  help_popup.transform.GetChild (0).GetComponent<UI2DSprite> ();
			help_1 =  help_popup.transform.GetChild (1).GetComponent<UI2DSprite> ();
			help_2 =  help_popup.transform.GetChild (2).GetComponent<UI2DSprite> ();
			help_3 =  help_popup.transform.GetChild (3).GetComponent<UI2DSprite> ();
			help_4 =  help_popup.transform.GetChild (4).GetComponent<UI2DSprite> ();
			help_10 =  help_popup.transform.GetChild (10).GetComponent<UI2DSprite> ();

			// Option buttons 1–5 stay hidden until ShowOptionMenu activates them after its first
			// step.
			optionContainer.transform.GetChild (1).gameObject.SetActive (false);
			optionContainer.transform.GetChild (2).gameObject.SetActive (false);
			optionContainer.transform.GetChild (3).gameObject.SetActive (false);
			optionContainer.transform.GetChild (4).gameObject.SetActive (false);
			optionContainer.transform.GetChild (5).gameObject.SetActive (false);
			// Parity encodes the setting: even means on, odd means off. A missing key reads as 0,
			// so music defaults to on.
			music = PlayerPrefs.GetInt ("music");
			if (music % 2 == 0) {
				optionContainer.transform.GetChild (3).GetComponent<UISprite> ().spriteName = "MusicOn";
				optionContainer.transform.GetChild (3).GetComponent<UIButton> ().normalSprite = "MusicOn";
			} else {
				Debug.Log(optionContainer.transform.GetChild (3).GetComponent<UISprite> ().spriteName);
				optionContainer.transform.GetChild (3).GetComponent<UISprite> ().spriteName = "MusicOff";
				optionContainer.transform.GetChild (3).GetComponent<UIButton> ().normalSprite = "MusicOff";
			}

			// Same parity rule as music; a missing key reads as 0, so sound defaults to on.
			sound = PlayerPrefs.GetInt ("sound");
			if (sound % 2 == 0) {
				optionContainer.transform.GetChild (4).GetComponent<UISprite> ().spriteName = "SoundOn";
				optionContainer.transform.GetChild (4).GetComponent<UIButton> ().normalSprite = "SoundOn";
			} else {
				Debug.Log(optionContainer.transform.GetChild (3).GetComponent<UISprite> ().spriteName);
				optionContainer.transform.GetChild (4).GetComponent<UISprite> ().spriteName = "SoundOff";
				optionContainer.transform.GetChild (4).GetComponent<UIButton> ().normalSprite = "SoundOff";
			}

		} else {
		}
	}

	#region Facebook Function
	/// <summary>
	/// The Facebook tap handlers only raise static flags; OnGUI makes the real SDK call on its next
	/// pass and then clears the flag.
	/// </summary>
	public void FBLogin(){
		FbScript.fbLogin = true;
	}

	public void FBShare(){
		FbScript.fbShare = true;
	}

	public void FBInvite(){
		FbScript.fbInvite = true;
	}

	public void FBLike(){
		FbScript.fbLike = true;
	}
	#endregion

	public void LeaderbordTap(){
		// Nothing happens if the user is not signed in.
		if (Social.Active.localUser.authenticated) {
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI ("YOUR_LEADERBOARD_ID");
		}
	}

	public void AchievementTap(){
		if (Social.Active.localUser.authenticated) {
			Social.ShowAchievementsUI ();
		}
	}

	/// <summary>
	/// Incrementing flips the parity, which toggles between on and off. Saving music % 2 keeps the
	/// stored value at 0 or 1, and DontDestroy plays or pauses the background track to match.
	/// </summary>
	public void MusicTap(){
		music++;
		if (music % 2 == 0) {
			Debug.Log(optionContainer.transform.GetChild (3).GetComponent<UISprite> ().spriteName);
			optionContainer.transform.GetChild (3).GetComponent<UISprite> ().spriteName = "MusicOn";
			optionContainer.transform.GetChild (3).GetComponent<UIButton> ().normalSprite = "MusicOn";
			DontDestroy.PlayBGSound();
		} else {
			Debug.Log(optionContainer.transform.GetChild (3).GetComponent<UISprite> ().spriteName);
			optionContainer.transform.GetChild (3).GetComponent<UISprite> ().spriteName = "MusicOff";
			optionContainer.transform.GetChild (3).GetComponent<UIButton> ().normalSprite = "MusicOff";
			DontDestroy.PauseBGSound();
		}
		PlayerPrefs.SetInt ("music", music % 2);
		Debug.Log ("Music Tap :" + PlayerPrefs.GetInt ("music"));
	}

	/// <summary>
	/// Unlike MusicTap, only the button art and the saved preference change here; no audio call is
	/// made.
	/// </summary>
	public void SoundTap(){
		sound++;
		if (sound % 2 == 0) {
			Debug.Log(optionContainer.transform.GetChild (4).GetComponent<UISprite> ().spriteName);
			optionContainer.transform.GetChild (4).GetComponent<UISprite> ().spriteName = "SoundOn";
			optionContainer.transform.GetChild (4).GetComponent<UIButton> ().normalSprite = "SoundOn";
		} else {
			Debug.Log(optionContainer.transform.GetChild (4).GetComponent<UISprite> ().spriteName);
			optionContainer.transform.GetChild (4).GetComponent<UISprite> ().spriteName = "SoundOff";
			optionContainer.transform.GetChild (4).GetComponent<UIButton> ().normalSprite = "SoundOff";
		}
		PlayerPrefs.SetInt ("sound", sound % 2);
		Debug.Log ("Sound Tap :" + PlayerPrefs.GetInt ("sound"));
	}

	public void PlayTap(){
		// Stores the current scroll step before leaving, so Start can restore the scrollbar when
		// level 1 loads again.
		PlayerPrefs.SetInt ("savedScrollValue", savedScrollValue);
		Application.LoadLevel (2);
	}

	public void GameOver(){
		StartCoroutine ("GameOverIE");
	}

	public void StartPlay(){
		// StartPlay, RetryTap and BackTap all load relative to the current build index: next, same
		// and previous.
		Application.LoadLevel (Application.loadedLevel + 1);
	}

	public void Quit(){
		Application.Quit ();
	}
	
	/// <summary>
	/// Drops the menu to y -500, hides the exit popup and collapses the option menu. Resetting
	/// _optionTap means the next OptionsTap opens the menu.
	/// </summary>
	public void ExitTap(){
		exit_button.SetActive (true);
		info.SetActive (false);
		menuPos = new Vector3 (0, -500, 0);
		exit.SetActive (false);
		_optionTap = false;
		StartCoroutine ("HideOptionMenu") ;
	}
	
	/// <summary>
	/// Brings the menu back to the origin and shows the exit popup.
	/// </summary>
	public void ExitPopupTap(){
		menuPos = new Vector3 (0, 0, 0);
		exit.SetActive (true);
	}
	
	public void InfoTap(){
		exit_button.SetActive (false);
		info.SetActive (true);
	}
	
	/// <summary>
	/// Runs ExitTap first, then overrides its exit_button and info settings to show info.
	/// </summary>
	public void InfoTap2(){
		ExitTap ();
		exit_button.SetActive (false);
		info.SetActive (true);
	}

	public  void RateItTap(){
		Application.OpenURL (rateItURL);
	}

	public void MoreGameTap(){
		Application.OpenURL (moreGameURL);
	}

	public void HelpTap(){
		StartCoroutine ("HelpIE");
	}

	public void RetryTap(){
		Application.LoadLevel (Application.loadedLevel);
	}

	public void BackTap(){
		Application.LoadLevel (Application.loadedLevel - 1);
	}

	/// <summary>
	/// Moves the selection marker under the tapped item, then scans that item's siblings. Every
	/// sibling with at least one child is saved and applied in turn, so the last such index is the
	/// one that remains.
	/// </summary>
	public void SelectScene(){
		select_sprite.transform.parent = UICamera.lastHit.collider.gameObject.transform;
		select_sprite.transform.localPosition = new Vector3 (180, -50, 0);
		for (int i = 0; i < select_sprite.transform.parent.parent.childCount; i++) {
			if (select_sprite.transform.parent.parent.GetChild (i).childCount > 0) {
				PlayerPrefs.SetInt ("Environmet",i);
				SetEnvironment (i);
			}
		}
	}

	/// <summary>
	/// Runs before Start. Outside level 1 an object named "player_dummy" must exist, because Update
	/// reads the score from it every frame.
	/// </summary>
	void Awake(){
		maxScore = PlayerPrefs.GetInt ("maxScore");
		scene  = PlayerPrefs.GetInt ("scene");
		sound  = PlayerPrefs.GetInt ("sound");

		if (Application.loadedLevel ==1) {
			_homePage = false;
		} else {
			_homePage = true;
			playerDummy = GameObject.Find ("player_dummy").GetComponent<PlayerDummy>();
		}
		audioListener.enabled = false;

		// The SDK is initialised on the first load; on later scene loads only ActivateApp is
		// called.
		if (!Facebook.Unity.FB.IsInitialized) {
			Facebook.Unity.FB.Init (InitCallback, OnHideUnity);
		} else {
			Facebook.Unity.FB.ActivateApp ();
		}
		// Activation makes Play Games the Social platform before Authenticate. The sign-in result
		// is ignored here, because Update polls localUser.authenticated instead.
		GooglePlayGames.PlayGamesPlatform.Activate ();
		Social.localUser.Authenticate ((bool success) => {});
	}


	/// <summary>
	/// Show and Hide each stop the other by name, so rapid taps reverse a fan-out midway instead of
	/// running both.
	/// </summary>
	public void OptionsTap(){
		_optionTap = !_optionTap;
		if (_optionTap) {
			StartCoroutine ("ShowOptionMenu") ;
		} else {
			StartCoroutine ("HideOptionMenu") ;
		}
	}

	// Update is called once per frame
	void Update () {

		// The score stops updating once the player is game over, so GameOverIE sees the final
		// value.
		if (!playerController.IsGameOver() && _homePage) {
			score = playerDummy.GetScore ();
		}

		if (_homePage) {
			scoreUIL.text = score + "";
		}

		// The menu follows menuPos with 0.1 s smoothing, so handlers only need to set menuPos.
		menu.transform.localPosition = Vector3.SmoothDamp (menu.transform.localPosition, menuPos, ref menuVelocity, 0.1f);
		// When the user is not authenticated the button is disabled and _once is re-armed; the
		// next check enables it on the first authenticated frame.
		if (!_homePage && !Social.Active.localUser.authenticated  ) {
			leaderboard.GetComponent<UIButton> ().state = UIButtonColor.State.Disabled;
			_once = true;
		}

		if (! _homePage &&   Social.Active.localUser.authenticated && _once) {
			leaderboard.GetComponent<UIButton> ().state = UIButtonColor.State.Normal;
			_once = false;
		}

		// In level 1, buttons 1–5 ease toward their current target y; the stepped targets set by
		// the coroutines produce the cascade.
		if (Application.loadedLevel == 1) {
			optionContainer.transform.GetChild (1).transform.localPosition = Vector3.SmoothDamp (optionContainer.transform.GetChild (1).transform.localPosition, new Vector3 (0, optionMenuPos_1, 0), ref optionMenuVelocity_1, optionMenuTransitionTime);
			optionContainer.transform.GetChild (2).transform.localPosition = Vector3.SmoothDamp (optionContainer.transform.GetChild (2).transform.localPosition, new Vector3 (0, optionMenuPos_2, 0), ref optionMenuVelocity_2, optionMenuTransitionTime);
			optionContainer.transform.GetChild (3).transform.localPosition = Vector3.SmoothDamp (optionContainer.transform.GetChild (3).transform.localPosition, new Vector3 (0, optionMenuPos_3, 0), ref optionMenuVelocity_3, optionMenuTransitionTime);
			optionContainer.transform.GetChild (4).transform.localPosition = Vector3.SmoothDamp (optionContainer.transform.GetChild (4).transform.localPosition, new Vector3 (0, optionMenuPos_4, 0), ref optionMenuVelocity_4, optionMenuTransitionTime);
			optionContainer.transform.GetChild (5).transform.localPosition = Vector3.SmoothDamp (optionContainer.transform.GetChild (5).transform.localPosition, new Vector3 (0, optionMenuPos_5, 0), ref optionMenuVelocity_5, optionMenuTransitionTime);

			// When logged in, the connect button is hidden and the play button centres at x 0;
			// otherwise the play button sits at x -136 beside it.
			if (Facebook.Unity.FB.IsLoggedIn) {
				fbConnect.SetActive (false);
				playBtn.transform.localPosition = new Vector3 (0, -266, 0);
			} else {
				fbConnect.SetActive (true);
				playBtn.transform.localPosition = new Vector3 (-136, -266, 0);
			}
		}else{
		    // Outside level 1 only the Facebook panel is eased, toward fbPanelPos.
		    fbPanel.transform.localPosition = Vector3.SmoothDamp (fbPanel.transform.localPosition, fbPanelPos, ref fbPanelVelocity, 0.1f);
		}

		//EnvChange
		if (Application.loadedLevel == 1) {
			// A release over an item whose parent is named "Scroll View" starts a delayed
			// environment check.
			if (Input.GetMouseButtonUp (0)) {
				if (UICamera.lastHit.collider != null){
					if (UICamera.lastHit.collider.gameObject.transform.parent.name.Equals ("Scroll View")) {
						StartCoroutine ("EnvChange");
					}
				}
			}

			// Step index = truncate((value + 0.1) × (steps − 1)); with 5 steps and value 0.45 that
			// is 0.55 × 4 = 2.2, so step 2. This can start an EnvChange on every frame while the
			// steps differ, but each one re-checks and only the first mismatch still present
			// updates savedScrollValue.
			if ((int)((uiScrollBar.value + 0.1f) * (uiScrollBar.numberOfSteps - 1)) != savedScrollValue) {
				StartCoroutine ("EnvChange");
			}
		}

		if (helpBgAlpha < 0.6f) {
			helpBgAlpha += Time.deltaTime / 3.0f;
		}
		
	}
	
	
	/// <summary>
	/// Sets every option target to 0, the same end state as HideOptionMenu but without deactivating
	/// the buttons.
	/// </summary>
	void CloseOptionMenu5 (){
		optionMenuPos_1 = 0;
		optionMenuPos_2 = 0;
		optionMenuPos_3 = 0;
		optionMenuPos_4 = 0;
		optionMenuPos_5 = 0;
		optionMenuPos_6 = 0;
		optionMenuPos_7 = 0;
		optionMenuPos_8 = 0;
		
	}
	
	/// <summary>
	/// Waits 0.5 s so the scroll can settle, then applies the environment only if the step still
	/// differs from the saved one.
	/// </summary>
	IEnumerator EnvChange(){
		yield return new WaitForSeconds (0.5f);
		if ((int)((uiScrollBar.value + 0.1f) * (uiScrollBar.numberOfSteps - 1)) != savedScrollValue) {
			savedScrollValue = (int)((uiScrollBar.value + 0.1f) * (uiScrollBar.numberOfSteps - 1));
			print ("Scrollchange");
			em.EnvironmentChange (savedScrollValue);
		}
	}

	/// <summary>
	/// Waits zero seconds and does nothing else.
	/// </summary>
	IEnumerator ButtonTap(){
		yield return new WaitForSeconds (0);

	}

	/// <summary>
	/// Saves and reports a new best score before the reveal. The leaderboard report happens only
	/// when the user is signed in, and its callback ignores the result.
	/// </summary>
	IEnumerator GameOverIE(){

		scoreUIL.gameObject.SetActive (false);
		if(maxScore < score){
			maxScore = score;
			PlayerPrefs.SetInt ("maxScore", maxScore);
			if (Social.Active.localUser.authenticated) {
				Social.ReportScore (maxScore, "YOUR_LEADERBOARD_ID", delegate(bool success) {
					return;
				});
			}
		}
		game_over.SetActive (true);
		yield return new WaitForSeconds(0.8f);

		yourScoreData.GetComponent<UILabel>().text = score + "";
		yourScore.SetActive(true);
		yourScoreData.SetActive(true);

		yield return new WaitForSeconds(0.8f);
		maxScoreOb.GetComponent<UILabel>().text = "Max Score: " + maxScore;
		maxScoreOb.SetActive(true);

		// The share buttons appear only in level 2 when logged in, but the panel rises to -130 in
		// every case.
		if (Application.loadedLevel == 2 && Facebook.Unity.FB.IsLoggedIn) {
			fbPanel.transform.GetChild (0).gameObject.SetActive (true);
			fbPanel.transform.GetChild (1).gameObject.SetActive (true);
			fbPanel.transform.GetChild (2).gameObject.SetActive (true);
		}
		fbPanelPos = new Vector3 (0, -130, 0);
	}
	
	/// <summary>
	/// Tutorial sequence: collapse the options, lift the menu to y 800, hide every help child, then
	/// reveal them in timed steps. Twice it waits for the player to touch the "hand" object and
	/// release, before it fades out and restores the menu.
	/// </summary>
	IEnumerator HelpIE(){
		_optionTap = false;
		StartCoroutine ("HideOptionMenu") ;
		help_popup.SetActive (true);
		menuPos = new Vector3 (0, 800, 0);
		exit.SetActive (false);

		for (int g = 0; g < help_popup.transform.childCount; g++) {
			help_popup.transform.GetChild (g).gameObject.SetActive (false);
		}
		yield return new WaitForSeconds (0.3f);

		help_popup.SetActive (true);
		StartCoroutine (FadeIn (help_0));
		help_popup.transform.GetChild (0).gameObject.SetActive (true);


		yield return new WaitForSeconds (1);
		help_popup.transform.GetChild (1).gameObject.SetActive (true);
		StartCoroutine (FadeIn (help_1));

		yield return new WaitForSeconds (1f);

		// The player must first hit the collider named "hand", then release the button, before the
		// tutorial continues.
		yield return StartCoroutine (WaitForHand ());
		yield return StartCoroutine (WaitForClick ());
 
		help_popup.transform.GetChild (2).gameObject.SetActive (true);
		StartCoroutine (FadeIn (help_2));

		yield return new WaitForSeconds (1);
		help_popup.transform.GetChild (3).gameObject.SetActive (true);
		StartCoroutine (FadeIn (help_3));
		yield return new WaitForSeconds (1);
		help_popup.transform.GetChild (4).gameObject.SetActive (true);
		StartCoroutine (FadeIn (help_4));
		yield return new WaitForSeconds (1f);

		yield return StartCoroutine (WaitForHand ());
		yield return StartCoroutine (WaitForClick ());
 
		help_popup.transform.GetChild (5).gameObject.SetActive (true);
		StartCoroutine (FadeIn (help_4));
		yield return new WaitForSeconds (1f);
		help_popup.transform.GetChild (6).gameObject.SetActive (true);
		yield return new WaitForSeconds (0.4f);
		help_popup.transform.GetChild (7).gameObject.SetActive (true);
		yield return new WaitForSeconds (0.4f);
		help_popup.transform.GetChild (8).gameObject.SetActive (true);
		yield return new WaitForSeconds (0.4f);
		help_popup.transform.GetChild (9).gameObject.SetActive (true);
		yield return new WaitForSeconds (0.4f);
		help_popup.transform.GetChild (10).gameObject.SetActive (true);
		yield return new WaitForSeconds (0.4f);
		StartCoroutine (FadeOut (help_1));



		// Hides every step, then shows only children 10 and 0 again so they can fade out last.
		for (int g = 0; g < help_popup.transform.childCount; g++) {
			help_popup.transform.GetChild (g).gameObject.SetActive (false);
		}

		help_popup.transform.GetChild (10).gameObject.SetActive (true);
		help_popup.transform.GetChild (0).gameObject.SetActive (true);

		yield return new WaitForSeconds (1);

		StartCoroutine (FadeOut (help_10));

		yield return new WaitForSeconds (1);
		StartCoroutine (FadeOut (help_0));

		yield return new WaitForSeconds (0.3f);

		menuPos = new Vector3 (0, 0, 0);

		help_popup.SetActive (false);
		menu.SetActive (true);
		exit.SetActive (true);
		// _optionTap is false at this point, so OptionsTap flips it to true and the option menu
		// opens.
		optionTapCount = 1;
		OptionsTap ();
	}

	/// <summary>
	/// Polls once per frame until a left-button or touch release occurs.
	/// </summary>
	IEnumerator WaitForClick ()
	{
		while (!Input.GetMouseButtonUp (0)) {
			yield return null;
		}
	}

	IEnumerator WaitForHand(){
		// Checks the last UI hit once per frame and ends when its collider is named "hand",
		// logging whatever else was hit meanwhile.
		while  (UICamera.lastHit.collider == null || UICamera.lastHit.collider.name != "hand") {
			hit = UICamera.lastHit;
			if (hit.collider != null)
				print(hit.collider.name);
			yield return null;
		}
	}

	/// <summary>
	/// Fans the buttons out in 90-unit steps every 0.05 s, so button n ends at y −90n: button 1 at
	/// −90 and button 5 at −450. Buttons are activated after the first step, so they appear already
	/// moving.
	/// </summary>
	IEnumerator ShowOptionMenu(){
		StopCoroutine ("HideOptionMenu");
		yield return new WaitForSeconds (0);
		optionMenuPos_1 = -90;
		optionMenuPos_2 = -90;
		optionMenuPos_3 = -90;
		optionMenuPos_4 = -90;
		optionMenuPos_5 = -90;
		optionMenuPos_6 = -90;
		optionMenuPos_7 = -90;
		optionMenuPos_8 = -90;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		optionContainer.transform.GetChild (1).gameObject.SetActive (true);
		optionContainer.transform.GetChild (2).gameObject.SetActive (true);
		optionContainer.transform.GetChild (3).gameObject.SetActive (true);
		optionContainer.transform.GetChild (4).gameObject.SetActive (true);
		optionContainer.transform.GetChild (5).gameObject.SetActive (true);
		optionMenuPos_2 = -180;
		optionMenuPos_3 = -180;
		optionMenuPos_4 = -180;
		optionMenuPos_5 = -180;
		optionMenuPos_6 = -180;
		optionMenuPos_7 = -180;
		optionMenuPos_8 = -180;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		
		optionMenuPos_3 = -270;
		optionMenuPos_4 = -270;
		optionMenuPos_5 = -270;
		optionMenuPos_6 = -270;
		optionMenuPos_7 = -270;
		optionMenuPos_8 = -270;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		
		optionMenuPos_4 = -360;
		optionMenuPos_5 = -360;
		optionMenuPos_6 = -360;
		optionMenuPos_7 = -360;
		optionMenuPos_8 = -360;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		
		
		optionMenuPos_5 = -450;
		optionMenuPos_6 = -450;
		optionMenuPos_7 = -450;
		optionMenuPos_8 = -450;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		
		optionMenuPos_6 = -420;
		optionMenuPos_7 = -420;
		optionMenuPos_8 = -420;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		optionMenuPos_7 = -490;
		optionMenuPos_8 = -490;
		yield return new WaitForSeconds (optionMenuWaitTime);
		optionMenuPos_8 = -560;
	}
	
	/// <summary>
	/// Steps the targets back up in the reverse order until all reach 0. It waits two more steps so
	/// the buttons can finish easing, then deactivates them.
	/// </summary>
	IEnumerator HideOptionMenu(){
		StopCoroutine("ShowOptionMenu");
		yield return new WaitForSeconds (0);
		
		optionMenuPos_8 = -560;
		yield return new WaitForSeconds (optionMenuWaitTime);
		
		optionMenuPos_7 = -490;
		optionMenuPos_8 = -490;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		
		optionMenuPos_6 = -420;
		optionMenuPos_7 = -420;
		optionMenuPos_8 = -420;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		
		optionMenuPos_5 = -450;
		optionMenuPos_6 = -450;
		optionMenuPos_7 = -450;
		optionMenuPos_8 = -450;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		
		optionMenuPos_4 = -360;
		optionMenuPos_5 = -360;
		optionMenuPos_6 = -360;
		optionMenuPos_7 = -360;
		optionMenuPos_8 = -360;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		
		optionMenuPos_3 = -270;
		optionMenuPos_4 = -270;
		optionMenuPos_5 = -270;
		optionMenuPos_6 = -270;
		optionMenuPos_7 = -270;
		optionMenuPos_8 = -270;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		
		optionMenuPos_2 = -180;
		optionMenuPos_3 = -180;
		optionMenuPos_4 = -180;
		optionMenuPos_5 = -180;
		optionMenuPos_6 = -180;
		   
		optionMenuPos_7 = -180;
		optionMenuPos_7 = -180;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		
		optionMenuPos_1 = -90;
		optionMenuPos_2 = -90;
		optionMenuPos_3 = -90;
		optionMenuPos_4 = -90;
		optionMenuPos_5 = -90;
		optionMenuPos_6 = -90;
		optionMenuPos_7 = -90;
		optionMenuPos_8 = -90;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		
		optionMenuPos_1 = 0;
		optionMenuPos_2 = 0;
		optionMenuPos_3 = 0;
		optionMenuPos_4 = 0;
		optionMenuPos_5 = 0;
		optionMenuPos_6 = 0;
		optionMenuPos_7 = 0;
		optionMenuPos_8 = 0;
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		
		
		yield return new WaitForSeconds (optionMenuWaitTime);
		optionContainer.transform.GetChild (1).gameObject.SetActive (false);
		optionContainer.transform.GetChild (2).gameObject.SetActive (false);
		optionContainer.transform.GetChild (3).gameObject.SetActive (false);
		optionContainer.transform.GetChild (4).gameObject.SetActive (false);
		optionContainer.transform.GetChild (5).gameObject.SetActive (false);
	}

	/// <summary>
	/// The same index selects the skybox material, ambient light and fog colour; an index past any
	/// array's end throws.
	/// </summary>
	void SetEnvironment(int e){
		Debug.Log("method: "+e);
		skyBox = Camera.main.GetComponent<Skybox> ();
		skyBox.material = skyBoxes [e];
		RenderSettings.ambientLight = ambientColors [e];
		RenderSettings.fogColor = fogColors [e];
	}
	
	/// <summary>
	/// Each pass waits about one frame, adds deltaTime × 3 to the alpha and starts a new pass until
	/// the alpha reaches 1, so a fade from 0 takes about a third of a second.
	/// </summary>
	IEnumerator FadeIn(UI2DSprite spt){
		yield return new WaitForSeconds (Time.deltaTime);
		float alph = spt.color.a;
		
		if (alph < 1.0f) {
			alph += Time.deltaTime * 3;
			spt.alpha = alph;
			StartCoroutine(FadeIn(spt)) ;
		}
	}

	/// <summary>
	/// Same scheme as FadeIn but subtracts deltaTime × 5, so a full fade takes about 0.2 s.
	/// </summary>
	IEnumerator FadeOut(UI2DSprite spt){
		yield return new WaitForSeconds (Time.deltaTime);
		float alph = spt.color.a;
		
		if (alph > 0.0f) {
			alph -= Time.deltaTime * 5;
			spt.alpha = alph;
			StartCoroutine(FadeOut(spt)) ;
		}
	}

	#region Facebook Functions
	/// <summary>
	/// OnGUI can run several times per frame; clearing each flag right after its call makes each
	/// request fire once.
	/// </summary>
	public void OnGUI () {
		if (FbScript.fbLogin) {
			Facebook.Unity.FB.LogInWithReadPermissions (new System.Collections.Generic.List<string>(){"public_profile", "email", "user_friends"}, AuthCallBack);
			FbScript.fbLogin = false;
		}
		if (FbScript.fbInvite) {
			Facebook.Unity.FB.Mobile.AppInvite (new System.Uri ("https://fb.me/YOUR_APP_LINK_ID"), new System.Uri("http://www.gamestudio.example/images/Spacejam_512.png"),AppInviteCallback);
			FbScript.fbInvite = false;
		}
		if (FbScript.fbShare) {
			Facebook.Unity.FB.ShareLink (new System.Uri ("https://play.google.com/store/apps/details?id=com.example.spacejam3dorbit"), "Space Jam : 3D Orbit", "Just Tap and smash on it",new System.Uri("http://www.gamestudio.example/images/Spacejam_1200x630.jpg"), AppShareCallback);
			FbScript.fbShare = false;
		}
		if (FbScript.fbLike) {
			Application.OpenURL ("https://www.facebook.com/YOUR_FACEBOOK_PAGE_ID");
			FbScript.fbLike = false;
		}
	}
	
	/// <summary>
	/// The SDK is activated only if initialisation succeeded; a failure is only logged.
	/// </summary>
	void InitCallback() {
		if (Facebook.Unity.FB.IsInitialized) {
			Facebook.Unity.FB.ActivateApp();
		} else {
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}
	
	/// <summary>
	/// Game time stops while the Facebook UI hides the game and resumes when the game is shown
	/// again.
	/// </summary>
	void OnHideUnity(bool isGameShown) {
		if (!isGameShown) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}
	
	/// <summary>
	/// The login, invite and share callbacks only log the error or the current login state; they
	/// change nothing else.
	/// </summary>
	void AuthCallBack(Facebook.Unity.IResult	result) {
		if (result.Error != null) {	Debug.Log(result.Error);
		}else if(Facebook.Unity.FB. IsLoggedIn){ Debug.Log("FB is logged in"); }	else { Debug.Log("FB is not logged in"); }	}

	void AppInviteCallback(Facebook.Unity.IResult	result) {
		if (result.Error != null) {	Debug.Log(result.Error);
		}else if(Facebook.Unity.FB. IsLoggedIn){ Debug.Log("FB is logged in"); }	else { Debug.Log("FB is not logged in"); }	}
	
	void AppShareCallback (Facebook.Unity.IResult	result) {
		if (result.Error != null) { Debug.Log(result.Error);
		} else if(Facebook.Unity.FB. IsLoggedIn){ Debug.Log("FB is logged in"); }else { Debug.Log("FB is not logged in"); }	}
	
	#endregion
}
