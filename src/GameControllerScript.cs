using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;

public class GameControllerScript : MonoBehaviour {
	public const int NOTSTARTED = 0;
	public const int STARTED = 1;
	public const int GAMEOVER = 2;

	public const string level1 = "NOOB";
	public const string level2 = "APPRENTICE";
	public const string level3 = "JOURNEYMAN";
	public const string level4 = "KNIGHT";
	public const string level5 = "PALADIN";
	public const string level6 = "WARRIOR";
	public const string level7 = "MASTER";
	public const string level8 = "GRANDMASTER";
	public const string level9 = "HERO";
	public const string level10 = "LEGEND";
	public const string level11 = "GOD";

	private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";

	private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
	private const string TWITTER_URL = "http://twitter.com/share";
	private const string iOSURL = "http://itunes.apple.com/app/idYOUR_IOS_APP_ID";

	private const string achievementGod = "achievement_god";
	private const string achievementLegend = "achievement_legend";
	private const string achievementHero = "achievement_hero";
	private const string achievementGrandmaster = "achievement_grandmaster";
	private const string achievementMaster = "achievement_master";
	private const string achievementWarrior = "achievement_warrior";
	private const string achievementPaladin = "achievement_paladin";
	private const string achievementKnight = "achievement_knight";
	private const string achievementJourneyman = "achievement_journeyman";
	private const string achievementApprentice = "achievement_apprentice";
	private const string achievementNoob = "achievement_noob";

	private const string leaderboard = "lb_hiscores";

	public GUITexture titleGraphic;
	public GUITexture tapToBegin;
	public GUITexture tapToRestart;
	public GameObject leadershipbtn;
	public GameObject achievementbtn;
	public GameObject ratebtn;
	public GameObject sharebtn_fb;
	public GameObject sharebtn_twitter;
	public GUITexture levelup;

	int currentLevel = 1;

	public GUIText currentScoreText;
	private GUIText currentScoreShadow;

	private int gameState=NOTSTARTED;

	private GroundSpawn groundSpawnerScript;
	private BGScrollerScript bgScrollerScript;
	private Platformer2DUserControl userControl;
	private PlatformerCharacter2D character;
	private HUDScript hud;
	private UserInputScript userInput;
	private GoogleAdsScript googleadsscript;
	private float princessMovedDistance = 0f;
	
	public AudioClip ding;
	public AudioClip point;
	public AudioClip gameoverSound;
	public AudioClip gamestartSound;
	public AudioClip levelupSound;
	
	private AudioSource bgMusic;
	
	private int currentScore;
	private float maxSpeed = 0f;
	
	private float fadeDuration = 240f;
	private float t = 0f;
	
	public GameObject princess;
	public GameObject speechbubble;
	public GameObject player;
	public GameObject background;
	public GameObject bgMusicGM;
	public GameObject instruction_jump;
	public GameObject instruction_roll;

	private static int gamesPlayed = 0;

	void Awake(){
		currentScoreShadow = (GUIText) Instantiate(currentScoreText, new Vector3(currentScoreText.transform.position.x + 0.01f, currentScoreText.transform.position.y - 0.01f, currentScoreText.transform.position.z), Quaternion.identity);

		bgScrollerScript = background.GetComponent<BGScrollerScript>();
		groundSpawnerScript = GameObject.FindGameObjectWithTag("GroundSpawner").GetComponent<GroundSpawn>();
		userControl = player.GetComponent<Platformer2DUserControl>();
		character = player.GetComponent<PlatformerCharacter2D>();
		bgMusic = bgMusicGM.GetComponent<AudioSource>();
		googleadsscript = Camera.main.GetComponent<GoogleAdsScript>();
		Application.targetFrameRate = 60;

		hud = Camera.main.GetComponent<HUDScript>();
		userInput = Camera.main.GetComponent<UserInputScript>();

		InitializeButtons();
		InitializeInstructions();
		InitializeTextSize();
	}

	void InitializeTextSize () {
		int textWidthRatio = 450;

		float cameraAspectRatio = Camera.main.aspect;

		if(cameraAspectRatio > 0.7f) {
			textWidthRatio = 500;
		}else if(cameraAspectRatio < 0.6f){
		}

		currentScoreText.fontSize = Mathf.Min(Mathf.FloorToInt(Screen.width * textWidthRatio/1000), Mathf.FloorToInt(Screen.height * textWidthRatio/1000));
		currentScoreShadow.fontSize = Mathf.Min(Mathf.FloorToInt(Screen.width * textWidthRatio/1000), Mathf.FloorToInt(Screen.height * textWidthRatio/1000));
	}
	
	void Start () {
		gamesPlayed++;
		int highscore = hud.GetHiScore();

		Social.localUser.Authenticate((bool success) => {
		 	if (success) {
				SaveAndSubmitScores(highscore);
			}
		});
			
		levelup.enabled = false;
		tapToBegin.enabled = true;
		tapToRestart.enabled = false;
		currentScoreText.enabled = false;
		currentScoreShadow.enabled = false;
		currentScoreShadow.material.color = Color.black;
		gameState=NOTSTARTED;
		speechbubble.SetActive(false);
		instruction_roll.SetActive(true);
		instruction_jump.SetActive(true);
		sharebtn_fb.SetActive(false);
		sharebtn_twitter.SetActive(false);
	}
	
