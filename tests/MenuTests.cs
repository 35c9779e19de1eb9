using UnityEngine;
using UnityEngine.UI;

public class MenuTests : Play
{
    [Fact]
    public void M1_first_opening_saves_full_volumes_and_keeps_one_music_object()
    {
        Engine.Load("Menu");
        Assert.Equal(1f, PlayerPrefs.GetFloat("muzika"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("zvuk"));
        Do("click /Canvas/Settings");
        Assert.NotNull(Find("Muzika(Clone)"));
        Do("click /Canvas/X");
        Assert.Equal("Menu", Engine.SceneName);
        Assert.Single(Engine.All(), g => g.name == "Muzika(Clone)");
    }

    [Fact]
    public void M1_saved_volumes_go_to_the_mixer_in_decibels()
    {
        PlayerPrefs.SetFloat("muzika", 0.5f);
        PlayerPrefs.SetFloat("zvuk", 0f);
        Engine.Load("Menu");
        Assert.Equal(-6.02f, Scenes.Mixer.Values["Muzika"], 2);
        Assert.Equal(-80f, Scenes.Mixer.Values["Zvuk"], 2);
    }

    [Fact]
    public void M2_menu_buttons_load_game_and_settings_and_exit_quits()
    {
        Engine.Load("Menu");
        Do("click /Canvas/Play");
        Assert.Equal("Game", Engine.SceneName);
        Engine.Load("Menu");
        Do("click /Canvas/Settings");
        Assert.Equal("Settings", Engine.SceneName);
        Engine.Load("Menu");
        Do("click /Canvas/Exit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void S1_sliders_show_saved_volumes_and_save_and_set_the_mixer()
    {
        PlayerPrefs.SetFloat("muzika", 0.5f);
        PlayerPrefs.SetFloat("zvuk", 0.75f);
        Engine.Load("Settings");
        Assert.Equal(0.5f, Find("/Canvas/Music").GetComponent<Slider>().value);
        Assert.Equal(0.75f, Find("/Canvas/Sound").GetComponent<Slider>().value);
        Do("slide /Canvas/Music 0.25", "slide /Canvas/Sound 0");
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("muzika"));
        Assert.Equal(-12.04f, Scenes.Mixer.Values["Muzika"], 2);
        Assert.Equal(0f, PlayerPrefs.GetFloat("zvuk"));
        Assert.Equal(-80f, Scenes.Mixer.Values["Zvuk"], 2);
    }

    [Fact]
    public void S2_quality_buttons_disable_the_chosen_one_and_X_goes_back()
    {
        Engine.Load("Settings");
        Assert.Contains("is disabled", Do("click /Canvas/High"));
        foreach (string chosen in new[] { "Low", "Medium", "High" })
        {
            Do("click /Canvas/" + chosen);
            foreach (string quality in new[] { "Low", "Medium", "High" })
                Assert.Equal(quality != chosen, Find("/Canvas/" + quality).GetComponent<Button>().enabled);
        }
        Do("click /Canvas/X");
        Assert.Equal("Menu", Engine.SceneName);
    }
}
