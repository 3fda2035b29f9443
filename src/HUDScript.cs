using UnityEngine;
using System.Collections;

/// <summary>
/// HUD shows the control buttons and score and other related objects.
/// </summary>
public class HUDScript : MonoBehaviour 
{
	#region SCORE_KEYS
	private const string SCOREKEY = "DONTTOUCHTHIS";	// Legacy playerpref key (integer format)
	private const string SCORESTRINGKEY = "GOAWAY";		// New key (encrypted string format)
	private const string VERSIONTESTKEY = "RESETHISCORE";	// To test version compatibility
	#endregion
	
	#region Public Properties
	/// <summary>
	/// The gameovertext_fancy sprite, meant to be animated.
	/// </summary>
	public GUITexture gameovertext;
	/// <summary>
	/// A GUIText block that holds current point.
	/// </summary>
	public GUIText finalscore;
	/// <summary>
	/// A sprite that shows "NEW HISCORE" animation.
	/// </summary>
	public GUITexture newbestText;
	/// <summary>
	/// The audioclip played when a new record is set
	/// </summary>
	public AudioClip newbestSound;
	#endregion
	
	#region Private Properties
	private bool showscore;
	/// <summary>
	/// Determines whether this game is ended.
	/// </summary>
	private bool gameEnded;
	/// <summary>
	/// Number of passed columns.
	/// </summary>
	private int playerScore;
	/// <summary>
	/// Holds the previous top score read at the beginning of the game.
	/// </summary>
	private int prevHiScore;
	/// <summary>
	/// Almost identical GUIText for score text shadow.
	/// </summary>
	private GUIText finalscorebg;
	/// <summary>
	/// A GUIText block that holds leaderboard top score.
	/// </summary>
	public GUIText hiscoretext;
	
