/*
 * Tests for the shop scene, each driving it as a player would. Every test seeds PlayerPrefs, loads
 * the scene through Shop, clicks buttons through Do, and reads back label text and saved prefs.
 * Values set before Shop is called are already in place when the scene loads, which is how the
 * tests set levels and backpack contents.
 */
using System.Linq;
using System.Threading;
using Mine;
using UnityEngine;
using UnityEngine.UI;

public class ShopTests : Play
{
    /// <summary>
    /// Writes both currencies before loading the scene, so any prefs a test sets beforehand must
    /// also come before this call.
    /// </summary>
    static void Shop(int coins, int gems = 0)
    {
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.SetInt("gemovi", gems);
        Engine.Load("Shop");
    }

    static string Price(string button)
    {
        // A button's current price is the text of its Text child, for example "400 gold", "150
        // gems" or "MAX LEVEL".
        return Label("/Canvas/" + button + "/Text");
    }

    [Fact]
    public void H1_shop_shows_the_saved_state()
    {
        PlayerPrefs.SetInt("levelRanac", 2);
        PlayerPrefs.SetInt("levelLampa", 3);
        PlayerPrefs.SetInt("Bomb", 4);
        // Pick2 is set to 100 but does not count toward space: only Bomb 4 and Ruda5 6 fill the
        // level 2 capacity of 90, leaving the 80 free asserted below.
        PlayerPrefs.SetInt("Pick2", 100);
        PlayerPrefs.SetInt("Ruda5", 6);
        Shop(321, 7);
        Assert.Equal("Level 2", Label("/Canvas/backpackT"));
        Assert.Equal("Level 3", Label("/Canvas/lampT"));
        // No levelEkonomija pref is set, so the economy label is expected to read Level 1.
        Assert.Equal("Level 1", Label("/Canvas/economyT"));
        Assert.Equal("Count 4", Label("/Canvas/bombT"));
        Assert.Equal("Count 0", Label("/Canvas/xrayT"));
        Assert.Equal("Count 100", Label("/Canvas/pick2T"));
        Assert.Equal("321$", Label("/Canvas/Coins"));
        Assert.Equal("7", Label("/Canvas/gemovi"));
        Assert.Equal("80/90 free space.", Label("/Canvas/Ranac"));
        Assert.Null(Find("/Canvas/ChestPanel"));
    }

