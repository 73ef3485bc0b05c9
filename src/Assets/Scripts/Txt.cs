using UnityEngine;

public class Txt : MonoBehaviour
{
    public TextMesh txt;
    public int Dmg;

    // Use this for initialization
    void Start()
    {
        txt.text = Dmg.ToString();
        Destroy(gameObject, 1f);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