	/// <summary>
	/// Encrypting PlayerPref wrapper used to store the hiscore as a string.
	/// </summary>
	private PlayerPrefManager customPlayerPref;
	/// <summary>
	/// Flag to upgrade legacy playerpref to the new set.
	/// </summary>
	private bool isOldBuild;
	#endregion
	#region MonoBehaviour
	/// <summary>
	/// Awake runs before Start, so the encrypted-pref hook and the isOldBuild flag are both ready
	/// when Start calls ReadHiScore.
	/// </summary>
	void Awake ()
	{
		// Hook PreferencesManager
		customPlayerPref = Camera.main.GetComponent<PlayerPrefManager>();
		// When window size becomes square-like, HUD objects may hurt the layout if they are too wide. So just resize them accordingly.
		InitializeTextSize();
		
		// Testing version compatibility
		if(PlayerPrefs.GetInt(VERSIONTESTKEY)!=1)
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install also takes this
			// path and migrates a legacy score of 0.
			isOldBuild=true;
		}
	}

	/// <summary>
	/// Font size is a per-mille of the smaller screen side. Aspect 0.6 to 0.7 keeps the 80/120
	/// defaults, and below 0.6 the values do not change.
	/// </summary>
	void InitializeTextSize ()
	{
		int hiTextSizeMin=80;
		int fScoreSizeMin=120;
		float ratio=Camera.main.aspect;
		if(ratio>0.7f)
		{
			hiTextSizeMin=90;
			fScoreSizeMin=130;
		}
		else if(ratio<0.6f)
		{
			hiTextSizeMin=80;
		}
		// The integer division truncates before FloorToInt. For a 1080x1920 screen at aspect
		// 0.5625: min(1080*80/1000, 1920*80/1000) = min(86, 153) = 86.
		hiscoretext.fontSize = Mathf.Min(Mathf.FloorToInt(Screen.width*hiTextSizeMin/1000), Mathf.FloorToInt(Screen.height*hiTextSizeMin/1000));
  		finalscore.fontSize = Mathf.Min(Mathf.FloorToInt(Screen.width*fScoreSizeMin/1000), Mathf.FloorToInt(Screen.height*fScoreSizeMin/1000));
	}
	
	// Use this for initialization
	void Start ()
	{
		// Score should be reset for each gameplay...
		playerScore = 0;
		gameEnded = false;
		
		// Game over won't have effect, for now so I put that offscreen
		gameovertext.transform.position = new Vector3(0.5f, 1.2f, 0);
		
		// Score GUI will show up later
		finalscore.transform.position = new Vector3(0.5f, -0.4f, 1.0f);
		// Anchor, colour and enabled state are set before the Instantiate below, so the shadow
		// clone inherits them.
		finalscore.transform.guiText.anchor = TextAnchor.MiddleCenter;
		finalscore.text = string.Empty;
		finalscore.color = Color.white;
		finalscore.enabled = true;
		
		// Instantiate score's aesthetic BG. This achieves nice "drop-shadow" effect.
		finalscorebg = (GUIText)Instantiate(finalscore, new Vector3(finalscore.transform.position.x + 0.01f, finalscore.transform.position.y - 0.005f, finalscore.transform.position.z), Quaternion.identity);
		// The colour is changed on the clone only, so the original stays white and the black copy
		// reads as its drop shadow.
		finalscorebg.color = Color.black;
		finalscorebg.text = "YOUR SCORE:";
		
		// "NEW BEST" sprite stays hidden until the player hits a record.
		newbestText.transform.position = new Vector3(0.75f, 0.37f, 1);
		newbestText.enabled = false;
		
		// Show leaderboard score
		prevHiScore = ReadHiScore();
		// prevHiScore stays fixed for the whole game. IncreaseScore and End both compare against
		// it, not against the live label.
		ShowHiscore (prevHiScore);
	}

	/// <summary>
	/// The rank changes every 10 points and "more" is the next threshold minus score. For example,
	/// 57 gives WARRIOR (3 more), and 100 or above gives GOD with no count.
	/// </summary>
	public void ShowHiscore (int score)
	{
		hiscoretext.text = "HISCORE: "+score;
		// The tiers are tested from highest to lowest. Reordering them would let a lower tier
		// match first.
		if(score>=100)
		{
			hiscoretext.text+="\nGOD";
		}
		else if(score>=90)
		{
			hiscoretext.text+="\nLEGEND";
			hiscoretext.text+="\n("+(100-score)+" more)";
		}
		else if(score>=80)
		{
			hiscoretext.text+="\nHERO";
			hiscoretext.text+="\n("+(90-score)+" more)";
		}
		else if(score>=70)
		{
			hiscoretext.text+="\nGRANDMASTER";
			hiscoretext.text+="\n("+(80-score)+" more)";
		}
		else if(score>=60)
		{
			hiscoretext.text+="\nMASTER";
			hiscoretext.text+="\n("+(70-score)+" more)";
		}
		else if(score>=50)
		{
			hiscoretext.text+="\nWARRIOR";
			hiscoretext.text+="\n("+(60-score)+" more)";
		}
		else if(score>=40)
		{
			hiscoretext.text+="\nPALADIN";
			hiscoretext.text+="\n("+(50-score)+" more)";
		}
		else if(score>=30)
		{
			hiscoretext.text+="\nKNIGHT";
			hiscoretext.text+="\n("+(40-score)+" more)";
		}
		else if(score>=20)
		{
			hiscoretext.text+="\nJOURNEYMAN";
			hiscoretext.text+="\n("+(30-score)+" more)";
		}
		else if(score>=10)
		{
			hiscoretext.text+="\nAPPRENTICE";
			hiscoretext.text+="\n("+(20-score)+" more)";
		}
		else
		{
			hiscoretext.text+="\nNOOB";
			hiscoretext.text+="\n("+(10-score)+" more)";
		}
	}
	#endregion
	#region MonoBehaviour methods
	// Update is called once per frame
	void Update ()
	{
		// The panel falls at 0.5 units/s from 1.2 until it is at or below 0.7 (about 1 s). The
		// score rises at 0.4 units/s from -0.4 until it reaches 0.3 (about 1.75 s). Each can
		// overshoot by one frame's step.
		if(gameEnded)
		{
			// Game over: drop game over panel
			if(gameovertext.transform.position.y>0.7)
			{
				gameovertext.transform.position+=Vector3.down*0.5f*Time.deltaTime;
			}
			
			// Game over: raise the score text and its shadow
			if(finalscore.transform.position.y<0.3f)
			{
				finalscore.transform.position+=Vector3.up*0.4f*Time.deltaTime;
				// The shadow moves by the same delta, so its offset from the score stays constant.
				finalscorebg.transform.position+=Vector3.up*0.4f*Time.deltaTime;
			}
		}
	}
	#endregion
	#region Private Methods
	/// <summary>
	/// Show "NEW HISCORE!" text after the given delay
	/// </summary>
	/// <returns>The new best.</returns>
	/// <param name="seconds">Seconds.</param>
	private IEnumerator ShowNewBest(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		AudioSource.PlayClipAtPoint(newbestSound, Camera.main.transform.position);
		newbestText.enabled = true;
	}
	#endregion
	#region Public Methods
	/// <summary>
	/// Increases the score according to the column/pipe box the bird passed.
	/// </summary>
	/// <returns>The score.</returns>
	/// <param name="amount">Amount.</param>
	public int IncreaseScore (int amount)
	{
		// The label follows the live score only once it passes prevHiScore. Storage is written
		// only in End.
		playerScore+=amount;
		if(playerScore>prevHiScore)
			ShowHiscore(playerScore);
		return playerScore;
	}
	
	/// <summary>
	/// Gets the current score in play. Basically a wrapper for playerScore property.
	/// </summary>
	/// <returns>The score.</returns>
	public int GetScore ()
	{
		return playerScore;
	}
	
	/// <summary>
	/// Writes the PlayerPref for hiscore (leaderboard).
	/// </summary>
	private void WriteHiScore(int score)
	{
		// Earlier build used to save PlayerPref as integer; now it is an encrypted string
		customPlayerPref.SetString(SCORESTRINGKEY, string.Empty+score);
	}
	
	/// <summary>
	/// Reads the hiscore (leaderboard) from PlayerPref. Performs a legacy check for the new platform.
	/// </summary>
	/// <returns>The hi score.</returns>
	private int ReadHiScore()
	{
		int prev=0;
		if(isOldBuild)
		{
			// Retrieve the score from legacy playerpref
			prev = PlayerPrefs.GetInt(SCOREKEY);
			
			// Stash the score in the new playerpref. We're never going to touch the old playerpref anyway
			PlayerPrefs.SetInt(VERSIONTESTKEY,1);
			// The legacy value is copied into the encrypted key before the old integer key is
			// deleted.
			customPlayerPref.SetString(SCORESTRINGKEY, string.Empty+prev);
			PlayerPrefs.DeleteKey(SCOREKEY);
		}
		else
		{
			// Prior leaderboard score exists, so we try to read it from new playerpref
			if(!int.TryParse(customPlayerPref.GetString(SCORESTRINGKEY), out prev))
			{
				// If you encounter failure (no high score ever) it simply means 0
				prev=0;
			}
		}
		return prev;
	}
	
	
	/// <summary>
	/// Gets the high score. Obviously a wrapper here too.
	/// </summary>
	/// <returns>The high score.</returns>
	public int GetHiScore ()
	{
		return prevHiScore;
	}
	
	/// <summary>
	/// Ends the game so that the "GAME OVER!" notifiations can fly across the canvas.
	/// </summary>
	public void End ()
	{
		// Both texts are set together so the shadow always matches the score.
		finalscore.text = "YOUR SCORE: "+playerScore;
		finalscorebg.text = "YOUR SCORE: "+playerScore;
		
		// If the player has beaten the previous record, write PlayerPref and show NEW TOP SCORE!
		if(playerScore>prevHiScore)
		{
			// The record is written only when strictly greater, so tying the high score writes
			// nothing and plays no sound.
			WriteHiScore(playerScore);
			// The 2 s delay lets the NEW BEST sprite and sound appear after most of the slide-in
			// animation.
			StartCoroutine(ShowNewBest(2.0f));
		}
		// This is set last, so the Update animations start on the next frame.
		gameEnded = true;
	}
	#endregion
}
