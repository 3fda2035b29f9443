/*
 * A trigger zone that kills the player and ends the game on contact, and deactivates any other
 * object entering it, or that object's parent when it has one.
 */
using UnityEngine;

public class DestroyerScript : MonoBehaviour {

    private GameControllerScript gc;

    void OnTriggerEnter2D(Collider2D other)
    {
        //ground and boxes fall down and die inside
        if (other.gameObject.tag == "Player")
        {
            var player = other.gameObject.GetComponent<PlatformerCharacter2D>();
            player.Die();
            player.transform.rigidbody2D.isKinematic = true;

            gc.GameOver();
        }
        else
            if (other.gameObject.transform.parent)
                other.gameObject.transform.parent.gameObject.SetActive(false);
            else
                other.gameObject.SetActive(false);
    }	

    void Start () {
        // Start fails unless the scene holds an object tagged GC.
        gc = GameObject.FindWithTag("GC").GetComponent<GameControllerScript>();
    }
}
