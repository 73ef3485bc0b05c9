/*
 * Builds the example's scenes in code. Each public method creates one scene's objects, adds their
 * components and sets those components' public fields. The private helpers build on one another: a
 * plain positioned object, then a RectTransform object, then text, button and clickable objects
 * whose component is already configured. The class keeps no state, so calling a method twice
 * creates a second, independent set of objects. Within a method, an object must exist before a
 * later field, parent or listener refers to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static class Scenes
{
    /// <summary>
    /// Adds every component in types when the object is constructed, then parents the object and
    /// sets localPosition, so position is relative to the parent. With a null parent the object
    /// sits at the scene root and position is in world space. Example: CarCam at (0, 3, -6) under
    /// Car at (10, 0.75, 0) lands at (10, 3.75, -6) while the car is unrotated and unscaled.
    /// </summary>
    static GameObject go(string name, Transform parent, Vector3 position, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        g.transform.SetParent(parent);
        g.transform.localPosition = position;
        return g;
    }

    /// <summary>
    /// Passes the RectTransform to the constructor, so it replaces the plain Transform from the
    /// start, and then adds the other components in the order listed. No position is set, and a
    /// null parent leaves the object at the scene root.
    /// </summary>
    static GameObject ui(string name, Transform parent = null, params Type[] types)
    {
        GameObject g = new GameObject(name, typeof(RectTransform));
        g.transform.SetParent(parent);
        foreach (Type t in types) g.AddComponent(t);
        return g;
    }

    /// <summary>
    /// Copies the three settings onto the Txt_Help_gui and returns the Text. Only the Score and
    /// Money texts in level pass true for at_end.
    /// </summary>
    static Text text(string name, Transform parent, Txt_Help_gui.Do doo, string str = "", bool at_end = false)
    {
        Txt_Help_gui t = ui(name, parent, typeof(Text), typeof(Txt_Help_gui)).GetComponent<Txt_Help_gui>();
        t.doo = doo;
        t.str = str;
        t.active_at_end = at_end;
        return t.GetComponent<Text>();
    }

    /// <summary>
    /// Adds only a bouton, with no Button component, unlike wired. Callers that need info also pass
    /// type 0 ahead of it, because info comes after type in the parameter list.
    /// </summary>
    static GameObject button(string name, Transform parent, bouton.Do doo, int type = 0, string info = "")
    {
        bouton b = ui(name, parent, typeof(bouton)).GetComponent<bouton>();
        b.doo = doo;
        b.type = type;
        b.info = info;
        return b.gameObject;
    }

    /// <summary>
    /// Further listeners can be added to the returned object's Button, as the Resume and GetOut
    /// buttons do, and every listener runs on a click.
    /// </summary>
    static GameObject wired(string name, Transform parent, Action click, params Type[] types)
    {
        GameObject g = ui(name, parent, typeof(Button));
        g.GetComponent<Button>().onClick.AddListener(click);
        foreach (Type t in types) g.AddComponent(t);
        return g;
    }

    /// <summary>
    /// Makes n children named name plus an index, e.g. star0, star1 and star2 for n = 3. An n of 0
    /// gives an empty array, and a negative n throws when the array is created.
    /// </summary>
    static GameObject[] icons(Transform parent, string name, int n)
    {
        GameObject[] all = new GameObject[n];
        for (int i = 0; i < n; i++) all[i] = ui(name + i, parent);
        return all;
    }

    /// <summary>
    /// Starts each item at level 1. iampresent comes from a prefab named after the item with
    /// _present appended, e.g. Cowboy_present.
    /// </summary>
    static GameManager.item item(string name, GameObject iam, bool igot)
    {
        return new GameManager.item { name = name, iam = iam, iampresent = Engine.Prefab(name + "_present"), igot = igot, level = 1 };
    }

    /// <summary>
    /// Builds a character prefab tagged Player, sets its movement and shooting fields, and gives
    /// its ChangeLook a body and two mask children placed at the character's origin.
    /// </summary>
    static GameObject perso(string name, GameObject missile, GameObject explosion)
    {
        GameObject p = Engine.Prefab(name, typeof(CharacterController), typeof(Animator), typeof(Basic_anim), typeof(ChangeLook));
        p.tag = "Player";
        p.GetComponent<CharacterController>().center = new Vector3(0, 1, 0);
        Basic_anim b = p.GetComponent<Basic_anim>();
        b.strafe = true;
        b.add_score_by_distance = true;
        b.Energie = 10;
        b.shootpos = new Vector3(0, 1, 1);
        b.Jump_curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.5f), new Keyframe(1, 0));
        b.toutletemps.shoot = missile;
        b.toutletemps.Explosion = explosion;
        b.toutletemps.Velo_on_dash = 0.5f;
        ChangeLook look = p.GetComponent<ChangeLook>();
        look.body = go("body", p.transform, Vector3.zero).transform;
        look.masks = new[] { go("mask0", p.transform, Vector3.zero), go("mask1", p.transform, Vector3.zero) };
        return p;
    }

    public static void manager()
    {
        // One missile prefab with a trigger collider and one explosion prefab are made here and
        // handed to all three characters, so the characters share them.
        GameObject missile = Engine.Prefab("Missile", typeof(BoxCollider), typeof(Rigidbody), typeof(Missile));
        missile.GetComponent<BoxCollider>().isTrigger = true;
        GameObject explosion = Engine.Prefab("Explosion");
        GameManager gm = new GameObject("GameManager", typeof(GameManager)).GetComponent<GameManager>();
        gm.money = 25000;
        gm.image_buy = new Sprite { name = "buy" };
        gm.image_splash = new Sprite { name = "splash" };
        // In both lists only the first entry starts with igot true; the other two start false.
        gm.perso = new List<GameManager.item> { item("Cowboy", perso("Cowboy", missile, explosion), true), item("Ninja", perso("Ninja", missile, explosion), false), item("Robot", perso("Robot", missile, explosion), false) };
        gm.car = new List<GameManager.item> { item("Jeep", Engine.Prefab("Jeep"), true), item("Truck", Engine.Prefab("Truck"), false), item("Tank", Engine.Prefab("Tank"), false) };
    }

    public static void menu()
    {
        // The level button is a template assigned to m.obj_bouton below. Its Menu_info points at
        // its own bouton and at child objects for the padlock, the score, the number and a group
        // of three stars.
        GameObject level_button = Engine.Prefab("level_button", typeof(RectTransform), typeof(bouton), typeof(Menu_info));
        bouton bt = level_button.GetComponent<bouton>();
        bt.routine = true;
        bt.doo = bouton.Do.GolevelNumber;
        Menu_info info = level_button.GetComponent<Menu_info>();
        info.bouto = bt;
        info.cadena = ui("padlock", level_button.transform);
        info.txt_score = ui("score", level_button.transform, typeof(Text)).GetComponent<Text>();
        info.txt_level = ui("number", level_button.transform, typeof(Text)).GetComponent<Text>();
        info.group = ui("stars", level_button.transform, typeof(GroupUi)).GetComponent<GroupUi>();
        info.group.icons = icons(info.group.transform, "star", 3);
        Menu m = go("Menu", null, Vector3.zero, typeof(Menu)).GetComponent<Menu>();
        m.create_menu = true;
        m.Create_lvl = 6;
        m.Level = "level";
        m.obj_bouton = level_button;
        m.Map = ui("Map");
        m.txt_loading = ui("Loading", null, typeof(Text)).GetComponent<Text>();
        button("Facebook", null, bouton.Do.Facebook);
        button("Tweeter", null, bouton.Do.Tweeter);
        button("Garvaro", null, bouton.Do.Garvaro);
        m.bt_inapp = button("Buy_all", null, bouton.Do.Buy_all);
        button("Shop", null, bouton.Do.GoToThisLevel, 0, "shop");
        button("Garage", null, bouton.Do.GoToThisLevel, 0, "garage");
        button("Play", null, bouton.Do.Golevel);
        text("Money", null, Txt_Help_gui.Do.Money, "$");
        Promo promo = ui("Promo", null, typeof(RawImage), typeof(Promo)).GetComponent<Promo>();
        promo.defaultMarketUrl = "https://play.google.com/store/apps/developer?id=Sample+Studio";
        promo.defaultAdNetwork = "admob";
        HotEnable title = ui("Title", null, typeof(Image), typeof(HotEnable)).GetComponent<HotEnable>();
        title.me = HotEnable.Do.movefrom;
        title.move_to = new Vector3(0, 3, 0);
        title.after = 0.5f;
        Image_help splash = ui("Splash", null, typeof(Image), typeof(Image_help)).GetComponent<Image_help>();
        splash.doo = Image_help.Do.splash;
        splash.img = splash.GetComponent<Image>();
    }

    public static void shop(bool car)
    {
        // One method serves both shops: buy_perso is always the negation of buy_car, so exactly
        // one of them is true.
        Menu m = go("Menu", null, Vector3.zero, typeof(Menu)).GetComponent<Menu>();
        m.create_item = true;
        m.AutoCount_Page = true;
        m.buy_car = car;
        m.buy_perso = !car;
        m.Cost = 1000;
        m.Level = "level";
        m.pose = go("pose", null, new Vector3(0, 0, 5)).transform;
        m.Map = ui("Map");
        m.bt_gauche = button("Gauche", null, bouton.Do.Gauche);
        m.bt_droite = button("Droite", null, bouton.Do.Droite);
        m.bt_buy = button("Buy", null, bouton.Do.Buy);
        m.bt_start = button("Start", null, bouton.Do.Golevel);
        m.son_buy = go("son_buy", null, Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
        m.son_cant_buy = go("son_cant_buy", null, Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
        // Creates Boost0 to Boost3, each with type equal to its index.
        for (int i = 0; i < 4; i++) button("Boost" + i, null, bouton.Do.Boost, i);
        button("Back", null, bouton.Do.GoToThisLevel, 0, "menu");
        text("Money", null, Txt_Help_gui.Do.Money, "$");
        text("Cost", null, car ? Txt_Help_gui.Do.cost_car : Txt_Help_gui.Do.cost_perso, "$");
        text("Name", null, car ? Txt_Help_gui.Do.name_car : Txt_Help_gui.Do.name_perso);
        if (!car)
        {
            text("Atk", null, Txt_Help_gui.Do.perso_atk, "atk ");
            text("Def", null, Txt_Help_gui.Do.perso_def, "def ");
            text("Speed", null, Txt_Help_gui.Do.perso_speed, "speed ");
            text("Nitro", null, Txt_Help_gui.Do.perso_nitro, "nitro ");
            // The character shop ends here with four stat texts; only the car shop goes on to
            // build the four stat sliders.
            return;
        }
        Slider_Help.Do[] stats = { Slider_Help.Do.car_atk, Slider_Help.Do.car_def, Slider_Help.Do.car_speed, Slider_Help.Do.car_nitro };
        // Each slider object is named by its enum value, e.g. car_atk, and gets that same value as
        // doo.
        foreach (Slider_Help.Do d in stats) ui(d.ToString(), null, typeof(Slider), typeof(Slider_Help)).GetComponent<Slider_Help>().doo = d;
    }

    public static void level()
    {
        // A box 1 unit high centred at y -0.5 puts the ground's top surface at y 0, where the
        // spawn points stand.
        GameObject ground = go("Ground", null, new Vector3(0, -0.5f, 0), typeof(BoxCollider));
        ground.GetComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        // Layer 8 has to match the mask 1 << 8 = 256 given to layer_ground below; if only one of
        // them changes, the mask no longer selects the ground's layer.
        ground.layer = 8;
        go("Respawn", null, Vector3.zero).tag = "Respawn";
        go("Respawn", null, new Vector3(0, 0, 20)).tag = "Respawn";
        go("Finish", null, new Vector3(0, 0, 60)).tag = "Finish";
        GameObject rig = go("CameraRig", null, Vector3.zero, typeof(AutoCam));
        // The main camera is a child of the AutoCam rig, 6 units up and 10 behind the rig's origin
        // and tilted 20 degrees down, so it moves with the rig.
        GameObject main = go("Main Camera", rig.transform, new Vector3(0, 6, -10), typeof(Camera));
        main.tag = "MainCamera";
        main.transform.localEulerAngles = new Vector3(20, 0, 0);
        go("EasyTouch", null, Vector3.zero, typeof(EasyTouch));
        GameObject bot = Engine.Prefab("Bot", typeof(CharacterController), typeof(Animator), typeof(NavMeshAgent), typeof(Basic_anim));
        bot.GetComponent<CharacterController>().center = new Vector3(0, 1, 0);
        bot.GetComponent<Basic_anim>().bot = true;
        easy e = go("easy", null, Vector3.zero, typeof(easy)).GetComponent<easy>();
        e.create_player = true;
        e.invoke_finish = 120;
        e.life = 3;
        e.shoot_ready = true;
        e.bot = new[] { bot };
        e.inpot = new List<easy.control> { new easy.control(), new easy.control() };
        e.layer_ground = 1 << 8;
        e.son_take_bonus = go("son_take_bonus", null, Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
        e.son_push_bonus = go("son_push_bonus", null, Vector3.zero, typeof(AudioSource)).GetComponent<AudioSource>();
        e.explosion = Engine.Prefab("Explosion");
        // A box 1.5 high centred at y 0.75 rests the car's bottom on the ground at y 0; the box
        // spans x 9 to 11 and z -2 to 2.
        e.car = go("Car", null, new Vector3(10, 0.75f, 0), typeof(BoxCollider), typeof(Rigidbody));
        e.car.GetComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
        e.pos_out = go("pos_out", null, new Vector3(8, 0, 0));
        e.cam_car = go("CarCam", e.car.transform, new Vector3(0, 3, -6), typeof(Camera));
        // The car camera and car controls start inactive, while the player camera and player
        // controls stay active. EnterCar and GetOut both call e.ChangeCam.
        e.cam_car.SetActive(false);
        e.cam_player = go("PlayerCam", null, new Vector3(0, 2, -3), typeof(Camera));
        e.Control_player = ui("Control_player");
        e.Control_car = ui("Control_car");
        e.Control_car.SetActive(false);
        e.bot_cow = go("Cow", null, new Vector3(0, 0, 8), typeof(BoxCollider), typeof(Animator));
        // These method groups are bound to the easy instance e, so e has to exist before the
        // buttons that call it.
        e.bouton_shoot = wired("Shoot", null, e.player_shoot, typeof(ETCButton));
        wired("CowShoot", null, e.after_shoot);
        wired("EnterCar", e.Control_player.transform, e.ChangeCam);
        e.menu_player = ui("PlayerMenu");
        wired("Bag", e.menu_player.transform, e.outgame);
        wired("SoundOff", e.menu_player.transform, () => { }, typeof(Use)).GetComponent<Use>().Musique = 2;
        wired("SoundOn", e.menu_player.transform, () => { }, typeof(Use)).GetComponent<Use>().Musique = 1;
        e.img = ui("Hurt", null, typeof(Image)).GetComponent<Image>();
        e.UIlife = ui("Hearts", null, typeof(GroupUi)).GetComponent<GroupUi>();
        e.UIlife.icons = icons(e.UIlife.transform, "heart", 3);
        invo inv = go("Inventory", null, Vector3.zero, typeof(invo)).GetComponent<invo>();
        inv.panel = ui("InventoryPanel");
        // Resume calls e.regame and also hides the panel through a lambda that captures inv.
        wired("Resume", inv.panel.transform, e.regame).GetComponent<Button>().onClick.AddListener(() => inv.panel.SetActive(false));
        // The panel is hidden after its Resume child is created; deactivating the panel also makes
        // that child inactive in the hierarchy.
        inv.panel.SetActive(false);
        inv.loot = new[] { Engine.Prefab("Loot_gun"), Engine.Prefab("Loot_hat") };
        // The trigger box is 4 by 2 by 6 and centred at (10, 1, 0), so it spans x 8 to 12, y 0 to
        // 2 and z -3 to 3. That encloses the car's box with 1 unit to spare on x and z, and
        // pos_out at (8, 0, 0) lies on its edge.
        check_if_can_out exit = go("CarExit", null, new Vector3(10, 1, 0), typeof(BoxCollider), typeof(check_if_can_out)).GetComponent<check_if_can_out>();
        exit.GetComponent<BoxCollider>().isTrigger = true;
        exit.GetComponent<BoxCollider>().size = new Vector3(4, 2, 6);
        exit.incar = true;
        exit.obj = wired("GetOut", e.Control_car.transform, e.ChangeCam);
        // A click on GetOut runs both e.ChangeCam and exit.bouton.
        exit.obj.GetComponent<Button>().onClick.AddListener(exit.bouton);
        Use drive = wired("Drive", e.Control_car.transform, () => { }, typeof(Use)).GetComponent<Use>();
        drive.send_Obj = e.car;
        drive.Move_Here = go("Road", null, new Vector3(30, 0.75f, 0)).transform;
        Use coin = go("Coin", null, new Vector3(0, 0.5f, 4), typeof(BoxCollider), typeof(Use)).GetComponent<Use>();
        coin.onhit_by_player = true;
        coin.ready_to_active = true;
        coin.addscore = new Vector2(10, 20);
        coin.money_boost = true;
        coin.combo = true;
        coin.hide_me = true;
        Use chest = go("Chest", null, new Vector3(-4, 0.5f, 0), typeof(BoxCollider), typeof(Use)).GetComponent<Use>();
        chest.money_cost = 15000;
        chest.loot = 1;
        chest.info = "Chest opened";
        chest.reactive_after = 2;
        go("SavePoint", null, new Vector3(4, 0.5f, -4), typeof(BoxCollider), typeof(Use)).GetComponent<Use>().Save_Game = true;
        Use quit = go("Exit", null, new Vector3(-4, 0.5f, -4), typeof(BoxCollider), typeof(Use)).GetComponent<Use>();
        // scene is set to menu, the same string that the shop's Back button passes as info.
        quit.send_Obj = e.gameObject;
        quit.send = "invo_quit";
        quit.scene = "menu";
        text("Score", null, Txt_Help_gui.Do.score, "", true);
        text("Distance", null, Txt_Help_gui.Do.score_distance);
        text("Life", null, Txt_Help_gui.Do.life);
        text("Info", null, Txt_Help_gui.Do.info);
        text("Combo", null, Txt_Help_gui.Do.combo, "x");
        text("Time", null, Txt_Help_gui.Do.time);
        text("Money", null, Txt_Help_gui.Do.Money, "$", true);
        text("Ilvl", null, Txt_Help_gui.Do.ilvl, "lvl ");
        ui("LifeBar", null, typeof(Slider), typeof(Slider_Help)).GetComponent<Slider_Help>().doo = Slider_Help.Do.slider_life;
        ui("PlayerLife", null, typeof(Slider), typeof(Slider_Help)).GetComponent<Slider_Help>().doo = Slider_Help.Do.player_life;
    }

    public static void evo()
    {
        // The star, life and def texts are linked to the WorldPositionUI. The bar slider and the
        // three-heart group are children of the prefab but are not assigned to any of its fields
        // here.
        GameObject unit_ui = Engine.Prefab("Unit_UI", typeof(RectTransform), typeof(WorldPositionUI));
        WorldPositionUI w = unit_ui.GetComponent<WorldPositionUI>();
        w.txt_star = ui("star", unit_ui.transform, typeof(Text)).GetComponent<Text>();
        w.txt_life = ui("life", unit_ui.transform, typeof(Text)).GetComponent<Text>();
        w.txt_def = ui("def", unit_ui.transform, typeof(Text)).GetComponent<Text>();
        ui("bar", unit_ui.transform, typeof(Slider));
        GroupUi hearts = ui("hearts", unit_ui.transform, typeof(GroupUi)).GetComponent<GroupUi>();
        hearts.icons = icons(hearts.transform, "heart", 3);
        go("Main Camera", null, new Vector3(0, 2, -10), typeof(Camera)).tag = "MainCamera";
        evo ev = go("evo", null, Vector3.zero, typeof(evo)).GetComponent<evo>();
        ev.Canvas_unit = unit_ui;
        ev.Canvas_info = ui("Canvas");
        ev.fire = 500;
        ev.gem = 10;
        ev.cost_buy = new int[1];
        ev.cost_lvl = new int[1];
        ev.coffre = Engine.Prefab("Chest");
        ev.boss = Engine.Prefab("Boss", typeof(Boss));
        // The Boss prefab, the Dino unit prefab and the Boss placed in the scene at (0, 0, 5) all
        // get a fix_scale of (1, 1, 1).
        ev.boss.GetComponent<Boss>().fix_scale = Vector3.one;
        ev.units = new[] { Engine.Prefab("Dino", typeof(Boss)) };
        ev.units[0].GetComponent<Boss>().fix_scale = Vector3.one;
        go("Boss", null, new Vector3(0, 0, 5), typeof(Boss)).GetComponent<Boss>().fix_scale = Vector3.one;
        Txtevo egg = ui("Egg", null, typeof(Text), typeof(Button), typeof(Txtevo)).GetComponent<Txtevo>();
        egg.oeuf = true;
        egg.txt_lvl = ui("EggLvl", egg.transform, typeof(Text)).GetComponent<Text>();
        Txtevo up = ui("LevelUp", null, typeof(Text), typeof(Button), typeof(Txtevo)).GetComponent<Txtevo>();
        up.lvl = true;
        up.type = 1;
        up.txt_lvl = ui("UpLvl", up.transform, typeof(Text)).GetComponent<Text>();
        // The damage text sits at (0, 3, 5), 3 units above the scene Boss, and its Txt points at
        // its own TextMesh.
        Txt dmg = go("Damage", null, new Vector3(0, 3, 5), typeof(TextMesh), typeof(Txt)).GetComponent<Txt>();
        dmg.txt = dmg.GetComponent<TextMesh>();
        dmg.Dmg = 42;
    }
}
