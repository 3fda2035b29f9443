/*
 * Tracks the player's x two units ahead, at fixed height and depth.
 */
using UnityEngine;

public class CameraRunnerScript : MonoBehaviour
{
	public Transform player;

	void Update ()
	{
		transform.position = new Vector3 (player.position.x + 2, 0, -10);
	}
}
