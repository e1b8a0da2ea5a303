using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh prefs file and the example's scenes, and plays them as Program does.
/// </summary>
public abstract class Play
{
    protected static readonly string[] Colours = { "Red", "Blue", "Green", "Orange", "Purple", "Yellow" };
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "colour-call-test-prefs.txt");

    protected Play()
    {
        File.Delete(prefsFile);
        Engine.OpenPrefs(prefsFile);
        Time.timeScale = 1;
        Scenes.Register();
    }

    /// <summary>Loads Game, lets the scene's fields be set before the countdown, and runs it to the first call.</summary>
    protected static LevelManager StartGame(System.Action<LevelManager> setUp = null)
    {
        Engine.LoadScene("Game");
        Engine.Run(0);
        LevelManager level = Object.FindObjectOfType<LevelManager>();
        setUp?.Invoke(level);
        Engine.Run(5.5f);
        return level;
    }

    protected static void Tap(int colour, int times = 1)
    {
        for (int i = 0; i < times; i++) Assert.True(Program.Tap(Colours[colour] + " Button"));
    }

    /// <summary>Taps the answer to the call that LevelManager holds, then waits out the check mark.</summary>
    protected static void Answer(LevelManager level)
    {
        int[] selectors = { level.colorSelector, level.colorSelector2, level.colorSelector3 };
        int[] counts = { level.timesToClick, level.timesToClick1, level.timesToClick2 };
        int colours = level.round1 ? 1 : level.round2 ? 2 : 3;
        bool multi = level.multi;
        for (int i = 0; i < colours; i++) Tap(selectors[i], multi ? counts[i] : 1);
        Assert.True(level.checkMark.activeSelf);
        Engine.Run(1.1f);
    }

    /// <summary>Taps a colour that the round 1 call doesn't name, then waits out the x mark.</summary>
    protected static void Miss(LevelManager level)
    {
        int health = level.theLifeManager.health;
        Tap((level.colorSelector + 1) % Colours.Length);
        Engine.Run(1.1f);
        Assert.Equal(health - 1, level.theLifeManager.health);
    }

    protected static int Hearts()
    {
        int shown = 0;
        foreach (GameObject heart in Engine.Objects)
            if (heart.name == "Heart(Clone)" && heart.activeInHierarchy) shown++;
        return shown;
    }
}
