/*
 * Tests single gameplay components on their own. Each test builds a few bare GameObjects, wires
 * the component under test by hand, then advances the host's clock with Host.Frame or Host.Run. It
 * then checks transforms, whether objects are active, PlayerPrefs and lines in Host.Log. The host,
 * PlayerPrefs and the static Constants are shared by every test, so the constructor resets the
 * first two before each test, and the assembly attribute turns off parallel test runs so tests
 * cannot disturb each other's shared state.
 */
using System.Linq;
using Holoville.HOTween.Path;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Counts how often its object is switched on.</summary>
public class EnableCounter : MonoBehaviour
{
    /// <summary>
    /// Incremented on every OnEnable, so a test can count how often an inactive object was switched
    /// on even when it ends switched off.
    /// </summary>
    public int count;
    void OnEnable() { count++; }
}

/// <summary>The components that need only a few objects, each run in frames through the host.</summary>
public class ComponentTests
{
    /// <summary>
    /// xUnit creates a new instance for every fact, so this runs before each test and gives it an
    /// empty scene and empty prefs.
    /// </summary>
    public ComponentTests()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Returns a prefab named "Timer" carrying a Timer component, for components that take a timer
    /// prefab to clone.
    /// </summary>
    static GameObject Timer()
    {
        GameObject prefab = Host.Prefab("Timer");
        prefab.AddComponent<Timer>();
        return prefab;
    }

    [Fact]
    public void LightningFlashesThreeTimesEveryFifteenSecondsAndEndsDark()
    {
        // The SoundManager needs both the thunder clip and an AudioSource for the single "sound:
        // thunder" log line checked below.
        new GameObject("SoundManager").AddComponent<SoundManager>().ThunderSound = new AudioClip { name = "thunder" };
        GameObject.Find("SoundManager").AddComponent<AudioSource>();
        GameObject light = new GameObject("EffectLight");
        // Starting inactive makes every flash show up as one OnEnable on the counter.
        light.SetActive(false);
        EnableCounter flashes = light.AddComponent<EnableCounter>();
        new GameObject("Lightning").AddComponent<LightningScript>().EffectLight = light;

        // Three flashes within 1.8 s, ending dark; another 15 s brings exactly three more, which
        // is the fifteen-second period.
        Host.Run(1.8f);
        Assert.Equal(3, flashes.count);
        Assert.False(light.activeSelf);
        Assert.Single(Host.Log, "sound: thunder");
        Host.Run(15);
        Assert.Equal(6, flashes.count);
        Assert.False(light.activeSelf);
    }

    [Fact]
    public void LevelScreenMusicFollowsTheStoredSetting()
    {
        AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
        music.gameObject.AddComponent<LevelscreenSoundsourcescript>();
        // With nothing stored, the first run is expected to store GAME_MUSIC as 1 without playing
        // yet.
        Host.Frame();
        Assert.False(music.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.GAME_MUSIC));

        // Host.Reset clears the scene, but the GAME_MUSIC value saved above is still there; with
        // it at 1, a fresh source plays, and after it is set to 0 a newly added script stops it.
        Host.Reset();
        music = new GameObject("Music").AddComponent<AudioSource>();
        music.gameObject.AddComponent<LevelscreenSoundsourcescript>();
        Host.Frame();
        Assert.True(music.isPlaying);

        PlayerPrefs.SetInt(Constants.GAME_MUSIC, 0);
        music.gameObject.AddComponent<LevelscreenSoundsourcescript>();
        Host.Frame();
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void FireButtonPulsesBetween64And32()
    {
        Transform button = new GameObject("Striker").AddComponent<FireButtonRotation>().transform;
        // Takes localScale.x over 120 frames; Distinct and OrderBy leave only the set of values
        // seen, which must be exactly 1 (the starting scale), 32 and 64.
        var scales = Enumerable.Range(0, 120).Select(i => { Host.Frame(); return button.localScale.x; }).Distinct().OrderBy(s => s);
        Assert.Equal(new float[] { 1, 32, 64 }, scales);
    }

