/*
 * Builds each of the three scenes when Host.LoadLevel calls the builder that Register stored under
 * the scene's name, making plain GameObjects, adding the game's scripts and filling their public
 * fields. The helpers stack on each other: Make places and parents an object, Solid adds a tagged
 * collider, Button turns a screen point into a collider in front of a screen camera, and Bearing
 * turns an angle into a world point around the guns. MainScene builds prefabs first (projectiles,
 * timer, soldier), then the HUD, guns, spawn points, per-level objectives and overlay layers, and
 * last the GameControllerScript that receives references to most of them. Host.Frame runs Start
 * only on a later frame, so every field set here after AddComponent is in place before any script
 * starts.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scenes the scripts load by name, built as plain objects (blank art) with the game's scripts
/// on them. Buttons sit in front of a screen camera far from the world, so a screen point (x, y) of
/// an 800 x 480 screen is the world point (10000 + x, y). The guns stand at the origin and fire
/// along -z; a bearing of a degrees from there is reached by turning the guns a degrees.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Screen buttons and cameras sit this far along x, far beyond every world point built here (at
    /// most 400 from the origin); Example.Show uses the same value to tell buttons from world
    /// objects.
    /// </summary>
    public const float ScreenX = 10000;

    /// <summary>
    /// The keys are the names scripts pass to Application.LoadLevel; Host.LoadLevel indexes this
    /// dictionary directly, so a name missing here throws KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        Host.Scenes["MainMenuScene"] = MainMenu;
        Host.Scenes["SelectLevel"] = SelectLevel;
        Host.Scenes["main_scene"] = MainScene;
    }

    static GameObject Make(string name, Vector3 position, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.position = position;
        if (parent != null) o.transform.parent = parent.transform;
        return o;
    }

    /// <summary>
    /// The tag is the string the scripts compare on a hit, such as "Tank" in
    /// PlayerProjectileHandler or "Level3" in SelectLevelScript.
    /// </summary>
    static GameObject Solid(string name, string tag, Vector3 position, Vector3 size, GameObject parent = null)
    {
        GameObject o = Make(name, position, parent);
        o.tag = tag;
        o.AddComponent<Collider>().size = size;
        return o;
    }

    /// <summary>A 100 x 60 button under screen point (x, y); a dialog's buttons stand nearer the camera.</summary>
    static GameObject Button(string name, string tag, float x, float y, GameObject parent = null, float depth = 10)
    {
        // Example: Button("Rate", ..., 400, 140) gives a collider at (10400, 140, 10); depth is z,
        // so the default 10 puts a button farther from the screen camera at z 0 than a dialog's 5.
        return Solid(name, tag, new Vector3(ScreenX + x, y, depth), new Vector3(100, 60, 1), parent);
    }

    static Camera ScreenCamera(string name)
    {
        // Each scene makes its own screen camera at (ScreenX, 0, 0), the world point that screen
        // (0, 0) maps to, and the scripts given it cast their rays through it.
        return Make(name, new Vector3(ScreenX, 0, 0)).AddComponent<Camera>();
    }

    static TextMesh Text(string name, string text, GameObject parent = null)
    {
        TextMesh mesh = Make(name, Vector3.zero, parent).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    static T Named<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    /// <summary>The point at this bearing and distance from the guns, at their height.</summary>
    static Vector3 Bearing(float degrees, float distance)
    {
        // Example: Bearing(90, 400) gives about (-400, 0, 0), and Bearing(0, d) gives (0, 0, -d),
        // straight down the guns' line of fire; Example.Show inverts this with atan2(-x, -z).
        double a = degrees * Math.PI / 180;
        return new Vector3((float)(-Math.Sin(a) * distance), 0, (float)(-Math.Cos(a) * distance));
    }

    static void MainMenu()
    {
        MainMenuScript menu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
        menu.camera1 = ScreenCamera("MainMenuCamera");
        menu.PlayButton = Button("Play", "PlayButton", 400, 240);
        menu.RateButton = Button("Rate", "RateButton", 400, 140);
        // MoreGames is assigned to no field; only its tag names it when a ray hits it.
        Button("MoreGames", "MoreGames", 400, 40);
        // The dialog is a text object whose Yes and No buttons are its children at depth 5; it
        // starts inactive and MainMenuScript receives it as ExitBackGround.
        menu.ExitBackGround = Text("ExitBackGround", "Exit?").gameObject;
        Button("Yes", "Yes", 300, 240, menu.ExitBackGround, 5);
        Button("No", "No", 500, 240, menu.ExitBackGround, 5);
        menu.ExitBackGround.SetActive(false);
    }

    static void SelectLevel()
    {
        new GameObject("SelectLevel").AddComponent<SelectLevelScript>().camera1 = ScreenCamera("SelectLevelCamera");
        // Two rows of five, 160 apart: n = 7 gives (7 - 1) % 5 * 160 + 80 = 240 and, being over 5,
        // y 160, while levels 1 to 5 sit in the upper row at y 320. Name and tag are both "Level"
        // + n, the tag SelectLevelScript compares.
        for (int n = 1; n <= 10; n++) Button("Level" + n, "Level" + n, 80 + (n - 1) % 5 * 160, n <= 5 ? 320 : 160);
    }

    static GameObject Aimed(string name)
    {
        // Each gun stands at the origin, the point Bearing measures from, with both rotation
        // scripts on it.
        GameObject gun = Make(name, Vector3.zero);
        gun.AddComponent<FPSTouchRotation>();
        gun.AddComponent<FPSGunRotation>();
        return gun;
    }

    static GameObject Projectile<T>(string name) where T : MonoBehaviour, new()
    {
        // Made by Host.Prefab, so it stays outside the scene until Instantiate clones it; the
        // Rigidbody is what Host's physics step moves and tests against colliders of objects
        // without one.
        GameObject shot = Host.Prefab(name);
        shot.AddComponent<Rigidbody>();
        shot.AddComponent<T>();
        return shot;
    }

    static void MainScene()
    {
        // Named "Broadcaster" because PlayerProjectileHandler finds it by that name to report a
        // destroyed tank.
        new GameObject("Broadcaster").AddComponent<EventBroadcaster>();
        // SoundManager plays through the AudioSource on its own object, and other scripts reach it
        // by the name "SoundManager".
        GameObject sound = new GameObject("SoundManager");
        sound.AddComponent<AudioSource>();
        SoundManager sounds = sound.AddComponent<SoundManager>();
        sounds.EnemyFireSound = Named<AudioClip>("enemy fire");
        sounds.EnemyDieSound = Named<AudioClip>("enemy die");
        sounds.PlayerGunSound = Named<AudioClip>("player gun");
        sounds.HeliGunSound = Named<AudioClip>("heli gun");
        sounds.HeliBlastSound = Named<AudioClip>("heli blast");
        sounds.LauncherFireSound = Named<AudioClip>("launcher fire");
        sounds.ThunderSound = Named<AudioClip>("thunder");
        // The player's box, 2 across, sits just below the guns at the origin.
        Solid("Player", "Player", new Vector3(0, -2, 0), new Vector3(2, 2, 2));

        Camera hudCamera = ScreenCamera("HudCamera");
        GameObject hud = new GameObject("HUDLayer");
        hud.AddComponent<HudLayerButtonsController>().HudCamera = hudCamera;
        // Striker carries its own FireButtonScript with the HUD camera, apart from the gun buttons
        // below.
        Button("Striker", "Striker", 700, 80, hud).AddComponent<FireButtonScript>().HudCamera = hudCamera;
        // GUN_TYPE values are 0, 1 and 2, so the weapon buttons stand at x 80, 200 and 320 along y
        // 420, each named and tagged with its enum name; all HUD buttons are children of HUDLayer.
        foreach (GUN_TYPE gun in Enum.GetValues(typeof(GUN_TYPE)))
            Button(gun.ToString(), gun.ToString(), 80 + 120 * (int)gun, 420, hud);
        GameObject healthBar = Make("HealthBar", Vector3.zero, hud);
        healthBar.AddComponent<Renderer>();
        // The bar object holds HealthBarManager and is also its HealthBar, with a Renderer on it.
        healthBar.AddComponent<HealthBarManager>().HealthBar = healthBar;

        // The guns' models; the objects that fire stand apart, so all guns keep one aim.
        GameObject miniGun = Make("MiniGun", Vector3.zero);
        GameObject bazooka = Make("Bazooka", Vector3.zero);
        GameObject missile = Make("LauncherMissile", Vector3.zero, bazooka);
        // Bazooka, with LauncherMissile under it, starts inactive while MiniGun stays active.
        bazooka.SetActive(false);
        Make("M4GunBulletSpawn", Vector3.zero);
        Make("LaucherBulletSpawn", Vector3.zero);
        // One bullet prefab serves both miniguns and one rocket prefab the launcher; the same
        // PlayerProjectileHandler handles hits for both.
        GameObject bullet = Projectile<PlayerProjectileHandler>("PlayerBullet");
        GameObject rocket = Projectile<PlayerProjectileHandler>("Rocket");
        Aimed("Minigun1").AddComponent<Gun2ShootBullet>().projectile = bullet;
        Aimed("Minigun2").AddComponent<Gun2ShootBullet>().projectile = bullet;
        LauncherShootBullet launcher = Aimed("RocketLauncher").AddComponent<LauncherShootBullet>();
        launcher.projectile = rocket;
        // The missile model under Bazooka is also handed, below, to GameControllerScript as
        // LauncherMissile.
        launcher.missileProjectile = missile;

        // A single timer prefab goes to the soldier, every helicopter and the game controller;
        // each user clones it.
        GameObject timer = Host.Prefab("Timer");
        timer.AddComponent<Timer>();
        GameObject soldier = Host.Prefab("Soldier");
        // Tagged "SoldierEnemy" with a 6-unit collider and no Rigidbody, so player projectiles,
        // which have one, collide with it and PlayerProjectileHandler lowers its health.
        soldier.tag = "SoldierEnemy";
        soldier.AddComponent<Collider>().size = new Vector3(6, 6, 6);
        soldier.AddComponent<Animation>();
        CivilFighterEnemyScript fighter = soldier.AddComponent<CivilFighterEnemyScript>();
        fighter.prefab_timer = timer;
        fighter.anim = new CivilFighterEnemyScript.Anim
        {
            WalkRifle = Named<AnimationClip>("WalkRifle"),
            ShortRifle = Named<AnimationClip>("ShortRifle"),
            Death = Named<AnimationClip>("Death"),
            IdleAnimations = new[] { Named<AnimationClip>("Idle1"), Named<AnimationClip>("Idle2"), Named<AnimationClip>("Idle3") }
        };

        // Soldiers spawn 100 away at every 10 degrees.
        new GameObject("EnemySoldierPositions").AddComponent<EnemyPositionController>().EnemySoldierInitialPositions =
            Enumerable.Range(0, 36).Select(k => Make("SoldierSpawn" + k, Bearing(10 * k, 100)).transform).ToArray();
        // Helicopters come in from 400 away and take slots 150 away at 5, 35, 65, ... degrees.
        HeliPositionsController heliPositions = new GameObject("HeliPositions").AddComponent<HeliPositionsController>();
        // Example: start k = 3 gives Bearing(270, 400), about (400, 0, 0); slot k = 11 is at 5 +
        // 330 = 335 degrees.
        heliPositions.heliInitialPositions = Enumerable.Range(0, 4).Select(k => Make("HeliStart" + k, Bearing(90 * k, 400)).transform).ToArray();
        heliPositions.heliPositions = Enumerable.Range(0, 12).Select(k => Make("HeliSlot" + k, Bearing(5 + 30 * k, 150)).transform).ToArray();

        GameObject heliBullet = Projectile<HeliGunProjectileHandler>("HeliBullet");
        GameObject blast = Host.Prefab("HeliBlast");
        // Counts per level, indexed from 0: level 5 (index 4) gets 3 helicopters and 2 tanks;
        // helicopters never exceed 7, fewer than the 12 slots.
        int[] helis = { 0, 1, 1, 2, 3, 3, 5, 5, 6, 7 }, tanks = { 0, 0, 1, 2, 2, 3, 2, 3, 2, 3 };
        GameObject[] objectives = new GameObject[10];
        for (int level = 0; level < 10; level++)
        {
            // Each level's helicopters and tanks are children of its own objectives object, and
            // the ten go to GameControllerScript as LevelObjectives in level order.
            objectives[level] = new GameObject("Level" + (level + 1) + "Objectives");
            for (int i = 0; i < helis[level]; i++)
            {
                // Every helicopter starts at the origin, tagged "EnemyHeli" with a 20 x 10 x 20
                // collider; that tag is what PlayerProjectileHandler checks before it sends
                // BulletHit.
                GameObject heli = Solid("Heli", "EnemyHeli", Vector3.zero, new Vector3(20, 10, 20), objectives[level]);
                HelicopterMoveTo move = heli.AddComponent<HelicopterMoveTo>();
                // helispawn is the helicopter itself.
                move.helispawn = heli;
                move.prefab_timer = timer;
                move.heliBulletPrefeb = heliBullet;
                move.HeliDestroyBlast = blast;
                // Both fire objects are children of the helicopter and start inactive;
                // PlayerProjectileHandler sends InitializeHeliDamageFire at or below half of
                // Constants.EnemyHealth and InitializeFullFire at zero.
                move.HeliFireDamage = Make("HeliFireDamage", Vector3.zero, heli);
                move.HeliFireDamage.SetActive(false);
                move.HeliFireDestroy = Make("HeliFireDestroy", Vector3.zero, heli);
                move.HeliFireDestroy.SetActive(false);
            }
            // Tanks stand 60 away at 15, 45 and 75 degrees.
            for (int i = 0; i < tanks[level]; i++)
                Solid("Tank", "Tank", Bearing(15 + 30 * i, 60), new Vector3(4, 4, 4), objectives[level]);
            // All ten objectives start inactive once built.
            objectives[level].SetActive(false);
        }

        GameObject heliSound = new GameObject("HeliSound");
        // The rotor clip sits on this object's AudioSource; HeliSound is given the game controller
        // only at the end, once it exists.
        heliSound.AddComponent<AudioSource>().clip = Named<AudioClip>("heli rotor");
        HeliSound rotor = heliSound.AddComponent<HeliSound>();
        GameObject completion = Text("LevelCompletionLayer", "Level Completed").gameObject;
        // The completion layer gets the HUD camera and the sound and rotor objects; its Next and
        // Home buttons stand at depth 5 like the menu's dialog.
        LevelCompletedViewScript view = completion.AddComponent<LevelCompletedViewScript>();
        view.HudCamera = hudCamera;
        view.SoundManager = sound;
        view.HeliSound = heliSound;
        Button("Next", "NextButton", 300, 240, completion, 5);
        Button("Home", "HomeButton", 500, 240, completion, 5);
        completion.SetActive(false);
        GameObject gameOver = Text("GameOverLayer", "Game Over").gameObject;
        GameOverScoreScript gameOverScore = gameOver.AddComponent<GameOverScoreScript>();
        // Both score texts start empty, so Example.Show lists them only once something writes to
        // them.
        gameOverScore.ScoreText = Text("Score", "", gameOver);
        gameOverScore.BestScore = Text("BestScore", "", gameOver);
        gameOver.SetActive(false);
        GameObject paused = Text("GamePausedLayer", "Paused").gameObject;
        paused.SetActive(false);
        GameObject blood = new GameObject("OnScreenBlood");
        blood.AddComponent<Renderer>();
        blood.SetActive(false);
        GameObject flash = new GameObject("EffectLight");
        flash.SetActive(false);
        new GameObject("Lightning").AddComponent<LightningScript>().EffectLight = flash;

        // Made last, after every object it is given exists; Example.Show finds it by the name
        // "GameController" to read Score.
        GameControllerScript game = new GameObject("GameController").AddComponent<GameControllerScript>();
        rotor.Gamecontroller = game;
        game.HudLayer = hud;
        game.EnemyKilledText = Text("EnemyKilled", "", hud);
        game.HeliDestroyedText = Text("HeliDestroyed", "", hud);
        game.TanksDestroyedText = Text("TanksDestroyed", "", hud);
        game.LevelCompletionLayer = completion;
        game.GameOverLayer = gameOver;
        game.GamePausedLayer = paused;
        game.WaveCompletedLayer = Make("WaveCompleted", Vector3.zero);
        game.onScreenBlood = blood;
        game.ImageMapCamera = new GameObject("ImageMapCamera");
        game.prefab_timer = timer;
        // Enemies is the soldier prefab, not a scene object.
        game.Enemies = soldier;
        game.MiniGun = miniGun;
        game.Bazooka = bazooka;
        game.LauncherMissile = missile;
        game.LevelObjectives = objectives;
    }
}
