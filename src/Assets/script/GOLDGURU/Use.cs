/*
 * A configurable trigger that, once fired, runs a chain of optional effects picked by its public
 * fields: sound, messages, spawned objects, score and combo, camera, player stats, money, skin,
 * respawn, scene loading and destruction. hitme arms it by setting ready_to_active, then either
 * schedules after_hit after `after` seconds or, with onhit_by_player, waits for an armed contact
 * with an object tagged `tag`. after_hit also runs on auto_start, on destruction, at game end, on
 * a name match and from a chained Use. State is shared through the singletons easy.me,
 * GameManager.me, invo.me and ChangeLook.me.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Use : MonoBehaviour,IPointerUpHandler, IDragHandler, IEventSystemHandler, IPointerDownHandler ,IBeginDragHandler, IEndDragHandler {

	// Use this for initialization
	Button bt;
	Collider col;	
	Collider2D col2D;	
	/// <summary>
	/// With onhit_by_player the 3D collider is switched to a trigger, so that contact reaches
	/// OnTriggerStay. With auto_start, hitme runs at once.
	/// </summary>
	void Start () {
		col = gameObject.GetComponent<Collider>();
		col2D = gameObject.GetComponent<Collider2D>();
		if(onhit_by_player && gameObject.GetComponent<Collider>()!=null){
			gameObject.GetComponent<Collider>().isTrigger =true;
		}
		bt = gameObject.GetComponent<Button>();
		
		if(auto_start){
			hitme();
		}
	}
	 /// <summary>
	 /// Effects fire on destruction only while the game is not finished (easy.me.isfinish false).
	 /// </summary>
	 void OnDestroy(){
		if(!easy.me.isfinish && Active_On_Destroy){
			after_hit();
			
		}
	}
	/// <summary>
	/// Fires the effects when the given name equals this GameObject's name; ready_to_active is not
	/// checked.
	/// </summary>
	public void use_by_name(string name){
		if(name == gameObject.name){
			after_hit();
			
		}
	}
	// Update is called once per frame
	void Update () {
		// The flag is cleared before after_hit, so the end-of-game effects run only once.
		if(Active_On_End){
			if(easy.me.isfinish){
				Active_On_End = false;
				after_hit();
			}
		}
		if(gotit){
		}
		// Keeps the Button usable only while money covers money_cost; for example, cost 50 and
		// money 30 leaves it non-interactable.
		if(money_cost > GameManager.me.money){
			if(bt!=null){			
				bt.interactable = false;
			}
		}else{
			if(bt!=null){			
				bt.interactable = true;
			}			
		}
	}
	
	public bool can_move = true;
	[Header("START")]
	public bool onhit_by_player;
	public bool ready_to_active;
	public bool auto_start;
	public bool one_use;
	public bool Active_On_Destroy;
	public bool Active_On_End;
	public float reactive_after;
	public bool destroythis;
	[Header("SCENE")]
	public string scene;
	//scene & info
	public string info;
	//sound
	public int Musique;
	public AudioSource son;
	public AudioClip clip;
	public GameObject send_Obj;
	public string send;
	public string broad;
	public string send_string;	
	public int send_int =-1;
	[Header("CAMERA")]
	//camera	
	public GameObject camera_look_here;
	public bool Resest_Camera;
	//score & combo
	public Vector2 addscore;
	public bool combo;
	public bool finish;
	public float after;
	//insta
	public GameObject Insta;
	public Vector3 instant_offset;
	public float Insta_destroy_after = 5;
	public GameObject Insta_forever;
	[Header("Sound")]
	public bool son_clik;
	public bool son_win;
	public bool son_los;
	public bool hide_me;
	public Use use;
	[Header("Bonus")]
	public int loot = -1;
	[Header("Move")]
	public bool Replace_random;
	public bool Replace_by_lvl;
	public int perso_level_up;
	public int lvl_up_ilvl;
	public int fake_loot;
	public Transform Move_Here;
	public bool destroy_look;
	public bool money_boost;

	public bool You_Win;
	//player	
	[Header("Player")]
	public Animator meca;
	public string mecaplay;
	public string mecabool;	
	public GameObject gopos;
	public bool gotit;
	public bool destroy_gopos;
	public bool you_can_look_me = true;
	public GameObject[] Obj_Set_Active;
	//game
	public bool Save_Game;
	public int life;
	public int pow;
    public int money_cost;
	public int weight;
	//com
	[Header("Collide2D")]
	public string send_collider;
	public int SkinMe=-1;
	//2D
	public bool Send_Missile;

	
//Destroy
public float destroy = -1;

public MonoBehaviour mono;
	public bool can_send_hit = true;
	public string tag = "Player";
	GameObject[] place;
	public int fake_nombre;
	public string Send_Message_2D_Enter;
	public int Send_Message_integral;
	/// <summary>
	/// Without onhit_by_player, after_hit is scheduled after `after` seconds; with it, only a
	/// trigger contact while armed fires the effects.
	/// </summary>
	public void hitme(){

			ready_to_active = true;

		if(!onhit_by_player){
			Invoke("after_hit",after);
		}
	}
	public void takedmg(){
			
	}
	public void IgotMoney(){
		easy.me.info = "No Money";
	}
	public void reactive(){
		ready_to_active = true;
	}
	/// <summary>
	/// The effects are applied in this order, so later steps see the state changed by earlier ones
	/// (for example, money_boost adds ilvl after lvl_up_ilvl has been added).
	/// </summary>
	public void after_hit(){
		Debug.Log("TRY USE");
		// When money is short, only the info text is set and nothing else changes.
		if(money_cost > GameManager.me.money){
			IgotMoney();	
			return;
		}
        if(easy.me!=null){
		easy.me.send_hit = can_send_hit;
			Debug.Log(easy.me.send_hit + "sen" +can_send_hit);
			easy.me.can_move = can_move;
		}
		// With -1 the trigger stays armed; with 0 it is disarmed and never re-armed; any other
		// value disarms it and schedules reactive after that many seconds.
		if(reactive_after!=-1){
			ready_to_active = false;
		}
		if(reactive_after!=0){
			Invoke("reactive",reactive_after);
		}		
		
		if(info!=string.Empty){
			easy.me.info = info;
		}
		
		// Reuses or adds an AudioSource for the clip; a playing sound is not restarted, while
		// pitch and volume are re-rolled on each use.
		if(clip!=null){
			if(gameObject.GetComponent<AudioSource>()==null){
				son = gameObject.AddComponent<AudioSource>();
			}else{
				son = GetComponent<AudioSource>();
			}	
			son.clip = clip;	
		}
		if(son!=null){
			son.pitch = Random.Range(0.9f,1.1f);
			son.volume = Random.Range(0.6f,0.8f);
			if(!son.isPlaying){
				son.Play();
			}
		}
		if(mono!=null){
			mono.enabled =true;
		}
		if(Save_Game){
            GameManager.me.saveProgress();
		}
		if(Resest_Camera){
			easy.me.Resest_Camera();
		}
		
		// Both send and broad dereference send_Obj. A broadcast goes from its root and takes
		// send_string first, then send_int (-1 means none), else no argument.
		if(send!=string.Empty){
			send_Obj.SendMessage(send,SendMessageOptions.DontRequireReceiver);
		}
		if(broad!=string.Empty){
			if(send_string!=string.Empty){
				send_Obj.transform.root.BroadcastMessage(broad,send_string,SendMessageOptions.DontRequireReceiver);
				
			}else if(send_int !=-1){	
				send_Obj.transform.root.BroadcastMessage(broad,send_int,SendMessageOptions.DontRequireReceiver);
				
			}else{
				send_Obj.transform.root.BroadcastMessage(broad,SendMessageOptions.DontRequireReceiver);
			}
		}
		
		// Insta copies are destroyed after Insta_destroy_after seconds; Insta_forever copies are
		// kept.
		if(Insta!=null){
			var go = (GameObject)Instantiate(Insta, transform.position+instant_offset, transform.rotation);
			Destroy(go,Insta_destroy_after);
		}		
		if(Insta_forever!=null){
			Instantiate(Insta_forever, transform.position+instant_offset, transform.rotation);	
		}
		if(Musique == 1){
			GameManager.me.option_sound(true);
		}
		if(Musique == 2){
            GameManager.me.option_sound(false);
		}
		// Score is a random value between addscore.x and addscore.y, truncated, then multiplied by
		// combo, with 0 treated as 1. For example, with (10,20) a roll of 14.7 gives 14, and combo
		// 3 adds 42.
		if(addscore!=Vector2.zero){
			int combi = easy.me.combo;
			int addscor = (int)(Random.Range(addscore.x,addscore.y));
			if(easy.me.combo==0){
				combi = 1;
			}
			easy.me.score = (easy.me.score+(addscor*combi));
		}
		GameManager.me.ilvl+=lvl_up_ilvl;
		GameManager.me.fakeloot+=fake_loot;
		if(money_boost){
            GameManager.me.money +=  GameManager.me.ilvl;
			invo.me.money += GameManager.me.ilvl;
		}
		// Combo is raised after scoring, so the increase applies to the next scoring use.
		if(combo){
			if(easy.me!=null){
				easy.me.combo= easy.me.combo+1;
			}
		}else{
		}
		if(camera_look_here!=null){
			easy.me.camera_look_here = camera_look_here;
		}
		// Snaps the main camera to camera_look_here's transform and clears the follow target.
		if(destroy_look){
			easy.me.camera_look_here = null;
			Camera.main.transform.position = camera_look_here.transform.position;
			Camera.main.transform.rotation = camera_look_here.transform.rotation;
		}
		if(destroy_gopos){
			easy.me.gopos = null;
		}
		if(finish){
			
			easy.me.finish();
		}
		
		if(son_clik){
			easy.me.sound_click();
		}
		// Chains another Use, which fires after its own `after` delay.
		if(use!=null){
			use.Invoke("after_hit",use.after);
		}         
		if(gopos!=null){
			easy.me.gopos = gopos;
		}
		//loot
		if(loot!=-1){
			invo.me.drop_loot();
		}		
		 
		// Moves send_Obj when set, otherwise this object's parent.
		if(Move_Here!=null){
		if(send_Obj!=null){
			send_Obj.transform.position =Move_Here.transform.position;
			send_Obj.transform.rotation =Move_Here.transform.rotation;
		}else{
			transform.parent.position =Move_Here.transform.position;
			transform.parent.rotation =Move_Here.transform.rotation;
			}
		}

		if(meca!=null){
			if(mecaplay!=string.Empty){
                Debug.Log("Try anime Base Layer." + mecaplay);
				meca.Play("Base Layer."+mecaplay);
			}
			if(mecabool!=string.Empty){
				meca.SetBool(mecabool, true);
			}
		}
		if(Obj_Set_Active.Length>0){
			foreach(GameObject go in Obj_Set_Active){
				// Flips each listed object's active state.
				go.SetActive(!go.activeInHierarchy);
			}
		}
		// Deactivating does not stop this call; the remaining steps still run.
		if(hide_me){
			gameObject.SetActive(false);
		}
		
		
		if(easy.me.scriptplayer!=null){
			// Energie is clamped to 0..10, GameManager pow to 0..12 and life to 0..1000;
			// easy.me.life is not clamped. The money cost is deducted only here, after the earlier
			// effects.
			easy.me.scriptplayer.Energie =Mathf.Clamp(easy.me.scriptplayer.Energie+pow,0,10);
			easy.me.scriptplayer.takedmg_direct(life);
		}
		GameManager.me.pow =Mathf.Clamp(GameManager.me.pow+pow,0,12);
		GameManager.me.life =Mathf.Clamp(GameManager.me.life+life,0,1000);
		easy.me.life +=life;
		GameManager.me.money = (int)Mathf.Clamp(GameManager.me.money - money_cost,0,10000000000000);
		// SkinMe of 0 or more selects a mask, -2 recalculates weight, and -1 does nothing.
		if(SkinMe>=0){
			ChangeLook.me.set_mask(SkinMe);
		}
		if(SkinMe==-2){
			ChangeLook.me.cacul_poids();
		}
		if(weight!=0){
			ChangeLook.me.addpoids(weight);
		}
		if(Send_Missile){
			// A circle of radius 20 is cast upward, and "atk" is sent to every collider it hits.
			RaycastHit2D[] hits = Physics2D.CircleCastAll(transform.position, 20.0f, Vector2.up);
			for (int i = 0; i < hits.Length; i++) {
				hits[i].collider.gameObject.SendMessage("atk",SendMessageOptions.DontRequireReceiver);		
			}
		}
		if(You_Win){
			easy.me.youwin = true;
		}
		//REPLACE PLAYER
		if(Replace_by_lvl){
			place = GameObject.FindGameObjectsWithTag("Respawn");
            // The spawn point is chosen by (inlevel + fake_nombre) modulo the number of Respawn
            // objects; for example, 5 spawns with inlevel 7 gives index 2.
            transform.position = place[(GameManager.me.inlevel+fake_nombre) % place.Length].transform.position;
		}
		//REPLACE PLAYER RANDOM
		if(Replace_random){
			place = GameObject.FindGameObjectsWithTag("Respawn");
            transform.position = place[Random.Range(0,place.Length)].transform.position;
		}
		//scene
		if(scene!=string.Empty){
            // The current scene name is stored before the new scene is loaded.
            GameManager.me.lastscene = Application.loadedLevelName;
			Application.LoadLevel(scene);
		}
		
		// A destroy value of -1 keeps the object, and any other value destroys the GameObject
		// after that delay; destroythis removes only this component.
		if(destroy!=-1){
			Destroy(gameObject,destroy);
		}
		
		if(destroythis){
			Destroy(this);
		}
	}

	/// <summary>
	/// Runs on every physics step while the tagged object stays inside and the trigger is armed, so
	/// disarming through reactive_after limits repeats. The Animator is taken from the contact's
	/// root.
	/// </summary>
	public void OnTriggerStay(Collider other){
		if(col==null){
			return;
		}
		if(gotit){
			return;
		}
			if(other.tag == tag){
			if(ready_to_active ){
				you_can_look_me = false;
				
				meca = other.transform.root.GetComponentInChildren<Animator>();
				after_hit();
			}
			}
	}
	/// <summary>
	/// Only forwards Send_Message_2D_Enter with Send_Message_integral; it does not fire the
	/// effects.
	/// </summary>
	public void OnTriggerEnter(Collider other){
		if(col==null){
			return;
		}
		if(gotit){
			return;
		}
			if(other.tag == tag){

				if(Send_Message_2D_Enter!=string.Empty){
					other.gameObject.SendMessage(Send_Message_2D_Enter,Send_Message_integral,SendMessageOptions.DontRequireReceiver);
				}
			if(ready_to_active ){

			}
			}	
					
					
		
	}
	/// <summary>
	/// The 2D path needs a Collider2D, sends its message with no argument and fires after_hit when
	/// armed.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D other){
	
		Debug.Log("OnTriggerEnter2d");
		if(col2D==null){
			return;
		}		

		Debug.Log("OnTriggerEnter2d");
		if(gotit){
			return;
		}
		if(other.tag == tag){
			
			if(Send_Message_2D_Enter!=string.Empty){
				other.gameObject.SendMessage(Send_Message_2D_Enter,SendMessageOptions.DontRequireReceiver);
			}
			if(ready_to_active ){
				
				after_hit();
			}
		}
		
		
		
	}
	
	void OnCollisionEnter(Collision collision) 
	{

		Debug.Log("OnCollisionEnter");
		if(collision.gameObject.tag == tag){
			
			if(ready_to_active ){
				
				
			}
			
		}
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		 // Clicks arm the trigger only while the Button is interactable, which is the money gate
		 // kept by Update.
		 if (gameObject.GetComponent<Button>().IsInteractable()){
			hitme();
		}
	}
	
	public void OnEndDrag(PointerEventData eventData){
	}
	
	public void OnDrag(PointerEventData eventData){
	}
	
	public void OnBeginDrag(PointerEventData eventData){
	}
	public void OnPointerDown(PointerEventData eventData){
		
	}
}
