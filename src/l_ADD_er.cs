/*
 * Forwards a button press to LadderUp on the assigned FixedJoystick.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class l_ADD_er : MonoBehaviour
{
    public FixedJoystick js;
    public void lADDer()
    {
        js.LadderUp();
    }

}
