/*
 * Once lit, counts frame time; from half a second it calls Explosion(3, itself) every frame while
 * exploded is false, then destroys itself at one second.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    private float time = 0;
    public bool lit = false;
    public bool exploded = false;

    void Update()
    {
        if (lit)
        {
            time += Time.deltaTime;
        }
        if (time >= 0.5f && !exploded)
        {
            GameObject.Find("PickaxeButton").GetComponent<PickaxeManager>().Explosion(3, this.gameObject);
        }
        if(time >= 1f)
        {
            Destroy(this.gameObject);
        }
    }
}
