/*
 * Refreshes a UI Text every frame with one game value chosen by doo, read from GameManager.me,
 * Menu.me or easy.me and usually prefixed with str. The text is written only when it differs from
 * last, the string from the previous frame. Counters such as score and life show blank at 0, and
 * the cost_* modes blank out entries already owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class Txt_Help_gui : MonoBehaviour {

    /// <summary>
    /// Selects the value shown; nothing, best_score, level_car and level_weapon have no branch in
    /// Update and so display an empty string.
    /// </summary>
    public enum Do
    {

        nothing,
        basic,
        Money,
        best_score,
        cost_car,
        cost_perso,
        cost_weapon,
        score,
        score_distance,
        life,
        info,
        combo,
        time,
        name_perso,
        name_car,
        name_weapon,
        level_perso,
        level_car,
        level_weapon,
        perso_atk,
        perso_def,
        perso_speed,
        perso_nitro,
        ilvl,
        ggatk,
        ggdef,
        ggmatk,
        inlvl,
        
        
       
    }
    public Do doo;
    public Text txt;
    /// <summary>
    /// Prefix placed before the value in most modes; basic shows it alone.
    /// </summary>
    public string str;

    /// <summary>
    /// Whether the object stays active once easy.me.isfinish is true.
    /// </summary>
    public bool active_at_end;

    public int iam;
  
    /// <summary>
    /// String written on the previous frame; Update compares against it to skip reassigning an
    /// unchanged Text.
    /// </summary>
    public string last;
    // Use this for initialization
    void Start()
    {
        txt = GetComponent<Text>();
    }
    /// <summary>
    /// Clears easy.me.info, which blanks any label in info mode on the next Update.
    /// </summary>
    public void after()
    {
        easy.me.info = string.Empty;
    }
	// Update is called once per frame
    void Update()
    {
        string mess=string.Empty;

        // Deactivating here still lets the rest of this frame's Update run; later frames stop
        // because inactive objects get no Update.
        if (easy.me!=null && easy.me.isfinish)
        {
            gameObject.SetActive(active_at_end);
        }
		
        if (doo == Do.Money)
        {
                mess = str + GameManager.me.money.ToString();
        }
        else if (doo == Do.cost_car)
        {
            // Same price rule as Menu.Buy: with Cost 10000 on page 2 this shows str followed by
            // 20000.
            if (!GameManager.me.car[Menu.me.page].igot)
            {
                mess = str + (Menu.me.Cost * Menu.me.page);
            }
            else
            {
                mess = string.Empty;
            }
        }
        else if (doo == Do.cost_perso)
        {
            if (!GameManager.me.perso[Menu.me.page].igot)
            {
                mess = str + (Menu.me.Cost * Menu.me.page);
            }
            else
            {
                mess = string.Empty;
            }
        }
        else if (doo == Do.cost_weapon)
        {
            if (!GameManager.me.weapon[Menu.me.page].igot)
            {
                mess = str + (Menu.me.Cost * Menu.me.page);
            }
            else
            {
                mess = string.Empty;
            }
        }
        else if (doo == Do.basic)
        {
            mess = str;
        }
        else if (doo == Do.score)
        {
            // score, score_distance, life and combo show blank rather than 0; combo also takes the
            // str prefix while the other three do not.
            if (easy.me.score != 0)
            {
                mess =  easy.me.score.ToString();
            }
            else
            {
                mess = string.Empty;
            }
        }
        else if (doo == Do.score_distance)
        {
            if (easy.me.score_distance != 0)
            {
                mess = easy.me.score_distance.ToString();
            }
            else
            {
                mess = string.Empty;
            }
        }
        else if (doo == Do.life)
        {
            if (easy.me.life != 0)
            {
                mess =  easy.me.life.ToString();
            }
            else
            {
                mess = string.Empty;
            }
        }
        else if (doo == Do.combo)
        {
            if (easy.me.combo != 0)
            {
                mess =  str + easy.me.combo.ToString();
            }
            else
            {
                mess = string.Empty;
            }
        }
        else if (doo == Do.info)
        {
            // Shown as is, with no prefix; after() empties it.
            mess =  easy.me.info;
        }
        else if (doo == Do.time)
        {
            // Hour and minute are not zero-padded, so 9:05 displays as "9:5".
            mess = System.DateTime.Now.Hour.ToString() + ":" +System.DateTime.Now.Minute.ToString();

        }
        else if (doo == Do.name_perso)
        {
            // These modes read the entry currently selected in GameManager (inperso, incar,
            // inweapon), which Menu keeps in step with its page.
            mess = str + GameManager.me.perso[GameManager.me.inperso].name.ToString();
        }
        else if (doo == Do.name_car)
        {
            mess = str + GameManager.me.car[GameManager.me.incar].name.ToString();
        }
        else if (doo == Do.name_weapon)
        {
            mess = str + GameManager.me.weapon[GameManager.me.inweapon].name.ToString();
        }
        else if (doo == Do.level_perso)
        {
            mess = str + GameManager.me.perso[GameManager.me.inperso].level.ToString();
        }
        else if (doo == Do.ilvl)
        {
            mess = str + GameManager.me.ilvl.ToString();
        }
        else if (doo == Do.ggatk)
        {
            mess =  str + GameManager.me.atk.ToString();
        }
        else if (doo == Do.ggdef)
        {
            mess =  str + GameManager.me.def.ToString();
        }
        else if (doo == Do.ggmatk)
        {
            mess =  str + GameManager.me.mtk.ToString();
        }
        else if (doo == Do.inlvl)
        {
            mess =  str + GameManager.me.inlevel.ToString();
        }
        else if (doo == Do.perso_atk)
        {
            mess =  str + GameManager.me.perso[GameManager.me.inperso].atk.ToString();
        }
        else if (doo == Do.perso_def)
        {
            mess =  str + GameManager.me.perso[GameManager.me.inperso].def.ToString();
        }
        else if (doo == Do.perso_speed)
        {
            mess =  str + GameManager.me.perso[GameManager.me.inperso].speed.ToString();
        }
        else if (doo == Do.perso_nitro)
        {
            mess =  str + GameManager.me.perso[GameManager.me.inperso].nitro.ToString();
        }





        if (last != mess) 
        {
            txt.text = mess;
        }
        last = mess;
    }
}
