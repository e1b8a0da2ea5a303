/*
 * Tests the rules the game's jobs rest on: how a call's round is picked, multi-tap and sequence
 * calls, what a miss costs, the timer, the difficulty steps, the bonus heart, ads and store
 * purchases. Most start through the local StartGame overload, which sets threshold, roundCount and
 * both round thresholds on LevelManager before the countdown, so the first call is picked from
 * known values; later calls are steered by changing the thresholds between answers.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : Play
{
    /// <summary>Starts a game whose first call is picked with these values set in the scene.</summary>
    static LevelManager StartGame(int threshold, int roundCount, int round2Threshold, int round3Threshold) => StartGame(setUp =>
    {
        setUp.threshold = threshold;
        // roundCount 9 leaves one more round-1 call; 11 puts the first call past round one.
        setUp.theScoreManager.roundCount = roundCount;
        setUp.round2Threshold = round2Threshold;
        setUp.round3Threshold = round3Threshold;
    });

    [Fact]
    public void RoundOneLastsTenCorrectAnswersThenTheSelectorAndThresholdsPickTheRound()
    {
        // From roundCount 9 the tenth answer is still round 1.
        LevelManager level = StartGame(0, 9, 100, 100);
        Answer(level);
        Assert.True(level.round1);
        Answer(level);
        // With both thresholds at 100 the pick is round 3, with only round3Threshold at 0 it is
        // round 2, and with both at 0 it is round 1, so round 3 wins when both allow it.
        Assert.True(level.round3);
        level.round3Threshold = 0;
        Answer(level);
        Assert.True(level.round2);
        level.round2Threshold = 0;
        Answer(level);
        Assert.True(level.round1);
    }

    [Fact]
    public void MultiTapsCountDownAndMustFollowTheCalledOrder()
    {
        // Two extra lives take health from 3 to 5, enough for the four wrong taps below.
        PlayerPrefs.SetInt("ExtraLifeCount", 2);
        // threshold 49 with roundCount 11, round2Threshold 100 and round3Threshold 0 gives a
        // round-2 multi-tap call.
        LevelManager level = StartGame(49, 11, 100, 0);
        for (int life = 0; life < 2; life++) Assert.True(Program.Press("Extra Life"));
        // Tapping the second called colour first is a miss at once.
        Tap(level.colorSelector2);
        Assert.True(level.xMark.activeSelf);
        Engine.Run(1.1f);

        int first = level.colorSelector, owed = level.timesToClick;
        Tap(first);
        // One tap on the first colour lowers the count in the call text: with 3 owed it reads the
        // colour name then X2.
        Assert.StartsWith(new[] { "RED", "BLUE", "GREEN", "ORANGE", "PURPLE", "YELLOW" }[first] + " X" + (owed - 1) + " ", level.buttonMasterSays.text);
        // Tapping the full count again makes owed + 1 taps in all, one too many, which is a miss.
        Tap(first, owed);
        Assert.True(level.xMark.activeSelf);
        Engine.Run(1.1f);

        int notCalled = 0;
        while (notCalled == level.colorSelector || notCalled == level.colorSelector2) notCalled++;
        Tap(level.colorSelector, level.timesToClick);
        Tap(notCalled);
        Assert.True(level.xMark.activeSelf);
        Engine.Run(1.1f);

        int score = level.theScoreManager.scoreCount, taps = level.timesToClick + level.timesToClick1;
        Answer(level);
        // A completed multi call scores one point per tap plus one: for counts 2 and 3 that is 2 +
        // 3 + 1 = 6.
        Assert.Equal(score + taps + 1, level.theScoreManager.scoreCount);

        level.round3Threshold = 100;
        Answer(level);
        // Round 3 names three different colours; one extra tap on the second colour is a miss.
        Assert.True(level.round3 && level.multi);
        Assert.Equal(3, new System.Collections.Generic.HashSet<int> { level.colorSelector, level.colorSelector2, level.colorSelector3 }.Count);
        Tap(level.colorSelector, level.timesToClick);
        Tap(level.colorSelector2, level.timesToClick1 + 1);
        Assert.True(level.xMark.activeSelf);
        Engine.Run(1.1f);
        Answer(level);
    }

    [Fact]
    public void SequencesAreJudgedOnceAllTapsAreInAndOnlyInOrder()
    {
        // threshold 0 with these values gives a round-2 sequence call.
        LevelManager level = StartGame(0, 11, 100, 0);
        Assert.True(level.round2 && level.sequence);
        Tap((level.colorSelector + 1) % Colours.Length);
        // A wrong first tap shows nothing yet; the call is judged only once the second tap comes
        // in.
        Assert.False(level.xMark.activeSelf);
        Tap(level.colorSelector2);
        Assert.True(level.xMark.activeSelf);
        Engine.Run(1.1f);
        level.round3Threshold = 100;
        Answer(level);

        Assert.True(level.round3 && level.sequence);
        Tap(level.colorSelector);
        Tap(level.colorSelector2);
        // In round 3, two right taps and a wrong third are judged a miss.
        Tap((level.colorSelector3 + 1) % Colours.Length);
        Assert.True(level.xMark.activeSelf);
        Engine.Run(1.1f);
        Answer(level);
    }

    [Fact]
    public void AMissCostsOnePlusTheTapsStillOwed()
    {
        LevelManager level = StartGame(setUp => setUp.threshold = 49);
        // With threshold 49 the first call needs timesToClick taps, and one tap already scores 1.
        int owed = level.timesToClick;
        Tap(level.colorSelector);
        Assert.Equal(1, level.theScoreManager.scoreCount);
        Miss(level);
        // The miss costs 1 plus the owed - 1 taps left: with 3 owed the score goes from 1 to 1 - 3
        // = -2.
        Assert.Equal(1 - (1 + owed - 1), level.theScoreManager.scoreCount);
    }

    [Fact]
    public void RunningOutOfTimeIsAMiss()
    {
        LevelManager level = StartGame(setUp => setUp.threshold = 0);
        // Just before the timer runs out nothing is judged; 0.2 s later the call is a miss costing
        // a point and a life, and the timer starts again at 5.
        Engine.Run(level.timerCount - 0.1f);
        Assert.False(level.xMark.activeSelf);
        Engine.Run(0.2f);
        Assert.True(level.xMark.activeSelf);
        Assert.Equal(-1, level.theScoreManager.scoreCount);
        Assert.Equal(2, level.theLifeManager.health);
        Assert.Equal(5f, level.timerCount);
    }

    [Fact]
    public void EveryFiveCorrectAnswersTheGameGetsHarder()
    {
        LevelManager level = StartGame(setUp => setUp.threshold = 0);
        for (int answer = 0; answer < 4; answer++) Answer(level);
        // Four answers leave the values unchanged; the fifth raises round2Threshold by 20,
        // round3Threshold by 16, threshold by 10 and maxClicks by 1.
        Assert.Equal((60, 30, 0, 4), (level.round2Threshold, level.round3Threshold, level.threshold, level.maxClicks));
        Answer(level);
        Assert.Equal((80, 46, 10, 5), (level.round2Threshold, level.round3Threshold, level.threshold, level.maxClicks));
    }

    [Fact]
    public void TheBonusHeartNeedsExactlyAHundredAndTheGameEndsOnlyAtNoHealth()
    {
        LevelManager level = StartGame(setUp => setUp.threshold = 0);
        // With amountToGive 2, score 99 becomes 101 and skips 100, so no heart is added and health
        // stays 3.
        level.amountToGive = 2;
        level.theLifeManager.score = 99;
        Answer(level);
        Assert.Equal(3, level.theLifeManager.health);
        Miss(level);
        Miss(level);
        Assert.Equal(1, level.theLifeManager.health);
        // Health 1 still plays; only the third miss, at 0 health, stops the game and shows the
        // death menu.
        Assert.True(level.start);
        Miss(level);
        Assert.False(level.start);
        Assert.True(level.theDeathMenu.activeSelf);
    }

    [Fact]
    public void AnAdShowsAtGameOverEveryDisplayCountGames()
    {
        // Prefs are fresh, so game overs are counted from the first: only the third shows an ad,
        // seen as a 25 reward because Show finishes at once.
        for (int game = 1; game <= 4; game++)
        {
            LevelManager level = StartGame();
            level.theLifeManager.health = 0;
            Engine.Run(0.1f);
            Assert.Equal(game == 3 ? 25 : 0, level.theScoreManager.adRewardAmount);
        }
    }

    [Fact]
    public void TheAdRewardGrowsBy25UpTo250()
    {
        LevelManager level = StartGame();
        level.theLifeManager.health = 0;
        Engine.Run(0);
        for (int ad = 0; ad < 11; ad++) Assert.True(Program.Press("Watch Ad"));
        // Each ad gives 25 more than the last up to 250, then stays there: 1375 for the first ten
        // plus 250 makes 1625.
        Assert.Equal(25 + 50 + 75 + 100 + 125 + 150 + 175 + 200 + 225 + 250 + 250, level.theScoreManager.adRewardAmount);
        // The Watch Ad label reads 250 once the cap is reached.
        Assert.Equal("250", GameObject.Find("Watch Ad").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void APurchaseWithoutEnoughCoinsTakesNothing()
    {
        // 140 coins are too few for Extra Life: Yes shows Insufficient Funds and leaves coins and
        // count as they were.
        PlayerPrefs.SetInt("CoinTotal", 140);
        Engine.LoadScene("Store");
        Assert.True(Program.Press("Buy Extra Life"));
        Assert.True(Program.Press("Yes"));
        Assert.NotNull(GameObject.Find("Insufficient Funds"));
        Assert.Equal((140, 0), (PlayerPrefs.GetInt("CoinTotal"), PlayerPrefs.GetInt("ExtraLifeCount")));
        Assert.True(Program.Press("OK"));
        Assert.Null(GameObject.Find("Insufficient Funds"));
    }

    [Fact]
    public void ABoostButtonShowsOnlyWhileItsSavedCountIsAboveZero()
    {
        // A saved count of 0 hides Freeze Time; Add Time at 2 stays shown after one press.
        PlayerPrefs.SetInt("FreezeTimeCount", 0);
        PlayerPrefs.SetInt("AddTimeCount", 2);
        StartGame();
        Assert.Null(GameObject.Find("Freeze Time"));
        Assert.True(Program.Press("Add Time"));
        Assert.NotNull(GameObject.Find("Add Time"));
    }
}
