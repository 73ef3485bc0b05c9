/*
 * Drives a menu screen that either pages through the car, character or weapon lists held by
 * GameManager.me, or lays out a grid of level buttons on Map. The page field is the shared cursor.
 * Start, Gauche and Droite copy it into GameManager's selected index, Change_Item spawns a preview
 * of that entry, Buy charges Cost * page, and Update hides the arrows at the ends. Gauche and
 * Droite clear ready and slide Map by 12 units, and be_ready restores ready 0.5 s later, so clicks
 * during the slide are ignored. Level loads go through Golevel, GoToThisLevel or GolevelNumber.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class Menu : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the most recently awoken instance; Txt_Help_gui reads page and Cost through
    /// it.
    /// </summary>
    public static Menu me { get; private set; }
    /// <summary>
    /// Gates Gauche and Droite; it stays false until Start finishes its 0.4 s wait, and again while
    /// a page slide runs.
    /// </summary>
    public bool ready;

    public float next_time;
    public int type = 0;

    public string Level;
    /// <summary>
    /// Index into whichever GameManager list the buy_* flags select; it is also the price
    /// multiplier in Buy.
    /// </summary>
    public int page;
    /// <summary>
    /// Highest reachable page; Update hides the right arrow once page reaches it.
    /// </summary>
    public int pagecount;
    /// <summary>
    /// Price step: the item on page p costs Cost * p in Buy, while each Boost step costs a flat
    /// Cost.
    /// </summary>
    public int Cost = 10000;
    /// <summary>
    /// Number of level buttons createGridMenu spawns when create_menu is set.
    /// </summary>
    public int Create_lvl = 50;

    public bool create_menu;
    public bool create_item;
    public bool create_boost;

    public bool boost_perso;
    public bool boost_car;
    public bool boost_weapon;

    /// <summary>
    /// When set, Start derives pagecount from the selected list, so 4 cars give pagecount 3, the
    /// last valid index.
    /// </summary>
    public bool AutoCount_Page;
    /// <summary>
    /// These flags pick which GameManager list the menu acts on; every method runs the branch of
    /// each set flag in turn, so with several set the later branch wins wherever a value is
    /// overwritten.
    /// </summary>
    public bool buy_perso;
    public bool buy_car;
    public bool buy_weapon;

    public GameObject obj_bouton;
    /// <summary>
    /// Spawn position and rotation for the preview made by Change_Item; its localScale is copied
    /// onto the preview too.
    /// </summary>
    public Transform pose;
    public Vector3 Scale;
     

    public GameObject bt_droite;
    public GameObject bt_gauche;

    public GameObject bt_buy;
    public GameObject bt_start;

    public GameObject bt_inapp;

    public GameObject Map;


    public AudioSource son_click;
    public AudioSource son_buy;
    public AudioSource son_cant_buy;


    public Text txt_loading;
    /// <summary>
    /// Current preview instance; Change_Item destroys it before spawning the next, so only one
    /// preview exists at a time.
    /// </summary>
    GameObject new_item;

    public bool UseTableLvl;
    /// <summary>
    /// Scene names GolevelNumber picks from when random_level is set.
    /// </summary>
    public String[] LevelTable;
    public bool random_level;
    void Awake()
    {
        me = this;
    }
    
    /// <summary>
    /// Unity runs Start as a coroutine here; the wait at the end keeps ready false for 0.4 s after
    /// setup, so early arrow clicks are dropped.
    /// </summary>
    IEnumerator Start()
    {
        // Copy the starting page into GameManager's selection so Boost and the label scripts read
        // the same entry.
        if (buy_car)
        {
            GameManager.me.incar = page;
        }
        if (buy_perso)
        {
            GameManager.me.inperso = page;
        }
        if (buy_weapon)
        {
            GameManager.me.inweapon = page;
        }
        if (AutoCount_Page)
        {
        if (buy_car)
        {
            pagecount = GameManager.me.car.Count - 1;
        }
        if (buy_perso)
        {
            pagecount = GameManager.me.perso.Count - 1;
        }
        if (buy_weapon)
        {
            pagecount = GameManager.me.weapon.Count - 1;
        }
        }

	
        if (create_item)
        {


            Change_Item();
 
        }


        if (create_menu)
        {
            // Five columns of 2 x 1.75 unit cells starting at (-4, 1), numbered from 1.
            createGridMenu(2, 1.75f, 5, Create_lvl, -4, 1f, 0);

        }
        yield return new WaitForSeconds(0.4f);
        ready = true;
    }



    public void GoToThisLevel(String lvl)
    {
        if (txt_loading != null)
        {
            txt_loading.text = "Loading";
        }
        Application.LoadLevel(lvl);
    }
    
    /// <summary>
    /// Reads the prefab and ownership flag of entry page from the selected list and replaces the
    /// preview with a new instance at pose. It tells the instance its index through set_iam, then
    /// shows the Start button for owned items or the Buy button otherwise.
    /// </summary>
    public void Change_Item () 
    {
         GameObject present = null;
         bool got = false;
        if (buy_car)
        {
            present=GameManager.me.car[page].iampresent;
            got = GameManager.me.car[page].igot;
        }
        if (buy_perso)
        {
            present =GameManager.me.perso[page].iampresent;
            got = GameManager.me.perso[page].igot;
        }
        if (buy_weapon)
        {
            present =GameManager.me.weapon[page].iampresent;
            got = GameManager.me.weapon[page].igot;
        }

        if (new_item != null)
        {
            Destroy(new_item);
        }

        new_item = (GameObject)Instantiate(present, pose.position, pose.rotation);
        new_item.transform.localScale = pose.transform.localScale;

        // DontRequireReceiver lets a preview with no set_iam handler take the message without an
        // error.
        new_item.BroadcastMessage("set_iam", page, SendMessageOptions.DontRequireReceiver);
      
        bt_start.SetActive(got);
        bt_buy.SetActive(!got);
    }
    /// <summary>
    /// Polled every frame, so the arrow and in-app buttons follow page changes and GameManager
    /// state without explicit calls.
    /// </summary>
    void Update()
    {
		
        if (bt_gauche != null)
        {
            if (page != 0)
            {
                bt_gauche.SetActive(true);
            }
            else
            {
                bt_gauche.SetActive(false);
            }
        }
		
        if (bt_droite != null)
        {

            // With pagecount 3, page 3 hides the right arrow and page 2 shows it.
            if (pagecount <= page)
            {
                bt_droite.SetActive(false);
            }
            else
            {

                bt_droite.SetActive(true);
            }
        }

        if (bt_inapp != null)
        {
            // The purchase button appears only while GameManager.me._isInited is true.
            if (GameManager.me._isInited)
            {
                bt_inapp.SetActive(true);
            }
            else
            {
                bt_inapp.SetActive(false);
            }

        }

    }

    public void Golevel()
    {
        if (txt_loading != null)
        {
            txt_loading.text = "Loading";
        }
        Application.LoadLevel(Level);
    }

    /// <summary>
    /// Records the chosen level number in GameManager before loading, so the loaded scene can read
    /// inlevel; the scene name comes from Level or, with random_level, a random LevelTable entry.
    /// </summary>
    public void GolevelNumber(int nu)
    {
        GameManager.me.inlevel = nu;
        if (txt_loading != null)
        {
            txt_loading.text = "Loading";
        }

        Map.SetActive(false);
        if (random_level)
        {
            // The int overload of Random.Range excludes the upper bound, so any index from 0 to
            // Length - 1 can be picked.
            Level = LevelTable[UnityEngine.Random.Range(0,LevelTable.Length)];
        }
        Debug.Log("Go Level   " + nu);
        Application.LoadLevel(Level);
    }

    /// <summary>
    /// Each of these three handlers opens one fixed external page in the system browser.
    /// </summary>
    public void Facebook()
    {
              Application.OpenURL("https://www.facebook.com/pages/SampleStudio/100000000000000");
    }
    public void Tweeter()
    {
          Application.OpenURL("https://twitter.com/SampleStudio");
    }
    public void Garvaro ()
    {
          Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }
    /// <summary>
    /// Steps one page left: it updates page and GameManager's selection and refreshes the preview,
    /// then slides Map right by 12 units over 0.5 s. Update hides this button at page 0, so clicks
    /// on it stop there.
    /// </summary>
    public void Gauche()
    {
        if (ready)
        {
            page--;

            if (buy_car)
            {
                GameManager.me.incar = page;
            }
            if (buy_perso)
            {
                GameManager.me.inperso = page;
            }
            if (buy_weapon)
            {
                GameManager.me.inweapon = page;
            }

            if (create_item)
            {
                Change_Item();
                
            }

          
            // The 0.5 s delay matches the tween length, so the next click waits until the slide
            // ends.
            Invoke("be_ready", 0.5f);
            ready = false;      
            DOTween.Init();
            Sequence seq = DOTween.Sequence();
            seq.Append(Map.transform.DOMoveX(Map.transform.position.x+12, 0.5f));
            seq.Play();
        }

    }

    /// <summary>
    /// Mirror of Gauche: it moves one page right and slides Map left by 12; Update hides the right
    /// arrow at pagecount.
    /// </summary>
    public void Droite()
    {
        if (ready)
        {
            page++;
            if (buy_car)
            {
                GameManager.me.incar = page;
            }
            if (buy_perso)
            {
                GameManager.me.inperso = page;
            }
            if (buy_weapon)
            {
                GameManager.me.inweapon = page;
            }

            if (create_item)
            {
                Change_Item();
               
            }
            Invoke("be_ready", 0.5f);
            ready = false;  
            DOTween.Init();
            Sequence seq = DOTween.Sequence();
            seq.Append(Map.transform.DOMoveX(Map.transform.position.x-12, 0.5f));
            seq.Play();
        }
    }
    public void be_ready()
    {
        ready = true;
    }

    /// <summary>
    /// Charges Cost * page and marks the current entry owned. With Cost 10000, page 3 needs 30000
    /// money and page 0 costs nothing. The Start and Buy buttons swap directly rather than through
    /// Change_Item.
    /// </summary>
    public void Buy()
    {
        if (Cost * page <= GameManager.me.money)
        {
            if (buy_car)
            {
                GameManager.me.car[page].igot = true;
                GameManager.me.money -= (Cost * page);
            }
            if (buy_perso)
            {
                GameManager.me.perso[page].igot = true;
                GameManager.me.money -= (Cost * page);
            }
            if (buy_weapon)
            {
                GameManager.me.weapon[page].igot = true;
                GameManager.me.money -= (Cost * page);
            }

            if (son_buy != null)
            {
                son_buy.Play();

            }
            bt_start.SetActive(true);
            bt_buy.SetActive(false);

        }
        else
        {
            if (son_buy != null)
            {
                son_cant_buy.Play();

            }
        }
    }
    /// <summary>
    /// Starts an in-app purchase of the product id "new.all" through the billing helper.
    /// </summary>
    public void Buy_all()
    {
        GameBillingManagerExample.purchase("new.all");
    }

    /// <summary>
    /// Lays out nbBt copies of obj_bouton in rows of nbCol, each cell largeurBT wide and hauteurBT
    /// tall, parents them to Map and names them by number.
    /// </summary>
    void createGridMenu(
        float largeurBT,
        float hauteurBT,
        float nbCol,
        float nbBt,
        float bx,
        float by,
        float page)
    {
        // Converts the float column count to int through its text, so nbCol must be a whole number
        // such as 5.
        int column = int.Parse(nbCol.ToString());

        for (int i = 0; i < nbBt; i++)
        {
            float posX = bx + largeurBT * (i % column);
            // i / column is integer division and gives the row. For i = 7 with 5 columns the
            // button is in column 2, row 1, so it lands at (0, -0.75) and is named "8".
            float posY = by - hauteurBT * Mathf.RoundToInt(i / column);

            GameObject bouton;

            bouton = (GameObject)Instantiate(obj_bouton, new Vector3(posX, posY, 0), Quaternion.identity);
            bouton.name = (i + 1 + page).ToString();
            bouton.transform.SetParent(Map.transform);
            // SetParent keeps the world scale by default; forcing localScale to one makes the
            // button take Map's scale instead.
            bouton.GetComponent<RectTransform>().localScale = Vector3.one;
        } 
        
    }

   


    /// <summary>
    /// Raises one stat of the currently selected car or character by 1 for a flat Cost: nu 0 is
    /// atk, 1 is def, 2 is speed and 3 is nitro. Money is checked only once, before any branch.
    /// </summary>
    public void Boost(int nu)
    {
        Debug.Log("Try Buy" + nu);
        if (Cost <= GameManager.me.money)
        {
            if (buy_car)
            {
                if (nu == 0)
                {
                    // Car stats stop at 10, and nothing is charged at 10. With Cost 10000 and
                    // money 25000, atk 9 becomes 10 and 15000 money is left.
                    if (GameManager.me.car[GameManager.me.incar].atk != 10)
                    {
                        GameManager.me.car[GameManager.me.incar].atk++;
                        GameManager.me.money -= Cost;
                    }
                    else
                    {
                        if (son_buy != null)
                        {
                            son_cant_buy.Play();
                        }
                    }
                }
                else if (nu == 1)
                {
                    if (GameManager.me.car[GameManager.me.incar].def != 10)
                    {
                        GameManager.me.car[GameManager.me.incar].def++;
                        GameManager.me.money -= Cost;
                    }
                    else
                    {
                        if (son_buy != null)
                        {
                            son_cant_buy.Play();
                        }
                    }
                }
                else if (nu == 2)
                {
                     if (GameManager.me.car[GameManager.me.incar].speed != 10)
                     {
                         GameManager.me.car[GameManager.me.incar].speed++;
                         GameManager.me.money -= Cost;
                     }
                     else
                     {
                         if (son_buy != null)
                         {
                             son_cant_buy.Play();
                         }
                     }
                }
                else if (nu == 3)
                {
                    if (GameManager.me.car[GameManager.me.incar].nitro != 10)
                    {
                        GameManager.me.car[GameManager.me.incar].nitro++;
                        GameManager.me.money -= Cost;
                    }
                    else
                    {
                        if (son_buy != null)
                        {
                            son_cant_buy.Play();
                        }
                    }
                }
            }
            // Character stats have no cap here; each call raises the stat and charges Cost.
            if (buy_perso)
            {
                if (nu == 0)
                {
                    GameManager.me.perso[GameManager.me.inperso].atk++;
                    GameManager.me.money -= Cost;
                    if (son_buy != null)
                    {
                        son_cant_buy.Play();
                    }
                }
                else if (nu == 1)
                {
                    GameManager.me.perso[GameManager.me.inperso].def++;
                    GameManager.me.money -= Cost;
                    if (son_buy != null)
                    {
                        son_cant_buy.Play();
                    }
                }
                else if (nu == 2)
                {
                     GameManager.me.perso[GameManager.me.inperso].speed++;
                     GameManager.me.money -= Cost;
                     if (son_buy != null)
                     {
                         son_cant_buy.Play();
                     }
                }
                else if (nu == 3)
                {
                    GameManager.me.perso[GameManager.me.inperso].nitro++;
                    GameManager.me.money -= Cost;
                    if (son_buy != null)
                    {
                        son_cant_buy.Play();
                    }
                }
            }
            
            if (son_buy != null)
            {
                son_buy.Play();

            }

        }
        else
        {
            if (son_buy != null)
            {
                son_cant_buy.Play();

            }
        }

    }

}
