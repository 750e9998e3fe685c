// Unity's part: the game's scenes, built in code from the project's own classes and wired as the
// scripts expect, registered by build index.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// A UI button of the scenes: clicking it calls onClick.
public class Button : MonoBehaviour
{
    public Action onClick;
}

/// <summary>
/// Each builder runs inside Host.Load after the previous scene's objects are cleared. The x, y
/// passed to the helpers below are offsets from the parent, or world positions when there is none.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Only indices 0, 1, 2 and 4 get a builder, so any nextLevel or LoadScene index must be
        // one of these for Host.Load to find a scene.
        Host.Register(0, Title);
        Host.Register(1, Level);
        Host.Register(2, BossLevel);
        Host.Register(4, Death);
    }

    static void Title()
    {
        // Added to the camera's own object, beside the Camera whose backgroundColor Print shows.
        ColorCycle4BackGround cycle = Camera().gameObject.AddComponent<ColorCycle4BackGround>();
        cycle.color = new[] { new Color(0.1f, 0.1f, 0.3f), new Color(0.5f, 0.1f, 0.2f), new Color(0.1f, 0.4f, 0.2f) };
        cycle.ColorChangingSpeed = 5;
        // The menu trigger must exist before the buttons, since Begin and Quit bind its methods;
        // nextLevel 1 is the Level scene.
        LevelTrigger menu = Add<LevelTrigger>("Menu");
        menu.nextLevel = 1;
        Headline headline = Add<Headline>("Headline");
        headline.Banner = Label("Banner", -400, 800, "Top-down shooter").transform;
        headline.BeginButton = Button("Begin", 2400, 400, menu.BeginGame).transform;
        Button("Quit", 2400, 250, menu.QuitGame);
    }

    static void Level()
    {
        Camera camera = Camera();
        // The camera comes first and the player second, because Player, Crosshair, the guard, the
        // slimes and the spawner each take one of them.
        GameObject player = Player(camera);
        Crosshair(camera);
        ScoreSystem score = Score();
        // Score is built first because the Save and Load buttons made by SaveLoad bind its
        // SaveScore and LoadScore.
        Button("Menu", -8, 3, SaveLoad(score).MoveButton);

        Button("Continue", 4, -4.5f, DialogueBox().DisplayNextSentence);
        GameObject villager = Body("Villager", 1.6f, 0, 0.5f);
        villager.layer = LayerMask.NameToLayer("Npc");
        villager.AddComponent<DIalogueTrigger>().dialogue = new DIalogue { name = "Villager", sentences = new[] { "Hello there.", "Mind the slimes." } };

        Npc02 guard = Add<Npc02>("Guard", -4, 3);
        guard.EyeSight = 2;
        guard.Target = LayerMask.GetMask("Player");
        guard.theOne = player;
        guard.YellTime = 2;
        // The yell label is parented to the guard, so its (0, 0.8) is relative: with the guard at
        // (-4, 3) it sits at (-4, 3.8).
        guard.Words = Label("Yell", 0, 0.8f, "Halt!", guard.transform).gameObject;

        Slime("Slime", player, 6, -3);
        NpcSpawn spawner = Add<NpcSpawn>("Spawner");
        // The spawner's template is a full slime built at (0, 0) and then deactivated. It drops
        // out of Host.Objects and Print and gets no Start or Update, but its Awake and OnEnable
        // have already run inside AddComponent.
        spawner.Npc = Slime("Spawned Slime", player, 0, 0);
        spawner.Npc.SetActive(false);
        spawner.NpcCount = 3;
        spawner.SpawnTime = 5;
        spawner.XSpawnMin = 8;
        spawner.XSpawnMax = 12;
        spawner.YSpawnMin = -4;
        spawner.YSpawnMax = -1;

        Body("Medkit", -3, -2, 0.3f).AddComponent<Collectable01>();
        Battery(3, 3, true);
        Body("Wall", 9, 3, 0.5f);

        // The exit is a trigger body whose nextLevel 2 is the boss scene.
        LevelTrigger exit = Body("Exit", -8, 0, 0.5f, true).AddComponent<LevelTrigger>();
        exit.nextLevel = 2;
        Pause2quit pause = Add<Pause2quit>("Pause");
        pause.Tip = Label("Tip", 0, 1, "Paused: Escape goes on").gameObject;
        pause.button = Button("Quit", 0, 0, exit.QuitGame).gameObject;
    }

    static void BossLevel()
    {
        Camera camera = Camera();
        GameObject player = Player(camera);
        Crosshair(camera);
        Score();
        Boss(player, 6, 0);
    }

    static void Death()
    {
        LevelTrigger menu = Add<LevelTrigger>("Menu");
        menu.nextLevel = 1;
        DeathPage page = Add<DeathPage>("Death Page");
        page.DeathTeller = Label("Death Teller", 960, 700, "You died").transform;
        page.AgainButton = Button("Again", -200, 400, menu.BeginGame).transform;
        page.QuitButton = Button("Quit", -200, 250, menu.QuitGame).transform;
    }

    public static GameObject Player(Camera camera)
    {
        GameObject player = Body("Player", 0, 0, 0.5f);
        // The Player layer is the one that the guard's, the slimes' and the boss's masks are built
        // from by name.
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<AudioSource>();
        Animator animator = player.AddComponent<Animator>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.cvCam = camera;
        movement.AttackOneCoolDown = 0.5f;
        movement.shootClip = Clip("shoot");
        // The bullet template is a small root body at (0, 0), not a child of the player. Its
        // Rigidbody2D and Bullet are added after SetActive(false), so their Awake and OnEnable
        // wait until the template or a copy is activated.
        movement.Ammo = Body("Ammo", 0, 0, 0.1f);
        movement.Ammo.SetActive(false);
        movement.Ammo.tag = "Bullet";
        movement.Ammo.AddComponent<Rigidbody2D>();
        Bullet bullet = movement.Ammo.AddComponent<Bullet>();
        bullet.Damage = 10;
        bullet.ExplosiveEffect = Make("Explosion", 0, 0);
        bullet.ExplosiveEffect.SetActive(false);
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        health.MaxHealth = 100;
        health.InvincibleTime = 1;
        health.player_animator = animator;
        // Positions are world units: with the camera at the origin and 108 pixels a unit on
        // 1920x1080, the view spans about ±8.9 by ±5, so (-8, 4.5) is near the top-left corner.
        health.healthBar = Bar("Health Bar", -8, 4.5f);
        health.energybar = Bar("Energy Bar", -8, 4);
        health.ShieldEnergy = 1;
        health.Collectsound = Clip("heal");
        health.EnergyCollectsound = Clip("energy");
        return player;
    }

    public static GameObject Boss(GameObject player, float x, float y)
    {
        GameObject boss = Body("Boss", x, y, 1);
        boss.AddComponent<Rigidbody2D>();
        boss.AddComponent<SpriteRenderer>();
        boss.AddComponent<AudioSource>();
        Animator animator = boss.AddComponent<Animator>();
        BossHealth health = boss.AddComponent<BossHealth>();
        health.MaxHealth = 100;
        health.boss_animator = animator;
        health.healthbar = Bar("Boss Bar", 8, 4.5f);

        // BossPhaseTwo and Boss share this Animator and player, and Boss copies its Player mask
        // from BossPhaseTwo, so BossPhaseTwo must be set up first.
        BossPhaseTwo ranged = boss.AddComponent<BossPhaseTwo>();
        ranged.BossAoeRange = 4;
        ranged.Player = LayerMask.GetMask("Player");
        ranged.animator = animator;
        ranged.Attacked_Player = player;
        // The summon circle and point are children of the boss: with the boss at (6, 0) they sit
        // at (6, -1) and (6, 0) and follow it.
        ranged.SummonThing = Make("Summon Circle", 0, -1, boss.transform);
        ranged.SummonPoint = Make("Summon Point", 0, 0, boss.transform).transform;
        ranged.MonsterAlly = Slime("Ally", player, 0, 0);
        ranged.MonsterAlly.SetActive(false);
        // The AoE body starts at (0, -20) as a root object, far below the ±5 view.
        ranged.AoeDamage = Body("AoE", 0, -20, 1);
        ranged.AoeDamage.AddComponent<AoeDetect>();
        ranged.AoePosition = ranged.AoeDamage.transform;

        Boss melee = boss.AddComponent<Boss>();
        melee.BossAttackRange = 1;
        melee.Player = ranged.Player;
        melee.Attacked_Player = player;
        melee.animator = animator;
        melee.AttackPoint = Make("Attack Point", 0, 0, boss.transform).transform;
        melee.attackRate = 1.5f;
        melee.BossSpeed = 0.5f;
        melee.waypoints = new[] { Make("Waypoint 1", 3, 2).transform, Make("Waypoint 2", 9, -2).transform };
        melee.AttackSound = Clip("slam");
        return boss;
    }

    public static GameObject Slime(string name, GameObject player, float x, float y)
    {
        // Every slime, template or live, gets damage 10, sight radius 4 and chasing speed 1 toward
        // the given player.
        GameObject slime = Body(name, x, y, 0.4f);
        slime.AddComponent<Rigidbody2D>();
        slime.AddComponent<Npc01>().Damege = 10;
        NpcApproach approach = slime.AddComponent<NpcApproach>();
        approach.SightRadius = 4;
        approach.Player = LayerMask.GetMask("Player");
        approach.Target = player;
        approach.ChasingSpeed = 1;
        return slime;
    }

    public static SaveLoadButtonMove SaveLoad(ScoreSystem score)
    {
        SaveLoadButtonMove mover = Add<SaveLoadButtonMove>("Save Load Mover");
        // Both buttons start at x = -12, the value given as movebackX, beyond the view's left edge
        // of about -8.9.
        mover.saveButton = Button("Save", -12, 2, score.SaveScore).transform;
        mover.loadButton = Button("Load", -12, 1, score.LoadScore).transform;
        mover.moveX = -8;
        mover.movebackX = -12;
        mover.ButtonOutTime = 3;
        return mover;
    }

    public static DialogueManager DialogueBox()
    {
        DialogueManager dialogue = Add<DialogueManager>("Dialogue Box", 0, -4);
        dialogue.animator = dialogue.gameObject.AddComponent<Animator>();
        dialogue.nameText = Label("Speaker", -3, -3.5f, "");
        dialogue.dialogueText = Label("Sentence", 0, -4.5f, "");
        return dialogue;
    }

    public static GameObject Battery(float x, float y, bool goingRight)
    {
        GameObject battery = Body("Battery", x, y, 0.3f, true);
        battery.AddComponent<Rigidbody2D>();
        battery.AddComponent<Collectable02>().GoingRight = goingRight;
        return battery;
    }

    public static ScoreSystem Score()
    {
        ScoreSystem score = Add<ScoreSystem>("Score");
        score.ScoreText = Label("Kills", 6, 4.5f, "");
        score.CollectedText = Label("Pickups", 6, 4, "");
        return score;
    }

    public static Camera Camera()
    {
        Camera camera = Add<Camera>("Main Camera", 0, 0);
        // Add puts the camera at z 0, so it is moved to z -10; ScreenToWorldPoint adds this z to
        // the point it is given.
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    // The crosshair's camera is a private serialized field, which Unity fills from the scene.
    public static AimFollowMouse Crosshair(Camera camera)
    {
        AimFollowMouse aim = Add<AimFollowMouse>("Crosshair");
        // cvCam is private, so it is set by reflection; if AimFollowMouse has no instance field of
        // that name, GetField gives null and SetValue throws.
        typeof(AimFollowMouse).GetField("cvCam", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(aim, camera);
        return aim;
    }

    public static HealthBar Bar(string name, float x, float y)
    {
        HealthBar bar = Add<HealthBar>(name, x, y);
        // The Slider is added after HealthBar, so the bar's slider field is still null during any
        // Awake or OnEnable of HealthBar.
        bar.slider = bar.gameObject.AddComponent<Slider>();
        return bar;
    }

    public static GameObject Body(string name, float x, float y, float radius, bool trigger = false)
    {
        Collider2D collider = Add<Collider2D>(name, x, y);
        collider.radius = radius;
        collider.isTrigger = trigger;
        return collider.gameObject;
    }

    public static Button Button(string name, float x, float y, Action onClick)
    {
        Button button = Add<Button>(name, x, y);
        button.onClick = onClick;
        return button;
    }

    public static Text Label(string name, float x, float y, string text, Transform parent = null)
    {
        // Uses Make and then AddComponent rather than Add, because only Make takes a parent.
        Text label = Make(name, x, y, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// AddComponent runs the new component's Awake and OnEnable at once on an active object, so
    /// fields set after Add are still unset then; a Start method sees them on the first Host.Frame.
    /// </summary>
    public static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new() => Make(name, x, y).AddComponent<T>();

    public static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject made = new GameObject(name);
        // The parent is set before localPosition, so x and y become offsets from the parent.
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y);
        return made;
    }
}
