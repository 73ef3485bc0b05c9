/*
 * Drives one character, either the player or a bot. The character can move, attack, jump, take
 * damage and die. Start caches the components present and schedules repeating timers: bot routines
 * for bots, and distance scoring plus energy drain for the player. It may also spawn a weapon, and
 * then it picks a target. LateUpdate is the main loop. It runs the delegate currently selected in
 * Enum, reads player input or bot steering into bh/bv, and passes these to the Animator. It then
 * builds a per-frame displacement from move speed, impact push, jump height and gravity, and
 * applies it through the CharacterController. Damage enters through takedmg, dmg_explo and
 * takedmg_direct, and each of these ends in check_if_life, which runs the death path once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class Basic_anim : MonoBehaviour
{
    /// <summary>
    /// direction_vector turns each value into a world-space vector. The value "hit" points at
    /// Target, or falls back to forward when there is no Target.
    /// </summary>
    [SerializeField] public enum Direction_vector { nothing, forward, backward, left, right, up, down, hit }
    public int iam;
    /// <summary>
    /// Per-action settings. Every_Start applies the Anim held in toutletemps: effect, sound,
    /// projectile, pending explosion, energy cost, dash values, the ready flag, push direction and
    /// boost, and stop_move. select_action matches entries by mode.
    /// </summary>
    [System.Serializable] public class Anim
    {
        public Imake mode;
        public AnimationClip animation;
        public float flichValue;
        public bool speedTuning;
        public GameObject attackFX;
        public AudioClip soundFX;
        public Direction_vector direct;
        public float boost;
        public bool ready;
        public GameObject shoot;
        public GameObject Explosion;
        public float Dmg_on_dash;
        public float Velo_on_dash;
        public bool stop_move;
        public float speedAnimation = 1;
        public float attackTimer = 0.5f;
        public float atk_power;
        public float multipleDamage = 1;
        public AnimationCurve curve;
        public int Energie_cost;
    }
    public string choice;
    public static string[] choix;
    public delegate void AnimationHandle();
    public AnimationHandle animationState;
    public string info;
    //make
    public string make;
    //speed
    [Header("GLOBAL OPTION")]
    public float max_speed = 5;
    public float max_base_speed = 5;
    public float max_mount_speed = 15;
    [SerializeField]
    public enum MoveStyle
    {
        nothing,
        Nav,
        Car,
        Rig
    }
    public MoveStyle move_style;

    //permission
    public bool can_move = true;
    public bool can_atk = true;
    /// <summary>
    /// Hits lower this value. check_if_life treats any value at or below zero as death.
    /// </summary>
    public int life = 5;
    public int max_life = 5;
    public Basic_anim()
    {

    }
    [SerializeField]
    public enum EMenuMode
    {
        no,
        Atk,
        Jump_Start,
        Jump,
        Jump_end
    }

    public delegate void GUIMethod();
    public EMenuMode change;
    [SerializeField]
    public EnumeratedDelegate<EMenuMode, GUIMethod> Enum;
    [SerializeField] public List<MethodInfo> newww;
    public void no()
    {
    }

    public Collider boud;
    public List<Anim> Action;
    /// <summary>
    /// select_action parses strings into this enum, so the strings must match a member name
    /// exactly, including case.
    /// </summary>
    [SerializeField] public enum Imake { no, jump, atk, shoot, hit, bighit, dash, Explosion, atk2, atk3, atk4}
    //get
    public bool get_stuff;
    public Weapon weapon;
    public GameObject[] stuff_obj;
    public GameObject stuffpos;

    public float move_speed;
    public float move_rotation;
    public float boost;
    public bool strafe;
    /// <summary>
    /// takedmg sets this on a counted hit, and after_hit clears it 0.1 s later. Further takedmg
    /// calls in that window still push the character but take no life. dmg_explo and takedmg_direct
    /// do not check it.
    /// </summary>
    public bool invu;
    [SerializeField]
    public Dictionary<string, Anim> diction = new Dictionary<string, Anim>();
    public List<string> _keys = new List<string>(); 
    public List<Anim> _values = new List<Anim>();


    [Header("GLOBAL INFO")]
    public bool bot;
    /// <summary>
    /// nav_mesh_update chases this object, lookme faces it, and direction_vector aims at it. When
    /// it becomes null, LateUpdate refills it through check_target.
    /// </summary>
    public GameObject Target;
    public GameObject Mount;
    public bool dead;
    public GameObject pos_grenade;
    public Transform hand;
    /// <summary>
    /// Written by hit_ground each LateUpdate. It is true only when the downward ray hits within 0.1
    /// units.
    /// </summary>
    public bool OnGroud;
    public GameObject cam;
    public GameObject hit_forward_obj;
    public float Distance;
    public Vector3 calcul_velocity;
    public float Magnitude;
    public int Energie;
    [Header("JUMP")]

    public float jump_power;
    public AnimationCurve Jump_curve;
    /// <summary>
    /// Latch that lets Every_Start fire its effects once per action. Every_End, Jump_end, Jump
    /// (past 0.05 of the clip) and Check_animtion (in the move state) each reset it.
    /// </summary>
    public bool onetime;

    public float jump_fake;
    public List<GameObject> Player;
    public bool atk;
    public float makedmg;
    public Vector3 shootpos;

    public AnimationClip animClip;
    public bool one_grenade;

    public GameObject Explosion_obj;
    [Header("CONTROL")]
    public bool bta;
    public bool btb;
    public bool btx;
    public bool bty;

    /// <summary>
    /// Steering inputs fed to the Animator and to the movement math. The player's values are sums
    /// of three input sources. A bot's bv is 0 or 1 and its bh is clamped to -1..1.
    /// </summary>
    public float bh;
    public float bv;
    public bool gravity;
    /// <summary>
    /// Height recorded by Jump_Start and used as the base that Jump adds the curve value to.
    /// </summary>
    public float jump_start;
    public int combo;

    [Header("ON HIT")]
    public GameObject obj_create_on_hit;

    [Header("ON DEAD")]
    public bool Bot_Repop;
    public bool end_if_player;
    [Header("Player Score")]
    public bool add_score_by_distance;
    [Header("BOT ORDER")]
    public float zone_aggro;
    public bool auto_target;
    public bool can_special_atk;
    public bool can_pause;
    public bool can_follow_player;
    public bool can_fear;
    public bool can_random_pos;

    public string[] bot_trigger;
    /// <summary>
    /// Lower and upper bounds of the random delay between bot_meca calls. An x of zero means Start
    /// never schedules bot_meca.
    /// </summary>
    public Vector2 bot_time;
    /// <summary>
    /// Starts at the spawn position. For bots, bot_now keeps rewriting it, and it becomes the point
    /// the bot steers toward.
    /// </summary>
    Vector3 Startpos;
    [Header("Vector list")]
    public Vector3 last_pos;
    public Vector3 velocity;
    public Vector3 velocity_jump;
    public Vector3 new_velocity;
    public Vector3 directionVector;
    /// <summary>
    /// Extra displacement added to movement each frame. LateUpdate moves it toward zero at 1 unit
    /// per second.
    /// </summary>
    public Vector3 velocity_boost_on_impact;
    public float Dmg_on_dash;
    /// <summary>
    /// Copied from the Anim at attack start. takedmg reads the attacker's value to push the victim
    /// and then zeroes it, so only the first victim of a dash is pushed by it.
    /// </summary>
    public float Velo_on_dash;

    [Header("MOUNT")]
    public Vector3 mount_offset_rotation;
    public Vector3 mount_offset;
    public bool isMount;
    public Collider Colliderhit;
    public float target_distance;
    public Vector3 surfaceNormal;
    public float last_hit;
    public float lerpSpeed;
    public bool pause;
    [Header("Script")]
    public Animator meca;
    public CharacterController car;
    public NavMeshAgent nav;
    public Rigidbody rig;
    public Transform fake_target;
    public Vector3 last_gold;
    public AudioSource odio;
    /// <summary>
    /// The Anim whose settings Every_Start applies. Its fields are read without a null check.
    /// </summary>
    public Anim toutletemps;
    /// <summary>
    /// Height from Jump_curve set by Jump. Whenever it is non-zero, LateUpdate uses it in place of
    /// gravity's vertical value.
    /// </summary>
    public float jump_me;
    void Awake()
    {
        // Built in Awake so that Enum exists before the first LateUpdate calls
        // Enum.CurrentFunction.
        Enum = new EnumeratedDelegate<EMenuMode, GUIMethod>(new GUIMethod[] { no,Atk,Jump_Start,Jump,Jump_end});
    }
    // Use this for initialization
    IEnumerator Start()
    {
        // Startpos is recorded before anything else, because bot_now steers from it.
        Startpos = transform.position;
        // The helper object copies this object's tag and layer. hit_forward's mask excludes that
        // layer, so its ray skips the helper. If the tag is "Player", check_target's search finds
        // the helper but filters it out, because it has no Basic_anim.
        if (fake_target == null)
        {
            fake_target = new GameObject().transform;
            fake_target.name = "fake_target" + gameObject.name;
            fake_target.tag = gameObject.tag;
            fake_target.gameObject.layer = gameObject.layer;
        }
        // Each reference is replaced only when the component exists, so a value assigned in the
        // inspector stays when the component is absent.
        if (gameObject.GetComponentInChildren<Animator>() != null) { meca = gameObject.GetComponentInChildren<Animator>(); }
        if (gameObject.GetComponent<Rigidbody>() != null) { rig = gameObject.GetComponent<Rigidbody>(); }
        if (gameObject.GetComponent<AudioSource>() != null) { odio = gameObject.GetComponent<AudioSource>(); }
        if (gameObject.GetComponent<CharacterController>() != null) { car = gameObject.GetComponent<CharacterController>(); }
        if (gameObject.GetComponent<NavMeshAgent>() != null) { nav = gameObject.GetComponent<NavMeshAgent>(); }
        if (bot)
        {
            // Methods are invoked by name, so these strings must match the method names exactly.
            // For example, botone first runs after 1 s and then runs every 1 s.
            InvokeRepeating("botone", 1, 1);
            InvokeRepeating("bottwo", 3, 3);
            InvokeRepeating("bottree", 5, 5);
            InvokeRepeating("botzero", 0.3f, 0.3f);
            // bot_meca schedules itself again each time, so this single Invoke starts an endless
            // random loop.
            if (bot_time.x != 0) { Invoke("bot_meca", Random.Range(bot_time.x, bot_time.y)); }
        }
        else
        {
            // The player scores distance every second and loses one Energie every 9 s.
            InvokeRepeating("Gold", 1, 1);
            InvokeRepeating("Food", 9, 9);
            InvokeRepeating("evry3s", 3, 3);
        }
        if (get_stuff)
        {
			if (bot)
			{
				// Integer Random.Range excludes its upper bound, so the index runs from 0 to
				// Length-1. An empty stuff_obj throws here.
				GameObject prefab = stuff_obj[Random.Range(0, stuff_obj.Length)];
				GameObject stuff = (GameObject)Instantiate(prefab, stuffpos.transform.position,prefab.transform.rotation);
				// The local position and rotation are reset after parenting, which snaps the
				// weapon onto stuffpos whatever the spawn transform was.
				stuff.transform.parent = stuffpos.transform;
				stuff.transform.localEulerAngles = Vector3.zero;
				stuff.transform.localPosition = Vector3.zero;
			}
			else
			{
				// The player's weapon comes from the slot selected in GameManager rather than from
				// stuff_obj.
				GameObject prefab = GameManager.me.weapon[GameManager.me.inweapon].iam;
                GameObject stuff = (GameObject)Instantiate(prefab, stuffpos.transform.localPosition,Quaternion.identity);
				stuff.transform.parent = stuffpos.transform;
				stuff.transform.localEulerAngles = Vector3.zero;
				stuff.transform.localPosition = Vector3.zero;
            }
        }
        yield return new WaitForSeconds(0.5f);

        // LateUpdate can already have called check_target during this half-second wait if Target
        // was null.
        check_target();
    }


    public void NpcDie()
    {
        // Setting life to zero makes check_if_life run the full death path, unless the character
        // is already dead.
        life = 0;
        check_if_life();
        meca.SetBool("dead", true);
    }
    public void NpcHit()
    {
        meca.SetBool("hit", true);
    }
    public void evry3s() { }
    /// <summary>
    /// Energie is lowered by one for each 9 s call. Starting from 30, the 30th call, after 270 s,
    /// reaches zero and calls finish, and every later call calls it again.
    /// </summary>
    public void Food()
    {
        Energie--;
        if (Energie <= 0)
        {
            easy.me.finish();
        }
    }
    public void Gold()
    {
        // This is the distance moved since the previous call, cut down to an int. For example, 2.7
        // units adds 2, and the 0.7 is lost because last_gold is updated anyway.
        Vector3 rr = transform.position - last_gold;
        last_gold = transform.position;
        if (add_score_by_distance)
        {
            easy.me.score_distance += (int)rr.magnitude;
        }
    }
    public void check_target()
    {

        if (auto_target)
        {

            // Collects every object tagged "Player" except this one that carries a Basic_anim, and
            // picks one at random. If the list is empty, Target stays as it was.
            Player = new List<GameObject>(GameObject.FindGameObjectsWithTag("Player"));
            Player = Player.Where((EnemyChar) => (EnemyChar != gameObject) && (EnemyChar.GetComponent<Basic_anim>() != null)).ToList();
            if (Player.Count != 0)
            {
                Target = Player[Random.Range(0, Player.Count)];
            }
        }
        else
        {
            // Without auto_target, the helper is placed at a random point within 50 units of a
            // spot 500 units above this character. It is then moved to the position returned by
            // easy.me.hit_the_ground and used as Target.
            Vector3 vv = transform.position;
            vv.y = 500;
            fake_target.transform.position = vv + Random.insideUnitSphere * 50;
            vv = easy.me.hit_the_ground(fake_target.gameObject);
            fake_target.transform.position = vv;
            Target = fake_target.gameObject;
        }
    }
    public void bot_do()
    {

    }
    public void Move()
    {

    }
    public GameObject hit_forward()
    {
        RaycastHit hit;
        // Builds a mask of all layers except this object's own. For example, layer 9 gives 1<<9 =
        // 512, and inverting it excludes only layer 9.
        int layerMask = 1 << gameObject.layer;
        layerMask = ~layerMask;
        Vector3 v = transform.position;
        // The ray starts 0.35 units above the pivot and reaches 0.5 units forward.
        v.y += 0.35f;
        Debug.DrawLine(v, v + transform.forward * 0.5f, Color.red, 1);
        if (Physics.Raycast(v, transform.forward, out hit, 0.5f, layerMask))
        {
            // The normal is eased toward the hit surface rather than snapped; lerpSpeed sets the
            // rate.
            surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);

            return hit.collider.gameObject;
        }
        return null;
    }
    public void Atk()
    {
        Debug.Log("ONTAKT");
    }
    public void OnDestroy()
    {


    }
    public void Every_Start()
    {
        // Runs once until onetime is cleared. It spawns the effect as a child for 1.5 s, plays the
        // sound, fires the projectile, arms an explosion for the next landing, charges energy and
        // copies the dash values.
        if (!onetime)
        {
            onetime = true;
            Anim anim = toutletemps;
            Debug.Log(gameObject.name + "ATK" + anim.ready);
            if (anim.attackFX != null)
            {
                Vector3 mypos = transform.position;

								GameObject impact = Instantiate(anim.attackFX, mypos, transform.rotation) as GameObject;
								impact.transform.parent = transform;
                Destroy(impact, 1.5f);
            }
            if (anim.soundFX != null)
            {
                odio.clip = anim.soundFX;
                odio.Play();
                if (!odio.isPlaying)
                {
                    Debug.Log("Play Sound");
                }
            }
            if (anim.shoot != null)
            {
                Shoot(anim.shoot);

            }
            if (anim.Explosion != null)
            {
                
                // The explosion is only stored here. hit_ground detonates it and clears it when
                // the character is next within 0.1 units of the ground.
                Explosion_obj = anim.Explosion;

            }
            // Energie is not clamped here, so a cost larger than the current value leaves it
            // negative.
            Energie -= anim.Energie_cost;

            Dmg_on_dash = anim.Dmg_on_dash;
            Velo_on_dash = anim.Velo_on_dash;
            // BroadcastMessage reaches this object and all of its children. Receivers are
            // optional.
            gameObject.BroadcastMessage("ready_to_fight", anim.ready, SendMessageOptions.DontRequireReceiver);
            if (anim.direct != Basic_anim.Direction_vector.nothing)
            {
                // This replaces the current push rather than adding to it. With direct forward and
                // boost 3, the push starts as 3 units along forward and fades at 1 unit per
                // second, so it lasts 3 s.
                velocity_boost_on_impact = direction_vector(anim.direct) * anim.boost;
            }
            if(anim.stop_move){

                // Movement input stays blocked, and the nav agent stays stopped, until Every_End
                // runs.
                can_move = false;
                if(nav!=null){
                    nav.Stop();
                }
            }
        }
    }
    public void Every_Update()
    {

    }
    public void Every_End()
    {
        // Reopens the latch, restores movement and the nav agent, and tells children the character
        // is no longer ready.
        onetime = false;
        can_move = true;
        if(nav!=null){
            nav.Resume();
        }
        gameObject.BroadcastMessage("ready_to_fight", false, SendMessageOptions.DontRequireReceiver);
    }
    public void Explosion(GameObject expl)
    {
        Debug.Log("Explosion");
        Instantiate(expl, transform.position, Quaternion.identity);
        // Sweeps a sphere of radius 15 for 15 units upward. Each collider hit receives dmg_explo
        // with this as the source, so an object with two colliders is damaged twice.
        RaycastHit[] hits = Physics.SphereCastAll(transform.position,15, transform.up, 15 );
        foreach (RaycastHit hit in hits)
        {
            if (hit.collider.gameObject != gameObject)
            {
				hit.collider.gameObject.SendMessage("dmg_explo", this, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    public void Shoot(GameObject obj)
    {
        
        // shootpos is a world offset and is not rotated with the character. The missile is
        // destroyed after 1 s. The prefab needs a Missile component, or GetComponent returns null
        // and the assignment throws.
        GameObject missile = (GameObject)Instantiate(obj, transform.position+shootpos, transform.rotation);
        Destroy(missile, 1f);
        missile.GetComponent<Missile>().mono = this;

    }
    public void begin_anim()
    {
        
    }
	public void Jump_Start()
	{
        Debug.Log("Jump_Start");
        Vector3 pos = transform.position;
        // Stores the take-off height for Jump.
        jump_start = pos.y;
    }
    public void setboost(float bb)
    {
        boost = bb;
        Debug.Log("setboot");
    }
	public void Jump()
    {
        Debug.Log("Jump");
        // For example, normalizedTime 0.4 with a state length of 1.2 gives 0.4. Jump_curve is
        // evaluated there, and the result in jump_me becomes the vertical value LateUpdate moves
        // by.
        AnimatorStateInfo currentState = meca.GetCurrentAnimatorStateInfo(0);
    float length = currentState.normalizedTime % currentState.length;
        Vector3 pos = transform.position;
        jump_me = Jump_curve.Evaluate(length);
        pos.y = jump_start + jump_me;
        Debug.Log("currentState.length"+ jump_me);

        // While airborne or early in the clip, onetime is cleared once past 0.05. This lets
        // Every_Start fire again during the jump.
        if (!OnGroud  || length < 0.3f )
        {
            if(length>0.05f){
                onetime = false;
            }
            if (hit_forward_obj != null)
            {

            }

        }
    }
    public void Jump_end()
    {
        // Clearing jump_me hands vertical movement back to gravity in LateUpdate.
        jump_me= 0;

        Debug.Log("end jump");
        onetime = false;
        velocity_jump = Vector3.zero;
    }
    public void push()
    {
        if (hit_forward_obj != null)
        {
        }
    }
    public void grip_update()
    {
        gravity = false;
    }
    public void takedmg(Basic_anim action)
    {
		// action is the attacker. A character never damages itself.
		if (action == this) { return; }
		// The result is unused, but the parse still runs. A make value that is not an Imake name,
		// and not empty or "no", throws here.
		if (select_action(action.make)!=-1)
		{
		}
        action.combo ++;
        combo = 0;


        // With integer arguments, Random.Range(1, 1) returns 1, so each counted hit takes one
        // life.
        int pow = Random.Range(1, 1);

        // Pushes the victim straight away from the attacker by the attacker's dash velocity.
        velocity_boost_on_impact = (transform.position - action.gameObject.transform.position).normalized * action.Velo_on_dash;
        action.Velo_on_dash = 0;

        Debug.Log(gameObject.name + "TaKEDMG" + velocity_boost_on_impact);
        // Sent from the root, so every Basic_anim-owning object in the hierarchy that has a
        // use_by_name receiver gets "hit".
        gameObject.transform.root.BroadcastMessage("use_by_name", "hit", SendMessageOptions.DontRequireReceiver);
        if (obj_create_on_hit != null)
        {
            Instantiate(obj_create_on_hit, transform.position + Vector3.up, Quaternion.identity);
        }
        if (!invu&&!dead)
        {
            invu = true;
			life -= pow;
			// Being hit gives energy. For example, Energie 95 becomes 100, not 105.
			Energie = Mathf.Clamp(Energie + 10, 0, 100);
            meca.SetInteger("energie", Energie);
            easy.me.score += Random.Range(100, 200);
            int p_state = meca.GetCurrentAnimatorStateInfo(0).fullPathHash;
            // The hit bool is set only if the Animator is not already in the "hit" state, so a
            // repeated hit does not restart it.
            if (p_state != Animator.StringToHash("Base Layer." + "hit"))
            {
                meca.SetBool("hit", true);
            }
            else
            {

            }
            check_if_life();
            // Ends the invulnerability 0.1 s later.
            Invoke("after_hit", 0.1f);
        }
    }
	public void dmg_explo(Basic_anim action)
	{
        // Push strength is 10 minus the distance, kept within 0 to 10. At distance 4 the strength
        // is 6. The direction is scaled by 6/2 = 3, and then the vertical part is multiplied by 6,
        // so a direction of (0.6, 0.8, 0) gives (1.8, 14.4, 0). Beyond 10 units there is no push,
        // but a life is still lost.
        float dist = Vector3.Distance(transform.position,action.gameObject.transform.position);
        dist = Mathf.Clamp(10 - dist, 0, 10);
        Vector3 impact =(transform.position - action.gameObject.transform.position).normalized * dist/2;
        impact.y *= dist;
        velocity_boost_on_impact += impact;
        life--;
		easy.me.score += 25;
		check_if_life();
	}
    public void takedmg_direct(int dmg)
    {
        // A negative dmg heals. The clamp keeps life between 0 and max_life.
        life -= dmg;
        life = Mathf.Clamp(life, 0, max_life);
        check_if_life();
    }
    public void check_if_life()
    {
        // The dead flag makes the death path run only once, however many hits arrive.
        if (life <= 0 && !dead)
        {
            dead = true;

            meca.SetBool("dead", true);

            if(car!=null){
                // Removing the CharacterController stops LateUpdate from moving the body, because
                // every Move call there checks car for null.
                Destroy(car);
            }
            if (!bot)
            {
                // For the player, the game finishes 1.5 s after death.
                easy.me.Invoke("finish", 1.5f);
                if (Time.timeSinceLevelLoad > 60)
                {
                }
            }
            else if (bot)
            {
                GameManager.me.ilvl++;
                GameManager.me.fakeloot++;
                easy.me.score += Random.Range(150, 300);
                easy.me.bot_dead();
                // A dead bot counts toward level and loot, adds 150 to 299 score, and is removed
                // after 5 s.
                Destroy(gameObject, 5);
            }
        }
    }
    public void wakeup()
    {
         // Integer Random.Range gives a new life of 30 to 59. The "wakeup" state is restarted from
         // time 0.
         life = Random.Range(30, 60);
         dead = false;
        meca.Play("wakeup", 0, 0);
        meca.SetBool("dead", false);
    }
    public void after_hit() { invu = false; }
    public void Death() { }
    public void change_action(string action)
    {
        // Chooses by name which delegate LateUpdate runs.
        Enum.SetFunctionByName(action);
    }
    public void Move_now()
    {
    }
    public void bot_now()
    {
        // The bot steers toward the Startpos from before this call's update. It needs an object
        // tagged "Player", because Distance reads Target.transform.
        Vector3 v = Startpos;
        Target =GameObject.FindGameObjectWithTag("Player");
        float dis = Vector3.Distance(transform.position, Target.transform.position);
        // Near the player, the waypoint is moved by up to 5 units in a random direction. Otherwise
        // it resets to the current position.
        if (dis < 2.5f)
        {
            Startpos =  Startpos + (Random.onUnitSphere * 5);
        }
        else
        {
            Startpos = transform.position;
        }

        v.y = 0;
        bv = 1;
        // Inside zone_aggro, both inputs are zeroed. bottwo rerolls that radius to 20 to 49 every
        // 3 s.
        if (dis < zone_aggro)
        {
            bv = 0;
        }


        float rotationSpeed = 5f;
        // The angle to the waypoint in degrees is multiplied by 5 and clamped to -1..1. A target
        // 10° to the right gives 50, which is clamped to 1, while one 0.1° off gives 0.5.
        // Mathf.Sign(1) is 1, so that factor does not change the value.
        Vector3 targetDir = transform.InverseTransformPoint(v);
        float angle = (Mathf.Atan2(targetDir.x, targetDir.z)) * Mathf.Rad2Deg;
        float h = Mathf.Clamp(angle * rotationSpeed, -1, 1) * Mathf.Sign(1);

        bh = h;
        if (dis < zone_aggro)
        {
            bh = 0;
        }

        lookme(Target);
        // A bot never presses the attack buttons through these flags. Attacks come from Animator
        // bools set in bottwo and bot_meca.
        bta = false;
        btb = false;
        btx = false;
        bty = false;
    }
    void FixedUpdate()
    {

        if (nav != null)
        {
            nav_mesh_update();
        }
        if (!bot)
        {
            letmount();
        }
        else
        {

        }


        //calcul speed
        calcul_velocity = (transform.position - last_pos) / Time.deltaTime;
        Magnitude = calcul_velocity.magnitude;

        last_pos = transform.position;
        if (meca != null)
        {
            // The Animator's magnitude eases toward the measured speed. At a 0.02 s step, it
            // covers 0.3 of the gap each time.
            meca.SetFloat("magnitude", Mathf.Lerp(meca.GetFloat("magnitude"), Magnitude, Time.deltaTime * 15));
        }
    }
    public void player_now()
    {
        // Three input sources are summed, so values can go past 1. The vertical input from
        // easy.me.inpot is negated before it is added.
        bh = easy.me.inpot[iam].h +ETCInput.GetAxis("Horizontal") + Input.GetAxis("Horizontal");
        bv = -easy.me.inpot[iam].v + ETCInput.GetAxis("Vertical") + Input.GetAxis("Vertical");
        if (strafe)
        {
            if ((Mathf.Abs(bh) + Mathf.Abs(bv)) != 0)
            {
                directionVector = new Vector3(bh, 0f, bv);


                // using tmp variable to hold new LookRotation
                Quaternion tmpRotation = Quaternion.LookRotation(directionVector);
                Vector3 angles = tmpRotation.eulerAngles+ new Vector3(0, Camera.main.gameObject.transform.eulerAngles.y, 0);
                if (!dead) { transform.eulerAngles = angles; }
            }
        }
        else
        {
        }
    }
    public void hit_ground()
    {
        RaycastHit hit;
        int layerMask = 1 << gameObject.layer;
        layerMask = ~layerMask;


        Debug.DrawLine(transform.position, transform.position - transform.up * 0.5f, Color.green, 1);
        // Casts 100 units down from the pivot. Within 0.1 units the character counts as grounded,
        // and beyond that, or with no hit, it counts as airborne.
        if (Physics.Raycast(transform.position, -transform.up, out hit,100))
        {
            if (hit.distance > 0.1f)
            {
                OnGroud = false;
            }
            else
            {
                 surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);
                last_hit = Time.time;
                OnGroud = true;
                if(Explosion_obj!=null)
                {
                   
                    // An explosion armed by Every_Start goes off on the first grounded check, and
                    // the field is cleared so it fires only once.
                    Explosion(Explosion_obj);
					Explosion_obj = null;
				}
            }
        }
        else
        {
            OnGroud = false;
        }
    }
    public void replace()
    {
        // Needs at least one object tagged "Respawn". With none, Random.Range(0, 0) returns 0 and
        // the index throws.
        GameObject[] place = GameObject.FindGameObjectsWithTag("Respawn");
        transform.position = place[Random.Range(0, place.Length)].transform.position;
        velocity = Vector3.zero;
    }
    void LateUpdate()
    {
        // Falling below -150 sends the character to a respawn point.
        if (transform.position.y < -150)
        {
            replace();
        }
        // target_distance is the horizontal distance that lookme last measured. A bot more than
        // 100 units from its target respawns.
        if (target_distance >100 && bot) { replace(); }
        if(Target==null)
        {
            check_target();
        }
        if (!dead)
        {
            Enum.CurrentFunction();
            push();
        }

        if (bot)
        {
            bot_now();
        }
        else {
            player_now();
            Distance = Vector3.Distance(transform.position, easy.me.hit_pos.transform.position);
            if (easy.me.hitscreen)
            {
            }
        }

        // This runs after both player and bot input have been read, so a blocked character cannot
        // steer either way.
        if (!can_move)
        {
            bh = 0;
            bv = 0;
        }
        hit_forward_obj = hit_forward();
        hit_ground();
        if (hit_forward_obj != null && hit_forward_obj.GetComponent<Rigidbody>() != null)
        {
        }
        // The state hash is read before the Animator parameters are updated this frame.
        int p_move = meca.GetCurrentAnimatorStateInfo(0).fullPathHash;
        meca.SetFloat("Horizontal", bh);
        meca.SetFloat("Vertical", bv);
        // Gravity is off in the jump state. Later, being on the ground turns it off as well.
        if (p_move == (Animator.StringToHash("Base Layer."+"jump")))
        {
            gravity = false;
        }
        else
        {
            gravity = true;
        }
        if ((Mathf.Abs(bh) + Mathf.Abs(bv)) != 0)
        {
            // Speed eases up at deltaTime times 10. At 60 fps, starting from 0 toward 5, the first
            // frame gives about 0.83. Releasing input drops it to 0 at once.
            move_speed = Mathf.Lerp(move_speed, max_speed, Time.deltaTime * 10);
        }
        else
        {
            move_speed = 0;
        }
        if (!bot) {
        }
           
        if(strafe){
            // In strafe mode, player_now has already turned the body, so motion runs along
            // forward. boost is scaled by how much input there is.
            new_velocity = transform.forward * (move_speed + boost * (Mathf.Abs(bh) + Mathf.Abs(bv))) * Time.deltaTime;

        }else{
            lookme(Target);
            // Otherwise the body faces Target, and the inputs move it along its local right and
            // forward axes.
            new_velocity = (transform.right * (move_speed * bh) + transform.forward * (move_speed * bv)) * Time.deltaTime;

        }
        // Impact and jump vectors are added without Time.deltaTime, so they act as displacement
        // per frame.
        new_velocity += velocity_boost_on_impact;
        new_velocity += velocity_jump;
        if (OnGroud) { gravity = false; }

        Vector3 grav = Vector3.zero;
        // This is a per-frame drop of 9.6 times deltaTime. It does not build up from frame to
        // frame. Any non-zero jump_me overrides it.
        if (gravity) { grav.y -= 9.6f * Time.deltaTime; }
        if (jump_me != 0) { grav.y = jump_me; }
        float dump = 0.333f * Time.deltaTime;
        boost = Mathf.Lerp(boost, 0, dump);
        // The push shrinks by 1 unit each second until it reaches zero.
        velocity_boost_on_impact = Vector3.MoveTowards(velocity_boost_on_impact, Vector3.zero, Time.deltaTime);
        
            //buff velocity
            velocity = Vector3.Lerp(velocity, new_velocity, Time.deltaTime * 20);
            if (dead) { velocity = Vector3.zero; }
            if (!bot)
            {
                letmount();
                if (car != null) { car.Move(grav + velocity); }
            }
            else if (car != null) { car.Move(grav + velocity); }
    }
    public void Check_animtion()
    {
        // In the move state, the latch is cleared and Rand is given 0, 1 or 2, because integer
        // Random.Range excludes 3.
        int p_move = meca.GetCurrentAnimatorStateInfo(0).fullPathHash;
        if(p_move==(Animator.StringToHash("Base Layer."+ "move")))
        {
            onetime = false;
            meca.SetFloat("Rand", Random.Range(0, 3));
        }
        else
        {
      
        }
        if (p_move == (Animator.StringToHash("Base Layer." + "move")))
        {
            info = "Move";
        }
        else if (p_move == (Animator.StringToHash("Base Layer." + "bta")))
        {
     
        }
        else if (p_move == (Animator.StringToHash("Base Layer." + "btb")))
        {
   
        }
        else if (p_move == (Animator.StringToHash("Base Layer." + "bty")))
        {
      
        }
        else if (p_move == (Animator.StringToHash("Base Layer." + "btx")))
        {
       
        }
        else if (p_move == (Animator.StringToHash("Base Layer." + "jump")))
        {
            info = "Jump";
        }
        if (p_move == (Animator.StringToHash("Base Layer." + "Rifle_Hit_L_1")))
        {
        }
    }
    public void letmount()
    {
    }
    public void calcul_move()
    {

    }
    public void nav_mesh_update()
    {
        // Returns without action if the hit position, the character's life or the target is
        // missing. Otherwise it sets a destination only while the target is more than 1 unit away.
        if (easy.me.hit_pos == null) { return; }
        if (dead) { return; }
        if (Target == null) { return; }

        last_gold.y = 0;
        float dist = Vector3.Distance(transform.position, Target.transform.position);
        if (dist >1)
        {
            nav.SetDestination(Target.transform.position);
        }
        else
        {
        }
    }
    public void takedmgB()
    {
        Debug.Log("hit");
        // Only the player is affected. It lowers the shared life in easy.me, refreshes the UI, and
        // finishes at zero.
        if (!bot)
        {
            easy.me.life--;
            easy.me.UIlife.change(easy.me.life);
            if (easy.me.life <= 0)
            {
                easy.me.finish();
            }
        }
    }
    public void Go_Mount()
    {
        Debug.Log("Go_Mount");
		isMount = true;
        // SendMessage without options expects Mount to have a Go_Mount receiver. The rider stops
        // taking movement input and uses the mount speed cap.
        Mount.SendMessage("Go_Mount");
        can_move = false;
        max_speed = max_mount_speed;
    }
    public void Dis_Mount()
    {
        Debug.Log("Dis_Mount");
		isMount = false;
        // The reverse of Go_Mount: control and base speed come back.
        Mount.SendMessage("Dis_Mount");
        can_move = true;
        max_speed = max_base_speed;
    }

    void OnTriggerEnter(Collider Other)

    {

        if (Other.gameObject.tag == "Cheval")
        {
        }

        else if (Other.gameObject.tag == "Build")
        {
        }

        else if (Other.gameObject.tag == "Saloon")
        {
        }
        else if (Other.gameObject.tag == "Shop")
        {
        }
        // Holds the most recently entered trigger. OnTriggerExit clears it on any exit, so with
        // overlapping triggers it can become null while still inside another.
        Colliderhit = Other;
    }

    void OnTriggerStay(Collider Other)

    {
        if (Other.gameObject.tag == "Cheval")
        {
        }

        else if (Other.gameObject.tag == "Build")
        {
            
        }

        else if (Other.gameObject.tag == "Saloon")
        {
               }
    }

    void OnTriggerExit(Collider Other)
    {
        Colliderhit = null;
        if (Other.gameObject.tag == "Cheval")
        {
        }
        else if (Other.gameObject.tag == "Build")
        {
        }
        else if (Other.gameObject.tag == "Saloon")
        {
        }
        else if (Other.gameObject.tag == "Shop")
        {
        }
    }
    void OnColliderStay(Collision Other)
    {
        if (Other.gameObject.tag == "Cheval")
        {
            // Zeroes the Rigidbody's motion against objects tagged "Cheval".
            rig.velocity = Vector3.zero;
            rig.angularVelocity = Vector3.zero;
        }

    }
    public void lookme(GameObject tt)
    {
        if (tt != null && !dead)
        {
            // Turns on yaw only, easing at deltaTime times 4. It also stores the horizontal
            // distance, which LateUpdate uses for bot respawn and bottwo uses for attacks.
            Vector3 dir = (tt.transform.position - transform.position);
            dir.y = 0;
            Quaternion rot = Quaternion.LookRotation(dir);
            transform.rotation = Quaternion.Lerp(transform.rotation, rot, Time.deltaTime * 4);
            Vector3 v = transform.position;Vector3 vv = tt.transform.position;
            v.y = 0; vv.y = 0;
            target_distance = Vector3.Distance(v, vv);
        }
    }
    public void inpout()
    {
    }
    public bool check_player(Vector3 pos, Vector3 look)
    {
        bool jj = false;
        RaycastHit hit;
        // Tests only layer 8, up to 100 units along look.
        int layerMask = 1 << 8;
        if (Physics.Raycast(pos, look, out hit, 100, layerMask))
        {
            jj = true;
        }
        else
        {
        }
        return jj;
    }
    void OnControllerColliderHit(ControllerColliderHit hit)
    {

        // Contacts from CharacterController.Move with objects tagged "Terrain" ease surfaceNormal
        // and stamp last_hit.
        if (hit.gameObject.tag == "Terrain")
        {
            surfaceNormal = Vector3.Lerp(surfaceNormal, hit.normal, lerpSpeed * Time.deltaTime);
            last_hit = Time.time;
        }
    }
    public int select_action(string select)
    {
        // Returns the index of the first Action whose mode matches, or -1 for null, empty, "no" or
        // no match. For example, "atk2" with modes [jump, atk2] returns 1. The parse is
        // case-sensitive and throws on an unknown name.
        if (!string.IsNullOrEmpty(select) && select != "no")
        {
            for (int i = 0; i < Action.Count; i++)
            {
                if (Action[i].mode == (Imake)System.Enum.Parse(typeof(Imake), select))
                {
                    return i;
                }
            }
        }

        return -1;
    }
    public void botone()
    {
    }
    public void bot_meca()
    {
        // Every trigger bool is cleared first, so exactly one random bool ends up set. An empty
        // bot_trigger throws at the index.
        foreach(string val in bot_trigger){
            meca.SetBool(val, false);
        }
        meca.SetBool(bot_trigger[Random.Range(0,bot_trigger.Length)], true);
        Invoke("bot_meca", Random.Range(bot_time.x, bot_time.y));
    }
    public void bottwo()
    {
        pause = false;
        // Integer Random.Range gives a new aggro radius of 20 to 49.
        zone_aggro = Random.Range(20,50);
        Debug.Log("One");
        // A bot attacks when its last measured target distance is under 3 and it is allowed to
        // attack.
        if(target_distance<3 && can_atk){
            meca.SetBool("atk", true);
        }
    }
    public void bottree()
    {
        if(Random.Range(0,75)>75){
            pause = true;
        }
    }
    public void botzero()
    {
    }

    public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {

    }

    public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
    {

    }
    public Vector3 direction_vector(Direction_vector direct)
    {
        // Vectors come from the current transform, so they are unit length. "nothing" returns
        // zero. "hit" returns the normalized offset to Target, which is zero only if the target
        // shares this position.
        Vector3 v =Vector3.zero;
            if (direct == Direction_vector.nothing)
            {
                
            }
            else if (direct == Direction_vector.backward)
            {
            v = -transform.forward;
            }
            else if (direct == Direction_vector.down)
            {
            v = -transform.up;
            }
            else if (direct == Direction_vector.forward)
            {
            v = transform.forward;
            }
            else if (direct == Direction_vector.hit)
            {
            if (Target != null)
            {
                v = (Target.transform.position - transform.position).normalized;
            }
            else
            {
                v = transform.forward;
            }
            }
            else if (direct == Direction_vector.up)
            {
            v = transform.up;
            }
            else if (direct == Direction_vector.right)
            {
            v = transform.right;
            }
            else if (direct == Direction_vector.left)
            {
            v = -transform.right;
            }
        return v;
    }
}
