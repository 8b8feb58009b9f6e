/*
 * Plays main_scene end to end. Start resets the host and prefs, stores the unlocked count and
 * level, loads the scene, runs one frame and caches the GameController. Tests then send input
 * through Example.Do commands (drag, tap, hold, back) or SendMessage, advance time with Host.Run,
 * and check Constants, PlayerPrefs, HUD objects and how many times given lines appear in Host.Log.
 * The helpers find objects by name, so they depend on the names the scene builder gives them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>main_scene, built by the example's builder and driven as the example host does.</summary>
public class PlayTests
{
    /// <summary>
    /// Set only by Start, so a test must call Start before using it.
    /// </summary>
    GameControllerScript game;

    void Start(int level, int unlocked = 1)
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        // The unlocked count and LevelCount are both stored before LoadLevel, so the scene reads
        // them as it is built.
        PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, unlocked);
        Scenes.Register();
        Constants.LevelCount = level;
        Host.LoadLevel("main_scene");
        // One frame lets the scene's first update run, so spawning is done before any test looks
        // at the scene.
        Host.Frame();
        game = GameObject.Find("GameController").GetComponent<GameControllerScript>();
    }

    static GameObject[] Soldiers() { return GameObject.FindGameObjectsWithTag("SoldierEnemy"); }

    static void SilenceSoldiers()
    {
        foreach (GameObject soldier in Soldiers()) soldier.SetActive(false);
    }

    static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
    static int Count(string line) { return Host.Log.Count(l => l == line); }
    /// <summary>
    /// A slot value of false means taken, so this counts occupied soldier spawn points.
    /// </summary>
    static int Taken() { return GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary.Values.Count(free => !free); }
    static float Bar() { return GameObject.Find("HealthBar").transform.localScale.x; }

    /// <summary>How far the object's forward is from the direction to the player.</summary>
    static float OffPlayer(GameObject o)
    {
        Vector3 toPlayer = GameObject.Find("Player").transform.position - o.transform.position;
        // Dividing by the length makes toPlayer a unit vector; the distance between two unit
        // vectors is 0 when they point the same way and 2 when they are opposite.
        return Vector3.Distance(o.transform.TransformDirection(Vector3.forward), toPlayer * (1 / toPlayer.magnitude));
    }

    /// <summary>Fires the player's bullet prefab at the target from 20 in front of it.</summary>
    static void Shoot(GameObject target, int bullets = 2)
    {
        // Spawns the minigun's own projectile 20 units toward +z from the target, moving at −300
        // along z, so it arrives in about 0.067 s, within the 0.1 s run.
        GameObject prefab = GameObject.Find("Minigun1").GetComponent<Gun2ShootBullet>().projectile;
        for (int i = 0; i < bullets; i++)
            ((GameObject)Object.Instantiate(prefab, target.transform.position + new Vector3(0, 0, 20), Quaternion.identity)).rigidbody.velocity = new Vector3(0, 0, -300);
        Host.Run(0.1f);
    }

    static void Aim(GameObject target)
    {
        Vector3 p = target.transform.position;
        // atan2(−x, −z) is the yaw toward the target measured from −z, in radians; multiplying by
        // 18/π turns it into tenths of a degree's scale, i.e. degrees ÷ 10, matching "drag 3"
        // giving 30° in the test below.
        Example.Do("drag " + System.Math.Atan2(-p.x, -p.z) * 18 / System.Math.PI + " 0");
    }

    [Fact]
    public void DragTurnsTheGunsAndPitchIsClamped()
    {
        Start(1);
        // "drag 3 0" gives yaw 30; "drag 0 200" pushes pitch far past the limit, which is clamped
        // to 300, i.e. −60 on the 0..360 scale.
        Example.Do("drag 3 0");
        Example.Do("drag 0 200");
        foreach (string gun in new[] { "Minigun1", "Minigun2", "RocketLauncher" })
        {
            Assert.Equal(30, GameObject.Find(gun).transform.localEulerAngles.y, 2);
            Assert.Equal(300, GameObject.Find(gun).transform.localEulerAngles.x, 2);
        }
    }

    [Fact]
    public void StrikerFiresTheChosenGunAtItsRateAndTheHudSwitchesGuns()
    {
        Start(1);
        // Holding the striker for 1 s must fire 12–20 shots, with one PlayerBullet clone per gun
        // sound.
        Example.Do("hold 700 80 1");
        Assert.InRange(Count("sound: player gun"), 12, 20);
        Assert.Equal(Count("sound: player gun"), Host.SceneObjects().Count(o => o.name == "PlayerBullet(Clone)"));

        Example.Do("tap 200 420");
        Assert.Equal(GUN_TYPE.RPG_LAUNCHER, Constants.CurrentGunType);
        Assert.True(game.Bazooka.activeSelf && !game.MiniGun.activeSelf);
        // The second tap must not fire again: only one launcher sound is heard, and the missile
        // indicator returns only after 1 s.
        Example.Do("tap 700 80");
        Example.Do("tap 700 80");
        Assert.Equal(1, Count("sound: launcher fire"));
        GameObject rocket = GameObject.Find("Rocket(Clone)");
        Assert.Equal(new Vector3(0, 0, -300), rocket.rigidbody.velocity);
        Assert.False(game.LauncherMissile.activeSelf);
        Host.Run(1);
        Assert.True(game.LauncherMissile.activeSelf);

        // Choosing M4A1 leaves the bazooka model shown; only the tap at 80,420 brings the minigun
        // back.
        Example.Do("tap 320 420");
        Assert.Equal(GUN_TYPE.M4A1, Constants.CurrentGunType);
        Assert.True(game.Bazooka.activeSelf);
        Example.Do("tap 80 420");
        Assert.True(!game.Bazooka.activeSelf && game.MiniGun.activeSelf);

        // A hand-built launcher cloning the rocket clone, hence the double "(Clone)" name; its
        // shot must travel +z at 300.
        LauncherFireScriptRPG rpg = new GameObject("RPG").AddComponent<LauncherFireScriptRPG>();
        rpg.projectile = rocket;
        rpg.missileProjectile = new GameObject("Missile");
        rpg.LauncherSpawn = rpg.missileProjectile;
        rpg.SendMessage("Fire");
        Assert.Equal(new Vector3(0, 0, 300), Host.SceneObjects().Last(o => o.name == "Rocket(Clone)(Clone)").rigidbody.velocity);
    }

    [Fact]
    public void SoldiersInRangeFaceThePlayerAndFireEachSecond()
    {
        Start(1);
        // All five level-one soldiers are in range and each fires once in the first second: 5
        // damage, 495 health, bar 1 − 5/500 = 0.99.
        Host.Run(1);
        Assert.Equal(495, Constants.PlayerHealth);
        Assert.Equal(1 - 5 / 500f, Bar(), 4);
        Assert.Equal(5, Count("sound: enemy fire"));
        GameObject soldier = Soldiers()[0];
        Assert.Equal(0, OffPlayer(soldier), 3);
        // Moving the player to z 1000 puts the soldiers out of range, so no further damage is
        // taken over 2 s.
        GameObject.Find("Player").transform.position = new Vector3(0, -2, 1000);
        Host.Run(2);
        Assert.Equal(495, Constants.PlayerHealth);
    }

    [Fact]
    public void SoldiersFarOffPatrolWalkIdleAndWalkAgain()
    {
        // Skips Start so the player can be moved away before the first frame; the soldiers then
        // begin out of range and patrol.
        Host.Reset();
        Scenes.Register();
        Constants.LevelCount = 1;
        Host.LoadLevel("main_scene");
        GameObject.Find("Player").transform.position = new Vector3(0, -2, 1000);
        Host.Frame();
        GameObject soldier = Soldiers().First(s => s.GetComponent<iTween>() != null);
        Vector3 spawn = soldier.transform.position;
        Animation animation = soldier.GetComponent<Animation>();
        // Waits up to 60 frames for the walk to end, then expects an idle clip and a position
        // 1–5.7 from the spawn.
        for (int i = 0; i < 60 && animation.IsPlaying("WalkRifle"); i++) Host.Frame();
        Assert.Contains(new[] { "Idle1", "Idle2", "Idle3" }, animation.IsPlaying);
        Assert.InRange(Vector3.Distance(spawn, soldier.transform.position), 1, 5.7f);
        // Idle lasts about 5 s: no walking at 4.9 s, walking again by 5.1 s.
        Host.Run(4.9f);
        Assert.False(animation.IsPlaying("WalkRifle"));
        Host.Run(0.2f);
        Assert.True(animation.IsPlaying("WalkRifle"));
        Assert.Equal(500, Constants.PlayerHealth);
    }

    [Fact]
    public void AimedShotKillsASoldierAndTheHudReturnsWhenItIsGone()
    {
        Start(1);
        GameObject soldier = Soldiers()[0];
        Aim(soldier);
        Example.Do("tap 700 80");
        Host.Run(1.1f);
        Assert.True(soldier.GetComponent<CivilFighterEnemyScript>().isDestroyed);
        Assert.True(soldier.GetComponent<Animation>().IsPlaying("Death"));
        Assert.Equal(1, Count("sound: enemy die"));
        Assert.Equal(100, game.Score);
        Assert.Equal("Enemy :1/5", game.EnemyKilledText.text);
        Assert.False(game.HudLayer.activeSelf);
        // One of five slots is freed as soon as the soldier dies, before its object is removed 2 s
        // later.
        Assert.Equal(4, Taken());
        Host.Run(2);
        Assert.True(soldier == null);
        Assert.True(game.HudLayer.activeSelf);
        Assert.Equal(100, game.Score);
    }

    [Fact]
    public void HelicopterFliesToASlotFiresABurstAndMovesOn()
    {
        Start(2);
        SilenceSoldiers();
        GameObject heli = GameObject.FindGameObjectWithTag("EnemyHeli");
        HeliPositionsController slots = GameObject.Find("HeliPositions").GetComponent<HeliPositionsController>();
        // Level 2's single heli starts about 2.5 from its nearest initial position, and its target
        // is the only taken slot.
        Assert.InRange(slots.heliInitialPositions.Min(t => Vector3.Distance(t.position, heli.transform.position)), 2.4f, 2.6f);
        int slot = slots.heliPositionsDictionary.Single(s => !s.Value).Key;
        // Frames run until the heli is within 0.01 of its slot, capped at 300 frames.
        for (int i = 0; i < 300 && Vector3.Distance(heli.transform.position, slots.heliPositions[slot].position) > 0.01f; i++) Host.Frame();
        Host.Run(1.1f);
        Assert.Equal(0, OffPlayer(heli), 2);
        Host.Run(2.6f);
        Assert.Equal(1, Count("sound: heli gun"));
        // One burst over the next 3.7 s costs 15–20 health, after which the heli takes a different
        // slot.
        Assert.InRange(Constants.PlayerHealth, 480, 485);
        Assert.Equal(1 - (500 - Constants.PlayerHealth) / 500, Bar(), 4);
        Assert.NotEqual(slot, slots.heliPositionsDictionary.Single(s => !s.Value).Key);
        Assert.True(GameObject.Find("HeliSound").GetComponent<AudioSource>().isPlaying);
    }

    /// <summary>Fails rather than hangs when a slot pick never ends.</summary>
    static void Within(System.Action action) { Assert.True(System.Threading.Tasks.Task.Run(action).Wait(5000)); }

    [Fact]
    public void SpawnsAndMovesTakeTheLastFreeSlotAndAWreckFreesItsSlotOnce()
    {
        Start(2);
        SilenceSoldiers();
        var soldierSlots = GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary;
        // Leaves only slot 35 free, so a new wave's soldier must take exactly that slot.
        foreach (int k in soldierSlots.Keys.ToList()) soldierSlots[k] = k == 35;
        Within(() => { Object.Instantiate(game.Enemies); Host.Frame(); });
        Assert.False(soldierSlots[35]);

        GameObject heli = GameObject.FindGameObjectWithTag("EnemyHeli");
        var slots = GameObject.Find("HeliPositions").GetComponent<HeliPositionsController>().heliPositionsDictionary;
        int own = slots.Single(s => !s.Value).Key;
        // With only 11 free, a move must free the heli's own slot and take 11; with every slot
        // then taken, the next move must still return.
        foreach (int k in slots.Keys.ToList()) slots[k] = k == 11;
        Within(() => heli.SendMessage("HeliMoveToNextPosition"));
        Assert.True(slots[own] && !slots[11]);
        slots[own] = false;
        Within(() => heli.SendMessage("HeliMoveToNextPosition"));
        Assert.DoesNotContain(true, slots.Values);
        slots[11] = true;
        Within(() => { Object.Instantiate(heli); Host.Frame(); });
        Assert.False(slots[11]);

        // The wreck path frees slot 11 on the next frame; after 11 is marked taken again, another
        // frame must leave it taken, so the slot is freed only once.
        heli.SendMessage("InitializeFullFire");
        Host.Frame();
        Assert.True(slots[11]);
        slots[11] = false;
        Host.Frame();
        Assert.False(slots[11]);
    }

    [Fact]
    public void HitsSetTheHelicopterOnFireAndDownIt()
    {
        Start(2);
        SilenceSoldiers();
        GameObject heli = GameObject.FindGameObjectWithTag("EnemyHeli");
        HelicopterMoveTo move = heli.GetComponent<HelicopterMoveTo>();
        HeliPositionsController slots = GameObject.Find("HeliPositions").GetComponent<HeliPositionsController>();
        // Twelve single hits leave 13 health, so each hit costs 1 from 25; the thirteenth, at 12
        // health, starts the fire, and 14 more end at 0 with the last two landing on a downed
        // heli.
        for (int i = 0; i < 12; i++) Shoot(heli, 1);
        Assert.Equal(13, move.Health);
        Assert.False(move.HeliFireDamage.activeSelf);
        Shoot(heli, 1);
        Assert.True(move.HeliFireDamage.activeSelf);
        for (int i = 0; i < 14; i++) Shoot(heli, 1);
        Assert.Equal(0, move.Health);
        Assert.True(move.HeliFireDestroy.activeSelf && !move.HeliFireDamage.activeSelf);
        Assert.Equal(1, Count("sound: heli blast"));
        Assert.Equal(200, game.Score);
        Assert.Equal("Heli :1/1", game.HeliDestroyedText.text);
        Assert.True(slots.heliPositionsDictionary.Values.All(free => free));
        Assert.False(GameObject.Find("HeliSound").GetComponent<AudioSource>().isPlaying);

        // A hand-built HeliAI with health 2, hit three times, must give the second blast sound and
        // another 200 points, for a score of 400.
        HeliAI heliAI = new GameObject("HeliAI").AddComponent<HeliAI>();
        heliAI.gameObject.tag = "EnemyHeli";
        heliAI.gameObject.AddComponent<Collider>().size = new Vector3(20, 10, 20);
        heliAI.gameObject.AddComponent<CharacterController>();
        heliAI.Target = heliAI.gameObject;
        heliAI.prefab_timer = game.prefab_timer;
        heliAI.HeliGunMuzzle = new GameObject("Muzzle");
        heliAI.HeliGunMuzzle.AddComponent<ParticleSystem>();
        heliAI.HeliDestroyBlast = new GameObject("Blast");
        heliAI.Health = 2;
        for (int i = 0; i < 3; i++) Shoot(heliAI.gameObject, 1);
        Assert.True(heliAI.isDestroyed);
        Assert.Equal(2, Count("sound: heli blast"));
        Assert.Equal(400, game.Score);
    }

    [Fact]
    public void HitTankCountsOnceAndTankShellsShrinkTheHealthBar()
    {
        Start(3);
        SilenceSoldiers();
        GameObject tank = GameObject.FindGameObjectWithTag("Tank");
        Aim(tank);
        Example.Do("tap 700 80");
        Host.Run(1);
        // The tank must be gone after 1 s and counted without adding score; one tank shell then
        // costs 25 health, bar 1 − 25/500 = 0.95.
        Assert.True(tank == null);
        Assert.Equal("Tanks :1/1", game.TanksDestroyedText.text);
        Assert.Equal(0, game.Score);
        GameObject.Find("Broadcaster").GetComponent<EventBroadcaster>().TankBulletCollidePlayer();
        Assert.Equal(1 - 25 / 500f, Bar(), 4);
    }

    [Fact]
    public void CompletedLevelUnlocksTheNextOnlyFromTheHighestAndOffersNextAndHome()
    {
        Start(1);
        // Two bullets per soldier clear level 1, raising the unlocked count from 1 to 2.
        foreach (GameObject soldier in Soldiers()) Shoot(soldier);
        Assert.True(Constants.IsLevelCompleted);
        Assert.Equal(2, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
        // The completion layer appears between 1.9 s and 2.1 s, stops game time and shows one
        // interstitial.
        Host.Run(1.9f);
        Assert.Null(GameObject.Find("LevelCompletionLayer"));
        Host.Run(0.2f);
        Assert.NotNull(GameObject.Find("LevelCompletionLayer"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Count("ad: AdMob interstitial"));
        Assert.Null(GameObject.Find("SoundManager"));
        Assert.Null(GameObject.Find("HeliSound"));
        Example.Do("tap 300 240");
        Assert.Equal("SelectLevel", Application.loadedLevelName);

        // Replaying level 1 with 2 unlocked keeps the count at 2, because only finishing the
        // highest unlocked level raises it.
        Constants.LevelCount = 1;
        Host.LoadLevel("main_scene");
        Host.Frame();
        foreach (GameObject soldier in Soldiers()) Shoot(soldier);
        Assert.Equal(2, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
        Host.Run(2.1f);
        Example.Do("tap 500 240");
        Assert.Equal("MainMenuScene", Application.loadedLevelName);
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void GameOverComesOnceWhenTheWaveTimeRunsOutAndStoresABetterScore()
    {
        Start(1);
        Shoot(Soldiers()[0]);
        // After one kill (100 points), shortening the wave time makes the game-over layer appear
        // within 0.1 s.
        Constants.TimeForWave = 0.6f;
        Host.Run(0.1f);
        Assert.NotNull(GameObject.Find("GameOverLayer"));
        Assert.Equal(0, Time.timeScale);
        // The extra second is needed before the one interstitial and the stored best of 100 are
        // checked.
        Host.Run(1);
        Assert.Equal(1, Count("ad: AdMob interstitial"));
        Assert.Equal("100", Text("Score"));
        Assert.Equal("100", Text("BestScore"));
        Assert.Equal(100, PlayerPrefs.GetFloat(Constants.BEST_SCORE));
    }

    [Fact]
    public void GameOverWhenHealthIsGoneKeepsAnUnbeatenBestScore()
    {
        Start(1);
        // A stored best of 1000 beats the score of 0, so it is shown and kept.
        PlayerPrefs.SetFloat(Constants.BEST_SCORE, 1000);
        Constants.PlayerHealth = 0;
        Host.Run(0.1f);
        Assert.Equal("0", Text("Score"));
        Assert.Equal("1000", Text("BestScore"));
        Assert.Equal(1000, PlayerPrefs.GetFloat(Constants.BEST_SCORE));
    }

    [Fact]
    public void PublicCallsPauseResumeAnimateTheNewLevelAndLeave()
    {
        Start(1);
        game.SendMessage("GamePaused");
        Assert.True(Constants.isGamePaused && game.GamePausedLayer.activeSelf && !game.HudLayer.activeSelf);
        Assert.Equal(0, Time.timeScale);
        game.SendMessage("GameResume");
        Assert.True(!Constants.isGamePaused && !game.GamePausedLayer.activeSelf && game.HudLayer.activeSelf);
        Assert.Equal(1, Time.timeScale);

        Transform wave = GameObject.Find("WaveCompleted").transform;
        // The wave banner passes x −11.2 at 2.4 s and settles at 0 by 5.5 s; by then ten soldiers
        // carry the tag.
        game.SendMessage("StartNewLevelAnimation");
        Host.Run(2.4f);
        Assert.Equal(-11.2f, wave.position.x, 3);
        Host.Run(3.1f);
        Assert.Equal(0, wave.position.x, 3);
        Assert.Equal(10, Soldiers().Length);

        game.SendMessage("CheckLevelCompleted");
        Assert.True(Constants.IsLevelCompleted);
        Example.Do("back");
        Assert.Equal("MainMenuScene", Application.loadedLevelName);
        Start(1);
        game.SendMessage("GameReload");
        Host.Frame();
        Assert.NotNull(GameObject.Find("GameController"));
        // Host.Reset inside Start comes before Start's own load, so two lines means Start's load
        // plus exactly one reload.
        Assert.Equal(2, Count("scene: main_scene"));
        GameObject.Find("GameController").SendMessage("GoToMainMenu");
        Host.Frame();
        Assert.Equal("MainMenuScene", Application.loadedLevelName);
    }

    [Fact]
    public void LowHealthFlashesTheBloodOverlayAtMostEveryThreeSeconds()
    {
        Start(1);
        SilenceSoldiers();
        Host.Run(3.2f);
        // At full health no flash occurs over 3.2 s; dropping to 160 triggers one on the next
        // frame.
        Assert.Equal(0, Count("Firing bullet new "));
        Constants.PlayerHealth = 160;
        Host.Frame();
        Assert.Equal(1, Count("Firing bullet new "));
        Material blood = game.onScreenBlood.GetComponent<Renderer>().material;
        float brightest = 0;
        for (int i = 0; i < 60; i++)
        {
            Host.Frame();
            // Tracks the overlay's peak alpha: it must reach about 1, then fade to 0, with no
            // second flash until the extra second passes.
            brightest = System.Math.Max(brightest, blood.color.a);
        }
        Assert.Equal(1, brightest, 2);
        Assert.Equal(0, blood.color.a, 2);
        Assert.Equal(1, Count("Firing bullet new "));
        Host.Run(1);
        Assert.Equal(2, Count("Firing bullet new "));
    }

    [Fact]
    public void SoundManagerPlaysTheClipOfEachMessage()
    {
        Start(1);
        // Clearing after Start leaves only the seven lines below, in message order.
        Host.Log.Clear();
        foreach (string message in new[] { "Play_EnemyFire_Sound", "Play_EnemyDie_Sound", "PlayPlayerGunSound", "PlayHeliGunSound", "Play_HeliBlast_Sound", "PlayLauncherFireSound", "Play_Thunder_Sound" })
            GameObject.Find("SoundManager").SendMessage(message);
        Assert.Equal(new[] { "enemy fire", "enemy die", "player gun", "heli gun", "heli blast", "launcher fire", "thunder" }.Select(s => "sound: " + s), Host.Log);
    }

    [Fact]
    public void EachLevelSetsItsTargetsWaveTimeAndObjectives()
    {
        // Tables are indexed by level − 1: level 3 expects 1 heli, 1 tank, 8 soldiers and 240 s.
        int[] helis = { 0, 1, 1, 2, 3, 3, 5, 5, 6, 7 }, tanks = { 0, 0, 1, 2, 2, 3, 2, 3, 2, 3 };
        int[] soldiers = { 5, 7, 8, 10, 12, 15, 18, 20, 25, 30 }, seconds = { 300, 300, 240, 240, 240, 240, 300, 300, 300, 300 };
        for (int level = 1; level <= 10; level++)
        {
            Start(level);
            Assert.Equal(helis[level - 1], game.targetNoOfLevelHelis);
            Assert.Equal(tanks[level - 1], game.TargetNoOfLevelTanks);
            Assert.Equal(soldiers[level - 1], game.TargetNoOfLevelEnemies);
            // Allows 0.1 s below the full wave time for the frame Start runs.
            Assert.InRange(Constants.TimeForWave, seconds[level - 1] - 0.1f, seconds[level - 1]);
            Assert.Equal(helis[level - 1], GameObject.FindGameObjectsWithTag("EnemyHeli").Length);
            Assert.Equal(tanks[level - 1], GameObject.FindGameObjectsWithTag("Tank").Length);
            Assert.Equal(soldiers[level - 1], Taken());
            Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
        }
    }
}
