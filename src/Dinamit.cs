/*
 * Once lit, counts elapsed time, asks the PickaxeButton's PickaxeManager to explode after half a
 * second, then destroys itself after one second.
 */
using UnityEngine;

public class Dinamit : MonoBehaviour
{
    private float time;
    public bool lit;
    public bool exploded;

    private void Update()
    {
        if (lit == true)
        {
            time += Time.deltaTime;
        }

        if (time >= .5f && !exploded)
        {
            // Runs every frame from 0.5 seconds while exploded stays false.
            GameObject.Find("PickaxeButton").GetComponent<PickaxeManager>().Explosion(2, gameObject);
        }

        if (time >= 1)
        {
            Destroy(gameObject);
        }
    }
}
