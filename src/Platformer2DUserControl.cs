/*
 * Turns keyboard and one-finger swipe input into jump and roll requests and drives the character
 * forward at full input on each physics step, even before listening starts. Input is read only
 * between startListening and stopListening. Update sets the flags, and FixedUpdate hands them to
 * Move and then clears them. Touching a Pipe marks the runner dead, after which Move is no longer
 * called.
 */
using UnityEngine;

[RequireComponent(typeof (PlatformerCharacter2D))]
public class Platformer2DUserControl : MonoBehaviour
{
    private PlatformerCharacter2D character;
    private bool jump;
    private bool roll;

    public float minSwipeDistY;
    public float minSwipeDistX;

    private Vector2 startPos;

    private bool died;
    private bool started;

    private bool readyForSwipe;

    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.collider.tag == "Pipe")
        {
            character.Die();

            died = true;
        }
    }

    void Awake()
    {
        character = GetComponent<PlatformerCharacter2D>();
        started = false;
    }

    public void startListening()
    {
        started = true;
    }

    public void stopListening()
    {
        started = false;
    }

    void Update()
    {
        if (started)
        {
            // The key is checked while held, not on press, so a roll is requested every frame it
            // stays down.
            if (Input.GetKey(KeyCode.DownArrow))
            {
                roll = true;
            }

            if (Input.GetButtonDown("Jump"))
            {
                jump = true;
            }

            if (Input.touchCount > 0)
            {
                Touch finger = Input.touches[0];
                switch (finger.phase)
                {
                    case TouchPhase.Began:
                        startPos = finger.position;
                        readyForSwipe = true;
                        break;
                    case TouchPhase.Moved:

                        if (!readyForSwipe)
                            break;

                        Vector3 delta = new Vector3(finger.position.x, finger.position.y, 0) - new Vector3(startPos.x, startPos.y, 0);
                        // The full drag length, not just its vertical part, is compared with
                        // minSwipeDistY. For example, with a threshold of 50, a drag of 80 right
                        // and 5 up counts as a jump.
                        if (delta.magnitude > minSwipeDistY)
                        {
                            float dirY = Mathf.Sign(finger.position.y - startPos.y);

                            if (dirY > 0)
                            {
                                jump = true;
                                startPos = finger.position;
                                // Clearing readyForSwipe limits each touch to one gesture until
                                // the finger lifts and touches again.
                                readyForSwipe = false;
                            }
                            else if (dirY < 0)
                            {
                                roll = true;
                                startPos = finger.position;
                                readyForSwipe = false;
                            }
                        }

                        break;
                }
            }
        }
    }

    void FixedUpdate()
    {
        if (!died)
            character.Move(1.0f, false, jump, roll);
        //Reset the jump flag.
        jump = false;
        roll = false;
    }
}
