/*
 * Moves and animates the runner. FixedUpdate refreshes the grounded flag and the animator's ground
 * and vertical-speed values. Move, which the input script calls, sets horizontal velocity, starts
 * jumps and plays sounds. A roll asked for in the air is held and played on landing. SwitchLevel
 * only records a level, and Move swaps the animator controller once Idle is current. Die freezes
 * motion, flashes white and makes later Move calls return at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformerCharacter2D : MonoBehaviour
{
    [SerializeField]
    private float maxSpeed = 9.7f;

    public AudioClip jumpSound;
    public AudioClip rollSound;

    [SerializeField]
    private LayerMask whatIsGround;

    private Transform groundCheck;

    /// <summary>
    /// This is the radius of the overlap circle at GroundCheck; a collider on a ground layer inside
    /// it counts as standing.
    /// </summary>
    private float groundedRadius = .2f;
    private bool grounded = false;

    private Transform ceilingCheck;

    private float ceilingRadius = .01f;

    private Animator anim;

    private bool cachedRoll;

    private bool died;

    /// <summary>
    /// Zero means nothing is waiting; any other value is applied once and then reset by Move.
    /// </summary>
    private int upgradePending;

    public RuntimeAnimatorController apprentice;
    public RuntimeAnimatorController knight;

    public RuntimeAnimatorController master;
    public RuntimeAnimatorController grandmaster;
    public RuntimeAnimatorController god;

    public RuntimeAnimatorController blue;
    public RuntimeAnimatorController yellow;
    public RuntimeAnimatorController purple;
    public RuntimeAnimatorController brown;
    public RuntimeAnimatorController gray;

    public GameObject whiteflashGM;

    void Awake()
    {
        // Setting up references.
        groundCheck = transform.Find("GroundCheck");
        ceilingCheck = transform.Find("CeilingCheck");
        anim = GetComponent<Animator>();

        died = false;
    }

    IEnumerator Flash(float time, float intervalTime)
    {
        GUITexture whiteflash = whiteflashGM.GetComponent<GUITexture>();
        whiteflash.enabled = true;
        yield return new WaitForSeconds(time);
        whiteflash.enabled = false;
    }

    public void SetMaxSpeed(float speed) {
        maxSpeed = speed;
    }

    void FixedUpdate()
    {
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
        
        anim.SetBool("Ground", grounded);

        // Set the vertical animation
        anim.SetFloat("vSpeed", rigidbody2D.velocity.y);
    }

    public void Die()
    {
        // Move runs before died is set, so it still applies once and zeroes horizontal velocity;
        // the animator values set after it override whatever that call set.
        Move(0f, false, false, false);
        anim.SetBool("Roll", false);
        anim.SetFloat("vSpeed", 0);
        anim.SetBool("Ground", true);
        anim.SetFloat("Speed", 0f);
        anim.SetBool("Dead", true);

        StartCoroutine(Flash(0.05f, 0.05f));

        died = true;
    }

    public void Move(float move, bool crouch, bool jump, bool roll)
    {
        if (died)
        {
            return;
        }
        anim.SetBool("Roll", roll);
        if (roll)
        {
            AudioSource.PlayClipAtPoint(rollSound, Camera.main.transform.position);
        }

        if (roll && !grounded)
        {
            cachedRoll = true;
        }

        // A roll cached in the air plays here on the first grounded step; a roll requested on the
        // ground is never cached.
        if (cachedRoll && grounded)
        {
            anim.SetBool("Roll", true);
            AudioSource.PlayClipAtPoint(rollSound, Camera.main.transform.position);
            cachedRoll = false;
        }

        if (upgradePending != 0)
        {
            // The swap waits until layer 0 is in a state named Idle. The level stays pending while
            // any other state plays, and a later SwitchLevel overwrites it.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                UpgradeLevel(upgradePending);
                upgradePending = 0;
            }
        }

        // The Speed animator parameter is set to the absolute value of the horizontal input.
        if (grounded) {
            anim.SetFloat("Speed", Mathf.Abs(move));

            // Move the character
            GetComponent<Rigidbody2D>().velocity = new Vector2(move * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
        }
        if (!grounded) {
            // Airborne top speed is cut by 0.4. For example, with move 1 and maxSpeed 9.7, the hero
            // does 9.3 in the air; with move 0 he falls straight down.
            GetComponent<Rigidbody2D>().velocity = new Vector2(move * (maxSpeed - 0.4f), GetComponent<Rigidbody2D>().velocity.y);
        }

        // If the player should jump...
        if (grounded && jump)
        {
            // Add a vertical force to the player.
            anim.SetBool("Ground", false);

            AudioSource.PlayClipAtPoint(jumpSound, Camera.main.transform.position);

            // The jump sets vertical speed straight to 15 rather than adding force, so every jump
            // starts the same whatever the prior velocity; horizontal speed uses the reduced
            // airborne figure.
            GetComponent<Rigidbody2D>().velocity = new Vector2(move * (maxSpeed - 0.4f), 15f);  
        }
    }

    private void UpgradeLevel(int level)
    {
        // Levels map to controllers as listed; 1 or any value above 11 matches no case and leaves
        // the controller unchanged.
        switch (level)
        {
            case 2:
                anim.runtimeAnimatorController = apprentice;
                break;
            case 3:
                anim.runtimeAnimatorController = knight;
                break;

            case 4:
                anim.runtimeAnimatorController = yellow;
                break;
            case 5:
                anim.runtimeAnimatorController = purple;
                break;
            case 6:
                anim.runtimeAnimatorController = brown;
                break;
            case 7:
                anim.runtimeAnimatorController = blue;
                break;

            case 8:
                anim.runtimeAnimatorController = master;
                break;
            case 9:
                anim.runtimeAnimatorController = grandmaster;
                break;

            case 10:
                anim.runtimeAnimatorController = gray;
                break;

            case 11:
                anim.runtimeAnimatorController = god;
                break;
        }
    }

    public void SwitchLevel(int level)
    {
        // The level is only recorded here; Move applies it later, on a step when the Idle state is
        // current.
        upgradePending = level;
    }
}
