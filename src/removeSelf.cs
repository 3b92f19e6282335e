/*
 * Loads the Level scene whenever the animator state carrying this behaviour exits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class removeSelf : StateMachineBehaviour {

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        SceneManager.LoadScene("Level");
    }
}
