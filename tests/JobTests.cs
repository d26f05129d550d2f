/*
 * Each test builds the scenes afresh, drives the game through Host.Run text commands such as wait,
 * click, hold, tap and slider, and then checks objects it finds by name. Tests share static scene
 * and engine state, such as Engine.FrameTime, so the assembly attribute makes them run one at a
 * time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, played through the host's scenes and commands, with the branches
/// each job rests on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts from a fresh Scenes.Start;
    /// error output is sent to a null writer.
    /// </summary>
    public JobTests()
    {
        Console.SetError(TextWriter.Null);
        Scenes.Start();
    }

    /// <summary>
    /// All lines share one writer, so the returned text holds every reply, which tests search for
    /// words such as "cannot".
    /// </summary>
    private static string Run(params string[] lines)
    {
        var output = new StringWriter();
        Array.ForEach(lines, line => Host.Run(line, output));
        return output.ToString();
    }

    /// <summary>
    /// The menu becomes interactable only after about 4.1 seconds, so 4.5 seconds is waited before
    /// clicking; the extra 0.2 seconds lets the level load.
    /// </summary>
    private static void Play() => Run("wait 4.5", "click Play", "wait 0.2");

    private static GameObject Find(string name) => GameObject.Find(name);

    private static Transform Player => Find("Player").transform;

    /// <summary>
    /// Find is null-checked, so a sound object that is absent counts as not playing rather than
    /// throwing.
    /// </summary>
    private static bool Playing(string soundObject) => Find(soundObject)?.GetComponent<AudioSource>().isPlaying == true;

    /// <summary>
    /// Reads a CanvasGroup's alpha when the object has one, otherwise the Image colour's alpha.
    /// </summary>
    private static float Alpha(string name) => Find(name).GetComponent<CanvasGroup>()?.alpha ?? Find(name).GetComponent<Image>().color.a;

    /// <summary>
    /// A spot's first child being active means its ingredient is there to pick up.
    /// </summary>
    private static bool Shown(string spawn) => Find(spawn).transform.GetChild(0).gameObject.activeSelf;

    private static void Near(Vector3 expected, Vector3 actual, float within = 0.05f)
        => Assert.True(Vector3.Distance(expected, actual) < within, $"{actual} is not near {expected}");

    [Fact]
    public void SplashFadesInWithDorralioThenOut()
    {
        // Timeline: the sound starts by 0.6 s, the splash is fully shown at 1.1 s, is still shown
        // at 2.4 s, and is gone by 3.1 s.
        Run("wait 0.6");
        Assert.True(Playing("DorralioGameObject"));
        Run("wait 0.5");
        Assert.Equal(1, Alpha("Splash"), 2);
        Run("wait 1.3");
        Assert.Equal(1, Alpha("Splash"), 2);
        Run("wait 0.7");
        Assert.Equal(0, Alpha("Splash"), 2);
    }

    [Fact]
    public void SplashWithoutPickleFadesOutAfterWaitTimeAndTheKilledFadeInDoesNotUndoIt()
    {
        var splash = Find("Splash").GetComponent<FadeInMENU>();
        splash.pickle = false;
        splash.fadeInTime = 2;
        Run("wait 2.6");
        Assert.Equal(0, Alpha("Splash"), 2);
        Assert.False(Find("Splash").GetComponent<CanvasGroup>().interactable);
    }

    [Fact]
    public void MenuShowsButtonsWithMusicAndBecomesInteractable()
    {
        Run("wait 3.1");
        Assert.NotNull(Find("Buttons"));
        Assert.True(Playing("MusicObject"));
        Assert.False(Find("Menu").GetComponent<CanvasGroup>().interactable);
        Run("wait 1");
        Assert.True(Find("Menu").GetComponent<CanvasGroup>().interactable);
    }

    [Fact]
    public void PlayLoadsTheLevelOnlyOnceTheMenuIsInteractable()
    {
        // At 3.5 s the menu is not yet interactable, so the click is answered with a refusal and
        // scene 0 stays active.
        Assert.Contains("cannot", Run("wait 3.5", "click Play"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Run("wait 1", "click Play");
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SliderSetsMusicVolumeInDecibels()
    {
        // 0.1 on the slider gives -20 dB, which matches 20·log10(0.1).
        Assert.Contains("MusicVol -20 dB", Run("slider 0.1"));
    }

    [Fact]
    public void WalkingFollowsTheCameraAtFiveUnitsASecond()
    {
        Play();
        // At 5 units a second, 0.4 s back gives z = -2 and then 1 s forward gives -2 + 5 = 3, with
        // the height kept at 0.5.
        Run("hold s 0.4");
        Near(Vector3.forward * -2 + Vector3.up * 0.5f, Player.position);
        Run("hold w 1");
        Near(Vector3.forward * 3 + Vector3.up * 0.5f, Player.position);
        Near(Vector3.forward, Player.forward);
        Assert.Equal(1, Find("Model").GetComponent<Animator>().GetFloat("Speed"), 3);
    }

    [Fact]
    public void TurningTheCameraTurnsTheWalk()
    {
        Play();
        // One second of turning gives a yaw of 100 degrees at a fixed pitch of 20.
        Run("hold rightArrow 1");
        var camera = Find("Main Camera").transform.rotation.eulerAngles;
        Assert.Equal(100, camera.y, 1);
        Assert.Equal(20, camera.x, 1);
        Run("hold w 1");
        float yaw = 100 * MathF.PI / 180;
        // Walking 1 s along yaw 100 degrees: x = sin(100°)·5 ≈ 4.92 and z = cos(100°)·5 ≈ -0.87.
        Near(new Vector3(MathF.Sin(yaw) * 5, 0.5f, MathF.Cos(yaw) * 5), Player.position, 0.1f);
    }

    [Fact]
    public void GrabPutsOneIngredientInTheHatWhileThePromptFollowsTheSpots()
    {
        Play();
        // 0.6 s right moves 3 units, onto the mushroom spot.
        Run("hold d 0.6");
        Assert.NotNull(Find("Prompt"));
        Run("tap e");
        Assert.True(Playing("GrabGameObject"));
        Assert.False(Shown("MushroomSpawn"));
        Assert.Null(Find("Prompt"));
        Assert.Equal("MushroomInHat(Clone)", Find("Hat").transform.GetChild(0).gameObject.name);

        // 1.2 s left goes from x = 3 to x = -3, the tomato spot; the hat already holds one
        // ingredient, so the tap takes nothing and the tomato stays.
        Run("hold a 1.2", "tap e");
        Assert.NotNull(Find("Prompt"));
        Assert.True(Shown("TomatoSpawn"));
        Assert.Equal(1, Find("Hat").transform.childCount);
        Run("hold a 0.6");
        Assert.Null(Find("Prompt"));
    }

    [Fact]
    public void MushroomThrowsThePlayerUpAndForwardAndTheSpotComesBack()
    {
        Play();
        // The first tap grabs the mushroom and the second uses it; 0.3 s later the player is up
        // and past x = 3.2.
        Run("hold d 0.6", "tap e", "tap e", "wait 0.3");
        Assert.True(Playing("BoingGameObject"));
        Assert.True(Player.position.y > 1 && Player.position.x > 3.2f, $"{Player.position}");
        Assert.False(Shown("MushroomSpawn"));
        Run("wait 2");
        Assert.True(Shown("MushroomSpawn"));
        Assert.Null(Find("Prompt"));
        Run("hold a 0.3");
        Assert.NotNull(Find("Prompt"));
    }

    [Fact]
    public void CarrotIsRefusedAwayFromTheCeilingAndLiftsThePlayerOntoItBelow()
    {
        Play();
        // The carrot is grabbed at z = 5 and tried again back at the origin, where using it is
        // refused and it stays in the hat.
        Run("hold w 1", "tap e", "hold s 1", "tap e");
        Near(new Vector3(0, 0.5f, 0), Player.position);
        Assert.Equal(1, Find("Hat").transform.childCount);
        // Back at z = 5 the carrot is used and, after 2 s, the player stands on the ceiling at (0,
        // 5, 6) with the hat empty.
        Run("hold w 1", "tap e", "wait 2");
        Near(new Vector3(0, 5, 6), Player.position);
        Assert.Equal(0, Find("Hat").transform.childCount);
    }

    [Fact]
    public void TomatoBreaksTheWallAndTheSpotComesBack()
    {
        Play();
        Run("hold a 0.6", "tap e", "hold w 0.5", "tap e", "wait 0.3");
        Assert.Null(Find("Wall"));
        Assert.True(Playing("BoomGameObject"));
        Assert.False(Shown("TomatoSpawn"));
        Run("wait 2");
        Assert.True(Shown("TomatoSpawn"));

        Run("hold s 0.5", "tap e");
        // A finer frame step makes the tomato's travel measurable; the static value is restored in
        // finally so later tests keep 0.02.
        Engine.FrameTime = 0.01f;
        try
        {
            Run("tap e");
            float z = Find("Tomato(Clone)").transform.position.z;
            Run("wait 0.5");
            // The thrown tomato moves 5 units toward -z in 0.5 s, that is 10 units a second.
            Assert.Equal(z - 5, Find("Tomato(Clone)").transform.position.z, 1);
        }
        finally
        {
            Engine.FrameTime = 0.02f;
        }
    }

    [Fact]
    public void BeerFinishesTheLevel()
    {
        Play();
        // 2.4 s forward at 5 units a second reaches z = 12, where the beer is.
        Run("hold w 2.4", "tap e");
        Assert.True(Playing("BeerWinGameObject") && Playing("GokuSoundGameObject"));
        Run("wait 2.2");
        Assert.Null(Find("Model"));
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Run("wait 2");
        Assert.Equal("Epilogue", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ResetReloadsTheLevel()
    {
        Play();
        Run("wait 1", "hold w 1", "tap r");
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
        Near(new Vector3(0, 0.5f, 0), Player.position);
        // Right after the reload the fade is nearly opaque, so alpha is above 0.9.
        Assert.True(Alpha("Fade") > 0.9f);
    }

    [Fact]
    public void FallingOffTheGroundPutsThePlayerBackAboveIt()
    {
        Play();
        // 2.5 s left reaches x = -12.5, off the ground; after the fall the player is put back near
        // (0, 0.5, 10).
        Run("hold a 2.5", "wait 1.5");
        Assert.True(Playing("DeathGameObject"));
        Near(new Vector3(0, 0.5f, 10), Player.position, 0.6f);
    }

    [Fact]
    public void EpilogueFadesAndReturnsToTheMenu()
    {
        // Build index 2 loads the epilogue directly, without going through the menu.
        SceneManager.LoadScene(2);
        Run("wait 2.1");
        Assert.Equal(0, Alpha("Panel"), 2);
        Run("wait 9.8");
        Assert.Equal(0, Alpha("EndPanel"), 2);
        Run("wait 1");
        Assert.True(Alpha("EndPanel") > 0);
        Run("wait 1.2");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ScenesComeToLife()
    {
        Run("wait 7.1");
        // The pickle is at the origin at 7.1 s and has moved to y = -2 by 8.6 s.
        Near(Vector3.zero, Find("Pickle").transform.position);
        Run("wait 1.5");
        Near(new Vector3(0, -2, 0), Find("Pickle").transform.position);

        Run("click Play", "wait 0.3");
        // 0.3 s after Play the level's fade is partway through, neither clear nor opaque.
        Assert.True(Alpha("Fade") is > 0 and < 1);
        Assert.Equal(1, Alpha("Hint"), 2);
        Assert.True(Playing("WindObject") && Playing("MusicGameObject") && Playing("BgSoundObject"));
        Run("hold w 1");
        Assert.Equal(0, Alpha("Fade"), 2);
        Assert.True(Find("Sun").transform.rotation.eulerAngles.z > 5);
        Near(Find("Main Camera").transform.forward, Find("Prompt").transform.forward);
        Run("wait 11");
        Assert.Equal(0, Alpha("Hint"), 2);
    }
}
