/*
 * Each frame, copies one game value, chosen by doo, into the Slider on the same GameObject. Car
 * stats are read from GameManager.me.car at index GameManager.me.incar. The player, boss and easy
 * life values come from easy.me.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slider_Help : MonoBehaviour {

    public enum Do
    {
     
        car_atk,
        car_def,
        car_speed,
        car_nitro,
        slider_life,
        player_life,
        boss_life,
        easy_life,
       
    }
    public Do doo;
    public Slider slide;
    public string str;
    // Use this for initialization
	void Start () {
        // Cached once, so the Slider must already be on this GameObject at Start.
        slide = gameObject.GetComponent<Slider>();
		
	}
	
	// Update is called once per frame
	void Update () {

        if (doo == Do.car_atk)
        {
            // The car stats follow whichever entry incar points to, so changing cars updates the
            // bar on the next frame.
            slide.value =GameManager.me.car[GameManager.me.incar].atk;
        }
        else if (doo == Do.car_def)
        {
            slide.value = GameManager.me.car[GameManager.me.incar].def;
        }
        else if (doo == Do.car_speed)
        {
            slide.value = GameManager.me.car[GameManager.me.incar].speed;
        }
        else if (doo == Do.car_nitro)
        {
            slide.value = GameManager.me.car[GameManager.me.incar].nitro;
        }
        else if (doo == Do.slider_life)
        {
            slide.value = GameManager.me.life;
        }
        else if (doo == Do.player_life)
        {
            // When no player script is set the slider keeps its last value; the boss branch below
            // has no such check.
            if (easy.me.scriptplayer != null)
            {
                slide.value = easy.me.scriptplayer.life;
            }
        }
        else if (doo == Do.boss_life)
        {
            slide.value = easy.me.scriptboss.life;
        }
        else if (doo == Do.easy_life)
        {
            slide.value = easy.me.life;
        }
		
	}
}
