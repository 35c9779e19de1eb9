/*
 * Drops a lit bomb at the player's position, rounded to whole coordinates, when the saved "Bomb"
 * count in PlayerPrefs is above zero. It then lowers that count and copies it into zaCuvanje on
 * the PickaxeManager at /Canvas/PickaxeButton. Next it has zaCuvanje run ucitajRanac and rewrites
 * the /Canvas/Ranac text from preostaloMesta and velicinaRanca. Finally it updates or removes the
 * bomba inventory entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;
using Mine;

public class BombButton : MonoBehaviour
{
    public GameObject player;
    public GameObject bomb;

    public void Drop()
    {
        if (PlayerPrefs.GetInt("Bomb") > 0)
        {
            // Mathf.Round snaps the spawn point to whole-number x and y; the two-argument Vector3
            // leaves z at 0.
            GameObject bomba = Instantiate(bomb, new Vector3(Mathf.Round(player.transform.position.x), Mathf.Round(player.transform.position.y)), Quaternion.identity);
            bomba.GetComponent<Bomb>().lit = true;
            Debug.Log(GameObject.Find("/Canvas/PickaxeButton").GetComponent<PickaxeManager>().zaCuvanje.bomb);
            PlayerPrefs.SetInt("Bomb", PlayerPrefs.GetInt("Bomb") - 1);
            // The count is written back to zaCuvanje before ucitajRanac runs, so the free-space
            // figures read just after already include the spent bomb.
            GameObject.Find("/Canvas/PickaxeButton").GetComponent<PickaxeManager>().zaCuvanje.bomb = PlayerPrefs.GetInt("Bomb");
            GameObject.Find("/Canvas/PickaxeButton").GetComponent<PickaxeManager>().zaCuvanje.ucitajRanac();

            GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = GameObject.Find("/Canvas/PickaxeButton").GetComponent<PickaxeManager>().zaCuvanje.preostaloMesta.ToString() + "/" + GameObject.Find("/Canvas/PickaxeButton").GetComponent<PickaxeManager>().zaCuvanje.velicinaRanca.ToString() + " free space.";

            Debug.Log(GameObject.Find("/Canvas/PickaxeButton").GetComponent<PickaxeManager>().zaCuvanje.preostaloMesta.ToString() + "/" + GameObject.Find("/Canvas/PickaxeButton").GetComponent<PickaxeManager>().zaCuvanje.velicinaRanca.ToString() + " free space.");
            Debug.Log(GameObject.Find("/Canvas/PickaxeButton").GetComponent<PickaxeManager>().zaCuvanje.bomb);

            // Once the count reaches zero the whole list entry is destroyed instead of showing 0.
            if(PlayerPrefs.GetInt("Bomb") > 0)
            {
                GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/bomba").GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Bomb").ToString();
            }
            else
            {
                Destroy(GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/bomba"));
            }
        }
    }
}
