/*
 * Wires the menu's play, settings and exit buttons to scene loads and quitting. On the first visit
 * it spawns a music object kept across scenes. Saved "muzika" and "zvuk" volumes default to 1 and
 * are converted to decibels for the mixer's matching parameters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class menuScript : MonoBehaviour
{
    public Button btnPlay;
    public Button btnSettings;
    public Button btnExit;
    public GameObject muzika;

    public AudioMixer mixer;
    public Text texmex;
    // Start is called before the first frame update
    void Start()
    {
        btnPlay.onClick.AddListener(play);
        btnSettings.onClick.AddListener(settings);
        btnExit.onClick.AddListener(exit);
        // Looking for the clone by name keeps a single persistent music object when the menu loads
        // again.
        if (!GameObject.Find("Muzika(Clone)"))
        {
            Instantiate(muzika);
            DontDestroyOnLoad(GameObject.Find("Muzika(Clone)"));
            // A first run only stores 1 and leaves the mixer unchanged.
            if (!PlayerPrefs.HasKey("muzika"))
            {
                PlayerPrefs.SetFloat("muzika", 1);
            }
            else
            {
                PromenaMuzika();
            }

            if (!PlayerPrefs.HasKey("zvuk"))
            {
                PlayerPrefs.SetFloat("zvuk", 1);
            }
            else
            {
                PromenaZvuk();
            }

            Debug.Log("spawn");
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void play()
    {
        SceneManager.LoadScene("Game");

    }
    private void settings()
    {
        SceneManager.LoadScene("Settings");
    }
    private void exit()
    {
        Application.Quit();
    }

    private void PromenaMuzika()
    {
        mixer.SetFloat("Muzika", ConvertToDecibel(PlayerPrefs.GetFloat("muzika")));
    }
    private void PromenaZvuk()
    {
        mixer.SetFloat("Zvuk", ConvertToDecibel(PlayerPrefs.GetFloat("zvuk")));
    }
    public float ConvertToDecibel(float _value)
    {
        // The 0.0001 floor turns 0 into -80 dB instead of negative infinity; 0.5 gives about -6
        // dB.
        return Mathf.Log10(Mathf.Max(_value,0.0001f)) * 20;
    }
}
