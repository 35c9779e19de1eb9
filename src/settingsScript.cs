/*
 * Runs the settings screen. It ties two sliders to the AudioMixer parameters Muzika and Zvuk and
 * stores their values in PlayerPrefs. It also makes the three quality buttons behave as a single
 * choice and returns to the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class settingsScript : MonoBehaviour
{
    public Button x;

    public Button low;
    public Button medium;
    public Button high;

    public Slider s1;
    public Slider s2;

    public AudioMixer mixer;
    // Start is called before the first frame update
    void Start()
    {
        s1.onValueChanged.AddListener((float a) => {
            PromenaMuzika();
        });

        s2.onValueChanged.AddListener((float a) => {
            PromenaZvuk();
        });

        
        
        // On first run it stores 1 without touching the slider. Otherwise, setting the slider
        // after the listener was added fires PromenaMuzika, which applies the stored level to the
        // mixer, but only if the value actually changes.
        if(!PlayerPrefs.HasKey("muzika"))
        {
            PlayerPrefs.SetFloat("muzika", 1);
        }
        else
        {
            s1.value =  PlayerPrefs.GetFloat("muzika");
        }

        if(!PlayerPrefs.HasKey("zvuk"))
        {
            PlayerPrefs.SetFloat("zvuk", 1);
        }
        else
        {
            s2.value =  PlayerPrefs.GetFloat("zvuk");
        }

        x.onClick.AddListener(Back);
        low.onClick.AddListener(Low);
        medium.onClick.AddListener(Medium);
        high.onClick.AddListener(High);
        
        // Starts with High marked as the current choice; each handler disables only the button
        // that was pressed.
        high.enabled = false;
    }

    void Low()
    {
        low.enabled = false;
        medium.enabled = true;
        high.enabled = true;
    }

    void Medium()
    {
        low.enabled = true;
        medium.enabled = false;
        high.enabled = true;
    }

    void High()
    {
        low.enabled = true;
        medium.enabled = true;
        high.enabled = false;
    }

    void Back()
    {
        SceneManager.LoadScene("Menu");
        Debug.Log("clicc");
    }

    void PromenaMuzika()
    {
        PlayerPrefs.SetFloat("muzika", s1.value);
        mixer.SetFloat("Muzika", ConvertToDecibel(s1.value/s1.maxValue));
    }

    void PromenaZvuk()
    {
        PlayerPrefs.SetFloat("zvuk", s2.value);
        mixer.SetFloat("Zvuk", ConvertToDecibel(s2.value/s2.maxValue));
    }

    /// <summary>
    /// Converts a 0 to 1 fraction to decibels as 20 times log10. A value of 1 gives 0 dB, 0.5 gives
    /// about -6 dB, and 0 is floored to 0.0001, giving -80 dB.
    /// </summary>
    public float ConvertToDecibel(float _value)
    {
        return Mathf.Log10(Mathf.Max(_value,0.0001f)) * 20;
    }
}
