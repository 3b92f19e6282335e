/*
 * Runs the boss head's bite from a polling coroutine started in Awake. A press sets pressedA, and
 * Biter consumes it and plays the bite animation. After Bite_Damage_Sec it kills one minion
 * overlapping the mouth circle on whatToBite, then waits Bite_Cooldown before polling again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossHead : BaseController
{

    public Animator anim;
    public LayerMask whatToBite;
    public Transform MouthTrasnform;
    public bool pressedA;
    public bool Biting;

    public bool ControlActive = true;
    public float Bite_Cooldown = 2f;
    public float Bite_Damage_Sec = 0.5f;
    public float Mouth_Width = 0.5f;

    public override void PressedA()
    {
        if (ControlActive)
        {
            pressedA = true;
        }
    }
    public override void UnpressedA()
    {
        if (ControlActive)
        {
        pressedA = false;
        }
    }


    public void Awake()
    {
        anim = GetComponent<Animator>();
        StartCoroutine(Biter());
    }


    IEnumerator Biter()
    {
        while (true)
        {
            if (pressedA)
            {
                // Clearing the flag makes one press give one bite; only a new press still held
                // when the cooldown ends bites again.
                pressedA = false;
                Biting = true;
                anim.Play("Boss_Head_Bite");
                yield return new WaitForSeconds(Bite_Damage_Sec);
                Collider2D col = Physics2D.OverlapCircle(MouthTrasnform.position, Mouth_Width, whatToBite);
                if (col != null)
                {
                    col.GetComponent<MinionController>().Die();
                }
                Biting = false;
                yield return new WaitForSeconds(Bite_Cooldown);
            }
            yield return new WaitForEndOfFrame();
        }
    }

}
