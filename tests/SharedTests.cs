using UnityEngine;
using UnityEngine.EventSystems;

public class SharedTests : Play
{
    [Fact]
    public void P1_saves_load_with_defaults_the_grid_and_free_backpack_space()
    {
        playerScript saved = new playerScript();
        Assert.Equal(1, saved.ucitajLevel());
        Assert.Equal(1, saved.ucitajLevelRanac());
        Assert.Equal(1, saved.ucitajLevelLampa());
        Assert.Equal(1, saved.ucitajLevelEkonomija());
        Assert.Equal(0, saved.ucitajCoins());
        Assert.Null(saved.ucitajMatricuString());

        int[,] grid = { { -1, 9, -1 }, { 0, 11, 7 } };
        saved.Xcord = 2;
        saved.Ycord = 3;
        saved.sacuvajXcord();
        saved.sacuvajYcord();
        saved.ZapamtiMatricu(grid);
        playerScript loaded = new playerScript();
        loaded.UcitajMatricu();
        Assert.Equal(grid, loaded.Matrica);

        PlayerPrefs.SetInt("levelRanac", 2);
        PlayerPrefs.SetInt("Ruda3", 5);
        PlayerPrefs.SetInt("Bomb", 3);
        loaded.ucitajRanac();
        Assert.Equal(90, loaded.velicinaRanca);
        Assert.Equal(82, loaded.preostaloMesta);
        PlayerPrefs.SetInt("Ladder", 100);
        loaded.ucitajRanac();
        Assert.Equal(0, loaded.preostaloMesta);
    }

    static FloatingJoystick Stick()
    {
        FloatingJoystick stick = new GameObject("Joystick", typeof(RectTransform)).AddComponent<FloatingJoystick>();
        stick.background = (RectTransform)new GameObject("Background", typeof(RectTransform)).transform;
        stick.background.sizeDelta = new Vector2(200, 200);
        stick.handle = (RectTransform)new GameObject("Handle", typeof(RectTransform)).transform;
        Engine.Frame(0);
        return stick;
    }

    [Fact]
    public void F1_floating_joystick_appears_at_the_touch_and_gives_the_direction_from_there()
    {
        FloatingJoystick stick = Stick();
        Assert.False(stick.background.gameObject.activeSelf);
        stick.OnPointerDown(new PointerEventData { position = new Vector2(400, 300) });
        Assert.True(stick.background.gameObject.activeSelf);
        Assert.Equal(400f, stick.background.position.x);
        stick.OnDrag(new PointerEventData { position = new Vector2(400, 250) });
        Assert.Equal(-0.5f, stick.Vertical);
        Assert.Equal(-50f, stick.handle.anchoredPosition.y);
        stick.OnDrag(new PointerEventData { position = new Vector2(700, 300) });
        Assert.Equal(1f, stick.Horizontal);
        stick.OnPointerUp(new PointerEventData());
        Assert.False(stick.background.gameObject.activeSelf);
        Assert.Equal(0f, stick.Horizontal);
    }

    [Fact]
    public void F1_horizontal_mode_keeps_only_the_x_axis()
    {
        FloatingJoystick stick = Stick();
        stick.joystickMode = JoystickMode.Horizontal;
        stick.OnPointerDown(new PointerEventData { position = Vector2.zero });
        stick.OnDrag(new PointerEventData { position = new Vector2(60, 80) });
        Assert.Equal(0.6f, stick.Horizontal, 4);
        Assert.Equal(0f, stick.Vertical);
    }
}
