/*
 * Plays the Harakiri animation, either once when RunIt is set (Update clears it) or directly
 * through runIt; Awake stores the most recent instance for static access.
 */
using UnityEngine;

public class HarakiriAnim : MonoBehaviour
{

    private static HarakiriAnim _instance;
    public bool RunIt;
    public Animator anim;

    public static HarakiriAnim Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        _instance = this;   
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (RunIt)
        {
            RunIt = false;
            anim.Play("Harakiri");

        }
    }

    public void runIt()
    {
        Debug.Log("Running it!");
        anim.Play("Harakiri");

    }

}
