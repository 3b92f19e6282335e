/*
 * Controls one player's minion. The overrides called by PlayerInput only set flags and Run_Axis,
 * and four looping coroutines (Running, Jumper, Dashing, Kicker) poll them and apply physics.
 * Dashing, kicking and being kicked clear the shared ControlActive, which blocks running and new
 * presses, and restore it when they finish. Die sets Dead, whose setter stops every coroutine and
 * schedules Respawn. Respawn clears Dead, which restarts the loops, then moves the minion to
 * RespawnPoint and makes it immune for ImmuneTime.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class MinionController : BaseController
{

    public int ControllerNo;
    private bool _pressed;

    public float Jump_Start_Force = 10f;
    public float Jump_Contunie_Force = 3f;
    public float Jump_Double_Force = 10f;

    public float Run_Max_Speed = 7f;
    public float Run_Force_Multiplier = 100f;
    public bool Friction_Enabled = true;

    public float Dash_Speed = 10f;
    public float Dash_Duration = 0.5f;
    public float Dash_Jam_Duration = 0.2f;
    public float Dash_Cooldown = 1f;
    public float Dash_End_Speed = 5f;
    public float Dash_End_Anim_Offset = 0.2f;

    public float Friction_Multiplier = 0.9f;
    public float Kick_Friction_Multiplier = 0.5f;


    public float Kick_Cooldown = 0.5f;
    public float Fall_Duration = 1f;

    public float ImmuneTime = 1f;
    public float Death_Up_Sec = 1f;
    public float Death_Down_Sec = 1f;

    private Rigidbody2D rb;
    private Animator anim;

    public Transform GroundCircle;
    public float GroundRadius;
    public LayerMask WhatIsGround;

    public bool DoubleJumping;
    public bool Jumping;
    public bool Grounded;

    public float Run_Axis;
    public bool Facing_Right;

    public bool ControlActive = true;

    public bool dashButtonPressing;
    public bool dashing;
    public GameObject fallFX;
    public bool TouchingleftWall;
    public bool TouchingRightWall;
    public Transform WallCheckers;
    public Transform RightWallCheckerUpRight;
    public Transform RightWallCheckerDownLeft;
    public Transform LeftWallCheckerUpRight;
    public Transform LeftWallCheckerDownLeft;
    public bool Kick_Button_Pressesed;
    public bool Kicking;
    public float Kick_Speed;
    public Transform Kick_Foot_Transform;
    public LayerMask Kick_WhatToKick;
    public float Kick_Radius;
    public bool Falling;
    private bool _dead;
    public Vector2 RespawnPoint;
    public float RespawnTime;

    public bool Immune;
    public bool pressedA;

    /// <summary>
    /// Setting true removes control, stops every coroutine on this component (including any dash,
    /// kick or immunity timer in progress) and starts the RespawnTime countdown. Setting false
    /// restores control and restarts the four loops; the old value is not compared, so each false
    /// assignment starts another set.
    /// </summary>
    public bool Dead
    {
        get { return _dead; }
        set
        {
            if (value)
            {
                ControlActive = false;
                StopAllCoroutines();
                StartCoroutine(Respawn(RespawnTime));
            }
            else
            {
                ControlActive = true;
                StartCoroutine(Running());
                StartCoroutine(Jumper());
                StartCoroutine(Dashing());
                StartCoroutine(Kicker());
            }
            _dead = value;
        }
    }

    // Use this for initialization
    private void Awake()
    {

        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        // Jumper, Dashing and Kicker reset their own flags on entry, so when the Dead setter
        // restarts them they also clear any state left by a coroutine that was stopped mid-action.
        StartCoroutine(Running());
        StartCoroutine(Jumper());
        StartCoroutine(Dashing());
        StartCoroutine(Kicker());
        RespawnPoint = new Vector2(0, -3);

    }

    void Update()
    {
        if (_dead)
        {
            return;
        }

        Vector2 newVel = rb.velocity;

        anim.SetFloat("Speed",Mathf.Abs(newVel.x));
        anim.SetFloat("VerticalSpeed",newVel.y);

        // Facing follows the sign of Run_Axis: positive input makes the x scale negative, and
        // WallCheckers takes the matching sign so its child checkers swap sides. Zero input keeps
        // the last facing.
        if (Run_Axis > 0)
        {
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, 1);
            WallCheckers.localScale = new Vector3(-1, 1, 1);
        }
        else if (Run_Axis < 0)
        {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, 1);
            WallCheckers.localScale = new Vector3(1, 1, 1);
        }

    }

    void FixedUpdate()
    {
        if (_dead)
        {
            return;
        }

        Vector2 newVel = rb.velocity;

        // Horizontal speed decays by Friction_Multiplier each physics step, so at 0.9 a speed of
        // 10 becomes 9, then 8.1. Kicker turns this off while it applies its own factor.
        if (Friction_Enabled)
        {
            newVel.x *= Friction_Multiplier;
            rb.velocity = newVel;
        }
    }

    public override void PressedA()
    {
        if (ControlActive)
        {
            pressedA = true;
        }
    }
    public override void UnpressedA()
    {
        // Release is accepted even while control is off, so a held press cannot outlast it.
        pressedA = false;
    }

    public override void PressedX()
    {
        
    }
    public override void PressedRB()
    {
        if (ControlActive)
        {
        dashButtonPressing = true;
        }
    }
    public override void UnpressedRB()
    {
        dashButtonPressing = false;
    }
    public override void PressedB()
    {
        if (ControlActive)
        {
            Kick_Button_Pressesed = true;
        }
    }
    public override void UnpressedB()
    {
        Kick_Button_Pressesed = false;
    }
    public override void PressedLB()
    {
        
    }
    public override void PressedPause()
    {
        
    }
    /// <summary>
    /// The stick has a 0.2 dead zone: x of 0.15 gives Run_Axis 0, and 0.5 gives 0.5. The vertical
    /// component is ignored.
    /// </summary>
    public override void GetCursor(Vector2 v)
    {
        if (Mathf.Abs(v.x) > 0.2f)
        {
            Run_Axis = v.x;
        } else {
            Run_Axis = 0;
        }
    }

    public override void PressedLT()
    {
    }

    public override void PressedRT()
    {
    }

    public override void UnpressedLB()
    {
        base.UnpressedLB();
    }

    public override void UnpressedLT()
    {
        base.UnpressedLT();
    }

    public override void UnpressedRT()
    {
        base.UnpressedRT();
    }




    private IEnumerator Running()        //Moves the character
    {
        while (true)
        {
            if (ControlActive)
            {
                // Force is added only while speed in the input direction is below Run_Max_Speed,
                // so the cap limits acceleration, and a dash can still exceed it. Example:
                // Run_Axis 0.5 with multiplier 100 adds a force of 50 along +x each step while x
                // speed is under 7.
                if ((Run_Axis > 0 && rb.velocity.x < Run_Max_Speed) || (Run_Axis < 0 && rb.velocity.x > -Run_Max_Speed))
                {
                    rb.AddForce(Vector2.right * Run_Axis * Run_Force_Multiplier);
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }

    private IEnumerator Dashing()
    {

        dashing = false;
        dashButtonPressing = false;
        rb.gravityScale = 1;
        while (true)
        {
            // A dash needs a direction: with Run_Axis at 0, the press stays pending until the
            // stick moves or RB is released.
            if (dashButtonPressing && Run_Axis != 0)
            {
                dashButtonPressing = false;
                dashing = true;
                anim.Play("Dash_Spider");
                // Turning control off stops Running and blocks new presses, and zero gravity keeps
                // the dash level. With the defaults the dash runs at full speed for 0.3 s, plays
                // its end animation for 0.2 s, restores gravity, waits 0.2 s more without control,
                // then waits a 1 s cooldown before dashing clears and another dash can start.
                ControlActive = false;
                rb.gravityScale = 0;
                if (Run_Axis > 0)
                {
                    rb.velocity = Vector2.right * Dash_Speed;
                }
                else {
                    rb.velocity = Vector2.right * -Dash_Speed;
                }
                yield return new WaitForSeconds(Dash_Duration - Dash_End_Anim_Offset);
                anim.Play("DashEnd_Spider");
                yield return new WaitForSeconds(Dash_End_Anim_Offset);
                rb.gravityScale = 1;
                yield return new WaitForSeconds(Dash_Jam_Duration); 
                ControlActive = true;
                yield return new WaitForSeconds(Dash_Cooldown);
                dashing = false;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    private IEnumerator Jumper()         //Things gets complicated here
    {
        Grounded = true;
        Jumping = false;
        DoubleJumping = false;
        while (true)
        {


            // After a jump starts, this loop waits for A to be released, so the next fresh press
            // becomes the double jump.
            if (!Jumping && Grounded && pressedA)              // Starts Jump
            {
                Grounded = false;
                anim.SetBool("Grounded",false);
                Jumping = true;
                anim.SetBool("Jumping",true);
                anim.Play("JumpBegin");
                rb.AddForce(Vector2.up * Jump_Start_Force,ForceMode2D.Impulse);
                Debug.Log("Jumped");
                yield return new WaitForSeconds(0.2f);      //Check grounded aktif olduğu için hemen atlayıp geri dönüyordu.
                StartCoroutine(CheckGrounded());            //Zıplama animasyonu tamamlanırken grounded kapansın diye.
                // Blocks this loop until A is up; if A was released during the 0.2 s wait, the
                // loop continues at once.
                yield return new WaitUntil(ReleasedA);
            }

            // Allowed once per jump started from the ground; walking off a ledge leaves Jumping
            // false, so no double jump there. Zeroing vertical speed first makes the impulse act
            // the same whatever the current fall speed is.
            if (Jumping && !Grounded && pressedA && !DoubleJumping)   //Double Jump
            {
                Debug.Log("Double Jumped");
                anim.Play("DoubleJumping");
                DoubleJumping = true;
                rb.velocity = new Vector2(rb.velocity.x, 0);
                rb.AddForce(Vector2.up * Jump_Double_Force, ForceMode2D.Impulse);
            }

            // Outside a jump the ground is checked every frame, so walking off a ledge ends Grounded.
            if (!Jumping)
            {
                Grounded = Physics2D.OverlapCircle(GroundCircle.position, GroundRadius, WhatIsGround);
            }
            yield return new WaitForEndOfFrame();






        }
    }


    private IEnumerator Kicker()
    {
        // Dying mid-kick stops this loop before it ends the kick, so a restart ends it here.
        Kicking = false;
        Friction_Enabled = true;
        anim.SetBool("Kicking",false);
        while (true)
        {
            // A kick needs B held with stick input and lasts while B stays held. Each physics step
            // scales x speed by Kick_Friction_Multiplier (0.5 turns 6 into 3) and calls GetKicked
            // on one overlapping collider, again on every step it stays in range.
            if (Kick_Button_Pressesed && Run_Axis != 0)
            {
                anim.Play("KickLoop");
                anim.SetBool("Kicking",true);
                Kicking = true;
                ControlActive = false;
                Friction_Enabled = false;
                while (Kick_Button_Pressesed && Kicking)
                {
                    Vector2 vel = rb.velocity;
                    vel.x *= Kick_Friction_Multiplier;
                    rb.velocity = vel;
                    Collider2D Target = Physics2D.OverlapCircle(Kick_Foot_Transform.position,Kick_Radius,Kick_WhatToKick);
                    if (Target != null)
                    {
                        Debug.Log("I kicked " + Target.name);
                        Target.GetComponent<MinionController>().GetKicked();
                    }
                    yield return new WaitForFixedUpdate();
                }
                Friction_Enabled = true;
                anim.Play("SpiderMinionIdle");
                ControlActive = true;
                anim.SetBool("Kicking",false);
                Kicking = false;
                yield return new WaitForSeconds(Kick_Cooldown);
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Each call runs its own Fall_Duration timer, so when kicks overlap, control returns when the
    /// earliest timer ends.
    /// </summary>
    public void GetKicked()
    {
        StartCoroutine(GetKickedEnum());
    }
    private IEnumerator GetKickedEnum()
    {
        ControlActive = false;
        anim.Play("Fall");
        rb.velocity = Vector2.zero;
        yield return new WaitForSeconds(Fall_Duration);
        anim.Play("SpiderMinionIdle");
        ControlActive = true;

    }

    /// <summary>
    /// Returns true once A is released.
    /// </summary>
    bool ReleasedA()
    {
        return !pressedA;
    }
    /// <summary>
    /// Started by Jumper 0.2 s after takeoff, it polls the ground circle every frame and ends the
    /// jump state on the first touch.
    /// </summary>
    IEnumerator CheckGrounded()
    {
        while (true)
        {
            Grounded = Physics2D.OverlapCircle(GroundCircle.position, GroundRadius, WhatIsGround);
            if (Grounded)
            {
                Jumping = false;
                DoubleJumping = false;
                Debug.Log("Landed");
                fallFX.GetComponent<Animator>().Play("FallGroundFX");
                anim.SetBool("Grounded",true);
                anim.SetBool("Jumping",false);
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Immune blocks repeat deaths: it is set here and cleared only by MakeImmune after a respawn,
    /// so later Die and DeathConfirm calls return early until ImmuneTime after reappearing.
    /// </summary>
    public void Die()
    {
        if (Immune)
        {
            return;
        }
        anim.Play("Death");
        rb.gravityScale = 1;

        Dead = true;
        Immune = true;
    }

    public void DeathConfirm()
    {
        if (Immune)
        {
            return;
        }
        anim.Play("DeathConfirm");
        StartCoroutine(DeathConfirmEnum());
    }

    /// <summary>
    /// Launches the body upward at 4 for Death_Up_Sec, then sends it down at 10 for Death_Down_Sec,
    /// then stops it.
    /// </summary>
    IEnumerator DeathConfirmEnum()
    {
        rb.velocity = new Vector2(0,4);
        yield return new WaitForSeconds(Death_Up_Sec);
        rb.velocity = new Vector2(0,-10);
        yield return new WaitForSeconds(Death_Down_Sec);
        rb.velocity = Vector2.zero;
    }

    /// <summary>
    /// Clearing Dead restarts the input loops before the move to RespawnPoint and the start of the
    /// immunity window.
    /// </summary>
    public IEnumerator Respawn(float timeToRes)
    {
        yield return new WaitForSeconds(timeToRes);

        Dead = false;
        anim.Play("SpiderMinionIdle");
        transform.position = RespawnPoint;
        StartCoroutine(MakeImmune());
    }


    public IEnumerator MakeImmune()
    {
        Immune = true;

        yield return new WaitForSeconds(ImmuneTime);

        Immune = false;
    }

    /// <summary>
    /// Tints the sprite by PlayerInput.PlayerNo: 1 to 4 each get a fixed color, and any other value
    /// only logs and leaves the color unchanged.
    /// </summary>
    public void ResetColor()
    {
        int colorNo = GetComponent<PlayerInput>().PlayerNo;
        switch (colorNo)
        {
            case 1:
                GetComponent<SpriteRenderer>().color = new Color32(91, 159, 253, 255);
                break;
            case 2:
                GetComponent<SpriteRenderer>().color = new Color32(110, 255, 83, 255);
                break;
            case 3:
                GetComponent<SpriteRenderer>().color = new Color32(255, 77, 77, 255);
                break;
            case 4:
                GetComponent<SpriteRenderer>().color = new Color32(250, 253, 0, 255);
                break;
            default:
                Debug.Log("Wrong Case!!!!");
                break;
        }
    }
}
