/*
 * When a collider enters this trigger, swaps its player number with the monster's, resets that
 * minion's color, then starts the harakiri animation to end the game.
 */
using UnityEngine;

public class SwordBehaviour : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnTriggerEnter2D(Collider2D col)
    {
        Debug.Log("I catched the sword whom i" + col.name);
        // Swap example: minion 2 and monster 1 leave the monster on 2 and the minion on 1. The
        // collider must carry PlayerInput and MinionController.
        int minionNo = col.GetComponent<PlayerInput>().PlayerNo;
        int monsterNo = MonsterController.Instance.GetComponent<PlayerInput>().PlayerNo;
        MonsterController.Instance.GetComponent<PlayerInput>().PlayerNo = minionNo;
        col.GetComponent<PlayerInput>().PlayerNo = monsterNo;

        col.GetComponent<MinionController>().ResetColor();

        FinishGame();
    }

    public void FinishGame()
    {
        HarakiriAnim.Instance.runIt();
    }
}
