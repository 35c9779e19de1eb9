/*
 * Builds or restores the mine level held in the IzgledLevela grid and draws it into background,
 * main, ore and border tilemaps. Awake loads player data through the playerScript instance skripta
 * and reads the "NewLevel" PlayerPrefs flag. That flag decides between generating a fresh grid and
 * copying the saved matrix. Awake then draws the tiles, saves the grid size and matrix, scales the
 * lamp by its level and refreshes the money texts. Grid row x maps to tile y = -x and column y to
 * tile x, so row 0 is the top. Update keeps saving the player position and drains the x-ray timer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Tilemaps;
using UnityEngine.Rendering;
using Mine;

public class LevelGenerator : MonoBehaviour
{
    /// <summary>
    /// Every frame this stores the player's coordinates in skripta and saves them once x is at
    /// least 1 or y is below 0. While x-ray is active it also drains healthTimer and mirrors it in
    /// the ah fill amount.
    /// </summary>
    public void Update()
    {
        //zapamti poziciju
        if (GameObject.Find("/Player").transform.position.x >= 1 || GameObject.Find("/Player").transform.position.y < 0)
        {
            skripta.pozicijaY = GameObject.Find("/Player").transform.position.y;
            skripta.pozicijaX = GameObject.Find("/Player").transform.position.x;
            skripta.sacuvajKoordinate();
        }

        if (xrayactive)
        {
            // Dividing deltaTime by 30 makes a full timer of 1 last 30 seconds; Mathf.Max keeps
            // the fill from going negative.
            healthTimer -= Time.deltaTime / 30;
            ah.fillAmount = Mathf.Max(healthTimer,0);
            if(healthTimer <= 0)
            {
                DeactivateXray();
            }
        }
    }
    /// <summary>
    /// Current level number, loaded in Awake; it sets both the grid size and the ore budget.
    /// </summary>
    public int Level;

    /// <summary>
    /// Grid indexed [row, column]. Values 1 to 7 are ore types written by PostaviRude, which only
    /// places ore on cells still 0. GenerisiTiles turns the non-ladder cells of row 0 into -1, and
    /// those are drawn as indestructible.
    /// </summary>
    public int[,] IzgledLevela;
    /// <summary>
    /// Base grid size; each level adds about half a row and half a column on top of it.
    /// </summary>
    public static int pocetnaX = 5;
    public static int pocetnaY = 5;
    public bool GenerateNew = true;
    public static int PotrebnoGolda = 20;

    public int economy = 10;
    public int NeededGold;
    /// <summary>
    /// Per-ore tables where index i stands for cell value i + 1. VrednostiRuda holds each type's
    /// worth. RetkaRuda marks types placed low in downward-leaning veins. KolikoKojihRudaKoristimo
    /// holds how many cells of each type are still to be placed. KojeRudeKoristiti selects the
    /// types PronadjiMogucnosti may use.
    /// </summary>
    public static bool[] KojeRudeKoristiti = new bool[7];
    public static int[] VrednostiRuda = { 1, 5, 10, 15, 25, 35, 50 };
    public static bool[] RetkaRuda = new bool[7];
    public static int KolikoRudeKoristim = 0;
    public static int[] KolikoKojihRudaKoristimo = new int[7];
    /// <summary>
    /// Player data object that loads and saves coins, items, position, level and the grid matrix;
    /// it is created with new rather than taken from the scene.
    /// </summary>
    public playerScript skripta = new playerScript();
    /// <summary>
    /// pare is the coin balance shown in cashtext; value is the worth dug up this level, which
    /// UpdateMoneyValues compares with NeededGold.
    /// </summary>
    public int pare;
    public int value;

    /// <summary>
    /// Redraws the coin and progress texts. A pending "odgledaoCoins" flag of 1 is cleared first,
    /// so it pays out 10 coins only once, and panel is hidden. When value reaches NeededGold,
    /// GenerateNew and the saved "NewLevel" flag are set so the next Awake builds a fresh level,
    /// and thing is shown.
    /// </summary>
    public void UpdateMoneyValues()
    {
        if (PlayerPrefs.HasKey("odgledaoCoins") && PlayerPrefs.GetInt("odgledaoCoins") == 1)
        {
            PlayerPrefs.SetInt("odgledaoCoins", 0);
            skripta.coins = skripta.ucitajCoins() + 10;
            skripta.sacuvajCoins();
            pare = skripta.ucitajCoins();
            panel.SetActive(false);
        }
        cashtext.text = pare.ToString() + "$";
        valuetext.text = value.ToString() + "/" + NeededGold.ToString() + "$ Dug Up";
        if(value >= NeededGold)
        {
            GenerateNew = true; 
            PlayerPrefs.SetInt("NewLevel", 1);
            thing.SetActive(true);
        }
    }

    /// <summary>
    /// Ore1 to Ore7 are drawn for cell values 1 to 7; the border tiles frame the left, right and
    /// bottom edges of the grid.
    /// </summary>
    public Tile backgroundTile;
    public Tile stoneTile;
    public Tile Ore1;
    public Tile Ore2;
    public Tile Ore3;
    public Tile Ore4;
    public Tile Ore5;
    public Tile Ore6;
    public Tile Ore7;
    public Tile ladder;
    public Tile leftBorder;
    public Tile leftDownBorder;
    public Tile downBorder;
    public Tile rightDownBorder;
    public Tile rightBorder;
    public Tile indestructible;
    /// <summary>
    /// Prefab spawned at the ladder cell of the top row.
    /// </summary>
    public GameObject supica;

    public Text xrayyy;
    public Tilemap BackgroundTilemap;
    public Tilemap MainTilemap;
    public Tilemap OreTilemap;
    public Tilemap EffectTilemap;

    public Tilemap borderTilemap;

    public Text cashtext;
    public Text valuetext;
    public Text leveltext;
    public GameObject thing;
    public GameObject panel;
    public GameObject lampshade;
    public Image ah;
    /// <summary>
    /// When true, GenerisiTiles sums ore worth into NeededGold and saves it; this holds for a fresh
    /// grid or when no saved target exists.
    /// </summary>
    private bool countNeededGold;

    /// <summary>
    /// Spends one saved x-ray charge: healthTimer restarts at 1 and the lamp sprite's sortingOrder
    /// drops to 5, which DeactivateXray puts back to 7. With no charges left, nothing changes.
    /// </summary>
    public void ActivateXray()
    {
        if(skripta.xray > 0)
        {
            skripta.xray--;
            skripta.sacuvajXray();
            healthTimer = 1;
            xrayactive = true;
            lampshade.GetComponent<SpriteRenderer>().sortingOrder = 5;
            // Shows the remaining count in xrayyy, or removes the radar inventory entry once the
            // last charge is spent.
            if(skripta.xray > 0)
            {
                xrayyy.text = skripta.xray.ToString();
            }
            else
            {
                Destroy(GameObject.Find("/Canvas/scrollListInv/listViewportInv/listContentInv/radar"));
            }
        }
    }
    public void DeactivateXray()
    {
        xrayactive = false;
        lampshade.GetComponent<SpriteRenderer>().sortingOrder = 7;
    }
    /// <summary>
    /// Remaining x-ray fraction, from 1 down to 0, drained in Update.
    /// </summary>
    public float healthTimer;
    private bool xrayactive;
    /// <summary>
    /// Sizes a fresh grid for Level, works out how many cells of each ore to place, marks the
    /// ladder entry and then calls PostaviRude to fill the grid.
    /// </summary>
    private void GenerisiLevel()
    {

        //Postavljanje dimenzija
        if (Level % 2 == 0)
        {
            // Even levels grow both sides by Level / 2: Level 4 gives a 7 x 7 grid.
            IzgledLevela = new int[pocetnaX + Level / 2, pocetnaY + Level / 2];
        }
        else
        {
            // Odd levels give the extra half to one side, picked at random: Level 3 gives 6 x 7 or
            // 7 x 6.
            int rand = Random.Range(0, 10);
            if (rand % 2 == 0)
            {
                IzgledLevela = new int[pocetnaX + (Level - 1) / 2, pocetnaY + (Level + 1) / 2];

            }
            else
            {
                IzgledLevela = new int[pocetnaX + (Level + 1) / 2, pocetnaY + (Level - 1) / 2];
            }
        }
        // The budget uses the base 5 x 5 area, not the real grid. For Level 4 this is 4 / 4 * 10 =
        // 10 plus 7 * 25 / 10 = 17, giving 27.
        int ukupnoZemlje = pocetnaX * pocetnaY;
        int trenutnaVrednost = Level / 4;
        trenutnaVrednost *= 10;
        trenutnaVrednost += 7 * ukupnoZemlje / 10;
        // From the most valuable type down, a type is used only if five of its cells fit in 60% of
        // the remaining budget, and it then takes 60% of it. With 27 the cut is 16, so only type 1
        // qualifies and gets 16 cells. At Level 40 (budget 117) the worth-10 type gets 7 cells,
        // the worth-5 type gets 5 and type 1 gets 13.
        for (int i = 6; i >= 0; i--)
        {
            if (VrednostiRuda[i] * 5 > (int)(trenutnaVrednost * 0.6))
            {
                continue;
            }
            else
            {
                KolikoKojihRudaKoristimo[i] = (int)(trenutnaVrednost * 0.6 / VrednostiRuda[i]);
                trenutnaVrednost -= KolikoKojihRudaKoristimo[i] * VrednostiRuda[i];
            }
        }


        //Izgled Levela u matricu
        IzgledLevela[0, IzgledLevela.GetLength(1) / 2] = (int)Value.LADDER;
        PostaviRude();

    }
    /// <summary>
    /// Reloads all saved player data and the level number before deciding whether to generate or
    /// restore.
    /// </summary>
    private void Awake()
    {
        skripta.ucitajSveSve();
        Level = skripta.ucitajLevel();
        // A "NewLevel" value of 1 means generate and reset the flag to 0. A missing key also means
        // generate and creates the key at 0. Any other value means restore.
        if (PlayerPrefs.HasKey("NewLevel"))
        {
            if (PlayerPrefs.GetInt("NewLevel") == 1)
            {
                GenerateNew = true;
                PlayerPrefs.SetInt("NewLevel", 0);
            }
            else
            {
                GenerateNew = false;
            }
        }
        else
        {
            GenerateNew = true;
            PlayerPrefs.SetInt("NewLevel", 0);
        }
        leveltext.text = "Level " + Level;
        
        pare = skripta.ucitajCoins();
        value = 0;        
        // A fresh level refills energy to 100 and raises pick1 to at least 25. It adds 10 ladders
        // when there are 25 or fewer: 20 becomes 30, while 26 stays 26.
        if (GenerateNew)
        {
            skripta.energija = 100;
            skripta.sacuvajEnergiju();
            Debug.Log("poceo dodavanje itema");

            if (skripta.pick1 < 25)
            {
                skripta.pick1 = 25;
                skripta.sacuvajPick1();
            }

            if (skripta.ladder <= 25)
            {
                skripta.ladder += 10;
                skripta.sacuvajLadder();
            }
            PlayerPrefs.SetInt("value", 0); 
            NeededGold = 0;
            countNeededGold = true;
            Debug.Log("Zavrsio dodavanje itema");
            Debug.Log("Poceo stvaranje novog nivoa");
            //kreiranje novog searcih podataka
            GenerisiLevel();
            
        }
        else//ucitavanje sacuvanih podataka 
        {
            // Restore path: put the player back at the saved position, then reload the dug value
            // and the saved matrix. A saved width of 0 or less falls back to generating.
            GameObject.Find("/Player").transform.position = new Vector3(skripta.pozicijaX, skripta.pozicijaY,0);
            value = PlayerPrefs.GetInt("value");
            skripta.UcitajMatricu();
            if (skripta.ucitajXcord() <= 0)
            {
                countNeededGold = true;
                GenerateNew = true;
            }
            if (GenerateNew != true)
            {
                 IzgledLevela = new int[skripta.ucitajXcord(), skripta.ucitajYcord()];
            }
            
            // This replaces the true set just above, but the GenerateNew block further down sets
            // it again when generation is needed.
            countNeededGold = false;
            if (PlayerPrefs.HasKey("NeededGold"))
            {
                // Without a saved target, NeededGold is recounted from the grid while
                // GenerisiTiles draws it.
                NeededGold = PlayerPrefs.GetInt("NeededGold");
            }
            else
            {
                NeededGold = 0;
                countNeededGold = true;
            }
            if (GenerateNew != true)
            {
                // Copies the saved matrix cell by cell into a grid of the saved size.
                for (int i = 0; i < IzgledLevela.GetLength(0); i++)
                {
                    for (int j = 0; j < IzgledLevela.GetLength(1); j++)
                    {
                        IzgledLevela[i, j] = skripta.Matrica[i, j];
                    }
                }
            }
            

        }

        // Covers both the fallback above and a missing grid; the dug value and the target restart
        // from zero.
        if (IzgledLevela == null || GenerateNew)
        {
            PlayerPrefs.SetInt("value", 0);
            NeededGold = 0;
            countNeededGold = true;
            GenerisiLevel();
            
        }
        // Drawing runs before the size and matrix are saved, so the stored matrix already has row
        // 0 rewritten to -1.
        GenerisiTiles();
        skripta.Xcord = IzgledLevela.GetLength(0);
        skripta.Ycord = IzgledLevela.GetLength(1);
        skripta.sacuvajXcord();
        skripta.sacuvajYcord();
        skripta.ucitajSveSve();

        // Lamp scale starts at 1.2 and grows 0.2 per levelLampa: level 2 gives 1.6.
        float skaliraj = 1.2f + skripta.levelLampa * 0.2f;
        lampshade.transform.localScale = new Vector3(skaliraj, skaliraj, 1);

        skripta.ZapamtiMatricu(IzgledLevela);
        UpdateMoneyValues();

    }
    /// <summary>
    /// Walks every cell, converting row x and column y to tile (y, -x). In row 0 every cell but the
    /// ladder becomes -1; the ladder cell gets a supica instance and clears the ore tile at (y, 1).
    /// The last row gets bottom borders with corner pieces, and the other rows get left and right
    /// edges. Cells that are neither ladder nor AIR get stone, or indestructible for -1. Every cell
    /// gets background, and values 1 to 7 also get ore tiles.
    /// </summary>
    private void GenerisiTiles()
    {

        for (int x = 0; x < IzgledLevela.GetLength(0); x++)
        {
            for (int y = 0; y < IzgledLevela.GetLength(1); y++)
            {
                if(x == 0)
                {
                    if(IzgledLevela[x, y] != (int)Value.LADDER)
                    {
                        IzgledLevela[x, y] = -1;
                    }
                    else
                    {
                        Instantiate(supica, new Vector3(y - 0.08f, 1.65f, 0), Quaternion.identity);
                        OreTilemap.SetTile(new Vector3Int(y, 1), null);
                    }
                    
                }
                if (x == IzgledLevela.GetLength(0) - 1)
                {
                    if (y == 0)
                    {
                        borderTilemap.SetTile(new Vector3Int(y, -x), leftDownBorder);
                    }
                    else if (y == IzgledLevela.GetLength(1) - 1)
                    {
                        borderTilemap.SetTile(new Vector3Int(y, -x), rightDownBorder);
                    }
                    else
                    {
                        borderTilemap.SetTile(new Vector3Int(y, -x), downBorder);
                    }
                }
                else if (y == 0)
                {
                    borderTilemap.SetTile(new Vector3Int(y, -x), leftBorder);
                }
                else if (y == IzgledLevela.GetLength(1) - 1)
                {
                    borderTilemap.SetTile(new Vector3Int(y, -x), rightBorder);
                }






                if (IzgledLevela[x, y] != (int)Value.LADDER)
                {
                    if (IzgledLevela[x, y] != (int)Value.AIR)
                    {
                        if (IzgledLevela[x, y] != -1)
                        {
                            MainTilemap.SetTile(new Vector3Int(y, -x), stoneTile);
                        }
                        else
                        {
                            MainTilemap.SetTile(new Vector3Int(y, -x), indestructible);
                        }
                    }
                }
                else
                {
                    MainTilemap.SetTile(new Vector3Int(y, -x), ladder);
                }
                BackgroundTilemap.SetTile(new Vector3Int(y, -x), backgroundTile);
                
                // Each ore case adds its VrednostiRuda worth to NeededGold while counting, so the
                // target tracks the real grid.
                switch (IzgledLevela[x,y])
                {
                    case 1:
                        OreTilemap.SetTile(new Vector3Int(y, -x), Ore1);
                        if (countNeededGold)
                        {
                            NeededGold++;
                        }
                        break;
                    case 2:
                        OreTilemap.SetTile(new Vector3Int(y, -x), Ore2);
                       if (countNeededGold)
                        {
                            NeededGold += 5;
                        }
                        break;
                    case 3:
                        OreTilemap.SetTile(new Vector3Int(y, -x), Ore3);
                        if (countNeededGold)
                        {
                            NeededGold += 10;
                        }
                        break;
                    case 4:
                        OreTilemap.SetTile(new Vector3Int(y, -x), Ore4);
                        if (countNeededGold)
                        {
                            NeededGold += 15;
                        }
                        break;
                    case 5:
                        OreTilemap.SetTile(new Vector3Int(y, -x), Ore5);
                        if (countNeededGold)
                        {
                            NeededGold += 25;
                        }
                        break;
                    case 6:
                        OreTilemap.SetTile(new Vector3Int(y, -x), Ore6);
                        if (countNeededGold)
                        {
                            NeededGold += 35;
                        }
                        break;
                    case 7:
                        OreTilemap.SetTile(new Vector3Int(y, -x), Ore7);
                        if (countNeededGold)
                        {
                            NeededGold += 50;
                        }
                        break;
                }
            }
        }
        if (countNeededGold)
        {
            // The target is 80% of total ore worth, rounded down: 16 cells worth 1 give 16 * 4 / 5
            // = 12.
            NeededGold = NeededGold * 4 / 5;
        }
        if(countNeededGold)
        PlayerPrefs.SetInt("NeededGold", NeededGold);

    }
    /// <summary>
    /// Uses the same sizing and ladder placement as GenerisiLevel. Before PostaviRude runs, the ore
    /// counts come from StaKoristiti and PronadjiMogucnosti rather than the budget loop.
    /// </summary>
    private void SetujOsnovnePodatke()
    {
        Debug.Log("Poceo setovanje osnovnih podataka");
        //Postavljanje dimenzija
        if (Level % 2 == 0)
        {
            IzgledLevela = new int[pocetnaX + Level / 2, pocetnaY + Level / 2];
        }
        else
        {
            int rand = Random.Range(0, 10);
            if (rand % 2 == 0)
            {
                IzgledLevela = new int[pocetnaX + (Level - 1) / 2, pocetnaY + (Level + 1) / 2];

            }
            else
            {
                IzgledLevela = new int[pocetnaX + (Level + 1) / 2, pocetnaY + (Level - 1) / 2];
            }
            Debug.Log("Zavrsio IzgledLevela");
        }

        //Izgled Levela u matricu
        IzgledLevela[0, IzgledLevela.GetLength(1) / 2] = (int)Value.LADDER;
        StaKoristiti();
        Debug.Log("Zavrsio sta koristiti");
        PronadjiMogucnosti();
        Debug.Log("Zavrsio pronadji mogucnosti");
        PostaviRude();
        Debug.Log("Zavrsio postavi rude");

    }
    /// <summary>
    /// Maps a 0 to 1 volume to decibels, floored at 0.0001 so 0 gives -80 dB; 1 gives 0 dB.
    /// </summary>
    public float ConvertToDecibel(float _value)
    {
        return Mathf.Log10(Mathf.Max(_value, 0.0001f)) * 20;
    }

    /// <summary>
    /// Places ore types from 7 down to 1 until each count reaches 0. Each pass picks a random
    /// start; an empty start begins a vein of 4 to 6 cells, or the whole remainder when 4 or fewer
    /// are left. The vein grows by a random walk that steps off filled cells and writes i + 1 into
    /// empty ones. Any exception is caught and its message saved under "PoslednjiUpdatePreSmrti",
    /// leaving the grid partly filled.
    /// </summary>
    private void PostaviRude()
    {
        try
        {
            for (int i = 6; i >= 0; i--)
            {
                while (KolikoKojihRudaKoristimo[i] > 0)
                {

                    int x, y;
                    //pronadji par tamo gde se budu postavile
                    if (RetkaRuda[i] == true)
                    {
                        // Rare ores start between two thirds of the height and the bottom: with 9
                        // rows, 9 * 2 / 3 = 6, so rows 6 to 8.
                        x = Random.Range(IzgledLevela.GetLength(0) * 2 / 3, IzgledLevela.GetLength(0));
                        y = Random.Range(0, IzgledLevela.GetLength(1));
                        

                    }
                    else
                    {
                        // Common ores never start in column 0, though their walk can still reach
                        // it.
                        y = Random.Range(1, IzgledLevela.GetLength(1));
                        x = Random.Range(0, IzgledLevela.GetLength(0));
                        
                    }
                    // A start cell that is not 0 is dropped, and the next pass draws a new start.
                    if (IzgledLevela[x, y] == 0)
                    {

                        int velicinaJednogDela;
                        if (KolikoKojihRudaKoristimo[i] > 4)
                        {
                            velicinaJednogDela = Random.Range(4, 7);
                        }
                        else
                        {
                            velicinaJednogDela = KolikoKojihRudaKoristimo[i];
                        }
                        while (velicinaJednogDela > 0)
                        {


                            // On a filled cell the walker moves one step in a random direction,
                            // bouncing back at the grid edge, and the vein size is not spent.
                            if (IzgledLevela[x, y] != 0)
                            {
                                int brojac = Random.Range(0, 4);
                                switch (brojac)
                                {
                                    case 0:
                                        if (y == 0)
                                        {
                                            y++;
                                        }
                                        else
                                        {
                                            y--;
                                        }
                                        break;

                                    case 1:
                                        if (y == IzgledLevela.GetLength(1) - 1)
                                        {
                                            y--;
                                        }
                                        else
                                        {
                                            y++;
                                        }
                                        break;

                                    case 2:
                                        if (x == 0)
                                        {
                                            x++;
                                        }
                                        else
                                        {
                                            x--;
                                        }
                                        break;

                                    case 3:
                                        if (x == IzgledLevela.GetLength(0) - 1)
                                        {
                                            x--;
                                        }
                                        else
                                        {
                                            x++;
                                        }
                                        break;
                                    default:
                                        if (y == IzgledLevela.GetLength(1) - 1)
                                        {
                                            y--;
                                        }
                                        else
                                        {
                                            y++;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                // An empty cell takes value i + 1 and spends one from both the
                                // vein size and the type's remaining count.
                                velicinaJednogDela--;
                                KolikoKojihRudaKoristimo[i]--;
                                IzgledLevela[x, y] = (i + 1);
                                if (RetkaRuda[i])
                                {
                                    // Rare veins move down a row on even draws while a lower row
                                    // exists. Otherwise draw 1 moves left and any other draw moves
                                    // right, each bouncing at the edge.
                                    int brojac = Random.Range(0, 4);
                                    if (brojac % 2 == 0 && x + 1 < IzgledLevela.GetLength(0))
                                    {
                                        x++;
                                    }
                                    else
                                    {
                                        switch (brojac)
                                        {
                                            case 1:
                                                if (y == 0)
                                                {
                                                    y++;
                                                }
                                                else
                                                {
                                                    y--;
                                                }
                                                break;

                                            case 3:
                                                if (y == IzgledLevela.GetLength(1) - 1)
                                                {
                                                    y--;
                                                }
                                                else
                                                {
                                                    y++;
                                                }
                                                break;


                                            default:
                                                if (y == IzgledLevela.GetLength(1) - 1)
                                                {
                                                    y--;
                                                }
                                                else
                                                {
                                                    y++;
                                                }
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Common veins step left, right, up or down with equal chance,
                                    // bouncing at the edges.
                                    int brojac = Random.Range(0, 4);
                                    switch (brojac)
                                    {
                                        case 0:
                                            if (y == 0)
                                            {
                                                y++;
                                            }
                                            else
                                            {
                                                y--;
                                            }
                                            break;

                                        case 1:
                                            if (y == IzgledLevela.GetLength(1) - 1)
                                            {
                                                y--;
                                            }
                                            else
                                            {
                                                y++;
                                            }
                                            break;

                                        case 2:
                                            if (x == 0)
                                            {
                                                x++;
                                            }
                                            else
                                            {
                                                x--;
                                            }
                                            break;

                                        case 3:
                                            if (x == IzgledLevela.GetLength(0) - 1)
                                            {
                                                x--;
                                            }
                                            else
                                            {
                                                x++;
                                            }
                                            break;


                                        default:
                                            if (y == IzgledLevela.GetLength(1) - 1)
                                            {
                                                y--;
                                            }
                                            else
                                            {
                                                y++;
                                            }
                                            break;
                                    }
                                }

                            }
                        }
                    }




                }
            }
        }
        catch(System.Exception e)
        {
            PlayerPrefs.SetString("PoslednjiUpdatePreSmrti", e.Message);
        }
    }
    /// <summary>
    /// Splits PotrebnoGolda into random counts for the enabled types from index 6 down to 1,
    /// holding back Okidac each time. Whatever gold is left is added as type-1 cells.
    /// </summary>
    private static void PronadjiMogucnosti()
    {
        int potrebnoGolda = PotrebnoGolda;
        // 141 is 1 + 5 + 10 + 15 + 25 + 35 + 50. Each pass subtracts VrednostiRuda[i], so at type
        // i the held-back amount is the sum of values 0 to i. Example: with 20 gold and only index
        // 1 enabled, it holds back 6, allowing (20 - 6) / 5 = 2 at most; picking 2 leaves 10 for
        // type 1.
        int Okidac = 141;
        //za kojim najvrednijim nazad nadji max i proveriti da li moze ostalo se doda na Kopper
        for (int i = KojeRudeKoristiti.Length - 1; i > 0; i--)
        {

            if (KojeRudeKoristiti[i] == true)
            {
                int najvise = (potrebnoGolda - Okidac) / VrednostiRuda[i];
                KolikoKojihRudaKoristimo[i] = Random.Range(1, najvise + 1);
                potrebnoGolda -= KolikoKojihRudaKoristimo[i] * VrednostiRuda[i];
            }
            Okidac -= VrednostiRuda[i];
        }
        KolikoKojihRudaKoristimo[0] += potrebnoGolda;
    }
    private void StaKoristiti()
    {

    }
}
