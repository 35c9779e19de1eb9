// The four scenes, built in code as Unity's scene files would hold them: the objects that the
// scripts find by path, their components, the scripts' Inspector fields, each button's onClick and
// the pickaxe button's event trigger.
// Sprites, tiles and the audio mixer are blank placeholders.
using System.Reflection;
using Mine;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The mixer is not a GameObject, so scene loads never destroy it. The Menu and Settings
    /// scripts share it, and Show reads it.
    /// </summary>
    public static readonly AudioMixer Mixer = new AudioMixer { name = "Mixer" };

    public static void Register()
    {
        // Engine.Load calls these by name, and each call builds a fresh set of objects.
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["Settings"] = Settings;
        Engine.Scenes["Game"] = Game;
        Engine.Scenes["Shop"] = Shop;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        // Every object gets a RectTransform, so its transform can be cast to RectTransform, as the
        // joystick setup does. The constructor makes the object a root, and SetParent then moves
        // it under the parent.
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
            go.transform.SetParent(parent.transform);
        // Inactive objects are not found by GameObject.Find and are skipped by Show until
        // something activates them.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new()
    {
        return go.AddComponent<T>();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(Obj(name, parent));
        label.text = text;
        return label;
    }

    /// <summary>
    /// The caption goes on a child named "Text". This is where GetComponentInChildren&lt;Text&gt;
    /// finds it, as for the radar button.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction onClick = null, string text = null)
    {
        GameObject go = Obj(name, parent);
        Add<Image>(go);
        Button button = Add<Button>(go);
        if (onClick != null)
            button.onClick.AddListener(onClick);
        if (text != null)
            Label("Text", go, text);
        return button;
    }

    /// <summary>
    /// A button with script T on it, whose onClick calls the method that click picks.
    /// </summary>
    static T OnButton<T>(string name, GameObject parent, string text, System.Func<T, UnityAction> click) where T : Component, new()
    {
        // The delegate is built from the script instance just added, so the button's onClick calls
        // that object's method.
        Button button = Btn(name, parent, null, text);
        T script = Add<T>(button.gameObject);
        button.onClick.AddListener(click(script));
        return script;
    }

    static void Popup(string name, GameObject parent, GameObject panel, bool opens, string text)
    {
        // When opens is set, the popupScript's adButton becomes the onClick, otherwise exitButton.
        // The given panel is stored as its popupPanel.
        OnButton<popupScript>(name, parent, text, p => opens ? p.adButton : p.exitButton).popupPanel = panel;
    }

    static GameObject Prefab<T>(string name) where T : Component, new()
    {
        // Engine.Prefab takes the object out of the roots, so it is never woken, updated or shown.
        // Instantiate later copies it together with the component added here.
        GameObject go = Engine.Prefab(Obj(name));
        Add<T>(go);
        return go;
    }

    /// <summary>
    /// Fills a script's empty Tile and Sprite fields with blank placeholders named after them.
    /// </summary>
    static T Art<T>(T script)
    {
        // Looks at the script type's public fields only. A Tile or Sprite field that is already
        // set is left alone. A null Sprite field named X gets a Sprite also named X.
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.GetValue(script) == null && f.FieldType == typeof(Tile))
                f.SetValue(script, new Tile { name = f.Name });
            if (f.GetValue(script) == null && f.FieldType == typeof(Sprite))
                f.SetValue(script, new Sprite { name = f.Name });
        }
        return script;
    }

    static void Menu()
    {
        // menuScript sits on its own root, while the title and buttons sit under Canvas, reached
        // as "/Canvas/Play" and so on. No onClick listener is added here; the buttons are handed
        // to menuScript as fields.
        menuScript menu = Add<menuScript>(Obj("Menu"));
        GameObject canvas = Obj("Canvas");
        menu.texmex = Label("Title", canvas, "Main menu");
        menu.btnPlay = Btn("Play", canvas, null, "Play");
        menu.btnSettings = Btn("Settings", canvas, null, "Settings");
        menu.btnExit = Btn("Exit", canvas, null, "Exit");
        menu.mixer = Mixer;
        // The music source is a prefab, held out of the scene and given to menuScript as a field.
        menu.muzika = Prefab<AudioSource>("Muzika");
    }

    static Slider Slide(string name, GameObject parent)
    {
        Slider slider = Add<Slider>(Obj(name, parent));
        // Both volume sliders start at 1.
        slider.value = 1;
        return slider;
    }

    static void Settings()
    {
        settingsScript settings = Add<settingsScript>(Obj("Settings"));
        GameObject canvas = Obj("Canvas");
        settings.x = Btn("X", canvas, null, "X");
        settings.low = Btn("Low", canvas, null, "Low");
        settings.medium = Btn("Medium", canvas, null, "Medium");
        settings.high = Btn("High", canvas, null, "High");
        settings.s1 = Slide("Music", canvas);
        settings.s2 = Slide("Sound", canvas);
        settings.mixer = Mixer;
    }

    static void Game()
    {
        Camera cam = Add<Camera>(Obj("Main Camera"));
        GameObject player = Obj("Player");
        // The player starts at (1, 1, 0) and is a root, which is how Show finds it as "/Player".
        player.transform.position = new Vector3(1, 1, 0);
        SpriteRenderer playerSprite = Add<SpriteRenderer>(player);
        Add<Animator>(player);
        SpriteRenderer shade = Add<SpriteRenderer>(Obj("LampShade", player));
        shade.sortingOrder = 7;
        GameObject bomb = Prefab<Bomb>("Bomb");
        GameObject dynamite = Prefab<Dinamit>("Dynamite");
        adScript ads = Art(Add<adScript>(Obj("Ads")));

        GameObject grid = Obj("Grid");
        LevelGenerator gen = Art(Add<LevelGenerator>(Obj("LevelGenerator")));
        // All five tilemaps sit under the Grid root, one child object each.
        gen.BackgroundTilemap = Add<Tilemap>(Obj("Background", grid));
        gen.MainTilemap = Add<Tilemap>(Obj("Main", grid));
        gen.OreTilemap = Add<Tilemap>(Obj("Ore", grid));
        gen.EffectTilemap = Add<Tilemap>(Obj("Effect", grid));
        gen.borderTilemap = Add<Tilemap>(Obj("Border", grid));
        gen.lampshade = shade.gameObject;
        gen.supica = Prefab<SpriteRenderer>("Sign");

        GameObject canvas = Obj("Canvas");
        gen.leveltext = Label("Level", canvas);
        gen.cashtext = Label("Cash", canvas);
        gen.valuetext = Label("Value", canvas);
        gen.ah = Add<Image>(Obj("XrayBar", canvas));
        Label("Ranac", canvas);
        GameObject stick = Obj("Joystick", canvas);
        FixedJoystick js = Art(Add<FixedJoystick>(stick));
        // The Joystick object's own RectTransform serves as its background. At 200 wide, it gives
        // Runner.Stick a radius of 100.
        js.background = (RectTransform)stick.transform;
        js.background.position = new Vector3(150, 150, 0);
        js.background.sizeDelta = new Vector2(200, 200);
        js.handle = (RectTransform)Obj("Handle", stick).transform;
        js.player = player;
        js.generator = gen.gameObject;
        js.instance = gen;
        js.timeleft = Label("Time", canvas);
        js.playasprite = playerSprite;

        GameObject energy = Obj("Energy", canvas);
        GameObject pickaxe = Obj("PickaxeButton", canvas);
        Add<Image>(pickaxe);
        js.pickaxeb = Add<Button>(pickaxe);
        PickaxeManager pm = Art(Add<PickaxeManager>(pickaxe));
        // Digging starts on pointer-down and stops on pointer-up through EventTrigger entries, not
        // through the Button's onClick.
        EventTrigger.Entry down = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
        down.callback.AddListener(e => pm.StartDigging());
        EventTrigger.Entry up = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
        up.callback.AddListener(e => pm.StopDigging());
        Add<EventTrigger>(pickaxe).triggers.AddRange(new[] { down, up });
        pm.levelgen = gen.gameObject;
        pm.instance = gen;
        pm.player = player;
        pm.joystickObject = stick;
        pm.joystick = js;
        pm.maintilemap = gen.MainTilemap;
        pm.oretilemap = gen.OreTilemap;
        pm.digtilemap = gen.EffectTilemap;
        pm.ah = (RectTransform)Obj("Bar", energy).transform;
        pm.ahcounter = Label("Count", energy);
        pm.dig = Add<AudioSource>(Obj("Dig", pickaxe));
        pm.cing = Add<AudioSource>(Obj("Cing", pickaxe));
        GameObject ores = Obj("Ores", canvas);
        // Reflection sets the fields rudaButton1 to rudaButton7. Each gets a button named Ruda1 to
        // Ruda7 under Ores, captioned "0".
        for (int i = 1; i <= 7; i++)
            typeof(PickaxeManager).GetField("rudaButton" + i).SetValue(pm, Btn("Ruda" + i, ores, null, "0"));

        OnButton<l_ADD_er>("LadderButton", canvas, "0", l => l.lADDer).js = js;
        // The inventory sits three levels deep, so its path is
        // "/Canvas/scrollListInv/listViewportInv/listContentInv".
        GameObject inventory = Obj("listContentInv", Obj("listViewportInv", Obj("scrollListInv", canvas)));
        // picc1 to picc5 get the buttons pijuc1 to pijuc5, each captioned "0".
        for (int i = 1; i <= 5; i++)
            typeof(PickaxeManager).GetField("picc" + i).SetValue(pm, Btn("pijuc" + i, inventory, null, "0"));
        BombButton bombButton = OnButton<BombButton>("bomba", inventory, "0", b => b.Drop);
        bombButton.player = player;
        bombButton.bomb = bomb;
        dinamittt dynamiteButton = OnButton<dinamittt>("dinamit", inventory, "0", d => d.Drop);
        dynamiteButton.player = player;
        dynamiteButton.bomb = dynamite;
        // gen.xrayyy gets the radar button's caption Text, not the button itself.
        gen.xrayyy = Btn("radar", inventory, gen.ActivateXray, "0").GetComponentInChildren<Text>();
        Btn("spasiteljDusaNasih.Amin.", inventory, pm.rescueeeee, "0");
        OnButton<CamZoom>("Zoom", canvas, "Zoom", z => z.Aaa).cam = cam;

        // AdPanel starts active, unlike CoinsPanel and LevelComplete below.
        GameObject adPanel = Obj("AdPanel", canvas);
        GameObject adImage = Obj("Image", adPanel);
        ads.imgReward = Add<Image>(Obj("ImgReward", adImage));
        ads.ispisi = Label("TitleText", adImage);
        Btn("Watch", adPanel, ads.ShowRewardedAd, "Watch");
        // The panel's Close button is a popupScript that uses exitButton on AdPanel itself.
        Popup("Close", adPanel, adPanel, false, "X");
        js.adPanel = adPanel;
        pm.adPanel = adPanel;

        gen.panel = Obj("CoinsPanel", canvas, false);
        // setV(1) runs before ShowRewardedAd within the same click.
        Btn("Watch", gen.panel, () => { ads.setV(1); ads.ShowRewardedAd(); }, "Watch");
        Popup("Close", gen.panel, gen.panel, false, "X");
        // CoinsButton, outside the panel, uses adButton with the CoinsPanel as its popupPanel.
        Popup("CoinsButton", canvas, gen.panel, true, "+10$");

        // LevelComplete is built inactive. Find and Show pass it by until a script activates it.
        gen.thing = Obj("LevelComplete", canvas, false);
        Label("Text", gen.thing, "Level complete!");
        OnButton<levelup>("Next", gen.thing, "Next level", l => l.LevelUp).js = js;
    }

    static void Shop()
    {
        // GoToGame goes on the same object as shopScript, whose placeholder art Art fills in
        // first.
        shopScript shop = Art(Add<shopScript>(Obj("Shop")));
        Add<GoToGame>(shop.gameObject);
        GameObject canvas = Obj("Canvas");
        // items and prices pair by index. For "lamp", the field lamp gets a button captioned "200
        // gold" and the field lampT gets a label named lampT.
        string[] items = { "backpack", "lamp", "economy", "dynamite", "bomb", "xray", "ladder", "rescue", "chest", "pick1", "pick2", "pick3", "pick4", "pick5" };
        string[] prices = { "200 gold", "200 gold", "200 gold", "75 gold", "150 gold", "250 gold", "3 gold", "100 gold", "200 gold", "20 gold", "75 gold", "400 gold", "950 gold", "50 gems" };
        for (int i = 0; i < items.Length; i++)
        {
            typeof(shopScript).GetField(items[i]).SetValue(shop, Btn(items[i], canvas, null, prices[i]));
            typeof(shopScript).GetField(items[i] + "T").SetValue(shop, Label(items[i] + "T", canvas));
        }
        shop.pareT = Label("Coins", canvas);
        Label("gemovi", canvas);
        Label("Ranac", canvas);
        Btn("Back", canvas, shop.nazadNaMeni, "Back");
        Btn("Play", canvas, shop.goToGame, "Play");

        // The no-money panel starts hidden and has an OK popup to close it, while ChestPanel
        // starts active.
        shop.DontHaveMoneyPanel = Obj("DontHaveMoneyPanel", canvas, false);
        Label("Text", shop.DontHaveMoneyPanel, "Not enough money!");
        Popup("OK", shop.DontHaveMoneyPanel, shop.DontHaveMoneyPanel, false, "OK");
        shop.chestPanel = Obj("ChestPanel", canvas);
        shop.tuStavi = Add<Image>(Obj("Reward", shop.chestPanel));
        shop.tuText = Label("RewardText", shop.chestPanel);
        // The chest's close button gets no listener here and is handed to shopScript as a field.
        shop.close = Btn("Close", shop.chestPanel, null, "X");
    }
}
