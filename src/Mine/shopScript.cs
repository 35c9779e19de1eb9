/*
 * Runs the shop screen. Start attaches a handler to every button, loads the saved player state
 * through playerScript and fills in the coin, gem, level, item-count and backpack-space labels.
 * Each purchase handler calls a price check on player, raises the matching counter, saves it, and
 * rewrites both the label and the price on the button. The labels also act as the source of the
 * current level or count, because handlers parse them back. Upgrades have four gold tiers and one
 * gem tier, consumables also need free backpack space, and the chest draws from nizNagrada.
 * nazadNaMeni and goToGame save everything before they change scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Events;

namespace Mine
{
    public class shopScript : MonoBehaviour
    {
        /// <summary>
        /// Assigned in the Inspector. Start adds a listener to every one, so an unassigned button
        /// raises an exception there, and the listeners after it are never attached.
        /// </summary>
        public Button backpack;
        public Button lamp;
        public Button economy;
        public Button dynamite;
        public Button bomb;
        public Button xray;
        public Button ladder;
        public Button rescue;
        public Button chest;
        public Button pick1;
        public Button pick2;
        public Button pick3;
        public Button pick4;
        public Button pick5;
        public Button close;
        

        /// <summary>
        /// The handlers parse these labels as well as display them, taking the second
        /// space-separated word. The texts must therefore stay in the "Level N" or "Count N" form,
        /// or int.Parse throws.
        /// </summary>
        public Text backpackT;
        public Text lampT;
        public Text economyT;
        public Text dynamiteT;
        public Text bombT;
        public Text xrayT;
        public Text ladderT;
        public Text rescueT;
        public Text chestT;
        public Text pick1T;
        public Text pick2T;
        public Text pick3T;
        public Text pick4T;
        public Text pick5T;
        public Text pareT;
        /// <summary>
        /// Read from the PlayerPrefs key "gemovi" in Start. The shown handlers check player.gemovi
        /// instead, and only TryToBuyPremiumItem compares against this copy.
        /// </summary>
        int gemovi;
        public GameObject DontHaveMoneyPanel;
        public GameObject chestPanel;
        
        public Sprite imgGem;
        public Sprite imgGold;
        public Sprite imgXray;
        /// <summary>
        /// tuStavi and tuText are the image and caption inside chestPanel that setImg fills with
        /// the drawn reward.
        /// </summary>
        public Image tuStavi;
        public Text tuText;



        /// <summary>
        /// The single player state shared by every handler. All coin, gem, level and count reads
        /// and saves in this class go through this instance.
        /// </summary>
        playerScript player = new playerScript();

        /// <summary>
        /// Reward table for the chest. Each entry is a case number in setImg's switch: 1 to 3 are
        /// gold amounts, 4 is an x-ray and 5 is a gem.
        /// </summary>
        int[] nizNagrada = new int[] { 1, 1, 1, 2, 1, 2, 3, 1, 2, 1, 1, 4, 2, 1, 5, 3, 2, 3, 4, 1 };

        /// <summary>
        /// Assigned only by LoadGameInBackground. LaunchGame dereferences it, so
        /// LoadGameInBackground must run first.
        /// </summary>
        AsyncOperation async;

        /// <summary>
        /// Starts loading the "Game" scene with activation held back. The loaded scene stays
        /// inactive until LaunchGame sets allowSceneActivation to true.
        /// </summary>
        public void LoadGameInBackground()
        {
            async = Application.LoadLevelAsync("Game");
            async.allowSceneActivation = false;
            // With activation disabled, the reported progress stops at 0.9. It only grows between
            // frames, so it is logged once here and not waited for.
            if (async.progress < 0.9f)
            {
                Debug.Log(async.progress);
            }
        }

        // Start is called before the first frame update

        private void Start()
        {

            // The chest result panel starts hidden. OpenChest shows it and closeChest hides it.
            chestPanel.SetActive(false);

            gemovi = PlayerPrefs.GetInt("gemovi");
            backpack.onClick.AddListener(UpgradeBackpack);
            lamp.onClick.AddListener(UpgradeLamp);
            economy.onClick.AddListener(UpgradeEconomy);
            dynamite.onClick.AddListener(BuyDynamite);
            bomb.onClick.AddListener(BuyBomb);
            xray.onClick.AddListener(BuyXray);
            ladder.onClick.AddListener(BuyLadder);
            rescue.onClick.AddListener(BuyRescue);
            chest.onClick.AddListener(OpenChest);
            pick1.onClick.AddListener(BuyPick1);
            pick2.onClick.AddListener(BuyPick2);
            pick3.onClick.AddListener(BuyPick3);
            pick4.onClick.AddListener(BuyPick4);
            pick5.onClick.AddListener(BuyPick5);
            close.onClick.AddListener(closeChest);
            // Loads the saved state into player before any label is written. The sacuvaj calls
            // then write the coin and gem values back.
            player.ucitajSveSve();
            player.sacuvajCoins();
            player.sacuvajGem();
            player.ispisiVrednosti(ref  backpackT,ref lampT,ref economyT,ref dynamiteT,ref bombT,ref xrayT,ref ladderT,ref rescueT,ref chestT,ref pick1T,ref pick2T,ref pick3T,ref pick4T,ref pick5T);
            player.ispisiPare(ref pareT);
            // Looks the gem label up by its hierarchy path. Renaming or moving "/Canvas/gemovi"
            // makes Find return null and this line throw.
            GameObject.Find("/Canvas/gemovi").GetComponent<Text>().text = player.gemovi.ToString();
            player.ucitajRanac();
            player.sacuvajCoins();
            // The backpack line reads "free/capacity free space.". For example, preostaloMesta 3
            // and velicinaRanca 10 give "3/10 free space.".
            GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = player.preostaloMesta.ToString() + "/" + player.velicinaRanca.ToString() + " free space.";

        }
        public void LaunchGame()
        {
            async.allowSceneActivation = true;
        }
        // Update is called once per frame
        void Update()
        {

        }
        /// <summary>
        /// Backpack upgrade. The next level is taken from the label: "Level 2" gives level 3.
        /// Targets 2 to 4 use the gold tier, target 5 costs 150 gems, and anything higher goes to
        /// ShowPanel.
        /// </summary>
        void UpgradeBackpack()
        {
            int level = int.Parse(backpackT.text.Split(' ')[1]) + 1;
            if (level < 5)
            {
                // The gold price uses levelRanac before the increase. For example, at level 2 the
                // check is smanjiCoins(400), and nothing changes unless it returns true.
                if (player.smanjiCoins(200 * player.levelRanac))
                {
                    player.povecajLevelRanca();
                    backpackT.text = "Level " + level;
                    player.sacuvajLevelRanac();
                    player.ispisiPare(ref pareT);
                    player.ucitajRanac();
                    GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = player.preostaloMesta.ToString() + "/" + player.velicinaRanca.ToString() + " free space.";
                    // After the upgrade, the button shows the next price. Below level 4 this is
                    // 200 times the new levelRanac, so level 3 shows "600 gold". At level 4 the
                    // last step costs gems, so it shows "150 gems".
                    if (level < 4)
                    {
                        backpack.GetComponentInChildren<Text>().text = (200 * player.levelRanac).ToString() + " gold";
                    }
                    else
                    {
                        backpack.GetComponentInChildren<Text>().text = "150 gems";
                    }
                }

            }
            else if (level < 6)
            {
                // The gem tier checks player.gemovi directly. If there are fewer than 150 gems,
                // nothing happens and no panel is shown.
                if (player.gemovi >= 150)
                {
                    player.gemovi -= 150;
                    player.sacuvajGem();
                    GameObject.Find("/Canvas/gemovi").GetComponent<Text>().text = player.gemovi.ToString();
                    player.povecajLevelRanca();
                    backpackT.text = "Level " + level;
                    player.sacuvajLevelRanac();
                    player.ucitajRanac();
                    // Level 5 is the last one. The next click parses "Level 5", gets 6, and goes
                    // to the else branch.
                    backpack.GetComponentInChildren<Text>().text = "MAX LEVEL";
                    GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = player.preostaloMesta.ToString() + "/" + player.velicinaRanca.ToString() + " free space.";
                }

            }
            else
            {
                ShowPanel();
            }
            
            
        }

        
        /// <summary>
        /// Hides the chest result panel. This is wired to the close button.
        /// </summary>
        void closeChest()
        {
            chestPanel.SetActive(false);
        }
        /// <summary>
        /// Lamp upgrade, using the same tiers as UpgradeBackpack: gold up to level 4 at 200
        /// times levelLampa, then 150 gems for level 5. It also refreshes the backpack-space line after
        /// the upgrade.
        /// </summary>
        void UpgradeLamp()
        {

            int level = int.Parse(lampT.text.Split(' ')[1]) + 1;
            if (level < 5)
            {
                if (player.smanjiCoins(200 * player.levelLampa))
                {

                    player.povecajLevelLampe();
                    lampT.text = "Level " + level;
                    player.sacuvajLevelLampa();
                    player.ispisiPare(ref pareT);
                    player.ucitajRanac();
                    GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = player.preostaloMesta.ToString() + "/" + player.velicinaRanca.ToString() + " free space.";
                    if (level < 4)
                    {
                        lamp.GetComponentInChildren<Text>().text = (200 * player.levelLampa).ToString() + " gold";
                    }
                    else
                    {
                        lamp.GetComponentInChildren<Text>().text = "150 gems";
                    }
                }
            }
            else if (level < 6)
            {
                if (player.gemovi >= 150)
                {
                    player.gemovi -= 150;
                    player.sacuvajGem();
                    GameObject.Find("/Canvas/gemovi").GetComponent<Text>().text = player.gemovi.ToString();
                    player.povecajLevelLampe();
                    lampT.text = "Level " + level;
                    player.sacuvajLevelLampa();
                    player.ucitajRanac();
                    lamp.GetComponentInChildren<Text>().text = "MAX LEVEL";
                    GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = player.preostaloMesta.ToString() + "/" + player.velicinaRanca.ToString() + " free space.";
                }
            }
            else
            {
                ShowPanel();
            }
        }

        /// <summary>
        /// Economy upgrade, following the same tier rules with levelEkonomija as the price
        /// multiplier.
        /// </summary>
        void UpgradeEconomy()
        {
            int level = int.Parse(economyT.text.Split(' ')[1]) + 1;
            if (level < 5)
            {
                if (player.smanjiCoins(200 * player.levelEkonomija))
                {
                    player.povecajLevelEkonomije();
                    economyT.text = "Level " + level;
                    player.sacuvajLevelEkonomija();
                    player.ispisiPare(ref pareT);
                    player.ucitajRanac();
                    GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = player.preostaloMesta.ToString() + "/" + player.velicinaRanca.ToString() + " free space.";
                    if (level < 4)
                    {
                        economy.GetComponentInChildren<Text>().text = (200 * player.levelEkonomija).ToString() + " gold";
                    }
                    else
                    {
                        economy.GetComponentInChildren<Text>().text = "150 gems";
                    }
                }
            }
            else if (level < 6)
            {
                if (player.gemovi >= 150)
                {
                    player.gemovi -= 150;
                    player.sacuvajGem();
                    GameObject.Find("/Canvas/gemovi").GetComponent<Text>().text = player.gemovi.ToString();
                    player.povecajLevelEkonomije();
                    economyT.text = "Level " + level;
                    player.sacuvajLevelEkonomija();
                    player.ucitajRanac();
                    economy.GetComponentInChildren<Text>().text = "MAX LEVEL";
                    GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = player.preostaloMesta.ToString() + "/" + player.velicinaRanca.ToString() + " free space.";
                }
            }
            else
            {
                ShowPanel();
            }
        }

        /// <summary>
        /// Buys one dynamite for the 75 price. Like the other consumables, it requires free
        /// backpack space.
        /// </summary>
        void BuyDynamite()
        {
         
            // If preostaloMesta is 0, the whole purchase is skipped silently and no price check
            // runs.
            if (player.preostaloMesta > 0)
            {
                if (player.smanjiCoins(75))
                {
                    player.povecajDynamit();
                    // The shown count is the label's number plus one, so "Count 4" becomes "Count
                    // 5". This updates the label independently of the value player stores.
                    int count = int.Parse(dynamiteT.text.Split(' ')[1]) + 1;
                    dynamiteT.text = "Count " + count;
                    player.sacuvajDynamit();
                    player.ispisiPare(ref pareT);
                    // ucitajRanac runs after saving, so the free-space line reflects the item just
                    // added.
                    player.ucitajRanac();
                    GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = player.preostaloMesta.ToString() + "/" + player.velicinaRanca.ToString() + " free space.";
                }
                else
                {
                    ShowPanel();
                }
            }
            
        }

        /// <summary>
        /// Buys a bomb for 150, with the same space check and label update as BuyDynamite.
        /// </summary>
        void BuyBomb()
        {
            if (player.preostaloMesta > 0)
            {
                if (player.smanjiCoins(150))
                {
                    player.povecajBomb();
                    int count = int.Parse(bombT.text.Split(' ')[1]) + 1;
                    bombT.text = "Count " + count;
                    player.sacuvajBomb();
                    player.ispisiPare(ref pareT);
                    player.ucitajRanac();
                    GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = player.preostaloMesta.ToString() + "/" + player.velicinaRanca.ToString() + " free space.";
                }
                else
                {
                    ShowPanel();
                }
            }
            
        }

        /// <summary>
        /// Buys a rescue for 100.
        /// </summary>
        void BuyRescue()
        {
            if (player.preostaloMesta > 0)
            {
                if (player.smanjiCoins(100))
                {
                    player.povecajRescue();
                    int count = int.Parse(rescueT.text.Split(' ')[1]) + 1;
                    rescueT.text = "Count " + count;
                    player.sacuvajRescue();
                    player.ispisiPare(ref pareT);
                    player.ucitajRanac();
                    GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = player.preostaloMesta.ToString() + "/" + player.velicinaRanca.ToString() + " free space.";
                }
                else
                {
                    ShowPanel();
                }
            }
        }

        /// <summary>
        /// Buys an x-ray for 250. setImg also calls it for a type-4 chest reward.
        /// </summary>
        void BuyXray()
        {
            if (player.preostaloMesta > 0)
            {
                if (player.smanjiCoins(250))
                {
                    player.povecajXray();
                    int count = int.Parse(xrayT.text.Split(' ')[1]) + 1;
                    xrayT.text = "Count " + count;
                    player.sacuvajXray();
                    player.ispisiPare(ref pareT);
                    player.ucitajRanac();
                    GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = player.preostaloMesta.ToString() + "/" + player.velicinaRanca.ToString() + " free space.";
                }
                else
                {
                    ShowPanel();
                }
            }
        }

        /// <summary>
        /// Buys a ladder for a price of 3, with the same space check and count update as the other
        /// consumables.
        /// </summary>
        void BuyLadder()
        {
            if (player.preostaloMesta > 0)
            {
                if (player.smanjiCoins(3))
                {
                    player.povecajLadder();
                    int count = int.Parse(ladderT.text.Split(' ')[1]) + 1;
                    ladderT.text = "Count " + count;
                    player.sacuvajLadder();
                    player.ispisiPare(ref pareT);
                    player.ucitajRanac();
                    GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = player.preostaloMesta.ToString() + "/" + player.velicinaRanca.ToString() + " free space.";
                }
                else
                {
                    ShowPanel();
                }
            }
        }
        /// <summary>
        /// Opens a chest for 200, draws a reward, applies it through setImg, shows the coins left
        /// and then the result panel.
        /// </summary>
        void OpenChest()
        {

            if (player.smanjiCoins(200))
            {
                Debug.Log("hop");
                System.Random random = new System.Random();
                // Next(0, 20) returns 0 to 19, so any entry of nizNagrada can be drawn. A new
                // Random is created on each click.
                int rnd = random.Next(0, 20);
                setImg(tuStavi, rnd, tuText);
                player.ispisiPare(ref pareT);

                chestPanel.SetActive(true);
            }
            else
            {
                ShowPanel();
            }
        }
        /// <summary>
        /// Buys pickaxe tier 1 for 20. Pickaxe purchases skip the backpack-space check, and the
        /// shown count grows by 100 per purchase.
        /// </summary>
        void BuyPick1()
        {
            
                if (player.smanjiCoins(20))
                {
                    player.povecajPick1();
                    // "Count 0" becomes "Count 100" here, which matches the 100-per-purchase step
                    // in the method comment.
                    int count = int.Parse(pick1T.text.Split(' ')[1]) + 100;
                    pick1T.text = "Count " + count;
                    player.sacuvajPick1();
                    player.ispisiPare(ref pareT);


                }
                else
                {
                    ShowPanel();
                }
            
        }
        /// <summary>
        /// Pickaxe tier 2 for 75, using the same +100 label step as BuyPick1.
        /// </summary>
        void BuyPick2()
        {
            if (player.smanjiCoins(75))
            {
                player.povecajPick2();
                int count = int.Parse(pick2T.text.Split(' ')[1]) + 100;
                pick2T.text = "Count " + count;
                player.sacuvajPick2();
                player.ispisiPare(ref pareT);

            }
            else
            {
                ShowPanel();
            }
        }
        /// <summary>
        /// Pickaxe tier 3 for 400.
        /// </summary>
        void BuyPick3()
        {
            
            if (player.smanjiCoins(400))
            {
                player.povecajPick3();
                int count = int.Parse(pick3T.text.Split(' ')[1]) + 100;
                pick3T.text = "Count " + count;
                player.sacuvajPick3();
                player.ispisiPare(ref pareT);

            }
            else
            {
                ShowPanel();
            }
        }
        /// <summary>
        /// Pickaxe tier 4 for 950.
        /// </summary>
        void BuyPick4()
        {
           
            if (player.smanjiCoins(950))
            {
                player.povecajPick4();
                int count = int.Parse(pick4T.text.Split(' ')[1]) + 100;
                pick4T.text = "Count " + count;
                player.sacuvajPick4();
                player.ispisiPare(ref pareT);

            }
            else
            {
                ShowPanel();
            }
        }
        /// <summary>
        /// Pickaxe tier 5 costs 50 gems instead of gold, and the gem label is updated directly.
        /// </summary>
        void BuyPick5()
        {
            // Unlike the upgrade handlers, this reloads the gem count with ucitajGem before the
            // check, so the check uses the stored value.
            player.gemovi = player.ucitajGem();
            if (player.gemovi >= 50)
            {
                player.gemovi -= 50;
                player.sacuvajGem();
                GameObject.Find("/Canvas/gemovi").GetComponent<Text>().text = player.gemovi.ToString();
                player.povecajPick5();
                int count = int.Parse(pick5T.text.Split(' ')[1]) + 100;
                pick5T.text = "Count " + count;
                player.sacuvajPick5();
                player.ispisiPare(ref pareT);
            }
            else
            {
                ShowPanel();
            }
        }

        /// <summary>
        /// Compares the price with the gemovi field loaded in Start, not with player.gemovi. An
        /// equal amount passes, for example price 50 with 50 gems.
        /// </summary>
        bool TryToBuyPremiumItem(int price)
        {
            if (price > gemovi)
            {
                ShowPanel();
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Saves all player state with sacuvajSveSve before replacing the scene with "Menu". If the
        /// order were reversed, the save would run after the shop's objects start being unloaded.
        /// </summary>
        public void nazadNaMeni()
        {
            player.sacuvajSveSve();

            SceneManager.LoadScene("Menu", LoadSceneMode.Single);
        }
        /// <summary>
        /// Saves everything and then starts an asynchronous load of "Game", so the shop's purchases
        /// are written before the scene switch.
        /// </summary>
        public void goToGame()
        {
            player.sacuvajSveSve();
            try
            {
                SceneManager.LoadSceneAsync("Game");
            }
            catch (Exception)
            {
                SceneManager.LoadSceneAsync("Game");
            }
        }

        private void ShowPanel()
        {
            DontHaveMoneyPanel.SetActive(true);
        }

        /// <summary>
        /// Applies a chest reward. The table entry at index r picks a sprite, a caption and what is
        /// added to player. Coin rewards are saved and the gold label is refreshed immediately.
        /// </summary>
        public void setImg(Image image, int r, Text txt)
        {
            // For example, r = 14 reads nizNagrada[14] = 5, the gem case. r = 11 reads 4, the
            // x-ray case.
            switch (nizNagrada[r])
            {
                case 1:
                    image.sprite = imgGold;
                    txt.text = "x1";
                    player.coins += 1;
                    player.sacuvajCoins();
                    player.ispisiPare(ref pareT);
                    break;
                case 2:
                    image.sprite = imgGold;
                    txt.text = "x10";
                    player.coins += 10;
                    player.sacuvajCoins();
                    player.ispisiPare(ref pareT);
                    break;
                case 3:
                    image.sprite = imgGold;
                    txt.text = "x100";
                    player.coins += 100;
                    player.sacuvajCoins();
                    player.ispisiPare(ref pareT);
                    break;
                case 4:
                    image.sprite = imgXray;
                    txt.text = "x1";
                    player.coins += 250;
                    // The 250 coins added above exactly cover BuyXray's price. With free
                    // backpack space, the x-ray is bought and coins end where they started. With
                    // no space, BuyXray returns early and the 250 coins are kept and saved.
                    BuyXray();
                    player.sacuvajCoins();
                    break;
                // A single gem is added and saved through sacuvajGem, and the gem label is
                // rewritten directly because ispisiPare only handles the gold label here.
                case 5:
                    image.sprite = imgGem;
                    txt.text = "x1";
                    player.gemovi += 1;
                    player.sacuvajGem();
                    GameObject.Find("/Canvas/gemovi").GetComponent<Text>().text = player.gemovi.ToString();
                    break;
            }
        }
    }
}
