/*
 * Start replaces img's sprite with the shared GameManager sprite picked by doo. Money changes
 * nothing, and a null shared sprite leaves the image unchanged.
 */
using UnityEngine;

public class Image_help : MonoBehaviour {


	public enum Do {basic,Money,splash}
	public Do doo;	
	public UnityEngine.UI.Image img;

	void Start () {
		switch(doo){
			case Do.basic:	
				if(GameManager.me.image_buy!=null){
					img.sprite = GameManager.me.image_buy;
				}
			break;

		case Do.splash:
			if(GameManager.me.image_splash!=null){
				img.sprite = GameManager.me.image_splash;
			}
			break;
	}

		
		
	}
	
	// Update is called once per frame
	void Update () {

	
	}
}
