using UnityEngine;
using UnityEngine.SceneManagement;

public class removeSelf : StateMachineBehaviour {

    /// <summary>
    /// Loads "Level" whenever the animator leaves the state this behaviour is attached to.
    /// </summary>
    void OnStateExit()
    {
        SceneManager.LoadScene("Level");
    }
}