	public bool ShowAd() {
		return googleadsscript.ShowInterstitial();
	}

	public int GetGamesPlayed() {
		return gamesPlayed;
	}

	void LevelUp(int level){
		if(currentLevel != level) {
			maxSpeed = (level-1)*0.1f;
			character.SetMaxSpeed(9.8f + maxSpeed);
			bgMusic.pitch = 1f + level*0.01f;
			StartCoroutine (ShowSpeechBubble(2f));
			currentLevel = level;
			AudioSource.PlayClipAtPoint(levelupSound, Camera.main.transform.position, 2f);
			levelup.enabled = true;
			character.SwitchLevel(level);
		}
	}

	IEnumerator FadeTo(float aValue, float aTime)
	{
		levelup.enabled = true;
		float alpha = levelup.color.a;
		float t = 0.0f;
		while (t < 1.0f)
		{
			Color newColor = new Color(1, 1, 1, Mathf.Lerp(alpha, aValue, t));
			levelup.color = newColor;
			yield return null;
			t += Time.deltaTime / aTime;
		}
	}
	
	public int GetGameState() {
		return gameState;
	}
	
	void FixedUpdate () {
		if(GetGameState() == STARTED) {
			//If Princess passed an obstacle
			float nextObs = groundSpawnerScript.getLastPos();
			float currentPos = Camera.main.transform.position.x;
			
			if(currentPos - nextObs > 1.8f && nextObs != 0) {
				AudioSource.PlayClipAtPoint(point, Camera.main.transform.position, 1);
				currentScore = hud.IncreaseScore(1);
				groundSpawnerScript.PassObstacle();
				currentScoreText.text = "" + currentScore;
				currentScoreShadow.text = currentScoreText.text;
			}

			if(princessMovedDistance < 300f) {
				princess.transform.position += (Vector3.right*1.0f*Time.deltaTime);
				princessMovedDistance ++;
			}

			if(currentScore % 10 == 0 && currentScore != 0) {
				LevelUp(currentScore/10 + 1);
			}
		} else if(GetGameState() == NOTSTARTED) {
			//Flashing tap to begin
			if( Time.time - (int)Time.time < 0.5) {
				tapToBegin.enabled = true;
			} else {
				tapToBegin.enabled = false;
			}
		}
		
		if(GetGameState() == GAMEOVER) {
			if(princessMovedDistance >= 0f) {
				princess.transform.position += (Vector3.left*1.0f*Time.deltaTime);
				princessMovedDistance --;
			}
			
			//Flashing tap to restart
			if( Time.time - (int)Time.time < 0.5) {
				tapToRestart.enabled = true;
			} else {
				tapToRestart.enabled = false;
			}
		}
	}

	public void StartGame(){
		if(GetGameState() != STARTED) {
			gameState = STARTED;
			instruction_roll.SetActive(false);
			instruction_jump.SetActive(false);
			
			tapToBegin.enabled = false;
			titleGraphic.enabled = false;
			
			ratebtn.SetActive(false);
			
			AudioSource.PlayClipAtPoint(gamestartSound, Camera.main.transform.position, 1f);
			groundSpawnerScript.Begin();
			userControl.startListening();
			currentScoreText.enabled = true;
			currentScoreShadow.enabled = true;
		}
	}

	IEnumerator ShowSpeechBubble(float seconds) {
		speechbubble.SetActive(true);
		yield return new WaitForSeconds(seconds);
		speechbubble.SetActive(false);
	} 


	public void SaveAndSubmitScores (int score) {
		SubmitLeaderboard(score);
		SubmitAchievements(score);
	}

	IEnumerator GameOverPause(float seconds) {
		userInput.StopListening();
        yield return new WaitForSeconds(seconds);
		userInput.StartListening();
		tapToRestart.enabled = true;
	}

	public void GameOver() {
		if(GetGameState() != GAMEOVER) {
			gameState = GAMEOVER;

			AudioSource.PlayClipAtPoint(gameoverSound, Camera.main.transform.position);
			princess.transform.RotateAround (Vector3.up, 180*Mathf.Deg2Rad);
			bgScrollerScript.Stop();
			
			StartCoroutine(GameOverPause(0.3f));

			sharebtn_fb.SetActive(true);
			sharebtn_twitter.SetActive(true);
			currentScoreText.enabled = false;
			currentScoreShadow.enabled = false;
			speechbubble.SetActive(false);
			userControl.stopListening();
			groundSpawnerScript.End();
			hud.End();
			bgMusic.Stop();
		}
	}

	void SubmitLeaderboard(int score) {
		Social.ReportScore(score, leaderboard, (bool success) => {});
	}

