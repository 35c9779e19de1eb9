/*
 * Holds the player's save state as public fields and moves it to and from Unity PlayerPrefs, one
 * key per value. Each value has a paired sacuvaj (write field to key) and ucitaj (read key, or
 * return a default when the key is absent) method. ucitajSveSve and sacuvajSveSve run those pairs
 * for most values, and ucitajRanac works out backpack capacity from the loaded counts. The
 * increase and decrease helpers change only the fields, so a later save is needed to persist them,
 * and any ucitaj call overwrites unsaved changes. A grid of ints can also be stored as one
 * space-separated string.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerScript
{
    public int coins;
    public int gemovi;
    public int level;
    public int zvezdice;
    public int levelRanac;
    public int levelLampa;
    public int levelEkonomija;
    public int dynamit;
    public int bomb;
    public int xray;
    public int ladder;
    public int rescue;
    public int pick1;
    public int pick2;
    public int pick3;
    public int pick4;
    public int pick5;
    /// <summary>
    /// Grid dimensions read and written under their own keys; UcitajMatricu uses them as the row
    /// and column counts of Matrica.
    /// </summary>
    public int Xcord;
    public int Ycord;
    public int chest;
    public int ukupnoPareSkupljeneZaVjekVjekova;
    public int ruda1;
    public int ruda2;
    public int ruda3;
    public int ruda4;
    public int ruda5;
    public int ruda6;
    public int ruda7;
    public int kojiPick;
    /// <summary>
    /// Backpack capacity, set only by ucitajRanac.
    /// </summary>
    public int velicinaRanca;
    private string MatricaString; 
    public int[,] Matrica;
    public float energija;
    public float pozicijaX;
    public float pozicijaY;
    /// <summary>
    /// Free backpack slots, set only by ucitajRanac and never negative.
    /// </summary>
    public int preostaloMesta;

    /// <summary>
    /// Sets only these six fields; every other field keeps the C# default of 0 until it is loaded
    /// or assigned.
    /// </summary>
    public playerScript(int coinsN, int gemoviN, int levelN, int zvezdiceN, int levelRanacN, int levelLampaN)
    {
        coins = coinsN;
        gemovi = gemoviN;
        level = levelN;
        zvezdice = zvezdiceN;
        levelRanac = levelRanacN;
        levelLampa = levelLampaN;
    }
    public playerScript()
    {

    }

    /// <summary>
    /// Replaces every listed field with its stored value; keys that were never written fall back to
    /// 0, or to 1 for the level fields.
    /// </summary>
    public void ucitajSveSve()
    {
        coins = ucitajCoins();
        gemovi = ucitajGem();
        level =  ucitajLevel();
        zvezdice = ucitajZvezdice();
        levelRanac = ucitajLevelRanac();
        levelLampa = ucitajLevelLampa();
        levelEkonomija = ucitajLevelEkonomija();
        dynamit = ucitajDynamit();
        bomb = ucitajBomb();
        xray = ucitajXray();
        ladder = ucitajLadder();
        rescue = ucitajRescue();
        pick1 = ucitajPick1();
        pick2 = ucitajPick2();
        pick3 = ucitajPick3();
        pick4 = ucitajPick4();
        pick5 = ucitajPick5();
        chest = ucitajChest();
        ruda1 = ucitajRuda1();
        ruda2 = ucitajRuda2();
        ruda3 = ucitajRuda3();
        ruda4 = ucitajRuda4();
        ruda5 = ucitajRuda5();
        ruda6 = ucitajRuda6();
        ruda7 = ucitajRuda7();
        ukupnoPareSkupljeneZaVjekVjekova = ucitajPareUkupno();
        kojiPick = ucitajPick();
        energija = ucitajEnergiju();
        // A missing Energija key reads as 0, so a fresh save starts at 100; a stored 0 is also
        // turned into 100.
        if(energija == 0)
            energija = 100f;
        
        pozicijaX = ucitajX();
        pozicijaY = ucitajY();
        
        // The three upgrade levels are capped at 5 in memory only; the stored keys keep whatever
        // was written.
        if(levelRanac > 5)
            levelRanac = 5;
        if(levelLampa > 5)
            levelLampa = 5;
        if(levelEkonomija > 5)
            levelEkonomija = 5;
        
        // Reloads the backpack values and computes velicinaRanca and preostaloMesta from them, so
        // those two fields are valid after a full load.
        ucitajRanac();
    }

    /// <summary>
    /// Writes most fields but not energija, position or grid data; those go through
    /// sacuvajEnergiju, sacuvajKoordinate and ZapamtiMatricu.
    /// </summary>
    public void sacuvajSveSve()
    {
        sacuvajPareUkupno();
        sacuvajCoins();
        sacuvajGem();
        sacuvajLevel();
        sacuvajZvezdice();
        sacuvajLevelRanac();
        sacuvajLevelLampa();
        sacuvajLevelEkonomija();
        sacuvajDynamit();
        sacuvajBomb();
        sacuvajXray();
        sacuvajLadder();
        sacuvajRescue();
        sacuvajPick1();
        sacuvajPick2();
        sacuvajPick3();
        sacuvajPick4();
        sacuvajPick5();
        sacuvajChest();
        sacuvajRuda1();
        sacuvajRuda2();
        sacuvajRuda3();
        sacuvajRuda4();
        sacuvajRuda5();
        sacuvajRuda6();
        sacuvajRuda7();
        sacuvajPick();
    }

    public void ispisiVrednosti(ref Text levelRanacT, ref Text levelLampaT, ref Text levelEkonomijaT, ref Text dynamitT, ref Text bombT, ref Text xrayT, ref Text ladderT, ref Text rescueT, ref Text chestT, ref Text pick1T, ref Text pick2T, ref Text pick3T, ref Text pick4T, ref Text pick5T)
    {
        // Reloads from PlayerPrefs first, so the labels show stored values, and in-memory changes
        // not yet saved are replaced by them.
        ucitajSveSve();

        levelRanacT.text = "Level "+levelRanac;
        levelLampaT.text = "Level "+levelLampa;
        levelEkonomijaT.text = "Level "+levelEkonomija;
        dynamitT.text = "Count "+dynamit;
        bombT.text = "Count "+bomb;
        xrayT.text = "Count "+xray;
        ladderT.text = "Count "+ladder;
        rescueT.text = "Count "+rescue;
        chestT.text = "Count "+chest;
        pick1T.text = "Count "+pick1;
        pick2T.text = "Count "+pick2;
        pick3T.text = "Count "+pick3;
        pick4T.text = "Count "+pick4;
        pick5T.text = "Count "+pick5;
    }

    /// <summary>
    /// Capacity is 50 plus 20 per backpack level. Level 1 gives 70 and the cap of 5 gives 150.
    /// </summary>
    public void ucitajRanac()
    {
        levelRanac = ucitajLevelRanac();
        if(levelRanac > 5)
            levelRanac = 5;
        dynamit = ucitajDynamit();
        bomb = ucitajBomb();
        xray = ucitajXray();
        ladder = ucitajLadder();
        rescue = ucitajRescue();
        ruda1 = ucitajRuda1();
        ruda2 = ucitajRuda2();
        ruda3 = ucitajRuda3();
        ruda4 = ucitajRuda4();
        ruda5 = ucitajRuda5();
        ruda6 = ucitajRuda6();
        ruda7 = ucitajRuda7();

        velicinaRanca = 50 + 20 * levelRanac;

        // Ores plus the five tool counts take space; chest and picks do not. Example at level 2:
        // capacity 90, with 30 ore and 5 dynamite, leaves 55.
        preostaloMesta = velicinaRanca-ruda1-ruda2-ruda3-ruda4-ruda5-ruda6-ruda7-dynamit-bomb-xray-ladder-rescue;

        // When stored counts exceed capacity, the result is held at 0 rather than going negative.
        if(preostaloMesta < 0)
            preostaloMesta = 0;
        
    }

    /// <summary>
    /// Saves the float position; ucitajX and ucitajY return 0 when it was never saved.
    /// </summary>
    public void sacuvajKoordinate()
    {
        PlayerPrefs.SetFloat("pozX", pozicijaX);
        PlayerPrefs.SetFloat("pozY", pozicijaY);
    }

    public float ucitajX()
    {
        if(PlayerPrefs.HasKey("pozX"))
            return PlayerPrefs.GetFloat("pozX");
        else
            return 0;
    }
    public float ucitajY()
    {
        if(PlayerPrefs.HasKey("pozY"))
            return PlayerPrefs.GetFloat("pozY");
        else
            return 0;
    }

    /// <summary>
    /// Stores the selected pick index under the key Picc, which ucitajPick reads back.
    /// </summary>
    public void sacuvajPick()
    {
        PlayerPrefs.SetInt("Picc", kojiPick);
    }

    public int ucitajPick()
    {
        if(PlayerPrefs.HasKey("Picc"))
            return PlayerPrefs.GetInt("Picc");
        else
            return 0;
    }

    /// <summary>
    /// Lifetime coin total, kept apart from coins; it defaults to 0.
    /// </summary>
    public int ucitajPareUkupno()
    {
        if(PlayerPrefs.HasKey("VjekVjekova"))
            return PlayerPrefs.GetInt("VjekVjekova");
        else
            return 0;
    }

    public void sacuvajPareUkupno()
    {
        PlayerPrefs.SetInt("VjekVjekova", ukupnoPareSkupljeneZaVjekVjekova);
    }

    public void sacuvajRuda1()
    {
        PlayerPrefs.SetInt("Ruda1", ruda1);
        // Logs the field and the value just written, to confirm the write.
        Debug.Log(ruda1);
        Debug.Log(PlayerPrefs.GetInt("Ruda1").ToString());
    }

    public int ucitajRuda1()
    {
        if(PlayerPrefs.HasKey("Ruda1"))
            return PlayerPrefs.GetInt("Ruda1");
        else
            return 0;
    }

    public void sacuvajRuda2()
    {
        PlayerPrefs.SetInt("Ruda2", ruda2);
    }

    public int ucitajRuda2()
    {
        if(PlayerPrefs.HasKey("Ruda2"))
            return PlayerPrefs.GetInt("Ruda2");
        else
            return 0;
    }

    public void sacuvajRuda3()
    {
        PlayerPrefs.SetInt("Ruda3", ruda3);
    }

    public int ucitajRuda3()
    {
        if(PlayerPrefs.HasKey("Ruda3"))
            return PlayerPrefs.GetInt("Ruda3");
        else
            return 0;
    }

    public void sacuvajRuda4()
    {
        PlayerPrefs.SetInt("Ruda4", ruda4);
    }

    public int ucitajRuda4()
    {
        if(PlayerPrefs.HasKey("Ruda4"))
            return PlayerPrefs.GetInt("Ruda4");
        else
            return 0;
    }
    public void sacuvajRuda5()
    {
        PlayerPrefs.SetInt("Ruda5", ruda5);
    }

    public int ucitajRuda5()
    {
        if(PlayerPrefs.HasKey("Ruda5"))
            return PlayerPrefs.GetInt("Ruda5");
        else
            return 0;
    }
    public void sacuvajRuda6()
    {
        PlayerPrefs.SetInt("Ruda6", ruda6);
    }
    public int ucitajRuda6()
    {
        if(PlayerPrefs.HasKey("Ruda6"))
            return PlayerPrefs.GetInt("Ruda6");
        else
            return 0;
    }
    public void sacuvajRuda7()
    {
        PlayerPrefs.SetInt("Ruda7", ruda7);
    }
    public int ucitajRuda7()
    {
        if(PlayerPrefs.HasKey("Ruda7"))
            return PlayerPrefs.GetInt("Ruda7");
        else
            return 0;
    }

    public void sacuvajXcord()
    {
        PlayerPrefs.SetInt("Xcord", Xcord);
    }

    public int ucitajXcord()
    {
        if(PlayerPrefs.HasKey("Xcord"))
            return PlayerPrefs.GetInt("Xcord");
        else
            return 0;
    }

    public void sacuvajChest()
    {
        PlayerPrefs.SetInt("Chest", chest);
    }

    public int ucitajChest()
    {
        if(PlayerPrefs.HasKey("Chest"))
            return PlayerPrefs.GetInt("Chest");
        else
            return 0;
    }

    public void sacuvajYcord()
    {
        PlayerPrefs.SetInt("Ycord", Ycord);
    }

    public int ucitajYcord()
    {
        if(PlayerPrefs.HasKey("Ycord"))
            return PlayerPrefs.GetInt("Ycord");
        else
            return 0;
    }

    public void sacuvajMatricuString()
    {
        PlayerPrefs.SetString("MatricaString", MatricaString);
    }

    /// <summary>
    /// Returns null when nothing is stored; UcitajMatricu maps that to an empty string before
    /// splitting.
    /// </summary>
    public string ucitajMatricuString()
    {
        if(PlayerPrefs.HasKey("MatricaString"))
            return PlayerPrefs.GetString("MatricaString");
        else
            return null;
    }

    public void sacuvajCoins()
    {
        PlayerPrefs.SetInt("coins", coins);
    }

    public int ucitajCoins()
    {
        if(PlayerPrefs.HasKey("coins"))
            return PlayerPrefs.GetInt("coins");
        else
            return 0;
    }

    public void sacuvajGem()
    {
        PlayerPrefs.SetInt("gemovi", gemovi);
    }

    public int ucitajGem()
    {
        if(PlayerPrefs.HasKey("gemovi"))
            return PlayerPrefs.GetInt("gemovi");
        else
            return 0;
    }

    public void sacuvajLevel()
    {
        PlayerPrefs.SetInt("level",level);
    }

    /// <summary>
    /// Player level starts at 1 when no key exists, as do all three upgrade levels below.
    /// </summary>
    public int ucitajLevel()
    {
        if(PlayerPrefs.HasKey("level"))
            return PlayerPrefs.GetInt("level");
        else
            return 1;
    }

    public void sacuvajZvezdice()
    {
        PlayerPrefs.SetInt("zvezdice", zvezdice);
    }
    public int ucitajZvezdice()
    {
        if(PlayerPrefs.HasKey("zvezdice"))
            return PlayerPrefs.GetInt("zvezdice");
        else
            return 0;
    }

    public void sacuvajLevelRanac()
    {
        PlayerPrefs.SetInt("levelRanac", levelRanac);
    }

    public int ucitajLevelRanac()
    {
        if(PlayerPrefs.HasKey("levelRanac"))
            return PlayerPrefs.GetInt("levelRanac");
        else
            return 1;
    }

    public void sacuvajLevelLampa()
    {
        PlayerPrefs.SetInt("levelLampa", levelLampa);
    }

    public int ucitajLevelLampa()
    {
        if(PlayerPrefs.HasKey("levelLampa"))
            return PlayerPrefs.GetInt("levelLampa");
        else
            return 1;
    }

    public void sacuvajLevelEkonomija()
    {
        PlayerPrefs.SetInt("levelEkonomija", levelEkonomija);
    }

    public int ucitajLevelEkonomija()
    {
        if(PlayerPrefs.HasKey("levelEkonomija"))
            return PlayerPrefs.GetInt("levelEkonomija");
        else
            return 1;
    }

    public void sacuvajDynamit()
    {
        PlayerPrefs.SetInt("Dynamit", dynamit);
    }

    public int ucitajDynamit()
    {
        if(PlayerPrefs.HasKey("Dynamit"))
            return PlayerPrefs.GetInt("Dynamit");
        else
            return 0;
    }

    public void sacuvajBomb()
    {
        PlayerPrefs.SetInt("Bomb", bomb);
    }

    public int ucitajBomb()
    {
        if(PlayerPrefs.HasKey("Bomb"))
            return PlayerPrefs.GetInt("Bomb");
        else
            return 0;
    }

    public void sacuvajXray()
    {
        PlayerPrefs.SetInt("Xray", xray);
    }
    public int ucitajXray()
    {
        if(PlayerPrefs.HasKey("Xray"))
            return PlayerPrefs.GetInt("Xray");
        else
            return 0;
    }

    public void sacuvajLadder()
    {
        PlayerPrefs.SetInt("Ladder", ladder);
    }

    public int ucitajLadder()
    {
        if(PlayerPrefs.HasKey("Ladder"))
            return PlayerPrefs.GetInt("Ladder");
        else
            return 0;
    }

    public void sacuvajRescue()
    {
        PlayerPrefs.SetInt("Rescue", rescue);
    }

    public int ucitajRescue()
    {
        if(PlayerPrefs.HasKey("Rescue"))
            return PlayerPrefs.GetInt("Rescue");
        else
            return 0;
    }

    public void sacuvajEnergiju()
    {
        PlayerPrefs.SetFloat("Energija", energija);
    }

    /// <summary>
    /// Returns 0 when missing, which ucitajSveSve then treats as full energy.
    /// </summary>
    public float ucitajEnergiju()
    {
        if(PlayerPrefs.HasKey("Energija"))
            return PlayerPrefs.GetFloat("Energija");
        else
            return 0;
    }

    public void sacuvajPick1()
    {
        PlayerPrefs.SetInt("Pick1", pick1);
    }
    public int ucitajPick1()
    {
        if(PlayerPrefs.HasKey("Pick1"))
            return PlayerPrefs.GetInt("Pick1");
        else
            return 0;
    }

    public void sacuvajPick2()
    {
        PlayerPrefs.SetInt("Pick2", pick2);
    }

    public int ucitajPick2()
    {
        if(PlayerPrefs.HasKey("Pick2"))
            return PlayerPrefs.GetInt("Pick2");
        else
            return 0;
    }

    public void sacuvajPick3()
    {
        PlayerPrefs.SetInt("Pick3", pick3);
    }

    public int ucitajPick3()
    {
        if(PlayerPrefs.HasKey("Pick3"))
            return PlayerPrefs.GetInt("Pick3");
        else
            return 0;
    }

    public void sacuvajPick4()
    {
        PlayerPrefs.SetInt("Pick4", pick4);
    }

    public int ucitajPick4()
    {
        if(PlayerPrefs.HasKey("Pick4"))
            return PlayerPrefs.GetInt("Pick4");
        else
            return 0;
    }

    public void sacuvajPick5()
    {
        PlayerPrefs.SetInt("Pick5", pick5);
    }

    public int ucitajPick5()
    {
        if(PlayerPrefs.HasKey("Pick5"))
            return PlayerPrefs.GetInt("Pick5");
        else
            return 0;
    }

    /// <summary>
    /// Saves only currency, level, lamp level, backpack level and stars; use sacuvajSveSve for the
    /// rest.
    /// </summary>
    public void sacuvajSve()
    {
        sacuvajCoins();
        sacuvajGem();
        sacuvajLevel();
        sacuvajLevelLampa();
        sacuvajLevelRanac();
        sacuvajZvezdice();
    }

    /// <summary>
    /// Fills the caller's variables from storage and leaves this object's fields unchanged.
    /// </summary>
    public void ucitajSve(ref int c, ref int g, ref int z,ref int l, ref int lRanac,ref int lLampa)
    {
        c = ucitajCoins();
        g = ucitajGem();
        z = ucitajZvezdice();
        l = ucitajLevel();
        lRanac = ucitajLevelRanac();
        lLampa = ucitajLevelLampa();
    }

    /// <summary>
    /// Subtracts only when the balance stays at 0 or above, and returns whether it did. With 50
    /// coins, a cost of 60 returns false and coins stay 50.
    /// </summary>
    public bool smanjiCoins(int umanjiZa)
    {
        if(coins-umanjiZa >= 0)
        {
            coins-=umanjiZa;
            return true;
        }
        return false;
    }

    public void povecajCoins(int povecajZa)
    {
        coins+=povecajZa;
    }

    /// <summary>
    /// Same rule as smanjiCoins, but gives no result, so the caller cannot tell whether the gems
    /// were taken.
    /// </summary>
    public void smanjiGemove(int umanjiZa)
    {
        if(gemovi-umanjiZa >= 0)
        {
            gemovi-=umanjiZa;
        }
    }

    public void povecajGemove(int povecajZa)
    {
        gemovi+=povecajZa;
    }

    public void povecajLevel()
    {
        level++;
    }

    public void povecajZvezdice(int povecajZa)
    {
        zvezdice+=povecajZa;
    }

    public void povecajLevelRanca()
    {
        levelRanac++;
    }

    public void povecajLevelEkonomije()
    {
        levelEkonomija++;
    }

    public void povecajLevelLampe()
    {
        levelLampa++;
    }

    /// <summary>
    /// Each increase adds 100 to a pick counter, while the matching decrease removes 1 and stops at
    /// 0.
    /// </summary>
    public void povecajPick1()
    {
        pick1+=100;
    }

    public void smanjiPick1()
    {
        if(pick1 > 0)
            pick1--;
    }

    public void povecajPick2()
    {
        pick2+=100;
    }

    public void smanjiPick2()
    {
        if(pick2 > 0)
            pick2--;
    }

    public void povecajPick3()
    {
        pick3+=100;
    }

    public void smanjiPick3()
    {
        if(pick3 > 0)
            pick3--;
    }

    public void povecajPick4()
    {
        pick4+=100;
    }

    public void smanjiPick4()
    {
        if(pick4 > 0)
            pick4--;
    }

    public void povecajPick5()
    {
        pick5+=100;
    }

    public void smanjiPick5()
    {
        if(pick5 > 0)
            pick5--;
    }

    public void povecajBomb()
    {
        bomb++;
    }

    public void smanjiBomb()
    {
        if(bomb > 0)
            bomb--;
    }

    public void povecajDynamit()
    {
        dynamit++;
    }
    
    public void smanjiDynamit()
    {
        if (dynamit > 0)
            dynamit--;
    }

    public void povecajXray()
    {
        xray++;
    }
    public void smanjiXray()
    {
        if(xray > 0)
            xray--;
    }

    public void povecajRescue()
    {
        rescue++;
    }
    public void smanjiRescue()
    {
        if(rescue > 0)
            rescue--;
    }

    public void povecajLadder()
    {
        ladder++;
    }
    public void smanjiLadder()
    {
        if(ladder > 0)
            ladder--;
    }

    /// <summary>
    /// Serializes the grid into MatricaString and writes it at once; the dimensions are not stored
    /// here.
    /// </summary>
    public void ZapamtiMatricu(int[,] newmat)
    {
        MatricaString = PretvoriMatricuUString(newmat);
        sacuvajMatricuString();
    }

    /// <summary>
    /// Writes cells row by row, each followed by a space. A 2x2 grid of 1,2 / 3,4 gives "1 2 3 4 ",
    /// with a trailing space.
    /// </summary>
    public string PretvoriMatricuUString(int[,] newmat)
    {
        string S = string.Empty;
        for (int i = 0; i < newmat.GetLength(0); ++i)
        {
            for (int j = 0; j < newmat.GetLength(1); ++j)
            {
                S += newmat[i, j].ToString() + " ";
            }
        }
        return S;
    }

    public void ispisiPare(ref Text textt)
    {
        textt.text = coins.ToString() + "$";
    }

    /// <summary>
    /// Rebuilds Matrica from the stored string. The stored Xcord and Ycord must equal the saved
    /// grid's dimensions, or cells will be read out of order or run past the data.
    /// </summary>
    public void UcitajMatricu()
    {
         Xcord = ucitajXcord();
         Ycord = ucitajYcord();
         MatricaString = ucitajMatricuString();
         Matrica = new int[Xcord,Ycord];
         // Splitting the trailing-space string yields one extra empty item at the end. The loops
         // never reach it, because they read exactly Xcord times Ycord items.
         string[] c = (MatricaString ?? string.Empty).Split(' ');
         int brojac = 0;
         for (int i = 0; i < Matrica.GetLength(0); ++i)
            for (int j = 0; j < Matrica.GetLength(1); ++j)
            {
                // Cells are consumed in the same row-major order PretvoriMatricuUString wrote
                // them. An empty or non-numeric item makes int.Parse throw.
                Matrica[i,j] = int.Parse(c[brojac]);
                brojac++;     
            }
    }
    
}
