/*
 * Runs the in-game HUD and the intro sequence: a plane crosses the screen, the falling animation
 * rises, and then spawning, swiping, the parachute button and the timer are switched on. Each
 * frame it mirrors coins and health into the HUD. It also handles pause, restart, return to the
 * menu, a global sound toggle, and sharing text through an Android share intent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class mainUIScript : MonoBehaviour {

    public static mainUIScript instance;

	public GameObject pnl_pause;
	public GameObject fallingAnim;
	public GameObject plane ;
	public GameObject player;
    public GameObject btn_parachute ;
	public bool jump;
	public GameObject timerObj;
	public Text txt_coins ;
	public GameObject soundBtnOn ;
	public GameObject soundBtnoff ;
	public AudioSource soundBtn ;
	public int Coins = 0;
	public Slider playerHealthSlider;
    public int health = 100;


    public GameObject gameOverPanel;
    public Text scoreGameOver;
    public Text coinsGameOver;

    public string textToShare;

    

    void Awake()
    {
        instance = this;

		// menuScript.instance must exist when this runs; on a continue, the coin count resumes
		// from the saved value.
		if(menuScript.instance.throughContinue)
		{
			Coins = PlayerPrefs.GetInt("coinsOnContinue");
		}

    }



	// Use this for initialization
	void Start () {

        iTween.MoveTo(plane, iTween.Hash("x", -7, "time", 3, "easetype", "linear", "oncomplete", string.Empty));
        
        // The first Update overwrites this with the run's Coins value.
        txt_coins.text = DataManager.instance.totalCoins.ToString();

        Fade.instance.fadeOutFunction();


    }
	
	// Update is called once per frame
	void Update () {

        playerHealthSlider.value = health;
        txt_coins.text = Coins.ToString();

        // jump latches so the fall starts only once, on the first frame the plane passes x = 0;
        // the tween follows one second later.
        if (plane.transform.position.x < 0 && !jump)
		{
			fallingAnim.SetActive(true);
			jump = true;
			Invoke("itweenAfterAnim",1f);

		}

    }

	public void onPauseBtn()
	{
		pnl_pause.SetActive(true);
		// A time scale of 0 also halts Invoke timers, so spawning stops while the game is paused.
		Time.timeScale = 0;
		soundBtn.Play();

	}

	public void backToScene()
	{
		pnl_pause.SetActive(false);
		Time.timeScale = 1;
		

	}

	public void restartBtn()
	{
		// Restores the time scale in case a pause left it at 0.
		Time.timeScale = 1;

		AsyncLoad.instance.LoadScene("Level2_main");



	}

	public void menuScene()
	{

		Time.timeScale = 1;

		AsyncLoad.instance.LoadScene("Level1_menu");
		adsController.instance.StopBanner();

	}
    public void soundOnOffClicked(){
    	// The visible button shows the current state. Turning sound off sets the global volume to
    	// 0, and turning it on restores 0.8, not the saved volume.
    	if(soundBtnOn.gameObject.activeInHierarchy){
    		AudioListener.volume = 0;
    		soundBtnOn.gameObject.SetActive(false);
    		soundBtnoff.gameObject.SetActive(true);

    	}
    	
    	else{
    		AudioListener.volume = 0.8f;
    		soundBtnOn.gameObject.SetActive(true);
    		soundBtnoff.gameObject.SetActive(false);

    	}
    	

    }

    void itweenAfterAnim()
    {
        // When the 3-second rise to y = 6 completes, showParachuteBtn is called on this object.
        iTween.MoveTo(fallingAnim, iTween.Hash("y", 6, "time", 3, "easetype", "easeInOutQuad", "oncomplete", "showParachuteBtn", "oncompletetarget", gameObject));
    }
    void showParachuteBtn()
    {
        gameManager.instance.startSpawn = true;
        btn_parachute.SetActive(true);
        timerObj.SetActive(true);
        swipeDetection.instance.startSwipe = true;
    }

    public void ShareButton()
    {
        // Uses Unity's Android Java bridge, so it works only on Android devices; textToShare is
        // sent as the body of a plain-text send intent.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "SUBJECT");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), textToShare);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }

    public void showPausePnl()
    {
        pnl_pause.SetActive(true);
    }
    public void closePausePnl()
    {
        pnl_pause.SetActive(false);
    }

}