    [Fact]
    public void H2_upgrades_cost_gold_then_gems_and_stop_at_max_level()
    {
        Shop(1000);
        Do("click /Canvas/backpack");
        Assert.Equal("Level 2", Label("/Canvas/backpackT"));
        Assert.Equal("800$", Label("/Canvas/Coins"));
        Assert.Equal("400 gold", Price("backpack"));
        Assert.Equal("90/90 free space.", Label("/Canvas/Ranac"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelRanac"));
        // Traced with 800 coins: lamp level 2 costs 200 and level 3 costs 400, leaving 200. The
        // third click cannot pay the 600 shown next, so the level stays at 3.
        Do("click /Canvas/lamp", "click /Canvas/lamp", "click /Canvas/lamp");
        Assert.Equal("Level 3", Label("/Canvas/lampT"));
        Assert.Equal("200$", Label("/Canvas/Coins"));
        Assert.Equal("600 gold", Price("lamp"));
        // The economy upgrade to level 2 costs the last 200, leaving 0.
        Do("click /Canvas/economy");
        Assert.Equal("Level 2", Label("/Canvas/economyT"));
        Assert.Equal("0$", Label("/Canvas/Coins"));
    }

    [Fact]
    public void H2_gem_tier_and_max_level()
    {
        PlayerPrefs.SetInt("levelRanac", 3);
        PlayerPrefs.SetInt("levelEkonomija", 4);
        Shop(600, 150);
        Do("click /Canvas/backpack");
        Assert.Equal("Level 4", Label("/Canvas/backpackT"));
        // From level 4 the next backpack step is priced in gems rather than gold.
        Assert.Equal("150 gems", Price("backpack"));
        Do("click /Canvas/economy");
        Assert.Equal("Level 5", Label("/Canvas/economyT"));
        Assert.Equal("MAX LEVEL", Price("economy"));
        // The economy upgrade from 4 to 5 costs the 150 gems.
        Assert.Equal(0, PlayerPrefs.GetInt("gemovi"));
        Assert.Equal("0", Label("/Canvas/gemovi"));
        // With 0 gems this upgrade is refused: the level stays at 4 and no money panel is
        // expected.
        Do("click /Canvas/backpack");
        Assert.Equal("Level 4", Label("/Canvas/backpackT"));
        Assert.Null(Find("/Canvas/DontHaveMoneyPanel"));
    }

    [Fact]
    public void H3_consumables_are_bought_into_the_backpack()
    {
        Shop(1000);
        Do("click /Canvas/dynamite", "click /Canvas/bomb", "click /Canvas/rescue", "click /Canvas/xray", "click /Canvas/ladder");
        foreach (string item in new[] { "dynamite", "bomb", "rescue", "xray", "ladder" })
            Assert.Equal("Count 1", Label("/Canvas/" + item + "T"));
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { "Dynamit", "Bomb", "Rescue", "Xray", "Ladder" }.Select(PlayerPrefs.GetInt));
        // The five items cost 578 together (1000 to 422). Each takes one slot of the level 1
        // capacity of 70.
        Assert.Equal("422$", Label("/Canvas/Coins"));
        Assert.Equal("65/70 free space.", Label("/Canvas/Ranac"));
    }

    [Fact]
    public void H3_nothing_is_bought_without_free_space()
    {
        // 70 units of Ruda1 fill a level 1 backpack, so no free space is left for purchases.
        PlayerPrefs.SetInt("Ruda1", 70);
        Shop(1000);
        Do("click /Canvas/bomb", "click /Canvas/ladder");
        Assert.Equal("Count 0", Label("/Canvas/bombT"));
        Assert.Equal("Count 0", Label("/Canvas/ladderT"));
        Assert.Equal("1000$", Label("/Canvas/Coins"));
    }

    [Fact]
    public void H4_pickaxes_add_a_hundred_uses()
    {
        // The exact total for all five pickaxes, 1445 gold and 50 gems, so both balances end at 0.
        Shop(1445, 50);
        for (int pick = 1; pick <= 5; pick++)
            Do("click /Canvas/pick" + pick);
        for (int pick = 1; pick <= 5; pick++)
        {
            Assert.Equal("Count 100", Label("/Canvas/pick" + pick + "T"));
            Assert.Equal(100, PlayerPrefs.GetInt("Pick" + pick));
        }
        Assert.Equal("0$", Label("/Canvas/Coins"));
        Assert.Equal("0", Label("/Canvas/gemovi"));
    }

    [Fact]
    public void H5_chest_gives_a_reward_from_the_table_and_shows_it()
    {
        // 40000 covers 200 chests at 200 each even if no gold is ever won, so every open is paid
        // for.
        int coins = 40000, xrays = 0, gems = 0;
        Shop(coins);
        for (int i = 0; i < 200; i++)
        {
            Do("click /Canvas/chest");
            string reward = Find("/Canvas/ChestPanel/Reward").GetComponent<Image>().sprite.name;
            string caption = Label("/Canvas/ChestPanel/RewardText");
            // A gold caption has one leading character before the amount, which Substring(1)
            // drops. Every open costs 200, and a gold reward is added back.
            coins += reward == "imgGold" ? int.Parse(caption.Substring(1)) - 200 : -200;
            xrays += reward == "imgXray" ? 1 : 0;
            gems += reward == "imgGem" ? 1 : 0;
            Assert.Equal(coins + "$", Label("/Canvas/Coins"));
        }
        // Relies on at least one xray and one gem turning up within 200 draws.
        Assert.True(xrays > 0 && gems > 0);
        Assert.Equal("Count " + xrays, Label("/Canvas/xrayT"));
        Assert.Equal(gems.ToString(), Label("/Canvas/gemovi"));
        Do("click /Canvas/ChestPanel/Close");
        Assert.Null(Find("/Canvas/ChestPanel"));
    }

    [Fact]
    public void H6_a_purchase_that_cant_be_paid_shows_the_not_enough_money_panel()
    {
        Shop(10);
        Assert.Null(Find("/Canvas/DontHaveMoneyPanel"));
        // The chained show step is expected to report the panel path once the unaffordable bomb
        // click has happened.
        Assert.Contains("/Canvas/DontHaveMoneyPanel", Do("click /Canvas/bomb", "show"));
        Assert.Equal("Count 0", Label("/Canvas/bombT"));
        Assert.Equal("10$", Label("/Canvas/Coins"));
        Do("click /Canvas/DontHaveMoneyPanel/OK");
        Assert.Null(Find("/Canvas/DontHaveMoneyPanel"));
        // Neither the fifth pickaxe nor the chest can be paid with 10 coins, so the panel
        // reappears.
        Do("click /Canvas/pick5", "click /Canvas/chest");
        Assert.NotNull(Find("/Canvas/DontHaveMoneyPanel"));
        Assert.Equal("Count 0", Label("/Canvas/pick5T"));
    }

    [Fact]
    public void H7_back_and_play_save_and_leave_the_shop()
    {
        Shop(100);
        Do("click /Canvas/ladder", "click /Canvas/Back");
        Assert.Equal("Menu", Engine.SceneName);
        // A ladder costs 3, and leaving by Back writes the reduced balance to prefs.
        Assert.Equal(97, PlayerPrefs.GetInt("coins"));
        Engine.Load("Shop");
        Do("click /Canvas/ladder", "click /Canvas/Play");
        Assert.Equal("Game", Engine.SceneName);
        Assert.Equal(94, PlayerPrefs.GetInt("coins"));
        Engine.Load("Shop");
        Runner.First<GoToGame>().Go();
        Engine.Settle();
        Assert.Equal("Game", Engine.SceneName);
        Engine.Load("Shop");
        shopScript shop = Runner.First<shopScript>();
        // IsBackground keeps a stalled load from holding the test process open.
        Thread load = new Thread(shop.LoadGameInBackground) { IsBackground = true };
        load.Start();
        // Join returns false if the background load takes longer than 2000 ms.
        Assert.True(load.Join(2000), "loading in the background holds up the frame");
        Engine.Settle();
        // Loading alone does not change scene; the switch happens only when LaunchGame is called.
        Assert.Equal("Shop", Engine.SceneName);
        shop.LaunchGame();
        Engine.Settle();
        Assert.Equal("Game", Engine.SceneName);
    }
}
