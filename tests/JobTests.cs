/*
 * Tests each job of the game from the scene where the player meets it, starting it through
 * Engine.LoadScene, advancing simulated time with Engine.Run and giving input with Program.Press
 * and Program.Tap. Each test inherits Play's constructor, which deletes and reopens the prefs
 * file, so coins, boosts and counts saved by one test never reach the next. The game tests go
 * through Play's StartGame, Answer, Miss and Hearts, and read LevelManager's fields to know which
 * colours the current call names.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each job the game does, from the scene where the player meets it.</summary>
public class JobTests : Play
{
    static Text TextOf(string name) => GameObject.Find(name).GetComponent<Text>();

    [Fact]
    public void SplashOpensTheMainMenuAfterWaitTime()
    {
        Engine.LoadScene("Splash");
        // 2.9 s still shows Splash and 3.1 s shows MainMenu, so the switch has to fall between
        // those two times.
        Engine.Run(2.9f);
        Assert.Equal("Splash", Engine.SceneName);
        Engine.Run(0.2f);
        Assert.Equal("MainMenu", Engine.SceneName);
    }

    [Fact]
    public void MainMenuLoopsItsTuneAndOpensLoadingAndStore()
    {
        Engine.LoadScene("MainMenu");
        // A hundred seconds pass before the check, so the tune must keep playing over a long
        // stretch and not just at the start.
        Engine.Run(100);
        Assert.True(GameObject.Find("Menu Music").GetComponent<AudioSource>().isPlaying);
        Assert.True(Program.Press("Play"));
        Assert.Equal("Loading", Engine.SceneName);
        // Pressing Play left the menu, so it is loaded again before Store is pressed.
        Engine.LoadScene("MainMenu");
        Assert.True(Program.Press("Store"));
        Assert.Equal("Store", Engine.SceneName);
    }

    [Fact]
    public void LoadingAsksForATouchAfterThreeSecondsThenOpensGame()
    {
        Engine.LoadScene("Loading");
        Engine.Run(0.5f);
        Text loading = TextOf("Loading Text");
        Assert.Equal("Loading...", loading.text);
        // The alpha is read before the tap and must differ after it: at half a second the label is
        // still changing and a tap does not yet open Game.
        float alpha = loading.color.a;
        Program.Tap("Loading Text");
        Assert.NotEqual(alpha, loading.color.a);
        // That makes 3.1 s in all, past the three-second wait, yet the scene stays Loading until
        // the next tap.
        Engine.Run(2.6f);
        Assert.Equal("Loading", Engine.SceneName);
        Assert.Equal("PRESS TO PLAY", loading.text);
        Assert.Equal((0f, 1f, 0f), (loading.color.r, loading.color.g, loading.color.b));
        Program.Tap("Loading Text");
        Assert.Equal("Game", Engine.SceneName);
    }

    [Fact]
    public void CountdownBeepsEachNumberLaysOutTheButtonsThenStartsTheGame()
    {
        Engine.LoadScene("Game");
        // After one Run(0) the countdown reads 6, and the set of button positions must hold six
        // entries, so no two buttons share a place.
        Engine.Run(0);
        Assert.Equal("6", TextOf("Count Down").text);
        HashSet<(float, float)> places = new HashSet<(float, float)>();
        foreach (string colour in Colours)
        {
            Transform button = GameObject.Find(colour + " Button").transform;
            places.Add((button.position.x, button.position.y));
        }
        Assert.Equal(6, places.Count);

        AudioSource beep = GameObject.Find("Beep").GetComponent<AudioSource>();
        int beeps = 0;
        bool wasPlaying = false;
        // Only frames where isPlaying turns from false to true are counted, so a beep heard over
        // several frames counts once; these 165 frames must hold five beeps and the end of the
        // countdown.
        for (int frame = 0; frame < 165; frame++)
        {
            Engine.Run(0);
            if (beep.isPlaying && !wasPlaying) beeps++;
            wasPlaying = beep.isPlaying;
        }
        Assert.Equal(5, beeps);
        Assert.Null(GameObject.Find("Count Down"));
        Assert.True(GameObject.Find("Playlist").GetComponent<AudioSource>().isPlaying);
        // The first call names one colour, optionally with X2 or X3 for repeated taps, and ends
        // with an exclamation mark.
        Assert.Matches("^(RED|BLUE|GREEN|ORANGE|PURPLE|YELLOW)( X[23])?!$", TextOf("Call").text);
    }

    [Fact]
    public void ARightTapScoresAndMovesTheButtonsAWrongOneCostsALife()
    {
        // threshold is set to 0 before the countdown; the loop below taps once per call and
        // expects one point for it.
        LevelManager level = StartGame(setUp => setUp.threshold = 0);
        HashSet<string> layouts = new HashSet<string>();
        for (int answer = 1; answer <= 3; answer++)
        {
            string layout = "";
            // The x positions of the six buttons form one key per call; more than one distinct key
            // over three calls shows the buttons moved.
            foreach (string colour in Colours) layout += GameObject.Find(colour + " Button").transform.position.x + ";";
            layouts.Add(layout);
            Tap(level.colorSelector);
            // Right after a correct tap the buttons are hidden, and 1.1 s later score and round
            // have both gone up by one.
            Assert.Null(GameObject.Find("Red Button"));
            Engine.Run(1.1f);
            Assert.Equal(answer, level.theScoreManager.scoreCount);
            Assert.Equal(answer, level.theScoreManager.roundCount);
        }
        Assert.True(layouts.Count > 1);
        Assert.Equal("3", TextOf("Score").text);

        // A miss costs a point and a life: score 3 to 2, health 3 to 2.
        Miss(level);
        Assert.Equal(2, level.theScoreManager.scoreCount);
        Assert.Equal(2, level.theLifeManager.health);
    }

    [Fact]
    public void RoundOneShowsTheCalledColourOtherRoundsRandomOnes()
    {
        // Listed in the order of Colours, so index colorSelector gives the colour the call names;
        // Orange and Purple become Color by dividing each byte by 255.
        Color[] called = { Color.red, Color.blue, Color.green, new Color32(255, 132, 0, 255), new Color32(146, 0, 255, 255), Color.yellow };
        LevelManager level = StartGame();
        Assert.Equal(called[level.colorSelector], level.theBackgroundColor.rend.GetColor());
        Assert.Equal(called[level.colorSelector], TextOf("Call").color);

        // With roundCount past round one, round2Threshold 100 and round3Threshold 0, each
        // following call is a round 2 call, by the rule RuleTests checks.
        level.theScoreManager.roundCount = 11;
        level.round2Threshold = 100;
        level.round3Threshold = 0;
        HashSet<(Color, Color)> drawn = new HashSet<(Color, Color)>();
        for (int answer = 0; answer < 4; answer++)
        {
            Answer(level);
            Assert.True(level.round2);
            Color panel = level.theBackgroundColor.rend.GetColor();
            // In round 2 the panel still shows one of the six called colours, but the (panel, call
            // text colour) pairs must vary over four calls.
            Assert.Contains(panel, called);
            drawn.Add((panel, TextOf("Call").color));
        }
        Assert.True(drawn.Count > 1);
    }

    [Fact]
    public void HeartsShowHealthAMissHidesOneAndAHundredPointsAddOne()
    {
        LevelManager level = StartGame(setUp => setUp.threshold = 0);
        // A fresh game shows three active Heart(Clone) objects, one per point of health.
        Assert.Equal(3, Hearts());
        Miss(level);
        Assert.Equal(2, Hearts());
        // 99 plus the point from Answer makes 100, which adds a heart and takes health from 2 back
        // to 3.
        level.theLifeManager.score = 99;
        Answer(level);
        Assert.Equal(3, Hearts());
        Assert.Equal(3, level.theLifeManager.health);

        // Eight extra lives are given and a frame is run so the button shows; seven presses then
        // take health from 3 to 10.
        Object.FindObjectOfType<BoostsManager>().extraLifeCount = 8;
        Engine.Run(0);
        for (int press = 0; press < 7; press++) Assert.True(Program.Press("Extra Life"));
        level.theLifeManager.score = 99;
        // At 10 health neither the 100-point bonus nor the eighth press raises it, so health and
        // hearts both stop at 10.
        Answer(level);
        Assert.True(Program.Press("Extra Life"));
        Assert.Equal((10, 10), (Hearts(), level.theLifeManager.health));
    }

    [Fact]
    public void BoostsWorkAreSpentAndSavedAndHideAtZero()
    {
        LevelManager level = StartGame(setUp => setUp.threshold = 0);
        // Double XP makes the next correct answer worth 2 points instead of 1.
        Assert.True(Program.Press("Double XP"));
        Answer(level);
        Assert.Equal(2, level.theScoreManager.scoreCount);

        Assert.True(Program.Press("Freeze Time"));
        float frozen = level.timerCount;
        // With Freeze Time on, two seconds pass without the timer moving; Add Time then adds
        // exactly 5.
        Engine.Run(2);
        Assert.Equal(frozen, level.timerCount);
        Assert.True(Program.Press("Add Time"));
        Assert.Equal(frozen + 5, level.timerCount);
        Assert.True(Program.Press("Extra Life"));
        Assert.Equal(4, level.theLifeManager.health);
        Assert.Equal(4, Hearts());

        // One press of each boost hides its button, and the file on disk then holds 0 for each
        // count, so the counts were saved and not only kept in memory.
        foreach (string boost in new[] { "Double XP", "Freeze Time", "Add Time", "Extra Life" })
            Assert.Null(GameObject.Find(boost));
        string saved = File.ReadAllText(prefsFile);
        foreach (string key in new[] { "DoubleXPCount", "FreezeTimeCount", "AddTimeCount", "ExtraLifeCount" })
            Assert.Contains(key + "=0", saved);
    }

    [Fact]
    public void GameOverStopsTheGameAndItsMenuRestartsOrGoesBack()
    {
        LevelManager level = StartGame(setUp => setUp.threshold = 0);
        // One correct answer then three misses: score 1 - 3 = -2 and health 3 to 0, which ends the
        // game.
        Answer(level);
        for (int miss = 0; miss < 3; miss++) Miss(level);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("Death Menu"));
        Assert.False(GameObject.Find("Playlist").GetComponent<AudioSource>().isPlaying);
        // A tap after game over leaves the score at -2, and the coin total saved for this game is
        // 0.
        Tap(level.colorSelector);
        Assert.Equal(-2, level.theScoreManager.scoreCount);
        Assert.Contains("CoinTotal=0", File.ReadAllText(prefsFile));

        Assert.True(Program.Press("Restart"));
        // Restart reloads the scene, so the new LevelManager is looked up after its 5.5 s
        // countdown.
        Engine.Run(5.5f);
        level = Object.FindObjectOfType<LevelManager>();
        Assert.True(level.start);
        // Health 0 and one frame are enough to bring up the death menu.
        level.theLifeManager.health = 0;
        Engine.Run(0);
        Assert.True(Program.Press("Main Menu"));
        Assert.Equal("MainMenu", Engine.SceneName);
        Assert.True(Program.Press("Play"));
        // The Loading prompt still appears within 3.2 s after a game over that set the time scale
        // to 0.
        Engine.Run(3.2f);
        Assert.Equal("PRESS TO PLAY", TextOf("Loading Text").text);
    }

    [Fact]
    public void AWatchedAdGivesCoinsThatCountIntoTheNextGame()
    {
        LevelManager level = StartGame();
        level.theLifeManager.health = 0;
        Engine.Run(0);
        Assert.True(Program.Press("Watch Ad"));
        // Advertisement.Show reports Finished at once, so the reward lands during the press; the
        // first ad gives 25.
        Assert.Equal(25, level.theScoreManager.adRewardAmount);
        Assert.Equal("+ 25", TextOf("Reward Display").text);
        // The reward display is gone 1.1 s later; the second ad gives 50.
        Engine.Run(1.1f);
        Assert.Null(GameObject.Find("Reward Display"));
        Assert.True(Program.Press("Watch Ad"));

        Assert.True(Program.Press("Restart"));
        // 25 + 50 = 75 coins from the two ads, and the next game over, with no ads, still shows
        // 75, so the ad coins are counted once.
        Assert.Equal(75, Object.FindObjectOfType<DeathMenu>().coinTotal);
        Engine.Run(5.5f);
        Object.FindObjectOfType<LifeManager>().health = 0;
        Engine.Run(0);
        Assert.True(Program.Press("Restart"));
        Assert.Equal(75, Object.FindObjectOfType<DeathMenu>().coinTotal);
    }

    [Fact]
    public void StoreSellsABoostForCoinsThatTheNextGameHas()
    {
        // These prefs are set before the store loads: 120 coins and two Double XP.
        PlayerPrefs.SetInt("CoinTotal", 120);
        PlayerPrefs.SetInt("DoubleXPCount", 2);
        Engine.LoadScene("Store");
        Engine.Run(0);
        Assert.Equal("120", TextOf("Coin Total").text);
        Assert.True(Program.Press("Buy Add Time"));
        // No closes the dialog and buys nothing.
        Assert.True(Program.Press("No"));
        Assert.Null(GameObject.Find("Purchase Dialog"));
        Assert.True(Program.Press("Buy Double XP"));
        Assert.Contains("DOUBLE XP", TextOf("Purchase Dialog").text);
        // Yes takes 100 coins (120 to 20), raises Double XP from 2 to 3 and writes the new total
        // to the prefs file.
        Assert.True(Program.Press("Yes"));
        Assert.Equal("20", TextOf("Coin Total").text);
        Assert.Equal("3", TextOf("Double XP Count").text);
        Assert.Contains("CoinTotal=20", File.ReadAllText(prefsFile));

        Assert.True(Program.Press("Back"));
        Assert.Equal("MainMenu", Engine.SceneName);
        // The count bought in the store is what BoostsManager holds in the next game.
        StartGame();
        Assert.Equal(3, Object.FindObjectOfType<BoostsManager>().doubleXpCount);
    }

    [Fact]
    public void SongsFollowOneAnotherWhilePlayingAndStopAtGameOver()
    {
        LevelManager level = StartGame();
        level.stopCount = true;
        AudioSource music = GameObject.Find("Playlist").GetComponent<AudioSource>();
        Assert.Contains(music.clip, Object.FindObjectOfType<Playlist>().songList);
        // Running past the clip's length leaves music playing, so playback carries on past the end
        // of one song.
        Engine.Run(music.clip.length + 0.1f);
        Assert.True(music.isPlaying);
        AudioClip song = music.clip;
        Playlist playlist = Object.FindObjectOfType<Playlist>();
        // Pausing stops playback without changing the clip, and unpausing resumes that same clip
        // within one frame.
        playlist.pause = true;
        Engine.Run(1);
        Assert.Equal((false, song), (music.isPlaying, music.clip));
        playlist.pause = false;
        Engine.Run(0);
        Assert.Equal((true, song), (music.isPlaying, music.clip));
        level.theLifeManager.health = 0;
        Engine.Run(0);
        Assert.False(music.isPlaying);
    }
}
