/*
 * Toggles the assigned orthographic camera between size 5 and the closer 2.5 each time Aaa is
 * called.
 */
using UnityEngine;

public class CamZoom : MonoBehaviour
{
    private bool zoomed;
    public Camera cam;
    public void Aaa()
    {
        if (zoomed)
        {
            // zoomed starts false, so the first call zooms in to 2.5.
            cam.orthographicSize = 5;
            zoomed = false;
        }
        else
        {
            cam.orthographicSize = 2.5f;
            zoomed = true;
        }
    }
}
