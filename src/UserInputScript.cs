using UnityEngine;

/// <summary>
/// User input script. Listens to user input in both states (waiting for user to start & playing)
/// Note that many functions in this script will take no effect unless in-game.
/// </summary>
public class UserInputScript : MonoBehaviour
{
	/// <summary>
	/// An ad is attempted only when the controller's games-played count is a multiple of six.
	/// </summary>
	private const int adFrequency = 6;	// Interstitial ad shows once every six games
	private GameControllerScript gc;
	/// <summary>
	/// When listening is false, Update returns at once, so even Escape is ignored.
	/// </summary>
	private bool listening=true;		// If turned off, user input won't toggle flapping (used for shop)
	
	/// <summary>
	/// Download URL.
	/// </summary>
	private string downloadURL = "http://itunes.apple.com/app/idYOUR_APP_ID";

	#region MonoBehaviour methods
	// Called at the very beginning, at instantiation
	void Awake ()
	{
		gc = GameObject.FindGameObjectWithTag("GC").GetComponent<GameControllerScript>();
	}
	#endregion
	#region Public methods
	/// <summary>
	/// Stops the listening to user input, which might be disruptive to the shop operation.
	/// </summary>
	public void StopListening ()
	{
		listening=false;
	}
	/// <summary>
	/// Resumes the listening to user input.
	/// </summary>
	public void StartListening ()
	{
		listening=true;
	}

	#endregion
	
	#region MonoBehaviour methods
	// Update is called once per frame
	void Update ()
	{
		if(!listening)
			return;
		
		int gs = gc.GetGameState();
		
		// Quit app on back-button on android platform or escape key on PC
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			Application.Quit();
		}
		
		// Touches are ignored while STARTED. NOTSTARTED starts a game and GAMEOVER leads to an ad
		// or a reload.
		if(gs!=GameControllerScript.STARTED)
		{
			if(Input.touchCount>0)
			{
				for(int i=0; i<Input.touchCount; ++i)
				{
					// Only touches that end this frame count, so a tap acts on release.
					if(Input.GetTouch(i).phase == TouchPhase.Ended)
					{
						GameObject clickedObject = GetClickedGameObject(i);
						if(clickedObject==null)
						{
							// Any touch outside buttons activate the game (if within playable bounds)
							if(gs==GameControllerScript.NOTSTARTED)
							{
								gc.StartGame();
							}
							else if(gs==GameControllerScript.GAMEOVER)
							{
								// Show an interstitial ad every few games
								if(gc.GetGamesPlayed()%adFrequency==0)
								{
									// If failed, it goes back to main menu.
									if(!gc.ShowAd())
									{
										// Level 0 is reloaded only when no ad is shown. After a
										// shown ad, nothing here reloads the level.
										Application.LoadLevel(0);
									}
								}
								else
								{
									Application.LoadLevel(0);
								}
							}
						}
						else
						{
							// Beware of overlapping rules!!
							if(clickedObject.transform.tag=="Leaderboard")
							{
								Social.ShowLeaderboardUI();
							}
							else if(clickedObject.transform.tag=="Achievement")
							{
								Social.ShowAchievementsUI();
							}
							else if(clickedObject.transform.tag=="Rate")
							{
								Application.OpenURL(downloadURL);
							}
							else if(clickedObject.transform.tag=="Facebook")
							{
								gc.ShareToFacebook();
							}
							else if(clickedObject.transform.tag=="Twitter")
							{
								gc.ShareToTwitter();
							}
							else
							{
								// Colliders with none of the tags above behave like a touch on
								// empty space.
								if(gs==GameControllerScript.NOTSTARTED)
								{
									gc.StartGame();
								}
								else if(gs==GameControllerScript.GAMEOVER)
								{
									// Show an interstitial ad every few games
									if(gc.GetGamesPlayed()%adFrequency==0)
									{
										// If failed, it goes back to main menu.
										if(!gc.ShowAd())
										{
											Application.LoadLevel(0);
										}
									}
									else
									{
										Application.LoadLevel(0);
									}
								}
								// This return skips any remaining touches this frame. The
								// empty-space branch has no such return.
								return;
							}
						}
					}
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Returns the game object under the given touch, if any.
	/// </summary>
	/// <returns>The clicked game object.</returns>
	/// <param name="i">The index.</param>
	private GameObject GetClickedGameObject(int i)
	{
		// A zero-direction Raycast only reports a collider that contains the touch's world point.
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position), Vector2.zero);
		if(hit.collider!=null)
		{
			return hit.collider.gameObject;
		}
		return null;
	}

}
