/*
 * Spends one saved "Dynamit" charge. When the count is above zero it spawns the assigned prefab at
 * the player's position rounded to whole coordinates, lights its Dinamit component and stores the
 * count minus one. It then shows the new number on the dinamit inventory entry, or destroys that
 * entry once the count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;
using Mine;

public class dinamittt : MonoBehaviour
{
    public GameObject player;
    public GameObject bomb;

    public void Drop()
    {
        if (PlayerPrefs.GetInt("Dynamit") > 0)
        {
            GameObject bomba = Instantiate(bomb, new Vector3(Mathf.Round(player.transform.position.x), Mathf.Round(player.transform.position.y)), Quaternion.identity);
            bomba.GetComponent<Dinamit>().lit = true;
            PlayerPrefs.SetInt("Dynamit", PlayerPrefs.GetInt("Dynamit") - 1);

            if(PlayerPrefs.GetInt("Dynamit") > 0)
            {
                GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/dinamit").GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Dynamit").ToString();
            }
            else
            {
                Destroy(GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/dinamit"));
            }

        }
    }
}
