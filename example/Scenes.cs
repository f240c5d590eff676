/*
 * Builds every object of a scene in code when the engine loads it: Build picks a builder by scene
 * name, and each builder composes small helpers that make positioned objects, blank clips,
 * particle settings, labels and bars, then links components by setting their fields. Menu, Game,
 * Tutorial and Results each build a player and the shared camera, event, particle and sound
 * objects. Game and Tutorial also add bars, enemies, a wave mode, rewards and a pause menu. All of
 * this runs inside Engine.Build, so no component wakes until every field is set, which lets
 * objects be linked in either order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects when it loads, wired as the inspector would; there is no art, so
/// sprites are blank and clips are silent.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Any other name, such as the "None" given to fades or the "Quit" given to a portal, builds
    /// nothing, so loading it leaves only the objects kept across loads.
    /// </summary>
    public static void Build(string scene)
    {
        if (scene == "Menu")
            Menu();
        else if (scene == "Game" || scene == "Tutorial")
            Play(scene == "Tutorial");
        else if (scene == "Results")
            Results();
    }

    /// <summary>
    /// The parent is set first and then the world position, so x and y are world coordinates even
    /// for a child: the Weapon made at (1, 0) under the player sits at world (1, 0).
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent)
            go.transform.SetParent(parent.transform);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static AudioClip Clip(string name)
    {
        // Each call makes a fresh silent clip of 0.3 seconds, so an AudioSource here reports
        // isPlaying for 0.3 seconds of real time after Play.
        return new AudioClip(name, 0.3f);
    }

    static ParticleBurstSettings Burst(Color color, short count)
    {
        // Only color and count vary by caller; every burst shares speed 5, lifetime 0.5 and scale
        // 0.3.
        return new ParticleBurstSettings { color = color, speed = 5, lifetime = 0.5f, count = count, scale = 0.3f };
    }

    static TextMesh Label(string name, string text, float x, float y, GameObject parent = null)
    {
        TextMesh mesh = Make(name, x, y, parent).AddComponent<TextMesh>();
        mesh.text = text;
        mesh.fontSize = 40;
        return mesh;
    }

    static Text UiText(string name, string text)
    {
        // All UI texts sit at the origin and differ only by name and text, which is how
        // Program.Status lists them.
        Text ui = Make(name, 0, 0).AddComponent<Text>();
        ui.text = text;
        ui.fontSize = 24;
        return ui;
    }

    static FogOut Fade(string scene)
    {
        GameObject fade = Make("Fade", 0, 0);
        fade.AddComponent<Image>().color = new Color(0, 0, 0, 0);
        FogOut fog = fade.AddComponent<FogOut>();
        fog.alphaMax = 1;
        fog.inSpeed = 1;
        fog.Scene = scene;
        // The object starts inactive with a fully transparent image, so Engine.Build does not wake
        // FogOut, and Program.Status and Click pass over it until something activates it.
        fade.SetActive(false);
        return fog;
    }

    // The camera, event, particle and sound objects every playable scene has.
    static void Common(GameObject player)
    {
        GameObject cam = Make("Main Camera", 0, 0);
        cam.transform.position = new Vector3(0, 0, -10);
        Camera camera = cam.AddComponent<Camera>();
        // At size 20 the Camera class here gives 40 / 720 ≈ 0.056 world units per pixel, so the
        // 1280×720 screen shows y from -20 to 20 and x from about -35.6 to 35.6 around the camera.
        camera.orthographicSize = 20;
        Camera_ScaleToMouse scale = cam.AddComponent<Camera_ScaleToMouse>();
        scale.player = player;
        scale.myCamera = camera;
        scale.ratio = 0.01f;
        scale.sizeMax = 25;
        cam.AddComponent<Camera_Rainbow>();
        cam.AddComponent<ScreenShake>();

        Make("Events", 0, 0).AddComponent<EventManagerUpdate>();

        // The object is marked a prefab before its components go on, so the burst template stays
        // out of the scene and ParticleCreator gets it for copying.
        GameObject burst = Engine.Prefab(new GameObject("Burst"));
        burst.AddComponent<ParticleSystem>();
        burst.AddComponent<DieAfterUse>();
        Make("Particles", 0, 0).AddComponent<ParticleCreator>().particleBurst = burst;

        GameObject ui = Make("UISound", 0, 0);
        ui.AddComponent<AudioSource>();
        ui.AddComponent<MakeMeUI_SoundSource>();

        GameObject music = Make("Music", 0, 0);
        music.AddComponent<AudioSource>();
        music.AddComponent<Hush_Paused>();
        music.AddComponent<Stay_Alive>().deathScene = "Results";
    }

    // An action on a child of the player, with the sound source it plays on.
    static T Holder<T>(GameObject player, string name, float cost, float charge) where T : Action, new()
    {
        // Each action sits on its own child at world (0, 0) with its own AudioSource, rather than
        // sharing the player's.
        GameObject holder = Make(name, 0, 0, player);
        holder.AddComponent<AudioSource>();
        T action = holder.AddComponent<T>();
        action.action_cost = cost;
        action.action_charge = charge;
        return action;
    }

    static Child_Action Melee(GameObject player, string name, GameObject hitBox, int hitboxes, float speed, float cost, float charge)
    {
        Child_Action melee = Holder<Child_Action>(player, name, cost, charge);
        melee.a_attack = Clip("attack");
        melee.HitBoxPrefab = hitBox;
        melee.my_Object = player;
        melee.Hitboxes = hitboxes;
        melee.Launch_Speed = speed;
        melee.Launch_Time = 0.6f;
        melee.action_frame_active = 0.1f;
        return melee;
    }

    static Action_Dash Dash(GameObject player, string name, float force, float cost, float charge)
    {
        Action_Dash dash = Holder<Action_Dash>(player, name, cost, charge);
        dash.a_dash = Clip("dash");
        dash.my_Object = player;
        dash.dashForce = force;
        return dash;
    }

    static Perform_Action Button(GameObject player, string input, Fractal_Scaler scaler, Bar_Modifier mana, Action still, Action charged)
    {
        // This uses AddComponent, so each call puts one more Perform_Action on the player. Player
        // calls it twice, once for Fire1 and once for Fire2, and each gets its own pair of actions
        // plus the shared mana bar.
        Perform_Action perform = player.AddComponent<Perform_Action>();
        perform.action_input = input;
        perform.scaler = scaler;
        perform.mana_bar = mana;
        perform.still_action = still;
        perform.charge_action = charged;
        perform.a_charge = Clip("charge");
        perform.a_noAct = Clip("noAct");
        perform.particleCharge = Burst(Color.red, 10);
        return perform;
    }

    static Bar_Modifier Bar(string name, float refill, Color color)
    {
        GameObject bar = Make(name, 0, 0);
        bar.AddComponent<Image>().color = color;
        bar.AddComponent<AudioSource>();
        Bar_Modifier modifier = bar.AddComponent<Bar_Modifier>();
        modifier.value_norm = 100;
        modifier.refill_value = refill;
        modifier.refill_buffer = 1;
        modifier.empty_refill_multiplier = 0.5f;
        modifier.empty_buffer_multiplier = 2;
        modifier.a_recharge = Clip("recharge");
        modifier.refill_color = new Color(0.5f, 0.5f, 0.5f);
        modifier.nearfull_color = color;
        modifier.topQ_color = new Color(1, 1, 0);
        modifier.midQ_color = new Color(1, 0.5f, 0);
        modifier.lowQ_color = Color.red;
        modifier.text_counter = UiText(name + "Text", "100");
        return modifier;
    }

    /// <summary>
    /// The player: movement, the two buttons with their still and charged actions, and health.
    /// </summary>
    static GameObject Player(Bar_Modifier health, Bar_Modifier mana, GameObject gameOver, bool chargeLocked, out GameObject meleeCharge, out GameObject dashCharge)
    {
        GameObject cursor = Make("Cursor", 0, 0);
        cursor.AddComponent<Follow_Mouse>();

        // Both melee actions share this one HitBox template: the charged one uses 3 hitboxes at
        // launch speed 40, the plain one 1 at 25.
        GameObject hitBox = Engine.Prefab(new GameObject("HitBox"));
        hitBox.AddComponent<HitBox_Code>();
        Collider2D reach = hitBox.AddComponent<Collider2D>();
        reach.radius = 1.2f;
        reach.isTrigger = true;

        GameObject player = Make("Player", 0, 0);
        // Program.Status finds the player by this tag.
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>().drag = 5;
        player.AddComponent<Collider2D>().radius = 1;
        player.AddComponent<AudioSource>();
        player.AddComponent<Fractal_States>();
        player.AddComponent<Fractal_Movement>().target = cursor;
        Make("Body", 0, 0, player).AddComponent<SpriteRenderer>();
        GameObject weapon = Make("Weapon", 1, 0, player);
        weapon.AddComponent<SpriteRenderer>();
        Fractal_Scaler scaler = player.AddComponent<Fractal_Scaler>();
        scaler.toScale = weapon;

        // The charged actions are built first because each Button needs both of its actions.
        // Charged melee and dash cost 30 with charge 1, and the dash has force 3000; the plain
        // ones cost 10 with charge 0, and the plain dash has force 1500.
        Child_Action melee = Melee(player, "MeleeCharge", hitBox, 3, 40, 30, 1);
        Action_Dash dash = Dash(player, "DashCharge", 3000, 30, 1);
        meleeCharge = melee.gameObject;
        dashCharge = dash.gameObject;
        // With chargeLocked, as in the tutorial, both charged holders start inactive. Their
        // objects leave through the out parameters so that Tutorial can hand them to WaveTutorial.
        meleeCharge.SetActive(!chargeLocked);
        dashCharge.SetActive(!chargeLocked);
        Button(player, "Fire1", scaler, mana, Melee(player, "Melee", hitBox, 1, 25, 10, 0), melee);
        Button(player, "Fire2", scaler, mana, Dash(player, "Dash", 1500, 10, 0), dash);

        Player_Controller controller = player.AddComponent<Player_Controller>();
        controller.a_hurt = Clip("hurt");
        // Menu and Results pass null for health, mana and gameOver, so in those scenes these
        // fields stay null.
        controller.hpBar = health;
        controller.gameOver = gameOver;
        controller.invulnerabilityTime = 1;
        controller.particleHurt = Burst(Color.red, 20);
        controller.particleDead = Burst(Color.black, 60);
        return player;
    }

    /// <summary>
    /// The shape prefab the spawners copy: body, launch, behaviour and a child that shows it.
    /// </summary>
    static GameObject Shape()
    {
        GameObject shape = Engine.Prefab(new GameObject("Shape"));
        shape.AddComponent<Rigidbody2D>();
        shape.AddComponent<Collider2D>().radius = 0.6f;
        shape.AddComponent<AudioSource>();
        GameObject look = Make("Look", 0, 0, shape);
        look.AddComponent<SpriteRenderer>().color = new Color(0.2f, 0.6f, 1);
        look.AddComponent<TextMesh>();

        Launchable launch = shape.AddComponent<Launchable>();
        launch.a_light = Clip("light");
        launch.a_heavy = Clip("heavy");
        // Launchable is given the Look child's renderer, since the shape root itself has no
        // SpriteRenderer.
        launch.toSaturate = look.GetComponent<SpriteRenderer>();
        launch.saturation = 1.5f;
        launch.partLaunch = Burst(new Color(1, 1, 1), 3);
        launch.partLaunchBuffer = 0.1f;

        Enemy_Behavior behavior = shape.AddComponent<Enemy_Behavior>();
        behavior.a_combineGood = Clip("good");
        behavior.a_combineBad = Clip("bad");
        behavior.a_bounce = Clip("bounce");
        behavior.negativeColor = new Color(1, 0.3f, 0.3f);
        behavior.zeroColor = new Color(0.5f, 0.5f, 0.5f);
        behavior.partClear = Burst(new Color(1, 1, 1), 30);
        behavior.partCombine = Burst(new Color(1, 1, 1), 10);
        return shape;
    }

    static Enemy_Controller Controller(WaveParent waves, GameObject shape, bool withSpawners)
    {
        GameObject holder = Make("EnemyController", 0, 0);
        holder.AddComponent<AudioSource>();
        Enemy_Controller controller = holder.AddComponent<Enemy_Controller>();
        controller.a_clearGood = Clip("clearGood");
        controller.a_clearBad = Clip("clearBad");
        controller.wController = waves;
        controller.enemySpeed = 3;
        controller.enemySpeedMultiplier = 0.2f;
        controller.enemyValMin = 1;
        controller.enemyValMax = 5;
        // Without spawners the controller returns here, so spinner, counterText and subText are
        // never set; Menu builds it this way and hands it to its ScoreSpawners.
        if (!withSpawners)
            return controller;
        controller.spinner = Make("Spinner", 0, 16).AddComponent<Rotate>();
        controller.spinner.speed = 30;
        controller.counterText = Label("Counter", "", 0, 16);
        controller.subText = Label("CounterText", "TO CLEAR", 0, 14);
        for (int i = 0; i < 2; i++)
        {
            // This makes two spawner areas as children of the controller object: i = 0 at (-12, 8)
            // and i = 1 at (12, -8). Each is scaled to 8×8, has a trigger collider and uses the
            // same shape template.
            GameObject area = Make("Spawner", i == 0 ? -12 : 12, i == 0 ? 8 : -8, holder);
            area.transform.localScale = new Vector3(8, 8, 1);
            area.AddComponent<SpriteRenderer>();
            area.AddComponent<Collider2D>().isTrigger = true;
            area.AddComponent<Enemy_Spawner>().EnemyPrefab = shape;
        }
        return controller;
    }

    static void Menu()
    {
        GameObject player = Player(null, null, null, false, out GameObject meleeCharge, out GameObject dashCharge);
        Common(player);
        Make("RecordClear", 0, 0).AddComponent<RecordDataClear>();
        Make("DeletePrefs", 0, 0).AddComponent<DeletePrefsInEditor>();
        for (int i = 0; i < 4; i++)
        {
            // Places four bumpers at the corners: i = 0 at (-18, -12), 1 at (-18, 12), 2 at (18,
            // -12) and 3 at (18, 12).
            GameObject post = Make("Bumper", i < 2 ? -18 : 18, i % 2 == 0 ? -12 : 12);
            post.AddComponent<Collider2D>().radius = 1;
            post.AddComponent<AudioSource>();
            post.AddComponent<Bump_Collide>().a_bounce = Clip("bump");
        }

        GameObject shape = Shape();
        Enemy_Controller controller = Controller(null, shape, false);
        controller.toLogClears = false;
        string[] scores = { "FurthestWave", "TotalClears", "SurvivedOverloads" };
        for (int i = 0; i < scores.Length; i++)
        {
            // Each score spawner is named and keyed by its score at x = -8, 0 and 8; only
            // FurthestWave gets a default of 5, the others 0.
            ScoreSpawner score = Make(scores[i], -8 + 8 * i, 10).AddComponent<ScoreSpawner>();
            score.ScoreType = scores[i];
            score.DefaultScore = i == 0 ? 5 : 0;
            score.EnemyPrefab = shape;
            score.controller = controller;
        }

        ChangeTextIfData tutorialText = Label("TutorialText", "Tutorial", 0, -6).gameObject.AddComponent<ChangeTextIfData>();
        tutorialText.newText = "Tutorial: start here!";
        tutorialText.newFontSize = 48;
        tutorialText.newColor = new Color(1, 1, 0);
        tutorialText.data = "tutorialCleared";

        // One fade is shared by the three portals at x = -10, 0 and 10, y = -10; the fade's own
        // scene is "None", which Build treats as no scene.
        FogOut fade = Fade("None");
        string[] portals = { "Game", "Tutorial", "Quit" };
        for (int i = 0; i < portals.Length; i++)
            Portal(portals[i], -10 + 10 * i, -10, fade);
        Walls();
    }

    // Touching it hands the scene to the fade.
    static void Portal(string scene, float x, float y, FogOut fade)
    {
        GameObject portal = Make(scene + "Portal", x, y);
        portal.AddComponent<Collider2D>().radius = 1.5f;
        Scene_onCollide onCollide = portal.AddComponent<Scene_onCollide>();
        onCollide.Scene = scene;
        onCollide.fogOut = fade;
    }

    // The sides of the play area, about the camera's view: circles so large that their edges are
    // flat across it, solid and with no body, so what meets them bounces off.
    static void Walls()
    {
        for (int i = 0; i < 4; i++)
        {
            float side = i % 2 == 0 ? -1 : 1;
            // The inner edges lie at 1030 - 1000 = 30 and 1020 - 1000 = 20, so the walls close off
            // x from -30 to 30 and y from -20 to 20. Here i = 0 and 1 are left and right, and 2
            // and 3 are bottom and top; the height matches the ±20 the camera shows at size 20.
            GameObject wall = Make("Wall", i < 2 ? side * 1030 : 0, i < 2 ? 0 : side * 1020);
            wall.AddComponent<Collider2D>().radius = 1000;
        }
    }

    static void Play(bool tutorial)
    {
        // The game-over fade also stops pausing once it shows.
        FogOut gameOver = Fade("Results");
        gameOver.gameObject.AddComponent<StopPauseOnActive>();
        // Health is given a refill of 0 and mana a refill of 25; every other bar setting is shared
        // through Bar.
        Bar_Modifier health = Bar("HealthBar", 0, new Color(0, 1, 0));
        Bar_Modifier mana = Bar("ManaBar", 25, new Color(0, 0.5f, 1));
        // gameOver.gameObject is the inactive Results fade handed to Player_Controller, and
        // tutorial doubles as chargeLocked.
        GameObject player = Player(health, mana, gameOver.gameObject, tutorial, out GameObject meleeCharge, out GameObject dashCharge);
        Common(player);

        // The controller starts before the wave mode that sets it up.
        Enemy_Controller controller = Controller(null, Shape(), true);
        GameObject waves = Make(tutorial ? "WaveTutorial" : "WaveGame", 0, 0);
        waves.AddComponent<AudioSource>();
        WaveParent parent = tutorial ? Tutorial(waves, meleeCharge, dashCharge) : (WaveParent)Game(waves);
        // Both links are set while Engine.Build is still running, so Awake on the controller and
        // on the wave mode already sees them.
        controller.wController = parent;
        parent.eController = controller;
        if (tutorial)
            controller.enemyCap = 1;

        RewardText reward = Make("Reward", 0, 6).AddComponent<RewardText>();
        reward.gameObject.AddComponent<AudioSource>();
        reward.textFront = UiText("RewardFront", "");
        reward.textBack = UiText("RewardBack", "");
        reward.fadeTime = 0.2f;
        reward.textTime = 1.5f;
        // Four rewards, each keyed by an event name, with priorities from 1 for COMBINED to 4 for
        // NEW RECORD; each gets its own clip object, though all share one clip name.
        reward.rewardList = new List<EventReward>
        {
            new EventReward { myEvent = "enemyCombined", text = "COMBINED", priority = 1, audio = Clip("reward"), color = new Color(0, 1, 1) },
            new EventReward { myEvent = "enemyCleared", text = "CLEARED", priority = 2, audio = Clip("reward"), color = new Color(0, 1, 0) },
            new EventReward { myEvent = "enemyReverseCleared", text = "REVERSE CLEAR", priority = 3, audio = Clip("reward"), color = new Color(1, 0, 1) },
            new EventReward { myEvent = "newRecord", text = "NEW RECORD", priority = 4, audio = Clip("reward"), color = new Color(1, 1, 0) },
        };

        CheatCodes cheats = Make("Cheats", 0, 0).AddComponent<CheatCodes>();
        cheats.hpBar = health;
        cheats.eController = controller;

        GameObject pause = Make("Pause", 0, 0);
        // Pause holds PauseMenu, which has Resume and Leave, and Confirm, which has Yes and No;
        // Leave is given the Confirm object, and Confirm is given the menu and the Menu scene.
        GameObject menu = Make("PauseMenu", 0, 0, pause);
        Make("Resume", 0, 0, menu).AddComponent<PushPause>().a_push = Clip("push");
        GameObject confirm = Make("Confirm", 0, 0, pause);
        ConfirmationMenu confirmation = confirm.AddComponent<ConfirmationMenu>();
        confirmation.Menu = menu;
        confirmation.Scene = "Menu";
        PushScene leave = Make("Leave", 0, 0, menu).AddComponent<PushScene>();
        leave.ConfirmationMenu = confirm;
        leave.a_push = Clip("push");
        for (int i = 0; i < 2; i++)
        {
            ConfirmationButton button = Make(i == 0 ? "Yes" : "No", 0, 0, confirm).AddComponent<ConfirmationButton>();
            // i = 0 makes Yes with Confirm true, and i = 1 makes No with Confirm false.
            button.Confirm = i == 0;
            button.a_push = Clip("push");
        }
        pause.AddComponent<Pause>().PauseMenu = menu;
        // Both menus start inactive while Pause stays active, so Program.Click, which searches
        // only active objects, cannot reach Resume, Leave, Yes or No until one of them is shown.
        menu.SetActive(false);
        confirm.SetActive(false);
        Walls();
    }

    static WaveGame Game(GameObject holder)
    {
        WaveGame game = holder.AddComponent<WaveGame>();
        game.newRecord = Label("NewRecord", "NEW RECORD!", 0, 10).gameObject;
        game.newRecord.AddComponent<VanishOverTime>();
        game.newRecord.SetActive(false);
        game.highscoreText = Label("BestLabel", "BEST", 10, 18).gameObject;
        game.currentText = Label("WaveLabel", "WAVE", -10, 18).gameObject;
        game.centralWall = Make("CentralWall", 0, 0).AddComponent<Rotate>();
        game.centralWall.speed = 20;
        game.centralWall.gameObject.AddComponent<Collider2D>();
        game.textFurthest = Label("Best", "", 10, 16);
        game.textCurrent = Label("Current", "", -10, 16);
        // WaveNumber is parented to WaveBanner at the same world point (0, 2), and WaveText sits
        // below it at (0, 0).
        game.waveNumber = Label("WaveNumber", "", 0, 2, Make("WaveBanner", 0, 2));
        game.waveText = Label("WaveText", "", 0, 0);
        game.waveMessage = "NEXT WAVE";
        game.numColor = new Color(1, 1, 0);
        game.textColor = new Color(1, 1, 0);
        game.breakTime_seconds = 1.5f;
        game.particleNewWave = Burst(new Color(1, 1, 0), 40);
        game.newRecordParticle = new Color(1, 0, 1);
        // Across the three waves, clears needed rise 1, 2, 3, cap 4, 6, 8, damage 10, 10, 15 and
        // speed 2, 3, 4. At the same time spawnRate_seconds falls from 3 to 2, and the shape
        // groups widen from Squ to All.
        game.waveList = new List<Wave>
        {
            new Wave { enemiesToKill = 1, shapeTypes = Enemy_Controller.ShapeGroups.Squ, spawnRate_seconds = 3, enemyCap = 4, enemyDamage = 10, enemySpeed = 2, enemyValMin = 2, enemyValMax = 5 },
            new Wave { enemiesToKill = 2, shapeTypes = Enemy_Controller.ShapeGroups.SquTri, spawnRate_seconds = 2.5f, enemyCap = 6, enemyDamage = 10, enemySpeed = 3, enemyValMin = 1, enemyValMax = 6 },
            new Wave { enemiesToKill = 3, shapeTypes = Enemy_Controller.ShapeGroups.All, spawnRate_seconds = 2, enemyCap = 8, enemyDamage = 15, enemySpeed = 4, enemyValMin = 1, enemyValMax = 7 },
        };
        return game;
    }

    static WaveTutorial Tutorial(GameObject holder, GameObject meleeCharge, GameObject dashCharge)
    {
        WaveTutorial tutorial = holder.AddComponent<WaveTutorial>();
        tutorial.a_clear = Clip("step");
        tutorial.meleeCharge = meleeCharge;
        tutorial.dashCharge = dashCharge;
        tutorial.StarL = Make("StarL", -14, 14).AddComponent<Rotate>();
        tutorial.StarR = Make("StarR", 14, 14).AddComponent<Rotate>();
        tutorial.StarL.speed = 20;
        tutorial.StarR.speed = -20;
        tutorial.textBox = UiText("TutorialText", "");
        tutorial.textBack = Make("TutorialBack", 0, 0).AddComponent<Image>();
        // There are ten steps, each a line of text paired with an event name; steps 5, 8 and 9 all
        // use enemyCleared, and the last has an empty trigger.
        tutorial.scene1 = Step("Move with the axes and swing with Fire1.", "playerMelee");
        tutorial.scene2 = Step("Hold Fire1 to charge a wider swing.", "playerChargeMelee");
        tutorial.scene3 = Step("Swing at a shape to launch it.", "enemyLaunched");
        tutorial.scene4 = Step("Launch a shape into one of its kind to add them.", "enemyCombined");
        tutorial.scene5 = Step("Make a shape reach 10 to clear it.", "enemyCleared");
        tutorial.scene6 = Step("Dash toward the cursor with Fire2.", "playerDashed");
        tutorial.scene7 = Step("Hold Fire2 to charge a longer dash.", "playerChargeDashed");
        tutorial.scene8 = Step("Clear another shape.", "enemyCleared");
        tutorial.scene9 = Step("Above 10 a shape overflows: bring it back down.", "enemyCleared");
        tutorial.scene10 = Step("Tutorial cleared!", "");
        return tutorial;
    }

    static TutorialScene Step(string text, string trigger)
    {
        return new TutorialScene { text = text, trigger = trigger };
    }

    static void Results()
    {
        RecordDataSetter setter = Make("Records", 0, 0).AddComponent<RecordDataSetter>();
        setter.T_waveCur = UiText("WaveReached", "");
        setter.T_waveTop = UiText("FurthestWave", "");
        setter.T_tens = UiText("Tens", "");
        setter.T_overload = UiText("Overloads", "");
        // RecordDataSetter is given four empty UI texts and a NEW RECORD! label.
        setter.highscore = Label("Highscore", "NEW RECORD!", 0, 8).gameObject;

        GameObject player = Player(null, null, null, false, out GameObject meleeCharge, out GameObject dashCharge);
        Common(player);
        // The scene gets its own fade with scene "None" and a single portal at (0, -10) back to
        // Menu.
        Portal("Menu", 0, -10, Fade("None"));
    }
}
