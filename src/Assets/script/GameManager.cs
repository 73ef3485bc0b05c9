/*
 * Keeps game state across scenes. Awake publishes the instance, keeps the object through scene
 * loads, and restores money, ilvl, the per-level arrays and the three item lists from PlayerPrefs;
 * a field's current value is the default when its key is absent. saveProgress writes the same keys
 * back and flushes them to disk. Start asks the billing service to initialise, and Update then
 * copies its ready flag each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Only igot, atk, def, speed and nitro are persisted; the name, objects and level keep their
    /// inspector values.
    /// </summary>
    [Serializable]
    public class item
    {
        public string name;
        public GameObject iam;
        public GameObject iampresent;
        public bool igot;
        public int atk;
        public int def;
        public int speed;
        public int nitro;
        public int level;
    }
    public static GameManager me { get; private set; }
    public int life;
    public int money;
    public int inlevel;
    public int incar;
    public int inperso;
    public int inweapon;
    public int ilvl;
    public int fakeloot;
    public int pow;
    public int atk;
    public int def;
    public int mtk;
    /// <summary>
    /// 51 slots, indices 0 to 50, saved under "lvl" and "lvl_star" plus the index.
    /// </summary>
    public int[] lvl = new int[51];
    public int[] lvl_star = new int[51];
    public Font police;
    public Sprite image_buy;
    public Sprite image_splash;
    public bool _isInited;
    public string lastscene;
    public List<item> car;
    public List<item> perso;
    public List<item> weapon;

    void Awake()
    {
        me = this;
        DontDestroyOnLoad(gameObject);
        money = PlayerPrefs.GetInt("money", money);
        ilvl = PlayerPrefs.GetInt("ilvl", ilvl);
        for (int i = 0; i < lvl.Length; i++)
        {
            lvl[i] = PlayerPrefs.GetInt("lvl" + i, lvl[i]);
            lvl_star[i] = PlayerPrefs.GetInt("lvl_star" + i, lvl_star[i]);
        }
        load(car, "car");
        load(perso, "perso");
        load(weapon, "weapon");
    }

    void Start()
    {
        GameBillingManagerExample.init();
    }

    void Update()
    {
        _isInited = GameBillingManagerExample.isInited;
    }

    void load(List<item> items, string key)
    {
        for (int i = 0; i < items.Count; i++)
        {
            // Keys join the list name, index and stat, so item 2 of perso stores its attack as
            // "perso2atk" and igot as 1 or 0. Lists must keep their order between saves, or an
            // item reads another item's values.
            items[i].igot = PlayerPrefs.GetInt(key + i + "igot", items[i].igot ? 1 : 0) == 1;
            items[i].atk = PlayerPrefs.GetInt(key + i + "atk", items[i].atk);
            items[i].def = PlayerPrefs.GetInt(key + i + "def", items[i].def);
            items[i].speed = PlayerPrefs.GetInt(key + i + "speed", items[i].speed);
            items[i].nitro = PlayerPrefs.GetInt(key + i + "nitro", items[i].nitro);
        }
    }

    void save(List<item> items, string key)
    {
        for (int i = 0; i < items.Count; i++)
        {
            PlayerPrefs.SetInt(key + i + "igot", items[i].igot ? 1 : 0);
            PlayerPrefs.SetInt(key + i + "atk", items[i].atk);
            PlayerPrefs.SetInt(key + i + "def", items[i].def);
            PlayerPrefs.SetInt(key + i + "speed", items[i].speed);
            PlayerPrefs.SetInt(key + i + "nitro", items[i].nitro);
        }
    }

    public void saveProgress()
    {
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("ilvl", ilvl);
        for (int i = 0; i < lvl.Length; i++)
        {
            PlayerPrefs.SetInt("lvl" + i, lvl[i]);
            PlayerPrefs.SetInt("lvl_star" + i, lvl_star[i]);
        }
        save(car, "car");
        save(perso, "perso");
        save(weapon, "weapon");
        // SetInt only changes the values in memory; Save writes them to disk.
        PlayerPrefs.Save();
    }

    public void option_sound(bool on)
    {
        // Mutes or restores all audio through the global listener volume; the setting is not
        // saved.
        AudioListener.volume = on ? 1 : 0;
    }
}
