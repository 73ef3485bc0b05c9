/*
 * Drives the game end to end through a scripted host. Tests send text commands (load, wait, tap,
 * key, button, send, swipe) through Host.run, look objects up by name with Host.find or
 * Engine.scene, and assert on shared singletons such as GameManager.me and easy.me. The static
 * constructor starts the host once on the menu scene. Each test therefore starts from whatever
 * state the previous one left, so it resets the fields it relies on, often through the money and
 * level helpers. Console output is captured to check opened links, and a local promo server runs
 * only inside the test that needs it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All tests share one host, one GameManager.me and one loaded scene, and they change that shared
/// state, which is why test parallelization is disabled for the assembly.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Runs once, before the first test. Deleting PlayerPrefs.txt first keeps progress saved by an
    /// earlier run out of gm. HTTP_PROXY is set before Host.start and names port 18765, the port
    /// that Promo_reads_the_served_config passes to PromoServer.Server.Start.
    /// </summary>
    static GameTests()
    {
        File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:18765");
        Host.start("menu");
    }

    /// <summary>
    /// Read through GameManager.me on every access rather than cached, because
    /// Saved_progress_is_read_back_by_a_fresh_manager destroys the manager and builds a new one.
    /// </summary>
    static GameManager gm { get { return GameManager.me; } }
    static string run(string command) { return Host.run(command); }
    static GameObject find(string name) { return Host.find(name); }
    /// <summary>
    /// Dereferences find's result directly, so a name with no object throws instead of returning
    /// null.
    /// </summary>
    static T get<T>(string name) { return find(name).GetComponent<T>(); }
    static string text(string name) { return get<Text>(name).text; }
    /// <summary>
    /// Matches exact names, so instantiated objects must be counted under their "(Clone)" names.
    /// </summary>
    static int count(string name) { return Engine.scene.Count(g => g.name == name); }
    /// <summary>
    /// Fetched anew on each use, so after a level reload it refers to that level's player.
    /// </summary>
    static Basic_anim player { get { return easy.me.scriptplayer; } }

    /// <summary>
    /// The half-second wait lets scene start-up run before assertions. Damage_popup and
    /// Ui_animation_and_images call run("load ...") directly because they time events from the
    /// moment of loading.
    /// </summary>
    static void load(string scene)
    {
        run("load " + scene);
        run("wait 0.5");
    }

    /// <summary>
    /// inlevel is set before the load so the level scene starts with the chosen index; it defaults
    /// to 0.
    /// </summary>
    static void level(int inlevel = 0)
    {
        gm.inlevel = inlevel;
        load("level");
    }

    /// <summary>
    /// Collects everything written to Console while the commands run; the tests look there for
    /// OpenURL lines. The finally block restores the previous writer even when a command throws, so
    /// later output is not lost into this writer.
    /// </summary>
    static string output(params string[] commands)
    {
        TextWriter was = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try { foreach (string c in commands) run(c); }
        finally { Console.SetOut(was); }
        return w.ToString();
    }

    /// <summary>
    /// Leaves only the first character and the first car owned and zeroes atk on every car. Other
    /// stats such as def, speed or nitro keep their values, so tests that depend on them set them
    /// explicitly.
    /// </summary>
    static void money(int value)
    {
        gm.money = value;
        gm.perso.ForEach(i => i.igot = i == gm.perso[0]);
        gm.car.ForEach(i => { i.igot = i == gm.car[0]; i.atk = 0; });
    }

    [Fact]
    public void Level_map_shows_scores_stars_and_locks()
    {
        // Progress is cleared so that only level 1's score and stars below affect the map.
        Array.Clear(gm.lvl);
        Array.Clear(gm.lvl_star);
        // Level 1 has 500 points and 2 stars. Button "1" is expected to show them, button "2" to
        // be playable and button "3" to stay locked.
        gm.lvl[1] = 500;
        gm.lvl_star[1] = 2;
        load("menu");
        Menu_info one = get<Menu_info>("1"), two = get<Menu_info>("2"), three = get<Menu_info>("3");
        Assert.Equal(6, Engine.scene.Count(g => g.GetComponent<Menu_info>() != null && g.transform.parent.name == "Map"));
        // Unplayed levels show an empty score, and locked level "3" shows no level number either.
        Assert.Equal(new[] { "500", "", "1", "2", "" }, new[] { one.txt_score.text, two.txt_score.text, one.txt_level.text, two.txt_level.text, three.txt_level.text });
        // Two stars light the first two of the three icons.
        Assert.Equal(new[] { true, true, false }, one.group.icons.Select(s => s.activeSelf));
        Assert.True(two.bouto.enabled && !two.cadena.activeSelf);
        Assert.True(!three.bouto.enabled && three.cadena.activeSelf);
        run("tap 2");
        Assert.Equal(2, gm.inlevel);
        Assert.Equal("level", Application.loadedLevelName);
    }

    [Fact]
    public void Locked_level_button_does_nothing()
    {
        Array.Clear(gm.lvl);
        gm.inlevel = 0;
        load("menu");
        run("tap 4");
        // The extra wait gives any triggered load time to happen, so still being on menu shows the
        // locked tap did nothing.
        run("wait 0.5");
        Assert.Equal(0, gm.inlevel);
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void Shop_carousel_pages_and_buys()
    {
        money(5000);
        load("shop");
        // The first carousel item is the already owned cowboy, previewed at (0,0,5) with an empty
        // cost and no left arrow.
        Assert.Contains(Engine.scene, g => g.name == "Cowboy_present(Clone)" && g.transform.position == new Vector3(0, 0, 5));
        Assert.False(find("Gauche").activeSelf);
        Assert.Equal(new[] { "", "Cowboy" }, new[] { text("Cost"), text("Name") });
        float x = Menu.me.Map.transform.position.x;
        run("tap Droite");
        run("wait 0.6");
        // One Droite tap slides the map 12 units left within 0.6 s; the position is compared to
        // three decimals.
        Assert.Equal(x - 12, Menu.me.Map.transform.position.x, 3);
        Assert.True(find("Gauche").activeSelf && find("Droite").activeSelf);
        Assert.Equal(new[] { "$1000", "Ninja" }, new[] { text("Cost"), text("Name") });
        // The previous page's preview object is removed when paging.
        Assert.Equal(0, count("Cowboy_present(Clone)"));
        // Buying the second character at $1000 takes 5000 down to 4000, marks it owned, swaps Buy
        // for Start and clears the cost.
        run("tap Buy");
        run("wait 0.1");
        Assert.Equal(4000, gm.money);
        Assert.True(gm.perso[1].igot && find("Start").activeSelf && !find("Buy").activeSelf);
        Assert.Equal("", text("Cost"));
        run("tap Droite");
        run("wait 0.6");
        // On the following page Droite is hidden, so there is no page further right.
        Assert.False(find("Droite").activeSelf);
    }

    [Fact]
    public void Boosts_raise_car_and_perso_stats()
    {
        // money(3000) plus def 0 gives known starting values for both boosts.
        money(3000);
        gm.perso[0].def = 0;
        load("garage");
        run("tap Boost0");
        run("wait 0.1");
        // Boost0 in the garage raises the first car's atk from 0 to 1, and the slider follows.
        Assert.Equal(1, gm.car[0].atk);
        Assert.Equal(1, get<Slider>("car_atk").value);
        load("shop");
        run("tap Boost1");
        Assert.Equal(1, gm.perso[0].def);
        // After the garage and shop boosts, 3000 has dropped to 1000.
        Assert.Equal(1000, gm.money);
    }

    [Fact]
    public void Buy_and_boost_without_money_change_nothing_and_car_stats_stop_at_10()
    {
        // 500 is below the price of the second car shown after one Droite.
        money(500);
        load("garage");
        run("tap Droite");
        run("wait 0.6");
        run("tap Buy");
        // A refused purchase plays the cant-buy sound and leaves the car unowned with Buy still
        // visible.
        Assert.True(get<AudioSource>("son_cant_buy").isPlaying);
        Assert.False(gm.car[1].igot);
        Assert.True(find("Buy").activeSelf);
        run("tap Boost2");
        // Boosting the unowned car leaves speed at 0 and charges nothing.
        Assert.Equal(0, gm.car[1].speed);
        Assert.Equal(500, gm.money);
        gm.money = 5000;
        // With enough money, nitro already at 10 is not raised and nothing is charged, so 10 is
        // the cap.
        gm.car[1].nitro = 10;
        run("tap Boost3");
        Assert.Equal(10, gm.car[1].nitro);
        Assert.Equal(5000, gm.money);
    }

    [Fact]
    public void Buy_all_asks_billing_which_answers_unpaid()
    {
        money(2000);
        load("menu");
        // The Buy_all button is shown once billing reports it is initialised.
        Assert.True(gm._isInited && find("Buy_all").activeSelf);
        run("tap Buy_all");
        // The billing answer changes nothing: money stays 2000 and only the two items that money()
        // left owned remain owned.
        Assert.Equal(2000, gm.money);
        Assert.Equal(2, gm.perso.Count(i => i.igot) + gm.car.Count(i => i.igot));
    }

    [Fact]
    public void Links_open_urls_and_named_scenes_load()
    {
        load("menu");
        string o = output("tap Facebook", "tap Tweeter", "tap Garvaro");
        Assert.Contains("OpenURL https://www.facebook.com/pages/SampleStudio", o);
        Assert.Contains("OpenURL https://twitter.com/SampleStudio", o);
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", o);
        // Tapping through EventSystem.Tap and then stepping one Engine.Frame lets the test read
        // the Loading text before the garage scene takes over.
        EventSystem.Tap(find("Garage"));
        Assert.Equal("Loading", text("Loading"));
        Engine.Frame();
        Assert.Equal("garage", Application.loadedLevelName);
        load("menu");
        run("tap Play");
        Assert.Equal("level", Application.loadedLevelName);
    }

    [Fact]
    public void Promo_reads_the_served_config()
    {
        // Stopped in finally so later tests, such as Promo_without_its_server_keeps_its_defaults,
        // run with no server listening.
        var server = PromoServer.Server.Start(18765);
        try
        {
            load("menu");
            // The extra wait gives the promo request time to complete.
            run("wait 0.2");
            Promo p = get<Promo>("Promo");
            // The texture name, ad network, aggressive mode and store link all come from the
            // served config.
            Assert.Equal("http://promo.example/adz/promo.png", get<RawImage>("Promo").texture.name);
            Assert.Equal(new[] { "admob", "1" }, new[] { p.CurrentAdNetwork, p.ModeAgressif });
            Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.samplestudio.promo", output("tap Promo"));
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void Promo_without_its_server_keeps_its_defaults()
    {
        load("menu");
        Promo p = get<Promo>("Promo");
        // With nothing serving, Promo keeps its default picture and network, reports no network
        // and opens its default market URL.
        Assert.Equal("DefaultPromoPic", get<RawImage>("Promo").texture.name);
        Assert.False(p.hasNetwork);
        Assert.Equal("admob", p.CurrentAdNetwork);
        Assert.Contains("OpenURL " + p.defaultMarketUrl, output("tap Promo"));
    }

    [Fact]
    public void Level_session_creates_player_bots_and_finishes()
    {
        // The current interstitial count is kept, so the check below counts only the request made
        // for this session.
        int ads = AndroidAdMobController.Instance.interstitialRequests;
        gm.inlevel = 3;
        // life is set to 0 before a raw LoadLevel and a single frame, so the reset to 100 is
        // observable.
        gm.life = 0;
        Application.LoadLevel("level");
        Engine.Frame();
        // invoke_finish is set to 2, so the session is not finished at 1.5 s but is finished by
        // 2.5 s.
        easy.me.invoke_finish = 2;
        Engine.Run(0.5f);
        Assert.Equal(ads + 1, AndroidAdMobController.Instance.interstitialRequests);
        Assert.Equal(100, gm.life);
        // The player is spawned at (0,0,20) and becomes the camera rig's target, and two bots are
        // created.
        Assert.Equal(new Vector3(0, 0, 20), find("Perso").transform.position);
        Assert.Equal(find("Perso").transform, get<UnityStandardAssets.Cameras.AutoCam>("CameraRig").m_Target);
        Assert.Equal(2, count("Bot(Clone)"));
        // "Ready" shows at the start and is cleared after about a second.
        Assert.Equal(new[] { "Ready", "100" }, new[] { text("Info"), get<Slider>("LifeBar").value.ToString() });
        run("wait 1");
        Assert.Equal("", text("Info"));
        run("wait 1");
        Assert.True(easy.me.isfinish);
        // Finishing creates exactly one end canvas and swaps Info for Score; youwin becomes true a
        // second later.
        Assert.Equal(1, count("Canvas_end(Clone)"));
        Assert.True(find("Score").activeSelf && !find("Info").activeSelf);
        run("wait 1");
        Assert.True(easy.me.youwin);
    }

    [Fact]
    public void Keys_joystick_and_gamepad_move_the_player()
    {
        level();
        // A bare Horse object gives Go_Mount and Dis_Mount a mount to work with.
        player.Mount = new GameObject("Horse");
        run("send Perso Go_Mount");
        run("send Perso Dis_Mount");
        Vector3 p = player.transform.position;
        run("key Vertical 1");
        run("wait 1");
        run("key Vertical 0");
        // Holding Vertical for 1 s must move the player more than 2 units forward, keep y at 0 and
        // add to the distance score.
        Assert.True(player.transform.position.z > p.z + 2);
        Assert.Equal(0, player.transform.position.y, 3);
        Assert.True(easy.me.score_distance > 0);
        p = player.transform.position;
        run("key joystick.Horizontal 1");
        run("wait 0.5");
        run("key joystick.Horizontal 0");
        // The joystick axis moves the player more than 1 unit along x in 0.5 s.
        Assert.True(player.transform.position.x > p.x + 1);
        run("button Start_0 1");
        run("wait 0.5");
        run("button Start_0 0");
        // The gamepad Start_0 button adds a second Perso.
        Assert.Equal(2, count("Perso"));
        // With Energie 1 and an action cost of 2, starting the action ends the level within 9 s.
        player.Energie = 1;
        player.toutletemps.Energie_cost = 2;
        player.Every_Start();
        run("wait 9");
        Assert.True(easy.me.isfinish);
    }

    [Fact]
    public void Bots_chase_attack_take_hits_and_die()
    {
        level();
        Basic_anim bot = get<Basic_anim>("Bot(Clone)");
        GameObject probe = new GameObject("probe");
        probe.transform.position = new Vector3(30, 50, 30);
        // hit_the_ground drops a point at height 50 straight to y 0, keeping x and z.
        Assert.Equal(new Vector3(30, 0, 30), easy.me.hit_the_ground(probe));
        bot.transform.position = player.transform.position + new Vector3(0, 0, 10);
        run("wait 1");
        // A bot placed 10 units ahead closes to under 8 within a second, and 3 s later its atk
        // parameter is set.
        Assert.True(Vector3.Distance(bot.transform.position, player.transform.position) < 8);
        run("wait 3");
        Assert.Equal(true, bot.meca.parameters["atk"]);
        bot.toutletemps.stop_move = true;
        run("send Bot(Clone) Every_Start");
        run("send Bot(Clone) Every_End");
        bot.transform.position = player.transform.position + new Vector3(0, 0, 6);
        run("wait 1");
        Assert.True(Vector3.Distance(bot.transform.position, player.transform.position) < 4);
        int score = easy.me.score;
        // With life 2 the bot survives exactly one hit.
        bot.life = 2;
        player.Velo_on_dash = player.toutletemps.Velo_on_dash;
        bot.transform.position = player.transform.position + new Vector3(1, 0, 0);
        bot.Action.Add(new Basic_anim.Anim());
        bot.takedmg(player);
        // The first hit scores 100 to 200, sets the hit parameter, makes the bot briefly
        // invulnerable and knocks it from 1 unit to more than 2 units away.
        Assert.InRange(easy.me.score - score, 100, 200);
        Assert.True(bot.invu && (bool)bot.meca.parameters["hit"]);
        run("wait 0.2");
        // Invulnerability has ended by 0.2 s.
        Assert.False(bot.invu);
        Assert.True(bot.transform.position.x > player.transform.position.x + 2);
        int ilvl = gm.ilvl, loot = gm.fakeloot;
        score = easy.me.score;
        bot.takedmg(player);
        Assert.True(bot.dead);
        // The kill adds one to gm.ilvl and to gm.fakeloot and scores between 338 (100+150+88) and
        // 621 (200+300+121).
        Assert.Equal(new[] { ilvl + 1, loot + 1 }, new[] { gm.ilvl, gm.fakeloot });
        Assert.InRange(easy.me.score - score, 100 + 150 + 88, 200 + 300 + 121);
        run("wait 3.1");
        // The dead bot still counts at 3.1 s and is gone by 5.1 s, leaving one.
        Assert.Equal(2, count("Bot(Clone)"));
        run("wait 2");
        Assert.Equal(1, count("Bot(Clone)"));
    }

    [Fact]
    public void Player_death_finishes_after_delay_and_actions_hurt_bots()
    {
        level();
        Basic_anim bot = get<Basic_anim>("Bot(Clone)");
        // Stopping the agent holds the bot 2.5 units in front of the player for the action checks.
        bot.GetComponent<NavMeshAgent>().Stop();
        bot.transform.position = player.transform.position + new Vector3(0, 0, 2.5f);
        player.toutletemps.Explosion = null;
        int life = bot.life;
        // With Explosion cleared, Every_Start fires one missile, which is gone within 0.5 s and
        // has cost the bot one life.
        run("send Perso Every_Start");
        Assert.Equal(1, count("Missile(Clone)"));
        run("wait 0.5");
        Assert.Equal(0, count("Missile(Clone)"));
        Assert.Equal(life - 1, bot.life);
        player.toutletemps.shoot = null;
        player.toutletemps.Explosion = Engine.Prefab("Boom");
        // Every_End closes the previous action. With shoot cleared and the Boom prefab set, the
        // next action spawns one Boom and costs another life.
        run("send Perso Every_End");
        run("send Perso Every_Start");
        run("wait 0.1");
        Assert.Equal(1, count("Boom(Clone)"));
        Assert.Equal(life - 2, bot.life);
        run("send Perso change_action Jump_Start");
        run("send Perso change_action Jump");
        run("wait 0.5");
        // The jump takes the player above y 1, and after Jump_end it lands back within 0.1 of the
        // ground.
        Assert.True(player.transform.position.y > 1);
        run("send Perso change_action Jump_end");
        run("wait 3");
        Assert.InRange(player.transform.position.y, 0, 0.1f);
        // After lethal damage the level is not finished at 1.4 s but is finished at 1.6 s.
        player.takedmg_direct(10);
        run("wait 1.4");
        Assert.False(easy.me.isfinish);
        run("wait 0.2");
        Assert.True(easy.me.isfinish);
        // After a reload, one takedmgB at life 1 finishes the level at once, with no delay.
        level();
        easy.me.life = 1;
        run("send Perso takedmgB");
        Assert.True(easy.me.isfinish);
    }

    [Fact]
    public void Taps_touches_and_swipes()
    {
        level();
        GameObject chest = find("Chest");
        Vector3 at = Camera.main.WorldToScreenPoint(chest.transform.position);
        // Pressing over the chest's screen point picks it, and releasing clears the pick and arms
        // the chest.
        Input.SetMouse(at, true);
        Engine.Frame();
        Assert.Equal(chest, easy.me.PickObj);
        Input.SetMouse(at, false);
        Engine.Frame();
        Assert.True(easy.me.PickObj == null && chest.GetComponent<Use>().ready_to_active);
        Vector3 hit = easy.me.hit_pos.position;
        // Tapping the ground moves the hit marker to a new point at ground height.
        run("tap Ground");
        Assert.NotEqual(hit, easy.me.hit_pos.position);
        Assert.Equal(0, easy.me.hit_pos.position.y, 3);
        run("swipe left");
        // A left swipe sets only drag_left, which clears within 0.15 s.
        Assert.True(easy.me.drag_left && !easy.me.drag_right);
        run("wait 0.15");
        Assert.False(easy.me.drag_left);
        run("swipe up");
        Assert.True(easy.me.drag_up);
    }

    [Fact]
    public void Coin_is_used_on_the_players_trigger()
    {
        level();
        int score = easy.me.score;
        // Moving the player onto the coin triggers it: 10 to 20 points, combo 1 and the coin
        // hidden.
        player.transform.position = find("Coin").transform.position;
        run("wait 0.1");
        Assert.InRange(easy.me.score - score, 10, 20);
        Assert.Equal(1, easy.me.combo);
        Assert.False(find("Coin").activeSelf);
    }

    [Fact]
    public void Use_refuses_when_short_and_rearms_after_reactive_after()
    {
        level();
        Use chest = get<Use>("Chest");
        gm.money = 100;
        // With 100 money the chest reports "No Money" and drops nothing.
        run("tap Chest");
        run("wait 0.1");
        Assert.Equal("No Money", easy.me.info);
        Assert.Equal(0, count("Loot_gun(Clone)") + count("Loot_hat(Clone)"));
        // With money_cost plus 500, hitme charges exactly money_cost, leaving 500, drops one loot
        // and disarms; it rearms within 2 s.
        gm.money = chest.money_cost + 500;
        chest.hitme();
        run("wait 0.1");
        Assert.Equal("Chest opened", easy.me.info);
        Assert.Equal(500, gm.money);
        Assert.Equal(1, count("Loot_gun(Clone)") + count("Loot_hat(Clone)"));
        Assert.False(chest.ready_to_active);
        run("wait 2");
        Assert.True(chest.ready_to_active);
    }

    [Fact]
    public void Use_starts_on_pointer_up_auto_start_destroy_and_end()
    {
        level();
        // A UI button carrying Use reacts to a pointer tap by posting its info text.
        Use tap = new GameObject("button", typeof(RectTransform), typeof(Button), typeof(Use)).GetComponent<Use>();
        tap.info = "tapped";
        EventSystem.Tap(tap.gameObject);
        run("wait 0.1");
        Assert.Equal("tapped", easy.me.info);
        // auto_start fires without any input, so combo reaches 1 on its own.
        Use auto = new GameObject("auto").AddComponent<Use>();
        auto.auto_start = true;
        auto.combo = true;
        Use end = new GameObject("end").AddComponent<Use>();
        end.Active_On_End = true;
        end.You_Win = true;
        end.combo = true;
        Use gone = new GameObject("gone").AddComponent<Use>();
        gone.Active_On_Destroy = true;
        gone.info = "gone";
        run("wait 0.1");
        Assert.Equal(1, easy.me.combo);
        // Active_On_Destroy fires when its object is destroyed, posting "gone".
        UnityEngine.Object.Destroy(gone.gameObject);
        run("wait 0.1");
        Assert.Equal("gone", easy.me.info);
        // Active_On_End waits for finish(), then sets youwin and raises combo to 2.
        Assert.False(easy.me.youwin);
        easy.me.finish();
        run("wait 0.1");
        Assert.True(easy.me.youwin);
        Assert.Equal(2, easy.me.combo);
    }

    [Fact]
    public void Use_applies_its_settings()
    {
        level();
        GameObject target = new GameObject("target");
        Use u = new GameObject("use").AddComponent<Use>();
        // SkinMe 1 switches to mask 1, weight 50 gives a body scale of 1.5, and pow -3 leaves
        // Energie at 7.
        u.SkinMe = 1;
        u.weight = 50;
        u.pow = -3;
        u.Obj_Set_Active = new[] { target };
        u.Insta_forever = Engine.Prefab("Flag");
        u.send_Obj = find("easy");
        u.send = "invo_quit";
        u.finish = true;
        u.destroy = 0;
        // gm.lvl[0] is kept so the increment that comes with finishing can be checked.
        int lvl = gm.lvl[0];
        u.hitme();
        run("wait 0.1");
        Assert.True(ChangeLook.me.masks[1].activeSelf && !ChangeLook.me.masks[0].activeSelf);
        Assert.Equal(1.5f, ChangeLook.me.body.localScale.x, 3);
        Assert.Equal(7, player.Energie);
        Assert.False(target.activeSelf);
        Assert.Equal(1, count("Flag(Clone)"));
        Assert.Equal(lvl + 1, gm.lvl[0]);
        // destroy 0 removes the Use, which Unity's overloaded == then reports as null.
        Assert.True(easy.me.isfinish && u == null);
    }

    [Fact]
    public void Car_enter_and_exit()
    {
        level();
        run("tap EnterCar");
        run("wait 0.1");
        // Entering swaps to the car camera and controls and hides the player; GetOut stays hidden
        // until the car has moved.
        Assert.True(easy.me.is_on && find("CarCam").activeSelf && !find("PlayerCam").activeSelf);
        Assert.True(find("Control_car").activeSelf && !find("Control_player").activeSelf && !player.gameObject.activeSelf);
        Assert.False(find("GetOut").activeSelf);
        run("tap Drive");
        run("wait 0.1");
        // Driving for 0.1 s puts the car at x 30, which shows GetOut.
        Assert.Equal(30, find("Car").transform.position.x, 3);
        Assert.True(find("GetOut").activeSelf);
        run("tap GetOut");
        Assert.False(get<check_if_can_out>("CarExit").incar || easy.me.is_on);
        // Leaving places the player at x 10, z 0 and restores player controls and camera; entering
        // again still works.
        Assert.Equal(new[] { 10f, 0f }, new[] { player.transform.position.x, player.transform.position.z });
        Assert.True(player.gameObject.activeSelf && find("Control_player").activeSelf && find("PlayerCam").activeSelf);
        Assert.False(find("Control_car").activeSelf || find("CarCam").activeSelf);
        run("tap EnterCar");
        Assert.True(easy.me.is_on && find("CarCam").activeSelf && !player.gameObject.activeSelf);
    }

    [Fact]
    public void Cowboy_duel()
    {
        level();
        int score = easy.me.score;
        run("tap Shoot");
        // Winning the duel scores 1500 to 3000, drops one loot and leaves the player at life 5 and
        // Energie 5 in the hit state.
        Assert.InRange(easy.me.score - score, 1500, 3000);
        Assert.Equal(1, count("Loot_gun(Clone)") + count("Loot_hat(Clone)"));
        Assert.Equal(new[] { 5, 5 }, new[] { player.life, player.Energie });
        Assert.Equal("hit", player.meca.state);
        run("wait 1.6");
        // After 1.6 s the shoot button is hidden, Cow is removed and the camera rig is back in
        // use.
        Assert.False(get<ETCButton>("Shoot").visible);
        Assert.Null(find("Cow"));
        Assert.True(find("CameraRig").activeSelf && !find("PlayerCam").activeSelf);
        level();
        // Losing a duel costs one life and all 300 money without ending the level; at life 1 it
        // ends it.
        gm.money = 300;
        run("tap CowShoot");
        Assert.Equal(new[] { 4, 0 }, new[] { player.life, gm.money });
        Assert.False(easy.me.isfinish);
        level();
        player.life = 1;
        run("tap CowShoot");
        Assert.True(easy.me.isfinish);
    }

    [Fact]
    public void Out_of_game_inventory_and_unlock()
    {
        level();
        run("tap Bag");
        Assert.True(!find("CameraRig").activeSelf && !find("PlayerMenu").activeSelf && find("InventoryPanel").activeSelf);
        // While the inventory is open, 10 s at Energie 1 does not end the level; after Resume,
        // 30.1 s more does.
        player.Energie = 1;
        run("wait 10");
        Assert.False(easy.me.isfinish);
        run("tap Resume");
        Assert.True(find("CameraRig").activeSelf && find("PlayerMenu").activeSelf);
        run("wait 30.1");
        Assert.True(easy.me.isfinish);
        level(2);
        Array.Clear(gm.lvl);
        // With progress cleared on level 2, drop_loot places a Loot_ object at the player's
        // position.
        invo.me.drop_loot();
        Assert.Contains(Engine.scene, g => g.name.StartsWith("Loot_") && g.transform.position == player.transform.position);
        run("tap Exit");
        run("wait 0.1");
        // Exit records 1 in lvl[2] and returns to the menu, where button "3" is now enabled.
        Assert.Equal(1, gm.lvl[2]);
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.True(get<Menu_info>("3").bouto.enabled);
    }

    [Fact]
    public void Boss_stats_ui_and_death()
    {
        Application.LoadLevel("evo");
        Engine.Frame();
        evo.me.Global_lvl = 2;
        run("wait 0.1");
        Boss boss = get<Boss>("Boss");
        // Global_lvl 2 gives vie 20, atk 2 and def 6; the life text and a UI element placed at the
        // boss's screen point match.
        Assert.Equal(new[] { 20, 2, 6 }, new[] { boss.vie, boss.atk, boss.def });
        Assert.Equal("20", boss.txt_life.text);
        Assert.Equal(Camera.main.WorldToScreenPoint(boss.transform.position), boss.myui.transform.position);
        run("send Boss dead");
        run("wait 0.1");
        // Killing the boss raises Global_lvl to 3, removes the boss and its UI and leaves a chest;
        // a second later a new boss appears with vie 30.
        Assert.Equal(3, evo.me.Global_lvl);
        Assert.True(find("Boss") == null && count("Unit_UI(Clone)") == 0 && count("Chest(Clone)") == 1);
        run("wait 1");
        Assert.Equal(30, get<Boss>("Boss(Clone)").vie);
    }

    [Fact]
    public void Evolution_buttons_buy_and_level_up()
    {
        load("evo");
        // The egg costs 100. Buying it leaves fire at 400, raises the price to 130 and counts one
        // egg.
        Assert.Equal("100", text("Egg"));
        run("tap Egg");
        run("wait 0.1");
        Assert.Equal(400, evo.me.fire);
        Assert.Equal(new[] { "130", "lvl:1" }, new[] { text("Egg"), text("EggLvl") });
        Assert.Equal(1, evo.me.count_oeuf);
        Boss dino = get<Boss>("Dino(Clone)");
        run("tap LevelUp");
        // One level-up takes the dino to level 1 and gem to 10, and cost_lvl[0] becomes 1.
        Assert.Equal(new[] { 1, 10, 1 }, new[] { dino.lvl, evo.me.gem, evo.me.cost_lvl[0] });
        Assert.Equal("lvl:1", text("UpLvl"));
    }

    [Fact]
    public void Txtevo_prices_affordability_and_egg_cap()
    {
        load("evo");
        Txtevo egg = get<Txtevo>("Egg"), up = get<Txtevo>("LevelUp");
        // refresh recomputes prices: cost_buy 5 gives an egg price of 250, and cost_lvl 12 a
        // level-up price of 12.
        evo.me.cost_buy[0] = 5;
        evo.me.cost_lvl[0] = 12;
        egg.refresh();
        up.refresh();
        Assert.Equal(250, egg.cost, 3);
        Assert.Equal(12, up.cost);
        // Level-up is disabled at 11 gems and enabled at exactly 12.
        evo.me.gem = 11;
        run("wait 0.1");
        Assert.False(up.bb.interactable);
        evo.me.gem = 12;
        run("wait 0.1");
        Assert.True(up.bb.interactable);
        // Fire 200 is below the 250 price; with fire 500, a count_oeuf of 50 still disables the
        // egg, acting as a cap.
        evo.me.fire = 200;
        run("wait 0.1");
        Assert.False(egg.bb.interactable);
        evo.me.fire = 500;
        evo.me.count_oeuf = 50;
        run("wait 0.1");
        Assert.False(egg.bb.interactable);
    }

    [Fact]
    public void Damage_popup()
    {
        // Loads without the helper's wait so the "42" popup is seen before it is removed at about
        // 1.1 s.
        run("load evo");
        Assert.Equal("42", get<TextMesh>("Damage").text);
        run("wait 1.1");
        Assert.Null(find("Damage"));
    }

    [Fact]
    public void Ui_animation_and_images()
    {
        run("load menu");
        // The title holds still for 0.4 s, is 3 units up at 0.55 s, back at 0.95 s and at least 2
        // units up at 1.1 s.
        Vector3 start = find("Title").transform.position;
        run("wait 0.4");
        Assert.Equal(start, find("Title").transform.position);
        run("wait 0.15");
        Assert.Equal(start + new Vector3(0, 3, 0), find("Title").transform.position);
        run("wait 0.4");
        Assert.Equal(start, find("Title").transform.position);
        run("wait 0.15");
        Assert.True(find("Title").transform.position.y >= start.y + 2);
        Assert.Equal("splash", get<Image>("Splash").sprite.name);
    }

    [Fact]
    public void Saved_progress_is_read_back_by_a_fresh_manager()
    {
        level();
        gm.money = 1234;
        gm.lvl[2] = 77;
        gm.lvl_star[2] = 3;
        gm.car[2].igot = true;
        gm.car[2].speed = 4;
        gm.car[1].igot = false;
        run("tap SoundOff");
        // SoundOff and SoundOn set the global volume to 0 and 1.
        Assert.Equal(0, AudioListener.volume);
        run("tap SoundOn");
        Assert.Equal(1, AudioListener.volume);
        // SavePoint writes the values to PlayerPrefs.txt, and money is checked there directly.
        run("tap SavePoint");
        run("wait 0.1");
        Assert.Contains("money=1234", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt")));
        // Destroying the manager and building Scenes.manager creates a new instance that gm now
        // returns, so the asserts check values read back from the prefs, including car 1 staying
        // unowned.
        UnityEngine.Object.Destroy(gm.gameObject);
        Engine.Frame();
        Engine.Build(Scenes.manager);
        Assert.Equal(new[] { 1234, 77, 3, 4 }, new[] { gm.money, gm.lvl[2], gm.lvl_star[2], gm.car[2].speed });
        Assert.True(gm.car[2].igot && !gm.car[1].igot);
    }
}
