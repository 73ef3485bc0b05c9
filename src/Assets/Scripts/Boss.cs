/*
 * Sets up a boss from the shared evo.me level, gives it a floating stats panel, shows its current
 * values every frame, and on dead() raises the level, starts evo.me's "create_coffre" coroutine
 * and removes the boss and its panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boss : MonoBehaviour
{
    public Animation anime;
    public string anime_idle;
    public string anime_hit;
    public string anime_atk;
    public int iam;
    public int lvl;

    public int vie;
    public int def;
    public int atk;
    public int spd;
    public int cost;
    public Text txt_star;
    public Text txt_life;
    public Text txt_def;

    public GameObject myui;
    public Slider slide;
    public GroupUi grouplife;
    public Vector3 offset_gui;
    // Use this for initialization
    void Start()
    {
        anime = gameObject.GetComponentInChildren<Animation>();
        transform.eulerAngles = fix_rot;
        transform.localScale = fix_scale;
        create_gui();
        // Stats scale with the global level, for example level 2 gives vie 20, atk 2 and def 6.
        vie = evo.me.Global_lvl * 10;
        atk = evo.me.Global_lvl;
        def = evo.me.Global_lvl * 3;
    }

    public Vector3 fix_rot;
    public Vector3 fix_scale;

    public void create_gui()
    {
        myui = Instantiate(evo.me.Canvas_unit, transform.position, Quaternion.identity) as GameObject;
        myui.transform.SetParent(evo.me.Canvas_info.transform);
        // A negative x scale mirrors the panel horizontally.
        myui.transform.localScale = new Vector3(-1, 1, 1);
        myui.GetComponent<WorldPositionUI>().worldObject = gameObject;
        myui.GetComponent<WorldPositionUI>().offset = offset_gui;
        slide = myui.GetComponentInChildren<Slider>();
        grouplife = myui.GetComponentInChildren<GroupUi>();
        myui.SetActive(true);
        txt_star = myui.GetComponent<WorldPositionUI>().txt_star;
        txt_life = myui.GetComponent<WorldPositionUI>().txt_life;
        txt_def = myui.GetComponent<WorldPositionUI>().txt_def;
    }

    public void dead()
    {
        // Raising the level here means bosses whose Start runs afterwards get larger stats.
        evo.me.Global_lvl++;
        Debug.Log("boss dead");
        evo.me.StartCoroutine("create_coffre");
        // The panel is parented to Canvas_info, not to the boss, so destroying the boss would
        // leave it behind.
        Destroy(myui);
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // Only txt_star is checked; life and def texts are assumed present with it.
        if (txt_star == null) return;
        txt_star.text = atk.ToString();
        txt_life.text = vie.ToString();
        txt_def.text = def.ToString();
    }
}
