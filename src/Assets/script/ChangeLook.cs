/*
 * Publishes itself as me, shows one mask object at a time, and widens the body according to poids.
 */
using UnityEngine;

public class ChangeLook : MonoBehaviour
{
    public static ChangeLook me { get; private set; }
    public GameObject[] masks;
    public Transform body;
    public int poids;

    void Awake()
    {
        me = this;
    }

    public void set_mask(int i)
    {
        // Only mask i stays active; an index outside the array hides every mask.
        for (int m = 0; m < masks.Length; m++)
        {
            masks[m].SetActive(m == i);
        }
    }

    public void addpoids(int w)
    {
        poids += w;
        cacul_poids();
    }

    public void cacul_poids()
    {
        // Each point of poids adds 1% to the x and z scale, so poids 50 gives (1.5, 1, 1.5);
        // height stays at 1.
        body.localScale = new Vector3(1 + poids * 0.01f, 1, 1 + poids * 0.01f);
    }
}
