/*
 * Flags the joystick as going to the shop, saves data for the next level and loads the Shop scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Mine;

public class levelup : MonoBehaviour
{
   public FixedJoystick js;
    public void LevelUp()
    {
        js.GoingToShop = true;
        PlayerPrefs.SetInt("NewLevel", 1);
        int level = new playerScript().ucitajLevel();
        // Level 3 stores 120 + 25 * 5 = 245.
        PlayerPrefs.SetFloat("TimeLeft", 120 + 25 * (1 + level + 1));
        PlayerPrefs.SetInt("level", level + 1);
        SceneManager.LoadScene("Shop");
    }
}
