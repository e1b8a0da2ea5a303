/*
 * Runs each question of the colour game. CountDownController sets start and selectRound. Update
 * then picks a round (one, two or three colours), a question kind (a single tap, an ordered
 * sequence or tap counts) and the colours, writes the prompt, runs the timer and raises difficulty
 * every five correct answers. Button presses arrive through ColorPressed, which checks each tap
 * against the chosen colours and counts. ActivationRoutine ends a question either way. It adjusts
 * score in ScoreManager and LifeManager, asks LifeManager to take a life on a miss, rebuilds the
 * buttons, resets the timer to 5 and sets selectRound so that the next Update picks a new
 * question.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    public GameObject checkMark, xMark, theDeathMenu, theButtons;
    public int colorSelector, colorSelector2, colorSelector3, threshold;
    /// <summary>
    /// amountToGive is the points given per correct tap and per finished question, and
    /// BoostsManager.DoubleXP doubles it.
    /// </summary>
    public int health, amountToGive, maxClicks, roundSelector, picker, round2Threshold, round3Threshold;
    public int timesToClick, timesToClick1, timesToClick2, thresholdStepper;
    public double difficulty, highestDifficulty;
    public Text buttonMasterSays, timer;
    public float timerCount;
    public Spawner spawner;
    public ScoreManager theScoreManager;
    public LifeManager theLifeManager;
    public BackGroundColor theBackgroundColor;
    public ObjectClick objectClickScript;
    public AudioManager theAudioManager;

    /// <summary>
    /// Colour names in the same order as BackGroundColor's colour list, so one index names and
    /// tints the same colour.
    /// </summary>
    List<string> colors = new List<string>();
    /// <summary>
    /// Taps recorded in rounds 2 and 3; a sequence question is judged against these, and
    /// ActivationRoutine clears the list after every answer.
    /// </summary>
    List<int> selectedColors = new List<int>();
    public bool selectColor, selectRound;
    public bool start;

    /// <summary>
    /// After a round is chosen, exactly one of these is true.
    /// </summary>
    public bool round1, round2, round3;

    /// <summary>
    /// Pauses the timer; ActivationRoutine sets it during the one-second feedback and
    /// BoostsManager.FreezeTime sets it for the rest of a question.
    /// </summary>
    public bool stopCount;

    /// <summary>
    /// Question kind: one tap, an ordered sequence of colours, or a count of taps per colour; each
    /// pick sets exactly one.
    /// </summary>
    public bool single, multi, sequence;
    
    // Start is called before the first frame update
    void Start()
    {
        colors.Add("RED");
        colors.Add("BLUE");
        colors.Add("GREEN");
        colors.Add("ORANGE");
        colors.Add("PURPLE");
        colors.Add("YELLOW");

        checkMark.SetActive(false);
        xMark.SetActive(false);
        theDeathMenu.SetActive(false);
        stopCount = false;
        // No round is active until the countdown sets start and selectRound.
        round1 = false;
        round2 = false;
        round3 = false;
        difficulty = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (start)
        {           
            if (selectRound)
            {
                objectClickScript.paused = false;
                // While roundCount is at most 10, every question is a round-1 question.
                if (theScoreManager.roundCount <= 10)
                {
                    round1 = true;
                    round2 = false;
                    round3 = false;
                    selectRound = false;
                    selectColor = true;
                }
                else if (theScoreManager.roundCount > 10)
                {
                    // The integer range gives 1 to 99. A roll above round2Threshold gives round 1,
                    // a roll from round3Threshold + 1 up to round2Threshold gives round 2, and a
                    // roll at or below round3Threshold gives round 3. Example with thresholds 60
                    // and 30: 75 gives round 1, 45 gives round 2 and 30 gives round 3. Once
                    // round2Threshold reaches 99, round 1 no longer appears here.
                    roundSelector = Random.Range(1, 100);

                    if(roundSelector > round2Threshold)
                    {
                        round1 = true;
                        round2 = false;
                        round3 = false;
                        selectRound = false;
                        selectColor = true;
                    }
                    else if (roundSelector == round2Threshold || (roundSelector < round2Threshold && roundSelector > round3Threshold))
                    {
                        round2 = true;
                        round1 = false;
                        round3 = false;
                        selectRound = false;
                        selectColor = true;
                    }
                    else if (roundSelector == round3Threshold || (roundSelector < round3Threshold))
                    {
                        round3 = true;
                        round2 = false;
                        round1 = false;
                        selectRound = false;
                        selectColor = true;
                    }

                }
            }
            if (selectColor)
            {
                // Cleared so that a single or sequence question, which sets no counts, is
                // penalised only the fixed 1 point in ActivationRoutine.
                timesToClick = 0;
                timesToClick1 = 0;
                timesToClick2 = 0;

                if (round1)
                {
                    // The roll is 1 to 49. Above threshold it gives a single tap, otherwise
                    // counted taps. With threshold 20, rolls 21 to 49 (29 of 49) give a single
                    // tap. Once threshold reaches 49, every question is counted.
                    picker = Random.Range(1, 50);

                    if (picker > threshold)
                    {
                        colorSelector = Random.Range(0, colors.Count);
                        single = true;
                        sequence = false;
                        multi = false;
                        selectColor = false;
                        buttonMasterSays.text = colors[colorSelector] + "!" ;
                        
                    }
                    else if (picker <= threshold)
                    {
                        colorSelector = Random.Range(0, colors.Count);
                        // The upper bound is excluded, so a maxClicks of 5 gives counts from 2 to
                        // 4.
                        timesToClick = Random.Range(2, maxClicks);
                        multi = true;
                        sequence = false;
                        single = false;
                        selectColor = false;
                        // For example "RED X3!"; ColorPressed rewrites this after each tap so that
                        // the remaining count shows.
                        buttonMasterSays.text = colors[colorSelector] + " X" + timesToClick + "!";
                    }
                }

                if (round2)
                {
                    picker = Random.Range(1, 50);

                    if (picker > threshold)
                    {
                        colorSelector = Random.Range(0, colors.Count);
                        // A sequence may repeat a colour, as in "BLUE BLUE!", because taps are
                        // matched by position.
                        colorSelector2 = Random.Range(0, colors.Count);
                        sequence = true;
                        multi = false;
                        single = false;
                        selectColor = false;
                        buttonMasterSays.text = colors[colorSelector] + " " + colors[colorSelector2] + "!"; ;
                    }
                    else if (picker <= threshold)
                    {
                        colorSelector = Random.Range(0, colors.Count);
                        colorSelector2 = Random.Range(0, colors.Count);
                        // Counted colours must differ, since ColorPressed tests each colour
                        // separately and a repeated colour would lower both counts on one tap.
                        while (colorSelector == colorSelector2)
                        {
                            colorSelector = Random.Range(0, colors.Count);
                        }
                        timesToClick = Random.Range(2, maxClicks);
                        timesToClick1 = Random.Range(2, maxClicks);
                        multi = true;
                        single = false;
                        sequence = false;
                        selectColor = false;
                        buttonMasterSays.text = colors[colorSelector] + " X" + timesToClick + " " + colors[colorSelector2] + " X" + timesToClick1 + "!"; ;
                    }
                }

                if (round3)
                {
                    picker = Random.Range(1, 50);

                    if (picker > threshold)
                    {
                        colorSelector = Random.Range(0, colors.Count);
                        colorSelector2 = Random.Range(0, colors.Count);
                        colorSelector3 = Random.Range(0, colors.Count);
                        sequence = true;
                        multi = false;
                        single = false;
                        selectColor = false;
                        buttonMasterSays.text = colors[colorSelector] + " " + colors[colorSelector2] + " " + colors[colorSelector3] + "!"; ;
                    }
                    else if (picker <= threshold)
                    {
                        colorSelector = Random.Range(0, colors.Count);
                        colorSelector2 = Random.Range(0, colors.Count);
                        colorSelector3 = Random.Range(0, colors.Count);
                        // First rerolls colorSelector until it differs from the other two.
                        while (colorSelector == colorSelector2 || colorSelector == colorSelector3)
                        {
                            colorSelector = Random.Range(0, colors.Count);
                        }
                        // Then rerolls colorSelector2 until it differs from both, which also
                        // settles a clash between the second and third colours. With six colours
                        // both loops end.
                        while (colorSelector2 == colorSelector || colorSelector2 == colorSelector3)
                        {
                            colorSelector2 = Random.Range(0, colors.Count);
                        }
                        timesToClick = Random.Range(2, maxClicks);
                        timesToClick1 = Random.Range(2, maxClicks);
                        timesToClick2 = Random.Range(2, maxClicks);
                        multi = true;
                        sequence = false;
                        single = false;
                        selectColor = false;
                        buttonMasterSays.text = colors[colorSelector] + " X" + timesToClick + " " + colors[colorSelector2] + " X" + timesToClick1 + " " + colors[colorSelector3] + " X" + timesToClick2 + "!"; ;
                    }
                }
            }

            // ActivationRoutine adds one per correct answer. Every fifth one, the round thresholds
            // rise by 20 and 16, the counted-tap threshold rises by 10 and maxClicks by 1, so
            // counts of 2 to 3 become 2 to 4.
            if (thresholdStepper == 5)
            {
                round2Threshold += 20;
                round3Threshold += 16;
                threshold += 10;
                
                maxClicks++;
                thresholdStepper = 0;
            }
            // Runs on scaled time, so it stops while DeathMenu holds the time scale at 0.
            if (!stopCount)
            {
                timerCount -= Time.deltaTime;

                timer.text = "" + Mathf.Round(timerCount);
            }
            

            // ActivationRoutine resets timerCount to 5 before its first yield, so a timeout starts
            // only one miss.
            if(timerCount < 0)
            {
                StartCoroutine(ActivationRoutine(false));                
            }
        }    
    }

    /// <summary>
    /// Judges one button press, given as an index into colors, against the current question.
    /// </summary>
    public void ColorPressed(int colorPressed)
    {
        if (round1)
        {
            if (single)
            {
                // A single question is decided by its one tap.
                if (colorPressed == colorSelector)
                {
                    StartCoroutine(ActivationRoutine(true));
                }
                else
                {
                    StartCoroutine(ActivationRoutine(false));
                }
            }

            else if (multi)
            {
                // Each correct tap pays amountToGive at once, and ActivationRoutine adds one more
                // award on completion. Example: with 10 points and 3 taps, 30 + 10 = 40.
                if (colorPressed == colorSelector)
                {
                    timesToClick -= 1;
                    theScoreManager.scoreCount += amountToGive;
                    theLifeManager.score += amountToGive;
                    buttonMasterSays.text = colors[colorSelector] + " X" + timesToClick + "!";

                    if (timesToClick == 0)
                    {
                        StartCoroutine(ActivationRoutine(true));
                    }                    
                }
                else if (colorPressed != colorSelector)
                {
                    // The wrong colour ends the question at once, and the unused taps count
                    // against the score in ActivationRoutine.
                    StartCoroutine(ActivationRoutine(false));
                }
            }
        }
        else if (round2)
        {
            // Every tap is recorded, but only sequence questions read the list.
            selectedColors.Add(colorPressed);
            
            if (sequence)
            {               
                // Judged only at the second tap, so both colour and order must match.
                if (selectedColors.Count == 2)
                {
                    if (selectedColors[0] == colorSelector && selectedColors[1] == colorSelector2)
                    {
                        StartCoroutine(ActivationRoutine(true));
                    }
                    else
                    {
                        StartCoroutine(ActivationRoutine(false));
                    }
                }
            }
            else if (multi)
            {
                // Counted colours are distinct, so at most one of these two branches lowers a
                // count per tap.
                if (colorPressed == colorSelector)
                {
                    timesToClick -= 1;
                    theScoreManager.scoreCount += amountToGive;
                    theLifeManager.score += amountToGive;
                    buttonMasterSays.text = colors[colorSelector] + " X" + timesToClick + " " + colors[colorSelector2] + " X" + timesToClick1 + "!";
                }

                if (colorPressed == colorSelector2)
                {
                    timesToClick1 -= 1;
                    theScoreManager.scoreCount += amountToGive;
                    theLifeManager.score += amountToGive;
                    buttonMasterSays.text = colors[colorSelector] + " X" + timesToClick + " " + colors[colorSelector2] + " X" + timesToClick1 + "!"; 
                }

                // While the first colour still has taps left, any other tap fails the question, so
                // the colours must be tapped in the order called. Tapping past zero, or a colour
                // that wasn't called, also fails.
                if (timesToClick == 0)
                {
                    if (timesToClick1 == 0)
                    {
                        StartCoroutine(ActivationRoutine(true));
                    }
                    else if (colorPressed != colorSelector && colorPressed != colorSelector2)
                    {
                        StartCoroutine(ActivationRoutine(false));
                    }
                }
                else if (colorPressed != colorSelector || timesToClick < 0 || timesToClick1 < 0)
                {
                    StartCoroutine(ActivationRoutine(false));
                }
            }
        }
        else if (round3)
        {
            selectedColors.Add(colorPressed);
            
            if (sequence)
            {
                // Judged only at the third tap, matching all three positions.
                if (selectedColors.Count == 3)
                {
                    if (selectedColors[0] == colorSelector && selectedColors[1] == colorSelector2 && selectedColors[2] == colorSelector3)
                    {
                        StartCoroutine(ActivationRoutine(true));
                    }
                    else
                    {
                        StartCoroutine(ActivationRoutine(false));
                    }
                }
            }

            else if (multi)
            {
                // At most one of the three branches fires per tap, since the counted colours are
                // distinct.
                if (colorPressed == colorSelector)
                {
                    timesToClick -= 1;
                    theScoreManager.scoreCount += amountToGive;
                    theLifeManager.score += amountToGive;
                    buttonMasterSays.text = colors[colorSelector] + " X" + timesToClick + " " + colors[colorSelector2] + " X" + timesToClick1 + " " + colors[colorSelector3] + " X" + timesToClick2 + "!";
                }

                if (colorPressed == colorSelector2)
                {
                    timesToClick1 -= 1;
                    theScoreManager.scoreCount += amountToGive;
                    theLifeManager.score += amountToGive;
                    buttonMasterSays.text = colors[colorSelector] + " X" + timesToClick + " " + colors[colorSelector2] + " X" + timesToClick1 + " " + colors[colorSelector3] + " X" + timesToClick2 + "!"; ;
                }

                if (colorPressed == colorSelector3)
                {
                    timesToClick2 -= 1;
                    theScoreManager.scoreCount += amountToGive;
                    theLifeManager.score += amountToGive;
                    buttonMasterSays.text = colors[colorSelector] + " X" + timesToClick + " " + colors[colorSelector2] + " X" + timesToClick1 + " " + colors[colorSelector3] + " X" + timesToClick2 + "!"; ;
                }

                // Same rule as round 2: the first colour's taps must run out first, then the
                // question succeeds when the other two counts also reach 0, and fails on a tap past
                // zero or a colour that wasn't called.
                if (timesToClick == 0)
                {
                    if (timesToClick1 == 0 && timesToClick2 == 0)
                    {
                        StartCoroutine(ActivationRoutine(true));
                    }
                    else if (timesToClick1 < 0 || timesToClick2 < 0 || (colorPressed != colorSelector && colorPressed != colorSelector2 && colorPressed != colorSelector3))
                    {
                        StartCoroutine(ActivationRoutine(false));
                    }
                }
                else if (colorPressed != colorSelector || timesToClick < 0 || timesToClick1 < 0 || timesToClick2 < 0)
                {
                    StartCoroutine(ActivationRoutine(false));
                }
            }
        }
    }

    /// <summary>
    /// Ends a question. Everything before the yield runs at once inside StartCoroutine. During the
    /// real-time second that follows, the buttons stay hidden and the timer stays stopped, even if
    /// the game is over and time is at 0.
    /// </summary>
    IEnumerator ActivationRoutine(bool correct)
    {
        if (correct)
        {         
            // Hidden so that no tap can reach ColorPressed while the answer is shown.
            theButtons.SetActive(false);
            stopCount = true;
            // A fresh 5 seconds for the next question, which also drops any time left or added.
            timerCount = 5f;
            // Counts toward the five-answer difficulty step in Update.
            thresholdStepper++;
            selectedColors.Clear();
            checkMark.SetActive(true);
            spawner.CreateButtons();
            // The next Update picks a new question while the buttons are still hidden.
            selectRound = true;
            // Lets BackGroundColor draw one new colour outside round 1.
            theBackgroundColor.change = true;
            // The completion award, given on top of any per-tap points.
            theScoreManager.scoreCount += amountToGive;
            theScoreManager.roundCount++;
            theLifeManager.score += amountToGive;
            yield return new WaitForSecondsRealtime(1f);
            theButtons.SetActive(true);
            checkMark.SetActive(false);
            stopCount = false;
        }
        else
        {
            theButtons.SetActive(false);
            stopCount = true;
            timerCount = 5f;
            selectedColors.Clear();
            xMark.SetActive(true);
            // LifeManager's Update reacts by hiding a heart, lowering health and setting its score
            // to 0.
            theLifeManager.loseLife = true;
            theScoreManager.scoreCount -= 1;
            // The penalty is 1 plus the taps still owed. Example: "RED X3 BLUE X2" with one RED
            // tap done, then a wrong colour, costs 1 + 2 + 2 = 5.
            theScoreManager.scoreCount -= timesToClick;
            theScoreManager.scoreCount -= timesToClick1;
            theScoreManager.scoreCount -= timesToClick2;
            theLifeManager.score -= 1;
            theLifeManager.score -= timesToClick;
            theLifeManager.score -= timesToClick1;
            theLifeManager.score -= timesToClick2;
            spawner.CreateButtons();
            selectRound = true;
            theBackgroundColor.change = true;
            yield return new WaitForSecondsRealtime(1f);
            theButtons.SetActive(true);
            xMark.SetActive(false);
            stopCount = false;
        }
    }
}
