/*
 * Polls one pad each frame, chosen through the JoyN prefix built from PlayerNo, and forwards input
 * edges to the BaseController on the same object, whether it is a minion or the boss. A pause
 * press is handled alone for that frame. Buttons use Unity's down and up edges, while both
 * triggers share one axis and get their edges here.
 */
using UnityEngine;

public class PlayerInput : MonoBehaviour
{

    public int PlayerNo;
    private float time = 0;
    private bool _pressed;
    public bool IsBoss;
    private BaseController _controller;
    private bool isLeftDown;
    private bool isRightDown;

    void Start()
    {
        _controller = GetComponent<BaseController>();
    }

    void Update()
    {

        string prefix = "Joy" + PlayerNo;

        if (Input.GetButtonDown(prefix + "Pause"))
        {
            _controller.PressedPause();
            return;
        }
        if (Input.GetButtonDown(prefix + "A"))
        {
            _controller.PressedA();
        }
        if (Input.GetButtonUp(prefix + "A"))
        {
            _controller.UnpressedA();
        }
        if (Input.GetButtonDown(prefix + "B"))
        {
            _controller.PressedB();
        }
        if (Input.GetButtonUp(prefix + "B"))
        {
            _controller.UnpressedB();
        }
        if (Input.GetButtonDown(prefix + "X"))
        {
            _controller.PressedX();
        }
        if (Input.GetButtonDown(prefix + "RB"))
        {
            _controller.PressedRB();
        }
        if (Input.GetButtonUp(prefix + "RB"))
        {
            _controller.UnpressedRB();
        }
        if (Input.GetButtonDown(prefix + "LB"))
        {
            _controller.PressedLB();
        }
        if (Input.GetButtonUp(prefix + "LB"))
        {
            _controller.UnpressedLB();
        }

        // The shared Trig axis is above 0.5 for LT and below -0.5 for RT, and isLeftDown and
        // isRightDown keep the last state so each crossing sends one event. Example: readings 0.2,
        // 0.7, 0.8, 0.3 give PressedLT on the second frame and UnpressedLT on the fourth.
        if (!isLeftDown && Input.GetAxis(prefix + "Trig") > 0.5f)
        {
            isLeftDown = true;
            _controller.PressedLT();
        }

        if (isLeftDown && !(Input.GetAxis(prefix + "Trig") > 0.5f))
        {
            isLeftDown = false;
            _controller.UnpressedLT();
        }

        if (!isRightDown && Input.GetAxis(prefix + "Trig") < -0.5f)
        {
            isRightDown = true;
            _controller.PressedRT();
        }

        if (isRightDown && !(Input.GetAxis(prefix + "Trig") < -0.5f))
        {
            isRightDown = false;
            _controller.UnpressedRT();
        }

        // The vertical axis is negated before it is passed to the controller.
        Vector2 cursorVector = new Vector2(Input.GetAxis(prefix+"Hori"), -Input.GetAxis(prefix+"Vert"));
        _controller.GetCursor(cursorVector);

    }
}
