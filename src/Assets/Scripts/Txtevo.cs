/*
 * Shows and sells one upgrade, either a purchase or a level step, against the shared evo.me
 * counters. Start finds the child Text and Button and wires the click to call evo.me first and
 * then this object's own buy or buy_lvl. Those charge fire (type 0) or gems (type 1) and raise the
 * matching count. refresh turns that count into the displayed cost, OnEnable reruns it once evo.me
 * exists, and LateUpdate enables the button only while the currency covers the cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class Txtevo : MonoBehaviour
{
    public Text txt;
    public string str;
    public float base_cost = 100f;
    public float cost;
    public int type;
    public Button bb;
    public int iam;
    public bool lvl;
    public Text txt_lvl;
    public bool oeuf;
    public bool dino;
    /// <summary>
    /// Reprices on each activation, so a panel reopened after purchases made elsewhere shows the
    /// current counts.
    /// </summary>
    private void OnEnable()
    {
        if (null != evo.me)
        {
            refresh();
        }
    }
    // Use this for initialization
    void Start()
    {
        txt = GetComponentInChildren<Text>();
        bb = GetComponentInChildren<Button>();
        if (GameManager.me.police != null)
        {
            txt.font = GameManager.me.police;
        }
        if (!lvl)
        {
            bb.onClick.AddListener(() =>
            {
                evo.me.buy(iam);
                buy();
            });
        }
        else
        {
            bb.onClick.AddListener(() =>
            {
                evo.me.lvlup(iam);
                buy_lvl();
            });
        }
    }

    /// <summary>
    /// Type 0 grows linearly by 30% of base_cost per count: base_cost 100 with count 2 gives 100 +
    /// 2 * 30 = 160. Type 1 uses the count itself as the price, and any other type leaves cost
    /// unchanged.
    /// </summary>
    public void refresh()
    {
        Debug.Log("refresh");
        if (!lvl)
        {
            if (type == 0)
                cost = base_cost + evo.me.cost_buy[iam] * (base_cost * .3f);
            else if (type == 1)
                cost = evo.me.cost_buy[iam];
        }
        else
        {
            if (type == 0)
                cost = base_cost + evo.me.cost_lvl[iam] * (base_cost * .3f);
            else if (type == 1)
                cost = evo.me.cost_lvl[iam];
        }
        if (!lvl)
        {
            if (txt_lvl != null)
                txt_lvl.text = "lvl:" + evo.me.cost_buy[iam].ToString();
        }
        else
        {
            if (txt_lvl != null)
                txt_lvl.text = "lvl:" + evo.me.cost_lvl[iam].ToString();
        }
        if (txt != null)
        {
            txt.text = ((int)cost).ToString();
        }
    }

    /// <summary>
    /// Charges the cost from the last refresh, then raises the count so the following refresh gives
    /// the next, higher price.
    /// </summary>
    public void buy()
    {
        if (type == 0)
        {
            evo.me.fire -= (int)cost;
            evo.me.cost_buy[iam]++;
        }
        else if (type == 1)
        {
            evo.me.gem -= (int)cost;
            evo.me.cost_buy[iam]++;
        }

        refresh();
    }

    public void buy_lvl()
    {
        if (type == 0)
        {
            evo.me.fire -= cost;
            evo.me.cost_lvl[iam]++;
        }
        else if (type == 1)
        {
            evo.me.gem -= (int)cost;
            evo.me.cost_lvl[iam]++;
        }
        refresh();
    }

    void LateUpdate()
    {
        if (type == 0)
        {
            if (evo.me.fire >= cost)
            {
                bb.interactable = true;
            }
            else
            {
                bb.interactable = false;
            }
        }
        else if (type == 1)
        {
            if (evo.me.gem >= cost)
            {
                bb.interactable = true;
            }
            else
            {
                bb.interactable = false;
            }
        }
        txt.text = ((int)cost).ToString();

        // Egg offers close once count_oeuf reaches 50, overriding the currency check above.
        if (oeuf)
        {
            if (evo.me.count_oeuf >= 50)
            {
                bb.interactable = false;
            }
        }
    }
}
