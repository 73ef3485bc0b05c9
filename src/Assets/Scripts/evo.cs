/*
 * Publishes itself as me on Awake and spawns unit prefabs by index near itself, tracking each
 * spawned unit's Boss so lvlup can raise the level of every live unit of a kind.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class evo : MonoBehaviour
{
    public static evo me { get; private set; }
    public int Global_lvl = 1;
    public GameObject Canvas_unit;
    public GameObject Canvas_info;
    public float fire;
    public int gem;
    public int count_oeuf;
    public int[] cost_buy;
    public int[] cost_lvl;
    public GameObject[] units;
    public GameObject coffre;
    public GameObject boss;
    public List<Boss> unit_live;

    void Awake()
    {
        me = this;
    }

    public void buy(int iam)
    {
        // Spawns within 3 units of this object. The new unit's Boss goes into unit_live for lvlup.
        GameObject unit = Instantiate(units[iam], transform.position + Random.insideUnitSphere * 3, Quaternion.identity) as GameObject;
        unit_live.Add(unit.GetComponent<Boss>());
        count_oeuf++;
    }

    public void lvlup(int iam)
    {
        foreach (Boss unit in unit_live)
        {
            // Destroyed units stay in unit_live and are skipped by the null check; every other
            // unit whose iam equals the argument gains one level.
            if (unit != null && unit.iam == iam)
            {
                unit.lvl++;
            }
        }
    }

    /// <summary>
    /// Spawns coffre, waits one second of game time, then spawns boss at the same position; this
    /// happens only when it is started as a coroutine.
    /// </summary>
    IEnumerator create_coffre()
    {
        Instantiate(coffre, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(1);
        Instantiate(boss, transform.position, Quaternion.identity);
    }
}
