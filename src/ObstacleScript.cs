using UnityEngine;

/// <summary>
/// Obstacle script. It just notifies "GAME OVER" on collision
/// </summary>
public class ObstacleScript : MonoBehaviour
{
	/// <summary>
	/// A hook to the master game controller
	/// </summary>
	private GameControllerScript gc;
	/// <summary>
	/// The audioclip played when the player hits world objects (arrow/floor).
	/// </summary>
	public AudioClip collisionSound;
	#region MonoBehaviour methods
	/// <summary>
	/// Every contact with a Player-tagged collider plays the sound and calls GameOver. Contacts
	/// with other tags are ignored.
	/// </summary>
	void OnCollisionEnter2D (Collision2D other)
	{
		// Terminate the current game when the we collide with arrow (both HP and wings!)
		if(other.collider.tag=="Player")
		{
			AudioSource.PlayClipAtPoint(collisionSound, Camera.main.transform.position);
			gc.GameOver();
		}
	}
		
	// Called exactly once, at instantiation
	void Awake ()
	{
		// To send messages to game controller: GameOver
		gc = GameObject.FindWithTag("GC").GetComponent<GameControllerScript>();
	}
	#endregion
}
