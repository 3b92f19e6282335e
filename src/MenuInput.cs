/*
 * Reads all four pads in one of three menu modes chosen by flags. In join selection, A marks a pad
 * as joined in GameManager and shows its border. In the mashing mode, joined pads count A presses.
 * Otherwise it runs the start/quit main menu, which moves the chamb marker between the start and
 * quit objects. Releasing A there either plays a laugh and triggers the blood animation or quits
 * the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuInput : MonoBehaviour
{
    private int PlayerNo;
    public bool selectingMenu;
    public GameObject blood;
    public bool amenoMenu;

    private bool _start;
    public GameObject start;
    public GameObject quit;
    public Sprite[] borders;
    public GameObject[] players;
    public GameObject chamb;

    void Start()
    {
        _start = true;
    }

    void Update()
    {
        if (selectingMenu)
        {
            // Pad i+1 reads the Joy(i+1) prefix but uses slot i of players, borders and
            // PlayerCheck, so pad 1 maps to slot 0.
            for (int i = 0; i < 4; i++)
            {
                string prefix = "Joy" + (i + 1);

                if (Input.GetButtonDown(prefix + "A"))
                {
                    Debug.Log(players[i]);
                    Debug.Log(i);
                    players[i].GetComponent<Image>().sprite = borders[i];
                    GameManager.Instance.PlayerCheck[i] = true;

                }
            }

        } else if (amenoMenu)
        {
            for (int i = 0; i < 4; i++)
            {
                string prefix = "Joy" + (i + 1);

                // Only pads that have already joined add to their count, and GameManager later
                // makes the highest count the boss.
                if (Input.GetButtonDown(prefix + "A") && GameManager.Instance.PlayerCheck[i])
                {
                    GameManager.Instance.AmenoCount[i]++;
                }
            }
        }
        else {
            // Any of the four pads can move the selector. Pulling down points it at quit and sets
            // _start false. Pushing up points it at start and sets _start true.
            for (int i = 1; i < 5; i++)
            {
                string prefix = "Joy" + i;

                // The stick check runs every frame while held past 0.5, but the click sounds only
                // when the selector moves.
                if (Input.GetAxis(prefix + "Vert") < -0.5f)
                {
                    if (_start)
                    {
                        AudioSource.PlayClipAtPoint(SoundManager.Instance.Click, transform.position);
                    }
                    chamb.transform.position = quit.transform.position;
                    _start = false;
                }
                if (Input.GetAxis(prefix + "Vert") > 0.5f)
                {
                    if (!_start)
                    {
                        AudioSource.PlayClipAtPoint(SoundManager.Instance.Click, transform.position);
                    }
                    _start = true;
                    chamb.transform.position = start.transform.position;

                }
                // Acts on release rather than on press, and because every pad is checked, any pad
                // can confirm the choice.
                if (Input.GetButtonUp(prefix + "A"))
                {
                    if (_start)
                    {
                        AudioSource.PlayClipAtPoint(SoundManager.Instance.EvilLaugh, transform.position, 0.5f);

                        blood.GetComponent<Animator>().SetTrigger("Blood");

                    }
                    else
                    {
                        Application.Quit();
                    }
                }
            }
        }


    }
}
