/*
 * Sets up one level button from the level number in its GameObject name, in the numeric form
 * createGridMenu gives its buttons. The score from GameManager.me.lvl is shown unless it is 0, and
 * group gets lvl_star for that level. Level 1 is always open. Any other level enables bouto and
 * hides cadena only when the previous level's lvl entry is nonzero, so button "3" opens once
 * lvl[2] != 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_info : MonoBehaviour {

    public GameObject obj;
    public GameObject cadena;
   
    public Text txt_score;
    public Text txt_level;

    public bouton bouto;

    public GroupUi group;
  
    // Use this for initialization
    void Start()
    {
        if (GameManager.me.lvl[int.Parse(gameObject.name)] != 0)
        {
            txt_score.text = GameManager.me.lvl[int.Parse(gameObject.name)].ToString();
        }
        else
        {
            txt_score.text = string.Empty;
        }
        group.change(GameManager.me.lvl_star[int.Parse(gameObject.name)]);
        if (int.Parse(gameObject.name) != 1)
        {
            if (GameManager.me.lvl[int.Parse(gameObject.name) - 1] != 0)
            {
                bouto.enabled = true;
                cadena.SetActive(false);
                txt_level.text = name;
                
            }
            else
            {
                bouto.enabled = false;
                cadena.SetActive(true);
                txt_level.text = string.Empty;
            }
        }
        else
        {
            bouto.enabled = true;
            cadena.SetActive(false);
            txt_level.text = name;
        }

 
    }

    // Update is called once per frame
    void Update()
    {



    }
}
