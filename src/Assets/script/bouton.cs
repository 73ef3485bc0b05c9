/*
 * Forwards a press on this UI element to Menu.me by naming a method after the doo value. It can
 * either start a coroutine with that name or send a message with that name. It also tracks whether
 * the pointer is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class bouton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public enum Do
    {

        Golevel,
        Facebook,
        Tweeter,
        Gauche,
        Droite,
        Buy,
        Garvaro,
        GolevelNumber,
        Buy_all,
        Boost,
        GoToThisLevel,

    }

    public Do doo ;

    public bool ready;
    public float next_time;
    /// <summary>
    /// Sent as the message argument only when info is empty.
    /// </summary>
    public int type = 0;
    /// <summary>
    /// When true the press starts a coroutine, and the GameObject's name must parse as an int to be
    /// its argument.
    /// </summary>
    public bool routine;

    public string info;
    public int cost;
        
	// Use this for initialization
	void Start () {

	}

    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("OnPointerUp");
        ready = false;

    }
    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("OnPointerDown");
        ready = true;

        if (Menu.me != null)
        {
            if (routine)
            {
                // int.Parse throws on a name such as "Button (1)", so the coroutine is not
                // started.
                Menu.me.StartCoroutine(doo.ToString(), int.Parse(gameObject.name));
            }
            else
            {
                Debug.Log("Menu.me.gameObject"+Menu.me.gameObject.name);
                // A null info still differs from string.Empty and is sent through this branch.
                if (info != string.Empty)
                {
                    // DontRequireReceiver means that a missing method on Menu is silently ignored.
                    Menu.me.gameObject.SendMessage(doo.ToString(), info, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    Menu.me.gameObject.SendMessage(doo.ToString(), type, SendMessageOptions.DontRequireReceiver);
                }
                
            }

        }
    }
	
	// Update is called once per frame
	void Update () 
    {




        // While the button is held, next_time moves forward to 0.1 s after the current time
        // whenever it is reached.
        if (next_time <= Time.time && ready)
        {

            next_time = Time.time + 0.1f;
        }
		
	}
}