    [Fact]
    public void LoadingSpinnerTurnsAboutZForEver()
    {
        Transform spinner = new GameObject("Spinner").AddComponent<LoadinScreen>().transform;
        // Both checks land near 210°, so the 2.4 s between them must sweep whole turns; a steady
        // -150° per second, for instance, gives 210° at 1 s and -510° ≡ 210° at 3.4 s.
        Host.Run(1);
        Assert.InRange(spinner.localEulerAngles.z, 205, 215);
        Host.Run(2.4f);
        Assert.InRange(spinner.localEulerAngles.z, 205, 215);
    }

    [Fact]
    public void IntroHidesTheTextWalksThePathAndShows()
    {
        GameObject player = new GameObject("Player");
        // The path runs up z to 10, then along x to 10; the final x of 10 and yaw of 90 asserted
        // below match standing at the end of that last leg, facing +x.
        player.AddComponent<HOPath>().nodes = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 10) };
        HOPathDemoBrain3 brain = new GameObject("Brain").AddComponent<HOPathDemoBrain3>();
        brain.Player = player.transform;
        brain.PlayerAnimation = new GameObject("PlayerAnimation");
        Animation animation = brain.PlayerAnimation.AddComponent<Animation>();
        brain.Mission = new GameObject("Mission");
        brain.Statement = new GameObject("Statement");
        brain.Objective = new GameObject("Objective");
        brain.Playerpos = new GameObject("Playerpos");
        brain.Buttons = new GameObject("Buttons");
        // Buttons start hidden so that switching them on can be observed.
        brain.Buttons.SetActive(false);

        // The switch is pinned between 7.9 s and 8.1 s: the texts hide and the animation object
        // appears.
        Host.Run(7.9f);
        Assert.True(brain.Mission.activeSelf);
        Assert.False(brain.PlayerAnimation.activeSelf);
        Host.Run(0.2f);
        Assert.False(brain.Mission.activeSelf || brain.Statement.activeSelf || brain.Objective.activeSelf);
        Assert.True(brain.PlayerAnimation.activeSelf);
        // At 12.1 s the buttons show and the player is still on the first leg at z 8–8.3; by 18.6
        // s "Show" plays.
        Host.Run(4);
        Assert.True(brain.Buttons.activeSelf);
        Assert.InRange(player.transform.position.z, 8, 8.3);
        Assert.False(animation.IsPlaying("Show"));
        Host.Run(6.5f);
        Assert.True(animation.IsPlaying("Show"));
        Assert.Equal(10, player.transform.position.x, 1);
        Assert.Equal(90, player.transform.localEulerAngles.y, 1);
        // localEulerAngles.y comes back in 0..360, so an angle of 270 minus 360 gives the expected
        // -90.
        Assert.Equal(-90, brain.Playerpos.transform.localEulerAngles.y - 360, 1);
    }

    [Fact]
    public void DemoCubeLoopsItsPath()
    {
        GameObject cube = new GameObject("Cube");
        // Position 100 at t = 100 and again at t = 350 is what a 250-long loop at one unit per
        // second gives: 350 − 250 = 100.
        cube.AddComponent<HOPath>().nodes = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 250) };
        new GameObject("Brain").AddComponent<HOPathDemoBrain>().CubeTrans1 = cube.transform;
        Host.Run(100);
        Assert.Equal(100, cube.transform.position.z, 0);
        Host.Run(250);
        Assert.Equal(100, cube.transform.position.z, 0);
    }

    [Fact]
    public void SmallComponentsDoTheirOneThing()
    {
        GameObject heli = new GameObject("Heli");
        HeliImageMovement icon = new GameObject("Icon").AddComponent<HeliImageMovement>();
        icon.transform.position = new Vector3(1, 2, 3);
        icon.Heli = heli;
        // Only z is copied from the heli, so (1,2,3) with heli z 70 becomes (1,2,70).
        heli.transform.position = new Vector3(50, 60, 70);

        GameObject spawn = new GameObject("EnemyPosition");
        spawn.transform.position = new Vector3(5, 0, 5);
        GameObject enemy = Host.Prefab("Enemy");
        enemy.tag = "Enemy";
        new GameObject("Generator").AddComponent<GenerateEnemies>().enemy = enemy;

        DistanceScript distance = new GameObject("Distance").AddComponent<DistanceScript>();
        // The Distance object sits at the origin and the target at (5,0,5): √(25+25) = 7.071068,
        // the logged value.
        distance.targetObject = spawn.transform;
        GUIText label = new GameObject("Label").AddComponent<GUIText>();
        label.gameObject.AddComponent<EnemyTypeScript>();

        // Each controller's dictionary is expected to hold as many true values as its array has
        // elements: 3, 2 and 4, and 5.
        EnemyPositionController soldierSlots = new GameObject("Slots1").AddComponent<EnemyPositionController>();
        soldierSlots.EnemySoldierInitialPositions = new Transform[3];
        EnemySoldierPositionController bothSlots = new GameObject("Slots2").AddComponent<EnemySoldierPositionController>();
        bothSlots.EnemySoldierPositions = new Transform[2];
        bothSlots.EnemySoldierInitialPositions = new Transform[4];
        HeliPositionsController heliSlots = new GameObject("Slots3").AddComponent<HeliPositionsController>();
        heliSlots.heliPositions = new Transform[5];

        Host.Run(4.1f);
        Assert.Equal(new Vector3(1, 2, 70), icon.transform.position);
        var clones = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(3, clones.Length);
        Assert.All(clones, c => Assert.Equal(spawn.transform.position, c.transform.position));
        Assert.Contains("Distance = 7.071068", Host.Log);
        Assert.Equal("Hello", label.text);
        Assert.Equal(3, soldierSlots.EnemySoldierInitialPositionDictionary.Values.Count(free => free));
        Assert.Equal(2, bothSlots.EnemySoldierPositionsDictionary.Values.Count(free => free));
        Assert.Equal(4, bothSlots.EnemySoldierInitialPositionDictionary.Values.Count(free => free));
        Assert.Equal(5, heliSlots.heliPositionsDictionary.Values.Count(free => free));
    }

    [Fact]
    public void HeliAIAdvancesThenHoversAndFiresOnTicks()
    {
        GameObject healthBar = new GameObject("HealthBar");
        // The bar object is its own HealthBar, so its x scale tracks health: two points lost out
        // of 500 gives 1 − 2/500 = 0.996.
        healthBar.AddComponent<HealthBarManager>().HealthBar = healthBar;
        new GameObject("Broadcaster").AddComponent<EventBroadcaster>();
        new GameObject("SoundManager");
        HeliAI heli = new GameObject("Heli").AddComponent<HeliAI>();
        heli.gameObject.AddComponent<CharacterController>();
        heli.transform.position = new Vector3(0, 0, -400);
        heli.Target = new GameObject("Target");
        heli.prefab_timer = Timer();
        heli.HeliGunMuzzle = new GameObject("Muzzle");
        ParticleSystem muzzle = heli.HeliGunMuzzle.AddComponent<ParticleSystem>();
        // Constants is static and survives between tests, so health and the game-over flag are set
        // here explicitly.
        Constants.PlayerHealth = 500;
        Constants.isGameOver = false;

        // Steps up to 600 frames until the muzzle plays, which marks the heli reaching firing
        // position 150–300 from the origin.
        int frames = 0;
        while (!muzzle.isPlaying && frames++ < 600) Host.Frame();
        Assert.True(muzzle.isPlaying);
        Assert.InRange(Vector3.Distance(heli.transform.position, Vector3.zero), 150, 300);
        Vector3 hover = heli.transform.position;
        // During the burst the heli must hold still, and the player loses exactly 2 health.
        Host.Run(1.1f);
        Assert.Equal(hover, heli.transform.position);
        Assert.Equal(498, Constants.PlayerHealth);
        Assert.Equal(1 - 2 / 500f, healthBar.transform.localScale.x, 4);

        while (muzzle.isPlaying && frames++ < 600) Host.Frame();
        Host.Frame();
        Assert.NotEqual(hover, heli.transform.position);
    }
}
