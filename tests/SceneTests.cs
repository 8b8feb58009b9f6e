/*
 * Drives the menu, level-select and first main_scene frames through the example's scene builders.
 * The constructor resets the host, clears prefs, registers the builders and loads MainMenuScene,
 * so every test starts on the main menu with nothing stored. Input comes through Example.Do, and
 * side effects such as ads, URLs and quitting are checked as lines in Host.Log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The three scenes, built by the example's builders and driven as the example host does.</summary>
public class SceneTests
{
    public SceneTests()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Host.LoadLevel("MainMenuScene");
    }

    [Fact]
    public void MainMenuStartsTheAdsAndEachButtonDoesItsJob()
    {
        // Setting timeScale to 0 first shows that the menu puts it back to 1; the two frames let
        // the three ad lines appear in order.
        Time.timeScale = 0;
        Host.Frame();
        Host.Frame();
        Assert.Equal(new[] { "ad: AdNetwork loaded", "ad: Unity Ads initialized UNITY_ADS_GAME_ID", "ad: Unity Ads video" }, Host.Log.Where(l => l.StartsWith("ad:")));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));

        // The rate button opens the store page for the package, records RATE as 1 and removes
        // itself.
        Example.Do("tap 400 140");
        Assert.Contains("open url: market://details?id=" + Constants.GAME_PACKAGE_NAME, Host.Log);
        Assert.Equal(1, PlayerPrefs.GetInt(Constants.RATE));
        Assert.Null(GameObject.Find("Rate"));
        Example.Do("tap 400 40");
        Assert.Contains("open url: https://play.google.com/store/apps/developer?id=Example+Studio", Host.Log);

        // "back" opens the exit dialog with an interstitial; 500,240 closes it without quitting,
        // while 300,240 quits.
        Example.Do("back");
        Assert.NotNull(GameObject.Find("ExitBackGround"));
        Assert.Contains("ad: Heyzap interstitial default", Host.Log);
        Example.Do("tap 500 240");
        Assert.Null(GameObject.Find("ExitBackGround"));
        Assert.DoesNotContain("quit", Host.Log);
        Example.Do("back");
        Example.Do("tap 300 240");
        Assert.Contains("quit", Host.Log);

        Example.Do("tap 400 240");
        Assert.Equal("SelectLevel", Application.loadedLevelName);
    }

    [Fact]
    public void LevelSelectStartsOnlyUnlockedLevels()
    {
        // With two levels unlocked, the tap at 400,320 stays on SelectLevel, while 240,320 loads
        // main_scene as level 2.
        PlayerPrefs.SetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED, 2);
        Example.Do("tap 400 240");
        Assert.Equal(2, PlayerPrefs.GetInt(Constants.PLAYER_PREF_LEVELS_UNLOCKED));
        Example.Do("tap 400 320");
        Assert.Equal("SelectLevel", Application.loadedLevelName);
        Example.Do("tap 240 320");
        Assert.Equal("main_scene", Application.loadedLevelName);
        Assert.Equal(2, Constants.LevelCount);
    }

    [Fact]
    public void LevelOneStartsFiveSoldiersOnTheirOwnSpawnPoints()
    {
        Constants.LevelCount = 1;
        Host.LoadLevel("main_scene");
        Host.Frame();
        GameObject[] soldiers = GameObject.FindGameObjectsWithTag("SoldierEnemy");
        Assert.Equal(5, soldiers.Length);
        // Comparing ToString values checks that the five positions are distinct at printed
        // precision.
        Assert.Equal(5, soldiers.Select(s => s.transform.position.ToString()).Distinct().Count());
        Assert.Equal(5, GameObject.Find("EnemySoldierPositions").GetComponent<EnemyPositionController>().EnemySoldierInitialPositionDictionary.Values.Count(free => !free));
        Assert.NotNull(GameObject.Find("Level1Objectives"));
        Assert.Null(GameObject.Find("Level2Objectives"));
        Assert.Equal("Enemy :0/5", GameObject.Find("EnemyKilled").GetComponent<TextMesh>().text);
        Assert.Equal("Heli :0/0", GameObject.Find("HeliDestroyed").GetComponent<TextMesh>().text);
        Assert.Equal("Tanks :0/0", GameObject.Find("TanksDestroyed").GetComponent<TextMesh>().text);
        // Allows up to 0.1 s below 300 for the frame already run.
        Assert.InRange(Constants.TimeForWave, 299.9f, 300);
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }
}
