/*
 * Flips the incar flag when bouton is called, but only while ready is true. Trigger callbacks set
 * ready, and only while easy.me.is_on: any collider staying inside clears it and one leaving sets
 * it, while Update mirrors ready onto obj. Each toggle flips every Obj_Set_Active object, and
 * turning incar off moves easy.me.player to this object's position.
 */
using UnityEngine;

public class check_if_can_out : MonoBehaviour {

    public bool ready;
    public GameObject obj;
    public GameObject[] forcar;
    public GameObject[] forplayer;

    public GameObject[] Obj_Set_Active;
    public bool secure;
    public bool incar;
    public GameObject player;
	// Use this for initialization
	void Start () {
        
	}
    public void bouton()
    {
        if (!ready)
        {
            return;
        }

            incar = !incar;
        Debug.Log("CHECKPOSe" + incar);
        if (Obj_Set_Active.Length != 0)
        {
            foreach (GameObject go in Obj_Set_Active)
            {
                // activeInHierarchy is false under an inactive parent, so such an object is set
                // active here.
                go.SetActive(!go.activeInHierarchy);

            }
        }
        if (!incar)
        {
            player = easy.me.player;
            player.transform.position = transform.position;
        }
        

    }
	// Update is called once per frame
	void Update () {
        if (ready)
        {
            obj.SetActive(true);
        }
        else
        {
            obj.SetActive(false);
        }
		
	}
    void OnTriggerStay(Collider Other)
    {
        if (easy.me.is_on)
        {

            // OnTriggerStay runs each physics step, so an overlap keeps ready false until
            // OnTriggerExit.
            ready = false;
          
        }
    }
     void OnTriggerExit(Collider Other)
     {
         if (easy.me.is_on)
         {
             ready = true;
         }
     }



}
