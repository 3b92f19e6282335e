/*
 * Turns the boss player's input into head bites, arm attacks and cursor movement. Each frame,
 * Update aims every idle arm at the cursor and resets any arm more than 15 units out on either
 * axis. The shoulder buttons and triggers map to arms 2, 1, 0 and 3. Pressing or releasing one
 * tries an attack, which starts only when that arm is in no phase.
 */
using UnityEngine;

public class MonsterController : BaseController
{
    private static MonsterController _instance;
    public Transform Head;
    public Transform Cursor;
    public float CursorSpeed;

    private Vector2 _cursor;

    public ArmController[] Arms;

    private int _armCount;

    void Start()
    {
        _armCount = Arms.Length;
        _instance = this;
    }

    public static MonsterController Instance
    {
        get { return _instance; }
    }

    void Update()
    {
        for (int i = 0; i < _armCount; i++)
        {
            if (Mathf.Abs(Arms[i].transform.position.x) > 15 || Mathf.Abs(Arms[i].transform.position.y) > 15)
            {
                Arms[i].ResetArm();
            }

            if (!Arms[i].Attacking && !Arms[i].Recovering)
            {
                Vector3 toCursor = Cursor.position - Arms[i].transform.position;
                Debug.DrawRay(Arms[i].transform.position, toCursor);
                // FromToRotation turns the arm's local down axis toward the cursor, so the claw
                // points at it.
                Arms[i].transform.rotation = Quaternion.FromToRotation(-Vector3.up, toCursor);
            }
        }

    }

    public override void PressedA()
    {
        Head.GetComponent<BossHead>().pressedA = true;
    }

    public override void UnpressedA()
    {
        Head.GetComponent<BossHead>().pressedA = false;
    }

    public override void PressedX()
    {
        
    }

    public override void PressedRB()
    {
        ArmAttackByIndex(2);
    }

    public override void PressedLB()
    {
        ArmAttackByIndex(1);
    }

    public override void PressedLT()
    {
        ArmAttackByIndex(0);
    }

    public override void PressedRT()
    {
        ArmAttackByIndex(3);
    }

    public override void UnpressedRB()
    {
        ArmAttackByIndex(2);
    }

    public override void UnpressedLB()
    {
        ArmAttackByIndex(1);
    }

    public override void UnpressedLT()
    {
        ArmAttackByIndex(0);
    }

    public override void UnpressedRT()
    {
        ArmAttackByIndex(3);
    }

    void ArmAttackByIndex(int i)
    {
        if (!Arms[i].Winding && !Arms[i].Attacking && !Arms[i].Recovering)
        {
            Arms[i].Attack();
        }
    }

    public override void GetCursor(Vector2 v)
    {
        if (v == Vector2.zero)
        {
            return;
        }

        // The cursor only slides along the fixed line y -4.54, clamped to x between -8 and 8.
        // Example: at x 7.9 with stick 1 and CursorSpeed 0.5 it stops at 8.
        Vector2 target = new Vector2(Mathf.Clamp(Cursor.position.x + v.x * CursorSpeed,-8,8),-4.54f);
        Cursor.position = target;
    }

    public override void PressedPause()
    {
        
    }


}
