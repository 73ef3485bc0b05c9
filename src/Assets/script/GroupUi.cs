/*
 * Shows the first n icons and hides the rest: n = 2 with five icons shows two, and n = 0 hides
 * them all.
 */
using UnityEngine;

public class GroupUi : MonoBehaviour
{
    public GameObject[] icons;

    public void change(int n)
    {
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].SetActive(i < n);
        }
    }
}
