/*
 * Logs one controller's trigger axis and A button each frame; the shared Trig axis counts as left
 * above 0.5 and right below -0.5, the same split PlayerInput uses.
 */
using UnityEngine;

public class FenrodexTest : MonoBehaviour
{
    public int ControllerNo;


    void Update()
    {
        if (Input.GetAxis("Joy" + ControllerNo + "Trig") > 0.5f)
        {
            Debug.Log("Left Trigger, Player " + ControllerNo + " " + Input.GetAxis("Joy" + ControllerNo + "Trig"));
        }

        if (Input.GetAxis("Joy" + ControllerNo + "Trig") < -0.5f)
        {
            Debug.Log("Right Trigger, Player " + ControllerNo + " " + Input.GetAxis("Joy" + ControllerNo + "Trig"));
        }

        if (Input.GetButtonDown("Joy" + ControllerNo + "A"))
        {
            Debug.Log(ControllerNo + " Jumped");
            Debug.Log("Joy" + ControllerNo + "Jump");
        }
    }
}
