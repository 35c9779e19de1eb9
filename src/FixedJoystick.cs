/*
 * Turns joystick and arrow-key input into the miner's movement over the level grid, and runs the
 * countdown, the shop return and the reward-ad panels each frame. Start restores the saved
 * countdown and gets the LevelGenerator from generator. Update and LadderUp then read its
 * IzgledLevela grid through MatrixValueAtWorldPos. Update checks reward flags in PlayerPrefs and
 * advances the timer. It then settles ladder, falling and walking state in a fixed order before
 * moving the player. LadderUp writes a ladder into both the grid and the tilemap and spends one
 * from the saved inventory.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FixedJoystick : Joystick
{
    /// <summary>
    /// Screen-space center of the joystick background, computed once in Start; OnDrag measures
    /// every drag from this point.
    /// </summary>
    Vector2 joystickPosition = Vector2.zero;
    Camera cam = new Camera();
    public GameObject player;
    public GameObject generator;
    public LevelGenerator instance;
    public Button pickaxeb;
    public bool OnLadder;
    public bool IsDigging;
    public bool DigDown;
    public bool DigUp;
    public bool FacingRight;
    public bool Falling;
    /// <summary>
    /// Downward speed in world units per second while Falling; it starts at 0.25 and rises by 0.1
    /// each frame, up to 6.
    /// </summary>
    private float fallingspeed;
    public Text timeleft;
    public SpriteRenderer playasprite;
    public GameObject adPanel;
    public Sprite imgTime;
    public Sprite imgLadder;
    /// <summary>
    /// Set when the low-time panel opens, so it is offered at most once per scene load; nothing in
    /// this class resets it.
    /// </summary>
    private bool prikazanaReklama = false;
    /// <summary>
    /// Same one-shot guard for the rescue panel that opens when ucitajRescue and ucitajLadder both
    /// return 0.
    /// </summary>
    private bool prikazanaReklamaLadder = false;

    /// <summary>
    /// Seconds left in the level; Start always replaces this 20.
    /// </summary>
    public float TimeLeft = 20;
    /// <summary>
    /// Copied from PlayerPrefs only by the low-time check; both stay 0 when the keys are absent,
    /// and then the panel never opens.
    /// </summary>
    private int potrebnoGolda;
    private int trenutnoGolda;
    private float speed = 5;
    /// <summary>
    /// Set before a Shop load, so the scene is requested only once and the countdown is no longer
    /// written back to PlayerPrefs.
    /// </summary>
    public bool GoingToShop = false;
    void Start()
    {
        adPanel.SetActive(false);
        // Must be resolved before the countdown formula below reads instance.Level.
        instance = generator.GetComponent<LevelGenerator>();
        InvokeRepeating("printboi", 0, 0.1f);
        
        joystickPosition = RectTransformUtility.WorldToScreenPoint(cam, background.position);
        if(PlayerPrefs.HasKey("TimeLeft"))
        {
            TimeLeft = PlayerPrefs.GetFloat("TimeLeft");
        }
        else
        {
            // First entry into a level gets 120 s plus 25 s times (Level + 1); Level 2 gives 120 +
            // 25 × 3 = 195 s.
            TimeLeft = 120f + (25 * (1f + instance.Level));
        }
    }

    /// <summary>
    /// Rows grow downward while world y goes negative, so row is -round(y) and column round(x); x
    /// 2.4, y -3.1 reads row 3, column 2. Math.Round rounds halves to even, so x 2.5 gives column
    /// 2. A point above the grid, such as y 1 on the surface, would index row -1 and throw.
    /// </summary>
    public int MatrixValueAtWorldPos(float x,float y)
    {
        return instance.IzgledLevela[-(int)Math.Round(y), (int)Math.Round(x)];
    }

    public void printboi()
    {
        if(player.transform.position.y <= 0)
       {
       }
    } 

    /// <summary>
    /// Places one ladder in the player's cell only below the surface row (rounded y ≤ 0), only into
    /// AIR and only while the saved ladder count is positive; otherwise it does nothing.
    /// </summary>
    public void LadderUp()
    {
        if(Math.Round(player.transform.position.y) <= 0)
        {
            if(MatrixValueAtWorldPos(player.transform.position.x,player.transform.position.y) == (int)Value.AIR)
            {
                if(pickaxeb.gameObject.GetComponent<PickaxeManager>().zaCuvanje.ladder > 0)
                {
                    // The ladder is spent and saved first, then ucitajRanac reloads the backpack
                    // values so the Ranac label shows the current free space.
                    pickaxeb.gameObject.GetComponent<PickaxeManager>().zaCuvanje.smanjiLadder();
                    pickaxeb.gameObject.GetComponent<PickaxeManager>().zaCuvanje.sacuvajLadder();

                   
                    pickaxeb.gameObject.GetComponent<PickaxeManager>().zaCuvanje.ucitajRanac();
                    GameObject.Find("/Canvas/Ranac").GetComponent<Text>().text = pickaxeb.gameObject.GetComponent<PickaxeManager>().zaCuvanje.preostaloMesta.ToString() + "/" + pickaxeb.gameObject.GetComponent<PickaxeManager>().zaCuvanje.velicinaRanca.ToString() + " free space.";
                    // Grid and tilemap change at the same rounded cell: the grid drives the
                    // climbing and falling checks, the tilemap only what is drawn, so changing one
                    // without the other makes them disagree.
                    instance.IzgledLevela[-(int)Math.Round(player.transform.position.y), (int)Math.Round(player.transform.position.x)] = (int)Value.LADDER;
                    pickaxeb.gameObject.GetComponent<PickaxeManager>().maintilemap.SetTile(new Vector3Int((int)Math.Round(player.transform.position.x), (int)Math.Round(player.transform.position.y), 0), instance.ladder);
                    instance.skripta.ZapamtiMatricu(instance.IzgledLevela);
                    if(pickaxeb.gameObject.GetComponent<PickaxeManager>().zaCuvanje.ladder > 0)
                    {
                        GameObject.Find("/Canvas/LadderButton/Text").GetComponent<Text>().text = pickaxeb.gameObject.GetComponent<PickaxeManager>().zaCuvanje.ladder.ToString();
                    } 
                    else
                    {
                        // With no ladders left the button is disabled and greyed, but its label
                        // still shows 0.
                        GameObject.Find("/Canvas/LadderButton").GetComponent<Button>().enabled = false;
                        GameObject.Find("/Canvas/LadderButton/Text").GetComponent<Text>().text = pickaxeb.gameObject.GetComponent<PickaxeManager>().zaCuvanje.ladder.ToString();
                        
                        GameObject.Find("/Canvas/LadderButton").GetComponent<Image>().color = Color.gray;
                    }
                } 
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A finished rescue ad leaves odgledaoRescue at 1; the rescue is applied once here and the
        // flag is reset to 0, so later frames skip it.
        if(PlayerPrefs.HasKey("odgledaoRescue") && PlayerPrefs.GetInt("odgledaoRescue") == 1)
        {
            pickaxeb.gameObject.GetComponent<PickaxeManager>().rescueZaBadava();
            Debug.Log("rescued");
            GameObject.Find("/Canvas/LadderButton/Text").GetComponent<Text>().text = pickaxeb.gameObject.GetComponent<PickaxeManager>().zaCuvanje.ladder.ToString();
            PlayerPrefs.SetInt("odgledaoRescue", 0);
            Debug.Log("didat rescue");
            adPanel.SetActive(false);
        }
        // Offers the rescue ad only once per load, when ucitajRescue and ucitajLadder both return
        // 0 and the player is below the surface.
        if(pickaxeb.gameObject.GetComponent<PickaxeManager>().zaCuvanje.ucitajRescue() == 0 && !prikazanaReklamaLadder && pickaxeb.gameObject.GetComponent<PickaxeManager>().zaCuvanje.ucitajLadder() == 0)
        {
            if(GameObject.Find("/Player").transform.position.y < 0)
            {
                prikazanaReklamaLadder = true;
                    adScript skripta = new adScript();
                    skripta.setV(4);
                    Transform image = adPanel.transform.Find("Image/ImgReward");
                    Transform title = adPanel.transform.Find("Image/TitleText");
                        title.GetComponent<Text>().text = "Save yourself!";
                        setImgLadder(image.GetComponentInChildren<Image>());
                        adPanel.SetActive(true);
            }
            
        }

        // A finished time ad leaves odgledao at 1; addTime adds 30 s to the last saved countdown
        // rather than to the live value, then the flag is cleared.
        if(PlayerPrefs.HasKey("odgledao") && PlayerPrefs.GetInt("odgledao") == 1)
        {
            TimeLeft = addTime();
            PlayerPrefs.SetInt("odgledao", 0);
            adPanel.SetActive(false);
            Debug.Log("od");
        }
        // Reaching rounded x 0 on the surface row (rounded y 1) is the shop entrance.
        if(GoingToShop == false)
        {
            if(Math.Round(player.transform.position.x) == 0)
            {
                if(Math.Round(player.transform.position.y) == 1)
                {
                    GoingToShop = true;
                    SceneManager.LoadSceneAsync("Shop");
                }
            }
        }
        TimeLeft -= Time.deltaTime;
        // Builds m:ss: seconds are TimeLeft minus its whole minutes, floored, with a leading 0
        // below 10, so 125.7 s shows 2:05.
        string padding = string.Empty;
        if(Math.Floor(TimeLeft - 60*Math.Floor(TimeLeft/60)) < 10)
        {
            padding = padding + "0";
        }
        if(TimeLeft > 0)
        {
            timeleft.text = Math.Floor(TimeLeft / 60).ToString() + ":" + padding + Math.Floor(TimeLeft - 60*Math.Floor(TimeLeft/60)).ToString();
        }
        else
        {
            timeleft.text = "Time up!";
        }
        // Saving every frame lets Start resume the countdown after a scene reload; values of 1 s
        // or less are never saved.
        if(TimeLeft > 1f && GoingToShop == false)
        {
            PlayerPrefs.SetFloat("TimeLeft", TimeLeft);
        }
        // On timeout the next level is flagged and its full time is stored before loading Shop, so
        // the next Start in a level reads that time.
        if(GoingToShop == false && TimeLeft <= 0)
        {
            GoingToShop = true;
            PlayerPrefs.SetInt("NewLevel", 1);
            PlayerPrefs.SetFloat("TimeLeft", 120f + (25 * (1f + instance.Level)));
            SceneManager.LoadSceneAsync("Shop");
        }
        // Within the last 15 s, and once per load, the time ad is offered only if the gold needed
        // still exceeds the gold held.
        if(TimeLeft <= 15 && prikazanaReklama == false)
        {
            if(PlayerPrefs.HasKey("NeededGold"))
            {
                potrebnoGolda = PlayerPrefs.GetInt("NeededGold");
            }
            if(PlayerPrefs.HasKey("value"))
            {
                trenutnoGolda = PlayerPrefs.GetInt("value");
            }
            if(potrebnoGolda > trenutnoGolda)
            {
                adScript skripta = new adScript();
                prikazanaReklama = true;
                Transform image = adPanel.transform.Find("Image/ImgReward");
                Transform title = adPanel.transform.Find("Image/TitleText");
                    title.GetComponent<Text>().text = "Your time is almost up!";
                    setImg(image.GetComponentInChildren<Image>());
                    skripta.setV(2);
                adPanel.SetActive(true);
            }
            
        }
        
        // Zero horizontal input keeps the last facing; flipX is true when facing right.
        if(Horizontal > 0)
        {
            FacingRight = true;
            playasprite.flipX = true;
        }
        else if(Horizontal < 0)
        {
            FacingRight = false;
            playasprite.flipX = false;
        }
        // Either an arrow key or more than half the stick deflection sets DigUp and DigDown; both
        // are recomputed every frame.
        if(Input.GetKey(KeyCode.UpArrow) || Vertical > 0.50f)
        {
            DigUp = true;
        }
        else
        {
            DigUp = false;
        }
        if(Input.GetKey(KeyCode.DownArrow) || Vertical < -0.50f)
        {
            DigDown = true;
        }
        else
        {
            DigDown = false;
        }
        
        // While digging none of the movement below runs and only the Digging animation is set;
        // movement also waits until the grid exists.
        if(IsDigging == false && instance.IzgledLevela != null)
        {
            player.GetComponent<Animator>().SetBool("Digging", false);
            if(Horizontal != 0)
            {
                player.GetComponent<Animator>().SetBool("Walking", true);
            }
            else
            {
                player.GetComponent<Animator>().SetBool("Walking", false);
            }
            // Grabbing a ladder downward needs a row below inside the grid, the stick pushed down
            // past 0.3, the player within 0.08 of a column center and a ladder in the cell
            // underneath.
            if((int)Math.Round(player.transform.position.y) - 1 > -instance.IzgledLevela.GetLength(0) && Vertical < -0.30f)
            {
                if(Math.Abs(Math.Round(player.transform.position.x) - player.transform.position.x) < 0.08f)
                {
                    if(MatrixValueAtWorldPos(player.transform.position.x, player.transform.position.y-1) == (int)Value.LADDER)
                    {
                        OnLadder = true;
                    }
                }
            }
            // An upward grab instead needs a ladder in the player's own cell at or below row 0.
            if((int)Math.Round(player.transform.position.y) <= 0 && Vertical > 0.30f)
            {
                if(Math.Abs(Math.Round(player.transform.position.x) - player.transform.position.x) < 0.08f)
                {
                    if(MatrixValueAtWorldPos(player.transform.position.x, player.transform.position.y) == (int)Value.LADDER)
                    {
                        OnLadder = true;
                    }
                }
            }
            // Ladder exits are checked only within 0.1 of a row center, so the player leaves
            // aligned to a row; going down, the climb ends at the bottom row or where no ladder
            // continues below.
            if(OnLadder == true && Vertical < 0)
            {
                if(Math.Abs(Math.Round(player.transform.position.y) - player.transform.position.y) < 0.10f)
                {
                    if((int)Math.Round(player.transform.position.y) - 1 == -instance.IzgledLevela.GetLength(0))
                    {
                        OnLadder = false;
                    }
                    else if(MatrixValueAtWorldPos(player.transform.position.x, player.transform.position.y-1) != (int)Value.LADDER)
                    {
                        OnLadder = false;
                    }
                }
            }
            if(OnLadder == true && Vertical > 0)
            {
                if(Math.Abs(Math.Round(player.transform.position.y) - player.transform.position.y) < 0.10f)
                {
                    // Going up, the surface row ends the climb; below it, the climb also ends when
                    // the player's own cell is not a ladder or the cell above holds a grid value
                    // below LADDER's.
                    if((int)Math.Round(player.transform.position.y) == 1)
                    {
                        OnLadder = false;
                    }
                    else
                    {
                        if(MatrixValueAtWorldPos(player.transform.position.x, player.transform.position.y) != (int)Value.LADDER)
                        {
                            OnLadder = false;
                        }
                        if(Math.Round(player.transform.position.y) < 0)
                        {
                            if(MatrixValueAtWorldPos(player.transform.position.x, player.transform.position.y + 1) < (int)Value.LADDER)
                            {
                                OnLadder = false;
                            }
                        }
                    }
                }
            }
            // A sideways push past 0.5 near a row center steps off the ladder, so walking can
            // resume in the same frame.
            if(Math.Abs(Horizontal) > 0.50f && OnLadder == true)
            {
                if(Math.Abs(Math.Round(player.transform.position.y) - player.transform.position.y) < 0.08f)
                {
                    OnLadder = false;
                }
            }
            if(OnLadder == false)
            {
                if(player.transform.position.y > -instance.IzgledLevela.GetLength(0)+1.08f)
                {
                    if(Falling == false)
                    {
                        // A fall starts when the cell below is AIR, at 0.25 units per second.
                        if(MatrixValueAtWorldPos(player.transform.position.x,player.transform.position.y-1) == (int)Value.AIR)
                        {
                            Falling = true;
                            fallingspeed = 0.25f;
                            
                        }
                    }
                    
                    // A fall ends only within 0.08 of a row center with a non-AIR cell below, so
                    // the player lands close to the row.
                    if(Math.Abs(player.transform.position.y - Math.Round(player.transform.position.y)) < 0.08f)
                    {
                        if(MatrixValueAtWorldPos(player.transform.position.x,player.transform.position.y-1) != (int)Value.AIR)
                        {
                            Falling = false; 
                        }
                    }
                }   
                else
                {
                    Falling = false;
                }
            
            }
            else
            {
                Falling = false;
            }
            if(Falling==true)
            {
                // Speed grows by 0.1 each frame up to 6; starting from 0.25, the cap is reached
                // after 58 frames.
                fallingspeed += 0.1f;
               
                fallingspeed = Math.Min(fallingspeed,6f);
                // While falling, x closes twice deltaTime of its gap to the column center each
                // frame, and the pickaxe button stays disabled until landing.
                player.transform.position += new Vector3(((float)Math.Round(player.transform.position.x) - player.transform.position.x) * Time.deltaTime * 2, (-fallingspeed  * Time.deltaTime));
                pickaxeb.interactable = false;
            }
            else
            {
                pickaxeb.interactable = true;
            }
            //main move
            if(Horizontal < 0)
            {
                
                // Walking left is blocked at x 0, on a ladder and in mid-fall.
                if(player.transform.position.x > 0 && OnLadder == false && Falling == false)
                {
                    // The surface row and column 0 are open. Elsewhere, the cell at round(x - 1)
                    // must be AIR or LADDER, or the player must still be over 1 unit right of that
                    // cell's center. From x 3.3 with column 2 solid, 3.3 - 2 = 1.3 allows the
                    // step, and movement stops once x reaches 3.0.
                    if(Math.Round(player.transform.position.y) == 1 || Math.Round(player.transform.position.x) == 0)
                    {
                        player.transform.position += new Vector3(speed * Time.deltaTime * Horizontal, 0);
                    }
                    else if(MatrixValueAtWorldPos(player.transform.position.x-1,player.transform.position.y) == (int)Value.AIR || (MatrixValueAtWorldPos(player.transform.position.x-1,player.transform.position.y) == (int)Value.LADDER || player.transform.position.x - Math.Round(player.transform.position.x-1) > 1))
                    {
                        player.transform.position += new Vector3(speed * Time.deltaTime * Horizontal, 0);
                    }
                }
            }
            if(Horizontal > 0)
            {
                // Mirrors the left case: it is blocked at the last column, and round(x + 1) - x >
                // 1 lets the player reach their own column center before a solid cell on the
                // right.
                if(player.transform.position.x < instance.IzgledLevela.GetLength(1)-1  && OnLadder == false && Falling == false)
                {
                    if(Math.Round(player.transform.position.y) == 1 || Math.Round(player.transform.position.x) == instance.IzgledLevela.GetLength(1)-1)
                    {
                        player.transform.position += new Vector3(speed * Time.deltaTime * Horizontal, 0);
                    }
                    else if(MatrixValueAtWorldPos(player.transform.position.x+1,player.transform.position.y) == (int)Value.AIR || (MatrixValueAtWorldPos(player.transform.position.x+1,player.transform.position.y) == (int)Value.LADDER || Math.Round(player.transform.position.x+1) - player.transform.position.x > 1))
                    {
                        player.transform.position += new Vector3(speed * Time.deltaTime * Horizontal, 0);
                    }
                }
            }
            // Ladder climbing is kept between the bottom row's center and the surface at y 1.
            if((Vertical < 0 && player.transform.position.y > -instance.IzgledLevela.GetLength(0) +1) || (Vertical > 0 && player.transform.position.y < 1))
            {
                if(OnLadder == true)
                {
                    player.transform.position += new Vector3(0, speed * Time.deltaTime * Vertical);
                }
            }
        }
        else
        {
            player.GetComponent<Animator>().SetBool("Digging", true);
        }

    }
   

    /// <summary>
    /// The radius is half the background width. Drags beyond it are normalized to length 1 and
    /// nearer ones scale linearly, so with a 200-wide background a 50 px drag gives 0.5 and a 300
    /// px drag gives 1.
    /// </summary>
    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickPosition;

        inputVector = (direction.magnitude > background.sizeDelta.x / 2f)
                     ? direction.normalized
                     : direction / (background.sizeDelta.x / 2f);

        ClampJoystick();
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    /// <summary>
    /// Treats the touch as a drag, so input registers on first contact.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        inputVector = Vector2.zero;
        handle.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Returns the last saved countdown plus 30 s; when no countdown was ever saved, 10000000000
    /// is returned instead.
    /// </summary>
    public float addTime()
    {
        float time = 10000000000f;
        if( PlayerPrefs.HasKey("TimeLeft"))
        {
             time = PlayerPrefs.GetFloat("TimeLeft") + 30;
        }
        
        return time;
    }

    /// <summary>
    /// setImg and setImgLadder put the reward picture matching the offered ad onto the panel.
    /// </summary>
    public void setImg(Image image)
    {
        image.sprite = imgTime;
    }

    public void setImgLadder(Image image)
    {
        image.sprite = imgLadder;
    }

}
