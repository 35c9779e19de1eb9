/*
 * Runs a tile-based mining game's digging loop and pickaxe inventory. Start loads the saved player
 * state, fills the ore and item counters, picks the first pickaxe that still has durability, and
 * removes inventory entries whose count is zero. StartDigging chooses a target cell next to the
 * player and sets the joystick's IsDigging flag. Update then advances a timer that shows crack
 * tiles and, once PickTime has passed, clears the cell, pays through GiveMoney, wears the pickaxe
 * and spends energy. Update also refills energy, caps it at 100, and can show the energy ad panel
 * once. Explosion clears a square of cells in one pass.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;

public class PickaxeManager : MonoBehaviour
{
    /// <summary>
    /// Seconds of held digging needed to break one cell; whickPickIsPicked sets it, and Update
    /// compares CurrentTime against it.
    /// </summary>
    public float PickTime;
    /// <summary>
    /// Digging time built up for the current target cell; StartDigging sets it to zero and Update
    /// adds Time.deltaTime each frame.
    /// </summary>
    private float CurrentTime;
    public Button rudaButton1;
    public Button rudaButton2;
    public Button rudaButton3;
    public Button rudaButton4;
    public Button rudaButton5;
    public Button rudaButton6;
    public Button rudaButton7;
    public Button picc1;
    public Button picc2;
    public Button picc3;
    public Button picc4;
    public Button picc5;
    public Tile crack1;
    public Tile crack2;
    public Tile crack3;
    /// <summary>
    /// Tilemap cell being dug, shared by StartDigging, Update and StopDigging; Explosion also
    /// overwrites it, so after a blast it points at the last cell that blast cleared.
    /// </summary>
    private Vector3Int TileLocation = new Vector3Int(1, 1, 0);
    /// <summary>
    /// Cell offset from the player toward the dig target, -1, 0 or 1, set by StartDigging and
    /// reused every frame in Update.
    /// </summary>
    private int Xdifference;
    private int Ydifference;
    public GameObject levelgen;
    public GameObject player;
    public GameObject joystickObject;
    public playerScript zaCuvanje;
    public Tilemap maintilemap;
    public Tilemap oretilemap;
    public Tilemap digtilemap;
    public LevelGenerator instance;
    public FixedJoystick joystick;
    public RectTransform ah;
    public Text ahcounter;
    /// <summary>
    /// Index 0 to 4 of the selected pickaxe, which chooses the counter in proveriMuDurability and
    /// skidajMuDurabilitySine.
    /// </summary>
    private int pickedPick;
    /// <summary>
    /// Set once each crack stage has been drawn so its tile is placed a single time per dig;
    /// StopDigging clears both flags.
    /// </summary>
    private bool SecondCrack = false;
    private bool ThirdCrack = false;
    public GameObject adPanel;
    public Sprite imgEnergy;
    public AudioSource dig;
    public AudioSource cing;
    /// <summary>
    /// Set after the energy ad panel opens and never cleared here, so the panel opens at most once
    /// while this component lives.
    /// </summary>
    private bool prikazanaReklama = false;
    private int potrebnoGolda;
    private int trenutnoGolda;
    // Start is called before the first frame update
    void Start()
    {
        // The saved state has to be loaded before any counter below is read or shown.
        zaCuvanje = new playerScript();
        zaCuvanje.ucitajSveSve();
        instance = levelgen.GetComponent<LevelGenerator>();
        joystick = joystickObject.GetComponent<FixedJoystick>();
        rudaButton1.GetComponentInChildren<Text>().text = zaCuvanje.ruda1.ToString();
        rudaButton2.GetComponentInChildren<Text>().text = zaCuvanje.ruda2.ToString();
        rudaButton3.GetComponentInChildren<Text>().text = zaCuvanje.ruda3.ToString();
        rudaButton4.GetComponentInChildren<Text>().text = zaCuvanje.ruda4.ToString();
        rudaButton5.GetComponentInChildren<Text>().text = zaCuvanje.ruda5.ToString();
        rudaButton6.GetComponentInChildren<Text>().text = zaCuvanje.ruda6.ToString();
        rudaButton7.GetComponentInChildren<Text>().text = zaCuvanje.ruda7.ToString();
        // Tries pickaxes 0 to 4 in order and stops at the first with durability above zero;
        // exceptions are swallowed so the loop goes on to the next index. If none has durability,
        // the last call leaves pickaxe 4 selected. This runs before the empty pickaxe entries are
        // destroyed below.
        for (int pick = 0; pick < 5; pick++) { try { whickPickIsPicked(pick); if (proveriMuDurability() > 0) break; } catch { } }
        // A pickaxe with durability gets its count and a click listener that selects it; at zero
        // its inventory entry is destroyed instead, and the same pattern follows for bomb,
        // dynamite, radar and rescue.
        if (zaCuvanje.pick1 > 0)
        {
            picc1.GetComponentInChildren<Text>().text = zaCuvanje.pick1.ToString();
            picc1.onClick.AddListener(() => {whickPickIsPicked(0);});
        } else { Destroy(GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/pijuc1")); };
        if (zaCuvanje.pick2 > 0)
        {
            picc2.GetComponentInChildren<Text>().text = zaCuvanje.pick2.ToString();
            picc2.onClick.AddListener(() => {whickPickIsPicked(1);});
        } else { Destroy(GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/pijuc2")); };
        if (zaCuvanje.pick3 > 0)
        {
            picc3.GetComponentInChildren<Text>().text = zaCuvanje.pick3.ToString();
            picc3.onClick.AddListener(() => {whickPickIsPicked(2);});
        } else { Destroy(GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/pijuc3")); };
        if (zaCuvanje.pick4 > 0)
        {
            picc4.GetComponentInChildren<Text>().text = zaCuvanje.pick4.ToString();
            picc4.onClick.AddListener(() => {whickPickIsPicked(3);});
        } else { Destroy(GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/pijuc4")); };
        if (zaCuvanje.pick5 > 0)
        {
            picc5.GetComponentInChildren<Text>().text = zaCuvanje.pick5.ToString();
            picc5.onClick.AddListener(() => {whickPickIsPicked(4);});
        } else { Destroy(GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/pijuc5")); };
        if (zaCuvanje.bomb > 0)
        {
            GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/bomba").GetComponentInChildren<Text>().text = zaCuvanje.bomb.ToString();
        } else { Destroy(GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/bomba")); };
        if (zaCuvanje.dynamit > 0)
        {
            GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/dinamit").GetComponentInChildren<Text>().text = zaCuvanje.dynamit.ToString();
        } else { Destroy(GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/dinamit")); };
        if (zaCuvanje.xray > 0)
        {
            GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/radar").GetComponentInChildren<Text>().text = zaCuvanje.xray.ToString();
        } else { Destroy(GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/radar")); };
        if (zaCuvanje.rescue > 0)
        {
            GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/spasiteljDusaNasih.Amin.").GetComponentInChildren<Text>().text = zaCuvanje.rescue.ToString();
        } else { Destroy(GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/spasiteljDusaNasih.Amin.")); };
        // With no ladders the button stays visible but is disabled and greyed, and still shows its
        // count of 0.
        if (zaCuvanje.ladder > 0)
        {
            GameObject.Find("/Canvas/LadderButton/Text").GetComponent<Text>().text = zaCuvanje.ladder.ToString();
        } else {
            GameObject.Find("/Canvas/LadderButton").GetComponent<Button>().enabled = false;
            GameObject.Find("/Canvas/LadderButton/Text").GetComponent<Text>().text = zaCuvanje.ladder.ToString();
            GameObject.Find("/Canvas/LadderButton").GetComponent<Image>().color = Color.gray;
        };
        GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = zaCuvanje.preostaloMesta.ToString() + "/" + zaCuvanje.velicinaRanca.ToString() + " free space.";
    }

    /// <summary>
    /// Selecting a pickaxe changes its break time with PickTime = 1.5 / (1 + pick * 0.8): pick 0
    /// takes 1.5 s, pick 1 about 0.83 s and pick 4 about 0.36 s. All buttons are tinted black and
    /// the chosen one white, then the choice is saved and stored in pickedPick.
    /// </summary>
    public void whickPickIsPicked(int pick)
    {
        PickTime = 1.5f / (1.0f + (pick*0.8f));
        setAllActive();
        switch (pick)
        {
            case 0:
                picc1.GetComponent<Image>().color = Color.white;
                break;
            case 1:
                picc2.GetComponent<Image>().color = Color.white;
                break;
            case 2:
                picc3.GetComponent<Image>().color = Color.white;
                break;
            case 3:
                picc4.GetComponent<Image>().color = Color.white;
                break;
            case 4:
                picc5.GetComponent<Image>().color = Color.white;
                break;
        }
        zaCuvanje.kojiPick = pick-1;
        zaCuvanje.sacuvajPick();
        pickedPick = pick;
    }
    /// <summary>
    /// Moves the player back to (1, 1, 0) without using a rescue item.
    /// </summary>
    public void rescueZaBadava()
    {
        player.transform.position = new Vector3(1, 1, 0);
    }
    /// <summary>
    /// Uses one rescue item only when the count is above zero: saves the new count, moves the
    /// player to (1, 1, 0), then either updates the inventory label or removes the entry once it
    /// reaches zero. With no items nothing happens.
    /// </summary>
    public void rescueeeee()
    {
        if (zaCuvanje.rescue > 0)
        {
            zaCuvanje.rescue--;
            zaCuvanje.sacuvajRescue();
            player.transform.position = new Vector3(1, 1, 0);
            if (zaCuvanje.rescue > 0)
            {
                GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/spasiteljDusaNasih.Amin.").GetComponentInChildren<Text>().text = zaCuvanje.rescue.ToString();
            } else { Destroy(GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/spasiteljDusaNasih.Amin.")); };
        }
        return;
    }
    /// <summary>
    /// Takes one durability point from the selected pickaxe, saves it and refreshes its label.
    /// There is no lower bound here, but Update only calls it after proveriMuDurability returns
    /// more than zero.
    /// </summary>
    public void skidajMuDurabilitySine()
    {
        switch (pickedPick)
        {
            case 0:
                zaCuvanje.pick1--;
                zaCuvanje.sacuvajPick1();
                picc1.GetComponentInChildren<Text>().text = zaCuvanje.pick1.ToString();
                break;
            case 1:
                zaCuvanje.pick2--;
                zaCuvanje.sacuvajPick2();
                picc2.GetComponentInChildren<Text>().text = zaCuvanje.pick2.ToString();
                break;
            case 2:
                zaCuvanje.pick3--;
                zaCuvanje.sacuvajPick3();
                picc3.GetComponentInChildren<Text>().text = zaCuvanje.pick3.ToString();
                break;
            case 3:
                zaCuvanje.pick4--;
                zaCuvanje.sacuvajPick4();
                picc4.GetComponentInChildren<Text>().text = zaCuvanje.pick4.ToString();
                break;
            case 4:
                zaCuvanje.pick5--;
                zaCuvanje.sacuvajPick5();
                picc5.GetComponentInChildren<Text>().text = zaCuvanje.pick5.ToString();
                break;
        }
    }
    /// <summary>
    /// Each tint has its own try so a failure on one button does not skip the others.
    /// </summary>
    public void setAllActive()
    {
        try {
            picc1.GetComponent<Image>().color = Color.black;
        } catch {}
        try {
            picc2.GetComponent<Image>().color = Color.black;
        } catch {}
        try {
            picc3.GetComponent<Image>().color = Color.black;
        } catch {}
        try {
            picc4.GetComponent<Image>().color = Color.black;
        } catch {}
        try {
            picc5.GetComponent<Image>().color = Color.black;
        } catch {}
    }
    /// <summary>
    /// Returns the selected pickaxe's durability, or 0 when pickedPick is outside 0 to 4, which
    /// also blocks digging in Update.
    /// </summary>
    public int proveriMuDurability()
    {
        switch (pickedPick)
        {
            case 0:
                return zaCuvanje.pick1;
            case 1:
                return zaCuvanje.pick2;
            case 2:
                return zaCuvanje.pick3;
            case 3:
                return zaCuvanje.pick4;
            case 4:
                return zaCuvanje.pick5;
        }
        return 0;
    }

    /// <summary>
    /// Ore values 1 to 7 add one unit of that ore and pay 1, 5, 10, 15, 25, 35 or 50; any other
    /// value pays nothing. A paid cell plays cing and an unpaid one plays dig.
    /// </summary>
    public void GiveMoney(int oreValue)
    {
        int whatsAdded = 0;
        switch (oreValue)
        {
            case 1:
                whatsAdded = 1;
                zaCuvanje.ruda1++;
                zaCuvanje.sacuvajRuda1();
                rudaButton1.GetComponentInChildren<Text>().text = zaCuvanje.ruda1.ToString();
                break;
            case 2:
                whatsAdded = 5;
                zaCuvanje.ruda2++;
                zaCuvanje.sacuvajRuda2();
                rudaButton2.GetComponentInChildren<Text>().text = zaCuvanje.ruda2.ToString();
                break;
            case 3:
                whatsAdded = 10;
                zaCuvanje.ruda3++;
                zaCuvanje.sacuvajRuda3();
                rudaButton3.GetComponentInChildren<Text>().text = zaCuvanje.ruda3.ToString();
                break;
            case 4:
                whatsAdded = 15;
                zaCuvanje.ruda4++;
                zaCuvanje.sacuvajRuda4();
                rudaButton4.GetComponentInChildren<Text>().text = zaCuvanje.ruda4.ToString();
                break;
            case 5:
                whatsAdded = 25;
                zaCuvanje.ruda5++;
                zaCuvanje.sacuvajRuda5();
                rudaButton5.GetComponentInChildren<Text>().text = zaCuvanje.ruda5.ToString();
                break;
            case 6:
                whatsAdded = 35;
                zaCuvanje.ruda6++;
                zaCuvanje.sacuvajRuda6();
                rudaButton6.GetComponentInChildren<Text>().text = zaCuvanje.ruda6.ToString();
                break;
            case 7:
                whatsAdded = 50;
                zaCuvanje.ruda7++;
                zaCuvanje.sacuvajRuda7();
                rudaButton7.GetComponentInChildren<Text>().text = zaCuvanje.ruda7.ToString();
                break;
        }
        if (whatsAdded>0)
        {
            cing.Play();
        } else {
            dig.Play();
        }
        // Payout scales by economy over ten; for example whatsAdded 25 with economy 4 gives 100 /
        // 10 = 10 coins, and the result is then copied to the saved coins.
        instance.pare += (whatsAdded*instance.economy)/10;
        instance.value+=whatsAdded;
        instance.skripta.coins = instance.pare;
        instance.skripta.sacuvajCoins();
        // The running total stored under "value" is read back in Update and compared with
        // "NeededGold" to decide whether the ad panel opens.
        PlayerPrefs.SetInt("value", instance.value);
    }

    // Update is called once per frame
    void Update()
    {
        // Backpack space is reloaded and shown every frame so that changes made elsewhere appear
        // here.
        zaCuvanje.ucitajRanac();
        GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = zaCuvanje.preostaloMesta.ToString() + "/" + zaCuvanje.velicinaRanca.ToString() + " free space.";
        // The ad panel opens only once, when energy drops below 1 and the stored "value" is under
        // "NeededGold". If a key is missing, the field keeps its last value, which starts at 0, so
        // 0 < 0 keeps the panel closed.
        if (zaCuvanje.energija < 1.0f && prikazanaReklama == false)
        {
            if (PlayerPrefs.HasKey("NeededGold"))
            {
                potrebnoGolda = PlayerPrefs.GetInt("NeededGold");
            }
            if (PlayerPrefs.HasKey("value"))
            {
                trenutnoGolda = PlayerPrefs.GetInt("value");
            }
            Debug.Log("kur");
            if (trenutnoGolda < potrebnoGolda){
                adScript pom = new adScript();
                Debug.Log(potrebnoGolda.ToString() + trenutnoGolda.ToString());
                Transform reward = adPanel.transform.Find("Image/ImgReward");
                Transform KojiTekst = adPanel.transform.Find("Image/TitleText");
                KojiTekst.GetComponent<Text>().text = "Fill your energy";
                setImg(reward.GetComponentInChildren<Image>());
                pom.setV(3);
                prikazanaReklama = true;
                adPanel.SetActive(true);
            }
            
        }
        // A stored flag of 1 under "odgledaoEnergija" is set back to 0 so the reward applies once;
        // energy becomes the saved energy plus 25, and the cap further down limits it to 100.
        if (PlayerPrefs.HasKey("odgledaoEnergija") && PlayerPrefs.GetInt("odgledaoEnergija") == 1)
        {
            PlayerPrefs.SetInt("odgledaoEnergija", 0);
            zaCuvanje.energija = zaCuvanje.ucitajEnergiju() + 25.0f;
            adPanel.SetActive(false);
        }
        // Above y = 0 energy rises by an extra 0.07 per second, money values are updated, and all
        // seven ore counters are set to zero and saved every frame.
        if (player.transform.position.y > 0.0)
        {
            zaCuvanje.energija += 0.07f * Time.deltaTime;
            instance.UpdateMoneyValues();
            rudaButton1.GetComponentInChildren<Text>().text = "0";
            rudaButton2.GetComponentInChildren<Text>().text = "0";
            rudaButton3.GetComponentInChildren<Text>().text = "0";
            rudaButton4.GetComponentInChildren<Text>().text = "0";
            rudaButton5.GetComponentInChildren<Text>().text = "0";
            rudaButton6.GetComponentInChildren<Text>().text = "0";
            rudaButton7.GetComponentInChildren<Text>().text = "0";
            zaCuvanje.ruda1 = 0;
            zaCuvanje.ruda2 = 0;
            zaCuvanje.ruda3 = 0;
            zaCuvanje.ruda4 = 0;
            zaCuvanje.ruda5 = 0;
            zaCuvanje.ruda6 = 0;
            zaCuvanje.ruda7 = 0;
            zaCuvanje.sacuvajRuda1();
            zaCuvanje.sacuvajRuda2();
            zaCuvanje.sacuvajRuda3();
            zaCuvanje.sacuvajRuda4();
            zaCuvanje.sacuvajRuda5();
            zaCuvanje.sacuvajRuda6();
            zaCuvanje.sacuvajRuda7();
        }
        // Base regeneration is 0.03 per second, capped at 100 before saving; for example 99.99
        // plus a frame's gain can end up as exactly 100.
        zaCuvanje.energija += 0.03f * Time.deltaTime;
        zaCuvanje.energija = Mathf.Min(zaCuvanje.energija, 100.0f);
        zaCuvanje.sacuvajEnergiju();
        // The x offset is -4.40 * (100 - energy), so 100 energy gives 0 and 75 energy gives -110.
        // The counter shows energy rounded down, so 42.9 shows as "42".
        ah.anchoredPosition = new Vector2(-4.40f * (100.0f - zaCuvanje.energija), 0.0f);
        ahcounter.text = Mathf.Floor(zaCuvanje.energija).ToString();
        // Digging continues only while the joystick flag set by StartDigging stays on and the
        // selected pickaxe has durability left.
        if (joystick.IsDigging){
            if (proveriMuDurability() > 0){
                // Target values 1 to 7 are ores that pay in GiveMoney, and these take backpack
                // space: without free space the timer stops advancing and the dig never finishes.
                // The return at the end skips the general branch below for ores, whether or not
                // there was space.
                if (joystick.MatrixValueAtWorldPos(player.transform.position.x + Xdifference, player.transform.position.y + Ydifference) >= 1)
                {
                    if (joystick.MatrixValueAtWorldPos(player.transform.position.x + Xdifference, player.transform.position.y + Ydifference) <= 7)
                    {
                        zaCuvanje.ucitajRanac();
                        GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = zaCuvanje.preostaloMesta.ToString() + "/" + zaCuvanje.velicinaRanca.ToString() + " free space.";
                        if (zaCuvanje.preostaloMesta > 0)
                        {
                            // With PickTime 1.5, crack2 shows after about 0.5 s, crack3 after
                            // about 0.99 s, and the cell breaks at 1.5 s.
                            CurrentTime += Time.deltaTime;
                            if (SecondCrack == false && CurrentTime > 0.33f*PickTime) { SecondCrack=true; digtilemap.SetTile(TileLocation, crack2); }
                            if (ThirdCrack == false && CurrentTime > 0.66f*PickTime) { ThirdCrack=true; digtilemap.SetTile(TileLocation, crack3); }
                            if (CurrentTime >= PickTime)
                            {
                                oretilemap.SetTile(TileLocation, null);
                                maintilemap.SetTile(TileLocation, null);
                                GiveMoney(joystick.MatrixValueAtWorldPos(player.transform.position.x + Xdifference, player.transform.position.y + Ydifference));
                                skidajMuDurabilitySine();
                                zaCuvanje.energija--;
                                zaCuvanje.sacuvajEnergiju();
                                // Matrix rows run downward as negated world y and columns are
                                // world x, so a target at (3, -6) writes IzgledLevela[6, 3]. The
                                // updated matrix is saved right away.
                                instance.IzgledLevela[-(int)System.Math.Round(player.transform.position.y + Ydifference), (int)System.Math.Round(player.transform.position.x + Xdifference)] = (int)Value.AIR;
                                instance.skripta.ZapamtiMatricu(instance.IzgledLevela);
                                zaCuvanje.ucitajRanac();
                                GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = zaCuvanje.preostaloMesta.ToString() + "/" + zaCuvanje.velicinaRanca.ToString() + " slots occupied.";
                                // StopDigging clears IsDigging, so the next frame does no more
                                // digging until StartDigging runs again.
                                StopDigging();
                            }
                        }
                        return;
                    }
                }
                // Cells that are not ore take the same timed break without any backpack check.
                CurrentTime += Time.deltaTime;
                if (SecondCrack == false && CurrentTime > 0.33f*PickTime) { SecondCrack=true; digtilemap.SetTile(TileLocation, crack2); }
                if (ThirdCrack == false && CurrentTime > 0.66f*PickTime) { ThirdCrack=true; digtilemap.SetTile(TileLocation, crack3); }
                if (CurrentTime >= PickTime)
                {
                    oretilemap.SetTile(TileLocation, null);
                    maintilemap.SetTile(TileLocation, null);
                    GiveMoney(joystick.MatrixValueAtWorldPos(player.transform.position.x + Xdifference, player.transform.position.y + Ydifference));
                    skidajMuDurabilitySine();
                    zaCuvanje.energija--;
                    zaCuvanje.sacuvajEnergiju();
                    instance.IzgledLevela[-(int)System.Math.Round(player.transform.position.y + Ydifference), (int)System.Math.Round(player.transform.position.x + Xdifference)] = (int)Value.AIR;
                    instance.skripta.ZapamtiMatricu(instance.IzgledLevela);
                    StopDigging();
                }
            }
        }
    }

    /// <summary>
    /// Clears a square of (2 * size - 1) cells per side centred on the bomb; size 2 covers offsets
    /// -1 to 1, which is 3 by 3 cells. Cells outside the matrix, or with values below 0 or from
    /// LADDER up, are left alone. Each cleared cell goes through GiveMoney, so ores are paid and
    /// counted, and the matrix is saved once at the end.
    /// </summary>
    public void Explosion(int size, GameObject bomb)
    {
        for (var i = (1-size); i < size; i++)
        {
            for (var ii = (1-size); ii < size; ii++)
            {
                if (-(int)System.Math.Round(bomb.transform.position.y + i) >= 0)
                {
                    if (-(int)System.Math.Round(bomb.transform.position.y + i) < instance.IzgledLevela.GetLength(0))
                    {
                        if ((int)System.Math.Round(bomb.transform.position.x + ii) >= 0)
                        {
                            if ((int)System.Math.Round(bomb.transform.position.x + ii) < instance.IzgledLevela.GetLength(1))
                            {
                                if (joystick.MatrixValueAtWorldPos(bomb.transform.position.x + ii, bomb.transform.position.y + i) < (int)Value.LADDER)
                                {
                                    if (joystick.MatrixValueAtWorldPos(bomb.transform.position.x + ii, bomb.transform.position.y + i) >= 0)
                                    {
                                        TileLocation = new Vector3Int((int)System.Math.Round(bomb.transform.position.x + ii), (int)System.Math.Round(bomb.transform.position.y + i), 0);
                                        GiveMoney(joystick.MatrixValueAtWorldPos(bomb.transform.position.x + ii, bomb.transform.position.y + i));
                                        instance.IzgledLevela[-(int)System.Math.Round(bomb.transform.position.y + i), (int)System.Math.Round(bomb.transform.position.x + ii)] = (int)Value.AIR;
                                        maintilemap.SetTile(TileLocation, null);
                                        oretilemap.SetTile(TileLocation, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        instance.skripta.ZapamtiMatricu(instance.IzgledLevela);
    }

    /// <summary>
    /// The direction checks are ordered: down first, then up, then right, and left if none of them
    /// holds.
    /// </summary>
    public void StartDigging()
    {
        if (joystick.DigDown)
        {
            Xdifference = 0;
            Ydifference = -1;
        } else if (joystick.DigUp)
        {
            Xdifference = 0;
            Ydifference = 1;
        } else if (joystick.FacingRight)
        {
            Xdifference = 1;
            Ydifference = 0;
        } else
        {
            Xdifference = -1;
            Ydifference = 0;
        }
        // Row is the negated rounded world y of the target and column is its rounded x; both must
        // fall inside IzgledLevela. For example, a player at (3.2, -4.6) digging down targets y
        // -5.6, which gives row 6 and column 3.
        if (-(int)System.Math.Round(player.transform.position.y + Ydifference) >= 0)
        {
            if (-(int)System.Math.Round(player.transform.position.y + Ydifference) < instance.IzgledLevela.GetLength(0))
            {
                if ((int)System.Math.Round(player.transform.position.x + Xdifference) >= 0)
                {
                    if ((int)System.Math.Round(player.transform.position.x + Xdifference) < instance.IzgledLevela.GetLength(1))
                    {
                        // Digging starts only with energy above 1 and a target value from 0 up to
                        // but not including LADDER; only then is the first crack drawn and
                        // IsDigging set.
                        if (zaCuvanje.energija > 1)
                        {
                            if (joystick.MatrixValueAtWorldPos(player.transform.position.x + Xdifference, player.transform.position.y + Ydifference) < (int)Value.LADDER)
                            {
                                if (joystick.MatrixValueAtWorldPos(player.transform.position.x + Xdifference, player.transform.position.y + Ydifference) >= 0)
                                {
                                    joystick.IsDigging = true;
                                    TileLocation = new Vector3Int((int)System.Math.Round(player.transform.position.x + Xdifference), (int)System.Math.Round(player.transform.position.y + Ydifference), 0);
                                    digtilemap.SetTile(TileLocation, crack1);
                                }
                            }
                        }
                    }
                }
            }
        }
        // The timer is reset even when no dig starts, so a new dig always begins from zero.
        CurrentTime = 0.0f;
    }

    /// <summary>
    /// Ends the current dig and removes the crack overlay at TileLocation; CurrentTime is only
    /// reset by the next StartDigging.
    /// </summary>
    public void StopDigging()
    {
        joystick.IsDigging = false;
        SecondCrack = false;
        ThirdCrack = false;
        digtilemap.SetTile(TileLocation, null);
    }
    /// <summary>
    /// Puts the energy sprite on the given image; Update uses it for the reward picture on the ad
    /// panel.
    /// </summary>
    public void setImg(Image image)
    {
        image.sprite = imgEnergy;
    }
}
