/*
 * Publishes itself as me, drops a random loot prefab at the player's position, and opens its panel
 * if it is closed.
 */
using UnityEngine;

public class invo : MonoBehaviour
{
    public static invo me { get; private set; }
    public int money;
    public GameObject[] loot;
    public GameObject panel;

    void Awake()
    {
        me = this;
    }

    public void drop_loot()
    {
        Instantiate(loot[Random.Range(0, loot.Length)], easy.me.player.transform.position, Quaternion.identity);
    }

    public void TryOpen()
    {
        if (!panel.activeSelf)
        {
            panel.SetActive(true);
        }
    }
}
