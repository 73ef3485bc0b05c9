/*
 * Runs a level as a singleton. It spawns the car, the player character, the boss and bots at
 * tagged spawn points, turns EasyTouch touch and drag events into public flags, and polls
 * per-controller gamepad input. Start is a coroutine that staggers setup, and Update ignores input
 * until ready is set. Other scripts reach it through easy.me, and callbacks such as hit_player,
 * bot_dead, after_shoot and crash change score and life or end the round through finish. isfinish
 * then blocks further bot spawns, drags and ground taps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Object = UnityEngine.Object;

public class easy : MonoBehaviour
{
    [Serializable]
    public enum tagg
    {
        nothing,
        Untagged,
        Respawn,
        Finish,
        EditorOnly,
        MainCamera,
        Player
    }
    public List<control> inpot;
    /// <summary>
    /// One controller's state, refilled every frame by inpout from axes and buttons whose names
    /// carry the controller index; the per-player GUI references and score sit alongside it.
    /// </summary>
    [Serializable]
    public class control
    {
        public bool bta;
        public bool btb;
        public bool btx;
        public bool bty;
        //button
        public bool lsa;
        public bool rsa;
        public bool start;
        public bool back;
        public bool big_R;
        public bool big_L;
        public float trigger_R;
        public float trigger_L;
        //axe
        public float h;
        public float v;
        public float h2;
        public float v2;
        public float h3;
        public float v3;
        public int type;
        public string bt_down;
        //gui
        public GameObject cam;
        public GameObject menu;
        public Slider slid_life;
        public Slider slid_power;
        public Text txtpower;
        public Text txtscore;
        public int power;
        public Image icon;
        public Color color;
        public Gradient grad;
        public int score;
        public bool play;
    }
    /// <summary>
    /// Set in Awake, so other scripts can use easy.me from their own Start onward; a later instance
    /// replaces the reference.
    /// </summary>
    public static easy me { get; private set; }
    /// <summary>
    /// Becomes true near the end of Start's setup; Update polls controllers only after that.
    /// </summary>
    public bool ready;
    public bool check;
    public bool create_car;
    public bool create_player;
    public bool create_boss;

    [Header("OPTION")]
    public int invoke_finish;
    public int score;
    public int score_distance;
    public bool isMount;
    public bool IkPass;
    public bool isfinish;
    public bool youwin;
    public int combo;
    public GameObject PickObj;
    public GameObject objend;
    [Header("PLayer")]
    public GameObject player;
    public GameObject iam;
    public GameObject car;
    public Basic_anim scriptplayer;
    public Vector3 pp_start_pos;
    public Quaternion pp_start_rot;
    [Header("Camera")]
    public GameObject camera_look_here;
    private Vector3 cam_start_pos;
    private Quaternion cam_start_rot;
    public GameObject cam;
    public int look_here;
    public float Cam_fov;
    public float Cam_Speed;
    [Header("Bot")]
    public GameObject boss;
    public Basic_anim scriptboss;
    public int bot_nombre;
    public GameObject[] bot;
    public bool send_hit = true;
    public bool can_move = true;
    public int bonus_type;
    public bool boost;
    public GameObject pos_out;
    public bool is_on;
    [Header("----------DRAG SYSTEM---------")]
    public Transform hit_pos;
    public LayerMask layer_ground;
    public LayerMask layer_other;
    public bool Drag_always;
    public bool hitscreen;
    public bool drag_left;
    public bool drag_right;
    public bool drag_up;
    public bool drag_down;
    public bool drag_end;
    public Vector3 gesture_position;
    public Vector2 Drag_vector;
    public float drag_float;
    public GameObject Drag_Obj;
    public Collider2D Drag_Zone;
    [Header("Sound")]
    public AudioSource son_take_bonus;
    public AudioSource son_push_bonus;
    public AudioSource son_bonus;
    public AudioSource son_best;
    public bool shoot_ready;
    public GameObject bot_cow;
    public GameObject bouton_shoot;
    public GameObject gopos;
    public Use Last_Use;
    [Header("INFO")]
    public string info = "Ready";
    public Text txt_info;
    [Header("Fast GUI")]
    public Slider vie1;
    public Slider vie2;
    public Slider Energie1;
    public Slider Energie2;
    public Text combo1;
    public Text combo2;
    public GroupUi UIlife;
    public int life;
    [Header("Repop")]
    public GameObject repop1;
    public string repoptag1;
    public GameObject repop2;
    public string repoptag2;
    [Header("position")]
    public GameObject[] pozRespawn;
    public GameObject[] pozFinish;
    public GameObject[] pozPlayer;
    public GameObject[] obj_bonus;
    public GameObject[] bonus;
    public GameObject[] targetspawn;
    public GameObject cam_car;
    public GameObject cam_player;
    public GameObject Control_car;
    public GameObject Control_enter;
    public GameObject Control_player;
    public GameObject Grenade;
    public GameObject explosion;
    public GameObject menu_player;
    public GameObject menu_end;
    public float gestureangle;
    public bool groundready;
    public Image img;
    public Collider Hitme;
    /// <summary>
    /// ChangeCam switches only while this is false.
    /// </summary>
    private bool canchange;
    private void Awake()
    {
        me = this;
        // Caps the frame rate at 40 for the whole application, not just this scene.
        Application.targetFrameRate = 40;
    }

    /// <summary>
    /// Short waits let tagged objects and spawned characters exist before the next step relies on
    /// them. With invoke_finish 10, finish is scheduled for 10 s, spawning happens after 0.15 s,
    /// ready after 0.3 s and info clears after 1.3 s. youwin is then set after 11.3 s, after finish
    /// has fired. With invoke_finish 0, finish is not scheduled and youwin is set about 1.3 s in.
    /// </summary>
    private IEnumerator Start()
    {
        SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
        GameManager.me.life = 100;
        //===========checking===============================================
        //======================find or destroy======================
        if (hit_pos == null)
        {
            // Creates a placeholder transform so On_TouchDown has something to move to the tapped
            // ground point.
            hit_pos = new GameObject().transform;
            hit_pos.name = "HIT_POS";
        }
        if (Camera.main != null)
        {
            cam_start_pos = Camera.main.transform.position;
            cam_start_rot = Camera.main.transform.rotation;
            // The root of the main camera's hierarchy is kept because Create_Perso reads its
            // AutoCam component and the camera switches toggle it.
            cam = Camera.main.transform.root.gameObject;
        }
        //==================================================================

        //option
        if (invoke_finish != 0)
        {
            Invoke("finish", invoke_finish);
        }
        // These arrays replace whatever was assigned in the Inspector and are read by Create_car,
        // Create_Perso and create_bot.
        pozRespawn = GameObject.FindGameObjectsWithTag("Respawn");
        pozPlayer = GameObject.FindGameObjectsWithTag("Player");
        pozFinish = GameObject.FindGameObjectsWithTag("Finish");
        yield return new WaitForSeconds(0.15f);
        if (create_car)
        {
            Create_car();
        }
        if (create_player)
        {
            Create_Perso(1);
        }
        if (create_boss)
        {
            Create_Boss();
        }
        // Integer division gives one bot for levels 0 and 1, two for levels 2 and 3, and so on:
        // level 5 gives 5 / 2 + 1 = 3.
        bot_nombre = GameManager.me.inlevel / 2 + 1;
        for (int i = 0; i < bot_nombre; i++)
        {
            // Each spawn is queued through Invoke rather than run directly, and create_bot picks a
            // random prefab and spawn point for each bot.
            Invoke("create_bot", 0);
        }
        yield return new WaitForSeconds(0.15f);
        ready = true;
        yield return new WaitForSeconds(1);
        info = string.Empty;
        yield return new WaitForSeconds(invoke_finish);
        youwin = true;
    }

    public void txt_here(Vector3 pos)
    {
    }

    /// <summary>
    /// isfinish makes this run once, so the timer, death and crash paths load the Canvas_end
    /// resource a single time. Setting it also stops later bot spawns and drag handling.
    /// </summary>
    public virtual void finish()
    {
        if (!isfinish)
        {
            isfinish = true;
            Instantiate(Resources.Load("Canvas_end"));
        }
    }

    public void Create_car()
    {
        // Always uses the first Respawn point, so the scene needs at least one.
        GameObject respawn = pozRespawn[0];
        GameObject icar = Instantiate(GameManager.me.car[GameManager.me.incar].iam, respawn.transform.position, respawn.transform.rotation) as GameObject;
        iam = icar;
        icar.name = "Car";
    }

    public void Create_Perso(int iam_int)
    {
        // The level number picks the spawn point and wraps around: level 7 with 3 points uses
        // index 1.
        GameObject respawn = pozRespawn[GameManager.me.inlevel % pozRespawn.Length];
        GameObject iam_clone = Instantiate(GameManager.me.perso[GameManager.me.inperso].iam, respawn.transform.position, respawn.transform.rotation) as GameObject;
        iam_clone.GetComponent<Basic_anim>().iam = iam_int;
        iam = iam_clone;
        player = iam_clone;
        scriptplayer = iam_clone.GetComponent<Basic_anim>();
        iam_clone.name = "Perso";
        // Points the camera rig at the new character; this relies on cam having been set in Start.
        cam.GetComponent<AutoCam>().m_Target = iam.transform;
    }

    public void Create_Boss()
    {
        // Searches again instead of using the array from Start, so it also works when called
        // before Start has filled it.
        pozRespawn = GameObject.FindGameObjectsWithTag("Respawn");
        GameObject respawn = pozRespawn[0];
        // Cycles through the character list by level, so the boss comes from the same prefab list
        // as the player.
        GameObject bot = Instantiate(GameManager.me.perso[GameManager.me.inlevel % GameManager.me.perso.Count].iam, respawn.transform.position, respawn.transform.rotation) as GameObject;
        bot.name = "Boss";
        boss = bot;
        scriptboss = bot.GetComponent<Basic_anim>();
        bot.GetComponent<Basic_anim>().bot = true;
    }

    public void sound_click()
    {
        son_push_bonus.Play();
    }

    public void repop()
    {
        GameObject[] place = GameObject.FindGameObjectsWithTag("Respawn");
        int numObj1 = place.Length; //nombre d'object avec le tag
        // Random.Range with ints excludes the upper bound, so the index stays within the array.
        Vector3 pos1 = place[UnityEngine.Random.Range(0, numObj1)].transform.position;
        Instantiate(repop1, pos1, Quaternion.identity);
    }

    public void repopother()
    {
        GameObject[] place = GameObject.FindGameObjectsWithTag("Finish");
        int numObj2 = place.Length; //nombre d'object avec le tag
        Vector3 pos2 = place[UnityEngine.Random.Range(0, numObj2)].transform.position;
        Instantiate(repop2, pos2, Quaternion.identity);
    }

    //===============================easy touch============
    void OnEnable()
    {
        // Get EasyTouch event
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_DragEnd += On_DragEnd;
        EasyTouch.On_TouchStart += On_TouchStart;
    }

    void OnDisable()
    {
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    /// <summary>
    /// Called from both OnDisable and OnDestroy. Removing a handler that is not subscribed does
    /// nothing, so the double call is harmless. Pairing it with OnEnable keeps handlers from
    /// stacking when the object is re-enabled.
    /// </summary>
    void UnsubscribeEvent()
    {
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_DragEnd -= On_DragEnd;
    }

    //check la collide
    public virtual void On_TouchStart(Gesture gesture)
    {
        // hitscreen stays true until On_TouchUp clears it, together with PickObj.
        hitscreen = true;
        if (gesture.pickedObject != null)
        {
            if (send_hit)
            {
                // The message does not require a receiver, so tapped objects without a hitme
                // method are ignored.
                gesture.pickedObject.SendMessage("hitme", SendMessageOptions.DontRequireReceiver);
            }
            PickObj = gesture.pickedObject;
        }
    }

    //mouse down
    public virtual void On_TouchDown(Gesture gesture) //=========================================touch============
    {
        // Stored before the can_move check, so it updates even while movement is locked.
        Drag_vector = gesture.swipeVector;

        if (can_move == false)
        {
            return;
        }
        if (!isfinish)
        {
            RaycastHit hit;
            Ray screenRay = Camera.main.ScreenPointToRay(gesture.position); //cast a ray from the finger's 2d position into 3d space
            // Only ground layers count, up to 5000 units, and only while mouse button 0 reads as
            // held.
            if (Physics.Raycast(screenRay, out hit, 5000, layer_ground.value) && Input.GetMouseButton(0))
            {
                hit_pos.transform.position = hit.point;
            }
        }
    }

    //up mouse
    public virtual void On_TouchUp(Gesture gesture)
    {
        hitscreen = false;
        PickObj = null;
    }
    public virtual void On_DragStart(Gesture gesture)
    {
    }

    //drag joy
    public virtual void On_Drag(Gesture gesture)
    {
        // Drags set flags only when Drag_always is on; otherwise the direction is read at drag
        // end.
        if (!Drag_always) return;
        if (isfinish) return;
        // Diagonal swipes collapse onto the horizontal: DownRight and UpRight set drag_right, and
        // DownLeft and UpLeft set drag_left. Up and down come only from pure vertical swipes.
        if (gesture.swipe.ToString() == "Left")
        {
            drag_left = true;
        }
        else if (gesture.swipe.ToString() == "Right")
        {
            drag_right = true;
        }
        else if (gesture.swipe.ToString() == "Up")
        {
            drag_up = true;
        }
        else if (gesture.swipe.ToString() == "Down")
        {
            drag_down = true;
        }  //diagonal
        else if (gesture.swipe.ToString() == "DownRight")
        {
            drag_right = true;
        }
        else if (gesture.swipe.ToString() == "DownLeft")
        {
            drag_left = true;
        }
        else if (gesture.swipe.ToString() == "UpLeft")
        {
            drag_left = true;
        }
        else if (gesture.swipe.ToString() == "UpRight")
        {
            drag_right = true;
        }
        // The flags act as short pulses, because after_drag clears all four 0.1 s later, so
        // readers must poll them within that window.
        Invoke("after_drag", .1f);
    }

    //le joy fini de drag (check le sens)
    public virtual void On_DragEnd(Gesture gesture)
    {
        if (isfinish) return;
        // The final angle is kept for readers of drag_float, and Drag_vector is zeroed because the
        // drag is over.
        drag_float = gesture.GetSwipeOrDragAngle();
        Drag_vector = Vector2.zero;
        Debug.Log(gesture.swipe.ToString());

        if (gesture.swipe.ToString() == "Left")
        {
            drag_left = true;
        }
        else if (gesture.swipe.ToString() == "Right")
        {
            drag_right = true;
        }
        else if (gesture.swipe.ToString() == "Up")
        {
            drag_up = true;
        }
        else if (gesture.swipe.ToString() == "Down")
        {
            drag_down = true;
        }  //diagonal
        else if (gesture.swipe.ToString() == "DownRight")
        {
            drag_right = true;
        }
        else if (gesture.swipe.ToString() == "DownLeft")
        {
            drag_left = true;
        }
        else if (gesture.swipe.ToString() == "UpLeft")
        {
            drag_left = true;
        }
        else if (gesture.swipe.ToString() == "UpRight")
        {
            drag_right = true;
        }
        Invoke("after_drag", .1f);
    }

    public virtual void after_drag()
    {
        drag_left = false;
        drag_right = false;
        drag_up = false;
        drag_down = false;
    }
    //===========================================

    public void invo_quit()
    {
        // Counts one more entry in GameManager's lvl array for the current level index.
        GameManager.me.lvl[GameManager.me.inlevel]++;
    }

    public void create_bot()
    {
        // No bots spawn once the round is over, which also ends the respawn chain started by
        // bot_dead.
        if (isfinish)
        {
            return;
        }
        GameObject prefab = bot[UnityEngine.Random.Range(0, bot.Length)];
        // Position and rotation come from two separate random picks, so a bot may take the
        // rotation of a different spawn point.
        GameObject bott = Instantiate(prefab, pozRespawn[UnityEngine.Random.Range(0, pozRespawn.Length)].transform.position, pozRespawn[UnityEngine.Random.Range(0, pozRespawn.Length)].transform.rotation) as GameObject;
        if (bott.GetComponent<Basic_anim>() != null)
        {
            bott.GetComponent<Basic_anim>().iam = 0;
            // Spawned bots that carry Basic_anim get iam 0 and 4 life; other prefabs spawn
            // unchanged.
            bott.GetComponent<Basic_anim>().life = 4;
        }
    }

    public void hit_ground()
    {
        // groundready acts as a cooldown, so later calls are ignored until after_ground clears it
        // 1.75 s later. The explosion appears at this manager's own position and is removed after
        // 5 s.
        if (groundready)
        {
            return;
        }
        me.son_push_bonus.Play();
        groundready = true;
        GameObject explosion2 = (GameObject)Instantiate(me.explosion, transform.position, Quaternion.identity);
        Destroy(explosion2, 5f);
        Invoke("after_ground", 1.75f);
    }

    public void after_ground()
    {
        groundready = false;
    }

    public void hit_player()
    {
        me.son_take_bonus.Play();
        // The integer range gives 5 to 24 damage: at life 20, a hit of 24 leaves -4 and ends the
        // round.
        life -= UnityEngine.Random.Range(5, 25);
        if (life <= 0)
        {
            finish();
        }
        // Resets img to fully filled after every hit.
        img.fillAmount = 1;
    }

    public void addscore()
    {
        if (Hitme != null)
        {
            Instantiate(Grenade, Hitme.gameObject.transform.position, UnityEngine.Random.rotation);
        }
    }

    public void hitcar(int sp)
    {
        Debug.Log("Car Hit");
    }

    public void crash()
    {
        finish();
    }

    private IEnumerator ready_to_fight()
    {
        yield return new WaitForSeconds(.1f);
    }

    public void back_in_pose()
    {
        gopos = null;
        can_move = true;
        // Restores the stored start pose, then resumes the player's navigation.
        iam.transform.position = pp_start_pos;
        iam.transform.rotation = pp_start_rot;
        scriptplayer.nav.Resume();
    }

    public void after_shoot()
    {
        // shoot_ready makes each duel resolve once: whichever of after_shoot and player_shoot runs
        // first clears it, and the other returns.
        if (!shoot_ready)
        {
            return;
        }
        shoot_ready = false;
        Debug.Log("bot_Shoot");
        scriptplayer.life--;
        // Money is set to zero on every bot shot, whether or not the player survives.
        GameManager.me.money = 0;
        if (scriptplayer.life <= 0)
        {
            player.GetComponent<Animator>().Play("dead");
            bot_cow.GetComponent<Animator>().Play("hit");
            finish();
        }
        else
        {
            player.GetComponent<Animator>().Play("hit");
            bot_cow.GetComponent<Animator>().Play("hit");
            StartCoroutine("combat_fini");
        }
        player.BroadcastMessage("sf", SendMessageOptions.DontRequireReceiver);
        bot_cow.BroadcastMessage("sf", SendMessageOptions.DontRequireReceiver);
    }

    private IEnumerator combat_fini()
    {
        // Hides the shoot button for a 1.5 s pause, then removes the duel opponent and hands
        // control back to the main camera and the player script.
        bouton_shoot.GetComponent<ETCButton>().visible = false;
        yield return new WaitForSeconds(1.5f);
        Destroy(bot_cow);
        cam.SetActive(true);
        cam_player.SetActive(false);
        scriptplayer.enabled = true;
    }

    public void player_shoot()
    {
        if (!shoot_ready)
        {
            return;
        }
        shoot_ready = false;
        Debug.Log("Player_Shoot");
        // The reward is 1500 to 2999 points, and the player's life and energy are reset to 5.
        score += UnityEngine.Random.Range(1500, 3000);
        invo.me.drop_loot();
        scriptplayer.life = 5;
        scriptplayer.Energie = 5;
        player.BroadcastMessage("sf", SendMessageOptions.DontRequireReceiver);
        bot_cow.BroadcastMessage("sf", SendMessageOptions.DontRequireReceiver);
        player.GetComponent<Animator>().Play("Cowboy");
        player.GetComponent<Animator>().Play("hit");
        bot_cow.GetComponent<Animator>().Play("dead");
        player.BroadcastMessage("sf", SendMessageOptions.DontRequireReceiver);
        bot_cow.BroadcastMessage("sf", SendMessageOptions.DontRequireReceiver);
        StartCoroutine("combat_fini");
    }

    public void Resest_Camera()
    {
        // Restores the main camera pose captured in Start and drops the look target.
        Camera.main.transform.position = cam_start_pos;
        Camera.main.transform.rotation = cam_start_rot;
        camera_look_here = null;
    }

    public void regame()
    {
        Debug.Log("READY");
        cam.SetActive(true);
        menu_player.SetActive(true);
        // Food runs every 30 s, starting 30 s from now, until outgame cancels it.
        scriptplayer.InvokeRepeating("Food", 30, 30);
    }

    public void outgame()
    {
        Debug.Log("INfo");
        cam.SetActive(false);
        menu_player.SetActive(false);
        invo.me.TryOpen();
        scriptplayer.CancelInvoke("Food");
    }

    void Update()
    {
        if (!ready) return;
        // Each inpot entry is refreshed every frame once setup is done.
        for (int i = 0; i < inpot.Count; i++) inpout(i);
    }

    void LateUpdate()
    {
    }

    public void bot_dead()
    {
        if (!isfinish)
        {
            // Random.Range with ints gives 88 to 120 points, and a replacement bot is scheduled 3
            // s later.
            score += UnityEngine.Random.Range(88, 121);
            Invoke("create_bot", 3);
        }
    }

    public void ChangeCam()
    {
        if (canchange == false)
        {
            // Toggles between driving and walking. Leaving the car puts the player at pos_out and
            // makes it the controlled object; entering hides the player and makes the car the
            // controlled object.
            if (is_on)
            {
                is_on = false;
                Control_car.SetActive(false);
                cam_car.gameObject.SetActive(false);
                cam_player.gameObject.SetActive(true);
                Control_player.SetActive(true);
                player.transform.position = pos_out.transform.position;
                player.transform.rotation = pos_out.transform.rotation;
                player.SetActive(true);
                Debug.Log("Player Move");
                iam = player;
            }
            else if (!is_on)
            {
                Debug.Log("Enter Car");

                is_on = true;
                cam_car.gameObject.SetActive(true);
                Control_car.SetActive(true);
                cam_player.gameObject.SetActive(false);
                Control_player.SetActive(false);
                player.SetActive(false);
                iam = car;
            }
        }
    }

    public void take_bonus()
    {
    }

    public void inpout(int iam)
    {
        // Names are built from the controller index, so index 1 reads L_XAxis_1, R_XAxis_1 and so
        // on. Each name must exist in the Input Manager, or Unity throws.
        inpot[iam].h = Input.GetAxisRaw("L_XAxis_" + iam);
        inpot[iam].v = Input.GetAxisRaw("L_YAxis_" + iam);
        inpot[iam].h2 = Input.GetAxisRaw("R_XAxis_" + iam);
        inpot[iam].v2 = Input.GetAxisRaw("R_YAxis_" + iam);
        inpot[iam].h3 = Input.GetAxisRaw("DPad_XAxis_" + iam);
        inpot[iam].v3 = Input.GetAxisRaw("DPad_YAxis_" + iam);
        inpot[iam].trigger_R = Input.GetAxisRaw("TriggersR_" + iam);
        inpot[iam].trigger_L = Input.GetAxisRaw("TriggersL_" + iam);
        inpot[iam].bta = Input.GetButton("A_" + iam);
        inpot[iam].btb = Input.GetButton("B_" + iam);
        inpot[iam].btx = Input.GetButton("X_" + iam);
        inpot[iam].bty = Input.GetButton("Y_" + iam);
        // These two names have no underscore before the index, so index 1 reads big_L1 and big_R1.
        inpot[iam].big_L = Input.GetButton("big_L" + iam);
        inpot[iam].big_R = Input.GetButton("big_R" + iam);
        inpot[iam].lsa = Input.GetButton("LB_" + iam);
        inpot[iam].rsa = Input.GetButton("RB_" + iam);
        inpot[iam].start = Input.GetButton("Start_" + iam);
        inpot[iam].back = Input.GetButton("Back_" + iam);
        // Stores the name of this controller's A button, not a pressed state.
        inpot[iam].bt_down = "A_" + iam;
        // The first Start press spawns a character tagged with this controller's index; play stays
        // true, so later presses do nothing.
        if (Input.GetButton("Start_" + iam) && inpot[iam].play == false)
        {
            Create_Perso(iam);
            inpot[iam].play = true;
        }
    }

    public GameObject proche(List<GameObject> arrayPlayers, Vector3 pos)
    {
        GameObject closestPlayer = null;
        // Starting at 1000 means objects 1000 units or more away are never returned; an empty
        // list, or one holding only distant objects, gives null.
        float playerDistance = 1000;

        foreach (GameObject player in arrayPlayers)
        {
            //Store distance between the two game objects
            float foundDistance = Vector3.Distance(player.transform.position, pos);
            //Store distance for next iteration to compare with
            if (foundDistance < playerDistance)
            {
                playerDistance = foundDistance;
                closestPlayer = player;
            }
        }
        return closestPlayer;
    }

    public Vector3 hit_the_ground(GameObject obj)
    {
        Vector3 top = obj.transform.position;
        // Builds a mask that skips the object's own layer: layer 8 gives 256, and inverting it
        // selects every other layer.
        RaycastHit hit; int layerMask = 1 << obj.layer;
        layerMask = ~layerMask;
        // Casts 100 units along the object's local down; without a hit, the object's own position
        // is returned.
        if (Physics.Raycast(obj.transform.position, -obj.transform.up, out hit, 100.0f, layerMask))
        {
            top = hit.point;
        }

        return top;
    }

    public Vector3 random_pos_in_box(Bounds bb)
    {
        // Float Range includes both ends, so the point can lie anywhere inside or on the bounds.
        float xx = UnityEngine.Random.Range(bb.min.x, bb.max.x);
        float yy = UnityEngine.Random.Range(bb.min.y, bb.max.y);
        float zz = UnityEngine.Random.Range(bb.min.z, bb.max.z);
        Vector3 pos = new Vector3(xx, yy, zz);
        return pos;
    }
}
