/*
 * Drives one boss claw through a fixed attack cycle run as chained coroutines. Attack starts
 * Windup, which pulls the arm away from the boss cursor until it is MaxWindupDistance from
 * InitialPos. PlayAttackAnim then lunges toward the cursor with the claw collider on until the arm
 * drops below y 3.5. Recover holds it for StuckOnGroundTime before Withdraw moves it back near
 * InitialPos. The Winding, Attacking and Recovering flags mark the current phase for
 * MonsterController. A minion hit during the lunge gets Die at once, and DeathConfirm only after
 * the stuck wait ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArmController : MonoBehaviour
{
    public MonsterController Mc;
    public Collider2D ClawCollider;

    public Vector3 InitialPos;

    public float MaxWindupDistance;

    public float WindingSpeed;
    public float AttackSpeed;

    public float RecoverySpeed;
    public float StuckOnGroundTime;


    public bool Winding;
    public bool Attacking;
    public bool Recovering;

    private Vector3 _targetPos;
    private bool _removingClaw;

    public Vector3 TargetPos
    {
        get { return _targetPos; }
        set { _targetPos = value; }
    }


    void Start()
    {
        InitialPos = transform.position;
        ClawCollider.enabled = false;
    }


    public IEnumerator Windup()
    {
        // The direction runs from the cursor through the rest point, so the windup moves away from
        // where the strike will land.
        Vector3 direction = InitialPos - Mc.Cursor.position;
        direction.Normalize();
        Winding = true;
        while (Vector3.Distance(transform.position,InitialPos) < MaxWindupDistance)
        {
            transform.position += direction * Time.deltaTime * WindingSpeed;
            yield return new WaitForEndOfFrame();
        }
        Winding = false;
      
        StartCoroutine(PlayAttackAnim());
    }

    public void Attack()
    {
        StartCoroutine(Windup());
    }


    public IEnumerator Recover()
    {
        Recovering = true;

        _removingClaw = true;
        yield return new WaitForSeconds(StuckOnGroundTime);

        _removingClaw = false;
        StartCoroutine(Withdraw());
    }

    IEnumerator Withdraw()
    {
        Vector3 direction = InitialPos - transform.position;
        direction.Normalize();

        // The check uses 2D distance, so Z is ignored, and it stops within 1.1 units, so the arm
        // ends near InitialPos but not exactly on it.
        while (Vector2.Distance(transform.position, InitialPos) > 1.1f)
        {
            transform.position += direction * Time.deltaTime * RecoverySpeed;
            yield return new WaitForEndOfFrame();
        }
        Recovering = false;
    }



    IEnumerator PlayAttackAnim()
    {
        TargetPos = Mc.Cursor.position;
        ClawCollider.enabled = true;

        Attacking = true;

        Vector3 direction = TargetPos - transform.position;
        direction.Normalize();
        Debug.DrawRay(transform.position,direction * 5,Color.red,10f);
        while (transform.position.y >= 3.5f)
        {
            transform.position += direction * AttackSpeed * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        Attacking = false;
        ClawCollider.enabled = false;
        StartCoroutine(Recover());
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        MinionController mcs = coll.gameObject.GetComponent<MinionController>();
        if (mcs == null)
        {
            return;
        }

        mcs.Die();

        StartCoroutine(KillConfirm(mcs));
    }

    IEnumerator KillConfirm(MinionController mc)
    {
        while (_removingClaw)
        {
            yield return new WaitForEndOfFrame();
        }
        mc.DeathConfirm();
    }

    public void ResetArm()
    {
        Winding = false;
        Attacking = false;
        Recovering = false;
        _removingClaw = false;
        transform.position = InitialPos;
    }

}
