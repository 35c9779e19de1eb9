/*
 * Scripted play tests of the mining game's Game scene, run through the Play base. Each test sets
 * PlayerPrefs and then loads a level, either freshly built with Engine.Load("Game") or saved with
 * SavedLevel(x, y, Mine). It then drives the level with Do commands (stick, key, press, release,
 * click, and wait in seconds) and checks Grid, PlayerPrefs, labels and tilemaps. PlayerPrefs carry
 * state across loads and scenes, so a value has to be set before the load that reads it. Grid is
 * indexed [row, column], and a miner at world (x, y) stands in Grid[-y, x], which tile (x, -y)
 * draws: Grid[2,3] is tile (3, -2).
 */
using System;
using System.Linq;
using Mine;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public class GameTests : Play
{
    /// <summary>
    /// Looked up on every access, so after a reload it returns the current scene's PickaxeManager.
    /// </summary>
    static PickaxeManager Pickaxe
    {
        get { return Find("/Canvas/PickaxeButton").GetComponent<PickaxeManager>(); }
    }

    /// <summary>
    /// Gives null for an empty position, otherwise the tile's name; x is the grid column and y is
    /// minus the grid row.
    /// </summary>
    static string TileAt(Tilemap map, int x, int y)
    {
        Tile tile = map.GetTile(new Vector3Int(x, y, 0));
        return tile == null ? null : tile.name;
    }

    /// <summary>
    /// A fresh level has 5 rows and 6 columns in some order, so the sizes are sorted before being
    /// compared. Row 0 is all -1 except the entrance ladder (9) at columns / 2, which is column 3
    /// for 6 columns. The goal is four fifths of the ore's worth, using integer division: ore worth
    /// 73 gives 292 / 5 = 58.
    /// </summary>
    [Fact]
    public void G1_new_level_builds_and_saves_the_grid_with_the_starter_kit()
    {
        Engine.Load("Game");
        int rows = Grid.GetLength(0), columns = Grid.GetLength(1);
        Assert.Equal(new[] { 5, 6 }, new[] { rows, columns }.OrderBy(n => n));
        for (int column = 0; column < columns; column++)
            Assert.Equal(column == columns / 2 ? 9 : -1, Grid[0, column]);
        // Indexed by ore code 1 to 7; the ore code 4 in the pickaxe test pays 15 and the code 2
        // caught in the dynamite blast pays 5.
        int[] worth = { 0, 1, 5, 10, 15, 25, 35, 50 };
        int value = Grid.Cast<int>().Where(v => v >= 1 && v <= 7).Sum(v => worth[v]);
        Assert.True(value > 0);
        Assert.Equal(value * 4 / 5, PlayerPrefs.GetInt("NeededGold"));
        Assert.Equal(100f, PlayerPrefs.GetFloat("Energija"));
        Assert.Equal(25, PlayerPrefs.GetInt("Pick1"));
        Assert.Equal(10, PlayerPrefs.GetInt("Ladder"));
        Assert.Equal("Level 1", Label("/Canvas/Level"));
        Assert.Equal("0$", Label("/Canvas/Cash"));
        Assert.Equal("0/" + value * 4 / 5 + "$ Dug Up", Label("/Canvas/Value"));
        LevelGenerator gen = Runner.First<LevelGenerator>();
        Assert.Equal("ladder", TileAt(gen.MainTilemap, columns / 2, 0));
        Assert.Equal("indestructible", TileAt(gen.MainTilemap, 0, 0));
        Assert.NotNull(Find("Sign(Clone)"));
        Assert.Equal(1.4f, gen.lampshade.transform.localScale.x, 4);
        Assert.Equal(new playerScript().PretvoriMatricuUString(Grid), PlayerPrefs.GetString("MatricaString"));
    }

    /// <summary>
    /// A resumed level keeps its cells and the miner's position, and its Ladder value is 5. Setting
    /// NewLevel 1 with level 2 forces a new build: an even level gives a 6 by 6 grid and 15
    /// ladders, against 10 at level 1, and the flag drops back to 0.
    /// </summary>
    [Fact]
    public void G1_a_resumed_level_comes_back_one_never_saved_is_built_and_a_new_even_level_is_square()
    {
        PlayerPrefs.SetInt("value", 3);
        PlayerPrefs.SetInt("NeededGold", 40);
        SavedLevel(3, -2, Mine);
        Assert.Equal(2, Grid[2, 2]);
        Assert.Equal(11, Grid[2, 3]);
        Assert.Equal(new Vector3(3, -2, 0), PlayerAt);
        Assert.Equal("3/40$ Dug Up", Label("/Canvas/Value"));
        Assert.Equal(5, PlayerPrefs.GetInt("Ladder"));

        PlayerPrefs.SetInt("NewLevel", 1);
        PlayerPrefs.SetInt("level", 2);
        Engine.Load("Game");
        Assert.Equal(6, Grid.GetLength(0));
        Assert.Equal(6, Grid.GetLength(1));
        Assert.Equal(15, PlayerPrefs.GetInt("Ladder"));
        Assert.Equal(0, PlayerPrefs.GetInt("NewLevel"));

        // With every pref cleared there is no saved matrix, so the level is built and its matrix
        // saved even though NewLevel is 0.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("NewLevel", 0);
        Engine.Load("Game");
        Assert.Equal(new playerScript().PretvoriMatricuUString(Grid), PlayerPrefs.GetString("MatricaString"));
    }

    /// <summary>
    /// Level 1 starts at 170 s, shown as 2:50; after 0.5 s, 169.5 s shows as 2:49, so the seconds
    /// are truncated.
    /// </summary>
    [Fact]
    public void G2_countdown_starts_from_the_level_and_is_saved_every_frame()
    {
        Engine.Load("Game");
        Assert.Equal("2:50", Label("/Canvas/Time"));
        Do("wait 0.5");
        Assert.Equal("2:49", Label("/Canvas/Time"));
        Assert.Equal(169.5f, PlayerPrefs.GetFloat("TimeLeft"), 2);
    }

    /// <summary>
    /// 65.5 s shows as 1:05, with the seconds padded to two digits. 70.01 - 0.02 = 69.99 shows as
    /// 1:09, so the seconds are floored rather than rounded. From 0.03 s, one 0.02 frame leaves
    /// 0.01 and shows 0:00, and the next frame passes zero: the label reads "Time up!", the Shop
    /// loads, NewLevel is set and TimeLeft is reset to 220 for level 3.
    /// </summary>
    [Fact]
    public void G2_countdown_pads_seconds_and_at_zero_goes_to_the_shop_with_a_fresh_time()
    {
        PlayerPrefs.SetFloat("TimeLeft", 65.5f);
        Engine.Load("Game");
        Assert.Equal("1:05", Label("/Canvas/Time"));
        PlayerPrefs.SetFloat("TimeLeft", 70.01f);
        Engine.Load("Game");
        Do("wait 0.02");
        Assert.Equal("1:09", Label("/Canvas/Time"));

        PlayerPrefs.SetFloat("TimeLeft", 0.03f);
        PlayerPrefs.SetInt("level", 3);
        Engine.Load("Game");
        Text time = Find("/Canvas/Time").GetComponent<Text>();
        Do("wait 0.02");
        Assert.Equal("0:00", time.text);
        Do("wait 0.02");
        Assert.Equal("Time up!", time.text);
        Assert.Equal("Shop", Engine.SceneName);
        Assert.Equal(1, PlayerPrefs.GetInt("NewLevel"));
        Assert.Equal(220f, PlayerPrefs.GetFloat("TimeLeft"));
    }

    /// <summary>
    /// From (1,1) the miner walks right and stops at x = 3, the entrance column, and flipX is true
    /// while he faces right. Holding down for 1.5 s climbs him to row 2 (y about -2). The Zoom
    /// button toggles the camera size between 2.5 and 5.
    /// </summary>
    [Fact]
    public void G3_miner_walks_the_surface_climbs_down_the_entrance_and_the_camera_zooms()
    {
        SavedLevel(1, 1, Mine);
        Do("stick 1 0", "wait 0.4");
        Assert.Equal(3f, PlayerAt.x, 3);
        Assert.True(Find("/Player").GetComponent<SpriteRenderer>().flipX);
        Assert.True(Find("/Player").GetComponent<Animator>().Bools["Walking"]);
        Do("stick 0 -1", "wait 1.5");
        Assert.InRange(PlayerAt.y, -2.08f, -1.92f);
        Do("release", "wait 0.02");
        Assert.False(Find("/Player").GetComponent<Animator>().Bools["Walking"]);
        Do("click /Canvas/Zoom");
        Assert.Equal(2.5f, Find("/Main Camera").GetComponent<Camera>().orthographicSize);
        Do("click /Canvas/Zoom");
        Assert.Equal(5f, Find("/Main Camera").GetComponent<Camera>().orthographicSize);
    }

    /// <summary>
    /// Grid[2,2] holds ore (2), so walking left from (3,-2) is blocked; flipX is false when he
    /// faces left. Opening Grid[3,3] and Grid[4,3] beneath him makes him fall: he is partway down
    /// after 0.3 s and comes to rest on row 4 after another second. Clearing row 4 to column 6 lets
    /// him walk right until the side stops him at x = 6.
    /// </summary>
    [Fact]
    public void G3_solid_cells_and_the_sides_stop_the_miner_and_dug_cells_let_him_fall()
    {
        SavedLevel(3, -2, Mine);
        Do("stick -1 0", "wait 0.5");
        Assert.Equal(3f, PlayerAt.x, 3);
        Assert.False(Find("/Player").GetComponent<SpriteRenderer>().flipX);
        Do("release");
        Grid[3, 3] = 11;
        Grid[4, 3] = 11;
        Do("wait 0.3");
        Assert.True(PlayerAt.y < -2.1f && PlayerAt.y > -3.5f);
        Do("wait 1");
        Assert.InRange(PlayerAt.y, -4.08f, -3.92f);
        Grid[4, 4] = 11;
        Grid[4, 5] = 11;
        Grid[4, 6] = 11;
        Do("stick 1 0", "wait 1");
        Assert.InRange(PlayerAt.x, 5.9f, 6.1f);
    }

    /// <summary>
    /// Standing at (3,-1) and holding DownArrow aims the pickaxe at Grid[2,3], which is set to ore
    /// 4. The crack tiles move through crack1, crack2 (by 0.6 s) and crack3 (by 1.1 s), and by
    /// about 1.54 s the cell is dug (11). Payment: coins 7 + 15 = 22 and value 15; Ruda4 counts 1,
    /// Pick1 wears from 25 to 24 and energy falls from 100 to 99.
    /// </summary>
    [Fact]
    public void G4_pickaxe_digs_ore_below_in_three_cracks_and_pays_it_out()
    {
        PlayerPrefs.SetInt("coins", 7);
        SavedLevel(3, -1, Mine);
        Grid[2, 3] = 4;
        Tilemap cracks = Pickaxe.digtilemap;
        Do("key DownArrow", "wait 0.02", "press /Canvas/PickaxeButton");
        Assert.Equal("crack1", TileAt(cracks, 3, -2));
        Do("wait 0.6");
        Assert.Equal("crack2", TileAt(cracks, 3, -2));
        Do("wait 0.5");
        Assert.Equal("crack3", TileAt(cracks, 3, -2));
        Do("wait 0.44");
        Assert.Equal(11, Grid[2, 3]);
        Assert.Null(TileAt(cracks, 3, -2));
        Assert.Null(TileAt(Pickaxe.maintilemap, 3, -2));
        Assert.Equal(7 + 15, PlayerPrefs.GetInt("coins"));
        Assert.Equal(15, PlayerPrefs.GetInt("value"));
        Assert.Equal(1, PlayerPrefs.GetInt("Ruda4"));
        Assert.Equal("1", Label("/Canvas/Ores/Ruda4/Text"));
        Assert.Equal(24, PlayerPrefs.GetInt("Pick1"));
        Assert.Equal("24", Label("/Canvas/scrollListInv/listViewportInv/listContentInv/pijuc1/Text"));
        Assert.Equal(99f, PlayerPrefs.GetFloat("Energija"), 1);
        Assert.Equal("99", Label("/Canvas/Energy/Count"));
        Assert.Equal(-4.4f, ((RectTransform)Find("/Canvas/Energy/Bar").transform).anchoredPosition.x, 1);
        // The saved matrix lists 7 cells per row, so entry 2 * 7 + 3 = 17 is Grid[2,3].
        Assert.Equal(11, new playerScript().ucitajMatricuString().Split(' ').Select(int.Parse).ElementAt(2 * 7 + 3));
    }

    /// <summary>
    /// Pick2 has no count, so its button is absent. Choosing pick 3 sets the dig time to 1.5 / 2.6,
    /// about 0.577 s, and marks that pick white and the others black. A small left push only turns
    /// the miner, and the 0.6 s wait covers the 0.577 s dig of Grid[2,2]. Only Pick3 wears, from 10
    /// to 9.
    /// </summary>
    [Fact]
    public void G4_pick_buttons_choose_the_pick_and_its_digging_time()
    {
        PlayerPrefs.SetInt("Pick3", 10);
        SavedLevel(3, -2, Mine);
        Assert.Null(Find("/Canvas/scrollListInv/listViewportInv/listContentInv/pijuc2"));
        Do("click /Canvas/scrollListInv/listViewportInv/listContentInv/pijuc3");
        Assert.Equal(1.5f / 2.6f, Pickaxe.PickTime, 4);
        Assert.Equal(Color.white, Pickaxe.picc3.GetComponent<Image>().color);
        Assert.Equal(Color.black, Pickaxe.picc1.GetComponent<Image>().color);
        Do("stick -0.2 0", "wait 0.02", "release", "press /Canvas/PickaxeButton", "wait 0.6");
        Assert.Equal(11, Grid[2, 2]);
        Assert.Equal(9, PlayerPrefs.GetInt("Pick3"));
        Assert.Equal(25, PlayerPrefs.GetInt("Pick1"));
    }

    [Fact]
    public void G4_nothing_is_dug_into_the_border_a_ladder_past_the_sides_or_when_tired()
    {
        // Engine.Keys is cleared at the end because a held key would otherwise carry into the next
        // case. Each case checks that the grid is unchanged and that no dig is still running.
        void NoDig(float x, float y, string key, float energy = 100)
        {
            PlayerPrefs.SetFloat("Energija", energy);
            SavedLevel(x, y, Mine);
            int[,] before = (int[,])Grid.Clone();
            Do(key == null ? "wait 0" : "key " + key, "wait 0.02", "press /Canvas/PickaxeButton", "wait 2");
            Assert.Equal(before, Grid);
            Assert.False(Runner.First<FixedJoystick>().IsDigging);
            Engine.Keys.Clear();
        }
        NoDig(3, -1, "UpArrow");
        NoDig(3, 0, "UpArrow");
        NoDig(3, 0, null);
        NoDig(0, -1, null);
        // Energy 0.95 is below the 1 point that a dig is seen to cost (100 to 99 above), so the
        // miner is too tired.
        NoDig(3, -2, "DownArrow", 0.95f);
    }

    /// <summary>
    /// With 70 units of Ruda1 the backpack is full ("0/70 free space."), so the ore at Grid[2,2]
    /// stays and pays nothing. Releasing the button lets him walk right through the opened
    /// Grid[2,4]. A press released after 0.5 s cancels the dig: Grid[2,5] stays 0 and Pick1 keeps
    /// 25.
    /// </summary>
    [Fact]
    public void G4_ore_is_not_dug_with_a_full_backpack_and_letting_go_frees_the_miner_or_cancels_the_dig()
    {
        PlayerPrefs.SetInt("Ruda1", 70);
        SavedLevel(3, -2, Mine);
        Do("press /Canvas/PickaxeButton", "wait 2");
        Assert.Equal(2, Grid[2, 2]);
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.Equal("0/70 free space.", Label("/Canvas/Ranac"));
        Grid[2, 4] = 11;
        Do("release /Canvas/PickaxeButton", "stick 1 0", "wait 0.2", "release");
        Assert.True(PlayerAt.x > 3.5f);
        Do("press /Canvas/PickaxeButton", "wait 0.5", "release /Canvas/PickaxeButton", "wait 2");
        Assert.Equal(0, Grid[2, 5]);
        Assert.Equal(25, PlayerPrefs.GetInt("Pick1"));
    }

    /// <summary>
    /// Ten seconds on the surface raise energy from 50 to 51 and sell the 3 units of Ruda1, which
    /// leaves the count at 0 and cash at 12$. Value 40 meets NeededGold 40, so the completion panel
    /// appears; Next opens the Shop with level 3, NewLevel 1 and TimeLeft 220.
    /// </summary>
    [Fact]
    public void G5_on_the_surface_energy_refills_ore_is_sold_and_a_full_level_completes()
    {
        PlayerPrefs.SetInt("Ruda1", 3);
        PlayerPrefs.SetFloat("Energija", 50);
        PlayerPrefs.SetInt("coins", 12);
        PlayerPrefs.SetInt("value", 40);
        PlayerPrefs.SetInt("NeededGold", 40);
        PlayerPrefs.SetInt("level", 2);
        SavedLevel(1, 1, Mine);
        Do("wait 10");
        Assert.Equal(51f, PlayerPrefs.GetFloat("Energija"), 2);
        Assert.Equal(0, PlayerPrefs.GetInt("Ruda1"));
        Assert.Equal("12$", Label("/Canvas/Cash"));
        Assert.Equal("40/40$ Dug Up", Label("/Canvas/Value"));
        Do("click /Canvas/LevelComplete/Next");
        Assert.Equal("Shop", Engine.SceneName);
        Assert.Equal(3, PlayerPrefs.GetInt("level"));
        Assert.Equal(1, PlayerPrefs.GetInt("NewLevel"));
        Assert.Equal(220f, PlayerPrefs.GetFloat("TimeLeft"));
    }

    /// <summary>
    /// 39 &lt; 40, so the completion panel is not shown.
    /// </summary>
    [Fact]
    public void G5_level_is_not_complete_while_gold_is_short()
    {
        PlayerPrefs.SetInt("value", 39);
        PlayerPrefs.SetInt("NeededGold", 40);
        SavedLevel(1, 1, Mine);
        Do("wait 0.1");
        Assert.Null(Find("/Canvas/LevelComplete"));
    }

    [Fact]
    public void G6_walking_to_the_left_end_of_the_surface_enters_the_shop()
    {
        SavedLevel(2, 1, Mine);
        Do("stick -1 0", "wait 0.5");
        Assert.Equal("Shop", Engine.SceneName);
    }

    /// <summary>
    /// The ladder goes into the miner's own cell Grid[2,3] and its tile (3,-2), and it uses the
    /// last ladder. The disabled button turns gray, and Do reports a click on it as "is disabled".
    /// Setting Grid[1,3] to 9 links his ladder to the entrance, so holding up for 1 s climbs him to
    /// y about 1.
    /// </summary>
    [Fact]
    public void G7_a_ladder_goes_into_the_miners_dug_cell_and_he_climbs_it()
    {
        PlayerPrefs.SetInt("Ladder", 1);
        SavedLevel(3, -2, Mine);
        Assert.Equal("1", Label("/Canvas/LadderButton/Text"));
        Do("click /Canvas/LadderButton");
        Assert.Equal(9, Grid[2, 3]);
        Assert.Equal("ladder", TileAt(Pickaxe.maintilemap, 3, -2));
        Assert.Equal(0, PlayerPrefs.GetInt("Ladder"));
        Assert.Equal("0", Label("/Canvas/LadderButton/Text"));
        Assert.Contains("is disabled", Do("click /Canvas/LadderButton"));
        Assert.Equal(Color.gray, Find("/Canvas/LadderButton").GetComponent<Image>().color);
        Grid[1, 3] = 9;
        Do("stick 0 1", "wait 1");
        Assert.InRange(PlayerAt.y, 0.85f, 1.01f);
    }

    /// <summary>
    /// The button's enabled state follows the Ladder count read at load: 0 disables it and 3
    /// enables it.
    /// </summary>
    [Fact]
    public void G7_ladder_button_starts_disabled_with_no_ladders_and_enabled_with_some()
    {
        PlayerPrefs.SetInt("Ladder", 0);
        SavedLevel(1, 1, Mine);
        Assert.Contains("/Canvas/LadderButton [button, disabled]", Do("show"));
        Assert.Equal("0", Label("/Canvas/LadderButton/Text"));
        PlayerPrefs.SetInt("Ladder", 3);
        SavedLevel(1, 1, Mine);
        Assert.Contains("/Canvas/LadderButton [button]", Do("show"));
        Assert.Equal("3", Label("/Canvas/LadderButton/Text"));
    }

    /// <summary>
    /// Dynamite at Grid[2,3] turns rows 1 to 3, columns 2 to 4 into 11 and pays 5 for the ore
    /// caught in them. Cells outside stay 0, and the entrance ladder Grid[0,3] stays 9. The bomb
    /// comes to rest on row 3, since y = -3 there; the dynamite opened the cell under the miner.
    /// Its 5 by 5 blast covers rows 1 to 5 and columns 1 to 5. Grid[6,3], Grid[5,0] and Grid[3,6]
    /// lie outside and stay 0, and the border cell Grid[0,2] stays -1.
    /// </summary>
    [Fact]
    public void G8_dynamite_clears_three_by_three_and_a_bomb_five_by_five()
    {
        PlayerPrefs.SetInt("Dynamit", 1);
        PlayerPrefs.SetInt("Bomb", 2);
        SavedLevel(3, -2, Mine);
        string items = "/Canvas/scrollListInv/listViewportInv/listContentInv/";
        Do("click " + items + "dinamit");
        Assert.NotNull(Find("Dynamite(Clone)"));
        Assert.Null(Find(items + "dinamit"));
        Do("wait 0.6");
        Assert.Equal(Enumerable.Repeat(11, 3), new[] { Grid[3, 2], Grid[3, 4], Grid[1, 4] });
        Assert.Equal(new[] { 0, 0, 9 }, new[] { Grid[1, 1], Grid[4, 3], Grid[0, 3] });
        Assert.Equal(5, PlayerPrefs.GetInt("coins"));
        Do("wait 0.5");
        Assert.Null(Find("Dynamite(Clone)"));

        Do("click " + items + "bomba");
        Assert.Equal("1", Label(items + "bomba/Text"));
        Assert.Equal(1, PlayerPrefs.GetInt("Bomb"));
        Do("wait 0.6");
        int y = -(int)Math.Round(Find("Bomb(Clone)").transform.position.y);
        Assert.Equal(3, y);
        Assert.Equal(Enumerable.Repeat(11, 4), new[] { Grid[5, 1], Grid[5, 5], Grid[1, 1], Grid[4, 3] });
        Assert.Equal(new[] { 0, 0, 0, -1 }, new[] { Grid[6, 3], Grid[5, 0], Grid[3, 6], Grid[0, 2] });
        Do("wait 0.5");
        Assert.Null(Find("Bomb(Clone)"));
    }

    /// <summary>
    /// X-ray raises the lamp shade's sortingOrder from 7 to 5 for 30 s. At 15 s the bar is half
    /// full, and after 30.1 s the order is back to 7. Using the last charge removes the item's
    /// button.
    /// </summary>
    [Fact]
    public void G9_xray_lifts_the_lamp_shade_for_thirty_seconds()
    {
        PlayerPrefs.SetInt("Xray", 2);
        SavedLevel(1, 1, Mine);
        string radar = "/Canvas/scrollListInv/listViewportInv/listContentInv/radar";
        SpriteRenderer shade = Find("/Player/LampShade").GetComponent<SpriteRenderer>();
        Do("click " + radar);
        Assert.Equal(5, shade.sortingOrder);
        Assert.Equal("1", Label(radar + "/Text"));
        Assert.Equal(1, PlayerPrefs.GetInt("Xray"));
        Do("wait 15");
        Assert.Equal(0.5f, Find("/Canvas/XrayBar").GetComponent<Image>().fillAmount, 2);
        Do("wait 15.1");
        Assert.Equal(7, shade.sortingOrder);
        Do("click " + radar);
        Assert.Null(Find(radar));
    }

    /// <summary>
    /// Rescue moves the miner to (1,1) and uses the last charge, and the item's button goes away.
    /// After a walk to the Shop and back with Play, he reappears at (1,1).
    /// </summary>
    [Fact]
    public void G10_rescue_puts_the_miner_back_on_the_surface_where_he_is_after_a_trip_to_the_shop()
    {
        PlayerPrefs.SetInt("Rescue", 1);
        SavedLevel(3, -2, Mine);
        Do("click /Canvas/scrollListInv/listViewportInv/listContentInv/spasiteljDusaNasih.Amin.");
        Assert.Equal(new Vector3(1, 1, 0), PlayerAt);
        Assert.Equal(0, PlayerPrefs.GetInt("Rescue"));
        Assert.Null(Find("/Canvas/scrollListInv/listViewportInv/listContentInv/spasiteljDusaNasih.Amin."));
        Do("wait 0.02", "stick -1 0", "wait 0.5", "release", "click /Canvas/Play");
        Assert.Equal("Game", Engine.SceneName);
        Assert.Equal(new Vector3(1, 1, 0), PlayerAt);
    }

    /// <summary>
    /// At 15.5 s the ad panel is absent on load and has appeared after 0.6 s. Watching adds 30 s:
    /// 14.9 + 30 - 0.02 is about 44.88, shown as 0:44.
    /// </summary>
    [Fact]
    public void G11_low_time_offers_an_ad_that_adds_thirty_seconds()
    {
        PlayerPrefs.SetFloat("TimeLeft", 15.5f);
        SavedLevel(1, 1, Mine);
        Assert.Null(Find("/Canvas/AdPanel"));
        Do("wait 0.6");
        Assert.Equal("Your time is almost up!", Label("/Canvas/AdPanel/Image/TitleText"));
        Assert.Equal("imgTime", Find("/Canvas/AdPanel/Image/ImgReward").GetComponent<Image>().sprite.name);
        Do("click /Canvas/AdPanel/Watch", "wait 0.02");
        Assert.Null(Find("/Canvas/AdPanel"));
        Assert.Equal("0:44", Label("/Canvas/Time"));
    }

    /// <summary>
    /// Three ads and their rewards: an energy ad adds 25 (0.5 to 25.5). With no ladders below
    /// ground the ad offers a rescue, and watching it returns the miner to (1,1). A coins ad adds
    /// 10 (5 to 15) and closes its panel.
    /// </summary>
    [Fact]
    public void G11_energy_rescue_and_coins_ads_give_their_rewards()
    {
        PlayerPrefs.SetFloat("Energija", 0.5f);
        SavedLevel(3, -2, Mine);
        Do("wait 0.02");
        Assert.Equal("Fill your energy", Label("/Canvas/AdPanel/Image/TitleText"));
        Do("click /Canvas/AdPanel/Watch", "wait 0.02");
        Assert.Equal(25.5f, PlayerPrefs.GetFloat("Energija"), 1);
        Assert.Null(Find("/Canvas/AdPanel"));

        PlayerPrefs.SetInt("Ladder", 0);
        SavedLevel(3, -2, Mine);
        Do("wait 0.02");
        Assert.Equal("Save yourself!", Label("/Canvas/AdPanel/Image/TitleText"));
        Do("click /Canvas/AdPanel/Watch", "wait 0.02");
        Assert.Equal(new Vector3(1, 1, 0), PlayerAt);

        PlayerPrefs.SetInt("coins", 5);
        SavedLevel(1, 1, Mine);
        Do("click /Canvas/CoinsButton", "click /Canvas/CoinsPanel/Watch", "wait 0.02");
        Assert.Equal(15, PlayerPrefs.GetInt("coins"));
        Assert.Equal("15$", Label("/Canvas/Cash"));
        Assert.Null(Find("/Canvas/CoinsPanel"));
    }
}