	void SubmitAchievements(int score) {
		string achievementid = achievementNoob;			
		if(score >= 100) {
			achievementid = achievementGod;
		} else if(score >= 90) {
			achievementid = achievementLegend;
		} else if(score >= 80) {
			achievementid = achievementHero;
		} else if(score >= 70) {
			achievementid = achievementGrandmaster;
		} else if(score >= 60) {
			achievementid = achievementMaster;
		} else if(score >= 50) {
			achievementid = achievementWarrior;
		} else if(score >= 40) {
			achievementid = achievementPaladin;
		} else if(score >= 30) {
			achievementid = achievementKnight;
		} else if(score >= 20) {
			achievementid = achievementJourneyman;
		} else if(score >= 10) {
			achievementid = achievementApprentice;
		}

		Social.ReportProgress(achievementid, 100f, (bool success) => {});
	}

	void OnGUI () {
		if(levelup.enabled == true)
		{
			levelup.color = Color.Lerp(levelup.color, Color.clear, t); 
			
			if (t<1)
			{
				t += Time.deltaTime / fadeDuration;
			}
			
			if (levelup.color.a <= 0.05f)
			{
				levelup.enabled = false;
				levelup.color = new Color(1,1,1,1);
				t = 0.0f;
				
			}
		}

	}

	void InitializeButtons() {
		float btnWidth = leadershipbtn.transform.renderer.bounds.size.x;
		float btnWidth_share = sharebtn_fb.transform.renderer.bounds.size.x; 
		float mainCameraWorldWidth = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
		leadershipbtn.transform.position = new Vector3(Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, 0f)).x + btnWidth/2f + 0.1f, 4.4f, 0f);
		achievementbtn.transform.position = leadershipbtn.transform.position + new Vector3(btnWidth + btnWidth/10f, 0f, 0f);
		sharebtn_fb.transform.position = new Vector3((mainCameraWorldWidth*2f - btnWidth_share*2f - 0.2f)/2f + btnWidth_share/2f - mainCameraWorldWidth, -3f,-9f);
		sharebtn_twitter.transform.position = sharebtn_fb.transform.position + new Vector3(btnWidth_share + 0.2f,0f,0f);
	}

	void InitializeInstructions() {
		float spacing = 0.4f;
		float instructionJumpWidth = instruction_jump.transform.renderer.bounds.size.x;
		float instructionRollWidth = instruction_roll.transform.renderer.bounds.size.x;
		float mainCameraWorldWidth = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;


		instruction_jump.transform.position = new Vector3((mainCameraWorldWidth*2f - (instructionJumpWidth + instructionRollWidth) - spacing)/2f + instructionJumpWidth/2f - mainCameraWorldWidth, -2.1f,-9f);
		instruction_roll.transform.position = instruction_jump.transform.position + new Vector3(instructionJumpWidth + spacing, 0.05f,0f);
	}

	public void ShareToTwitter() {
		string message = "";
		
		if(currentScore < 10) {
			message = "OMG! This game is ridiculous!";
		} else if(currentScore < 20) {
			message = "I hate this game...";
		} else if(currentScore < 30) {
			message = "Rocking this game, baby.";
		} else if(currentScore < 40) {
			message = "Why you go missing, princess?!";
		} else if(currentScore < 50) {
			message = "Kicking ass and taking names!";
		} else if(currentScore < 60) {
			message = "Woooop!!";
		} else if(currentScore < 70) {
			message = "Whaaaaat!!! NOOOOOO!";
		} else if(currentScore < 80) {
			message = "Almost beat this game!";
		} else if(currentScore < 90) {
			message = "SO CLOSE!";
		} else if(currentScore < 100) {
			message = "I'm a LEGEND!";
		} else {
			message = "I AM GOD!!!";
		}

		message = message + " I scored " + currentScore + " on SaveThePrincess. Get it here:";

		string url = "";
		string tags = "SaveThePrincess,gaming,fun,games,rage";
		#if UNITY_IOS
			url = iOSURL;
		#endif

		Application.OpenURL(TWITTER_URL + "?text=" + WWW.EscapeURL(message) + 
		                    "&url=" + WWW.EscapeURL(url) + "&hashtags="+tags);
	}

	/// <summary>
	/// Facebook sharing message
	/// </summary>
	public void ShareToFacebook() {
		string link = "http://www.facebook.com";
		string name = "Save The Princess";
		string caption = "I just scored " + currentScore + " on Save The Princess!";
		string description = "Android: https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID iOS: http://itunes.apple.com/app/idYOUR_IOS_APP_ID";
		string picture = "http://melbetra.asia/icon.png";
		string redirect = "http://www.facebook.com";

		Application.OpenURL(FACEBOOK_URL + "?app_id=" + FACEBOOK_APP_ID + 
		                    "&link=" + WWW.EscapeURL(link) + 
		                    "&name=" + WWW.EscapeURL(name) + 
		                    "&caption=" + WWW.EscapeURL(caption) + 
		                    "&description=" + WWW.EscapeURL(description) + 
		                    "&picture=" + WWW.EscapeURL(picture) + 
		                    "&redirect_uri=" + WWW.EscapeURL(redirect));
	}


}
