/*
 * Keeps the player's stock of four boosts and spends one per call. Awake loads the counts from
 * PlayerPrefs, and any missing key keeps its Inspector value. Each boost call changes LevelManager
 * or LifeManager state and saves the new count at once. Update shows a boost's button only while
 * its count is positive, so a count of 0 hides the button on the next frame. The two managers are
 * looked up in Start, so boosts can only be used after Start has run.
 */
using UnityEngine.UI;
using UnityEngine;

public class BoostsManager : MonoBehaviour
{
    LevelManager theLevelManager;
    LifeManager theLifeManager;

    public ScoreManager theScoreManager;
    public GameObject doubleXpObject, freezeTimeObject, addTimeObject, extraLifeObject;

    public int doubleXpCount, freezeTimeCount, addTimeCount, extraLifeCount;
    private void Awake()
    {
        if (PlayerPrefs.HasKey("DoubleXPCount"))
        {
            doubleXpCount = PlayerPrefs.GetInt("DoubleXPCount");
        }
        if (PlayerPrefs.HasKey("FreezeTimeCount"))
        {
            freezeTimeCount = PlayerPrefs.GetInt("FreezeTimeCount");
        }
        if (PlayerPrefs.HasKey("AddTimeCount"))
        {
            addTimeCount = PlayerPrefs.GetInt("AddTimeCount");
        }
        if (PlayerPrefs.HasKey("ExtraLifeCount"))
        {
            extraLifeCount = PlayerPrefs.GetInt("ExtraLifeCount");
        }
    }

    private void Start()
    {
        theLevelManager = FindObjectOfType<LevelManager>();
        theLifeManager = FindObjectOfType<LifeManager>();
    }

    public void DoubleXP()
    {
        // Doubles every later per-tap and per-answer award. Repeated use compounds, so an award of
        // 10 becomes 20, then 40.
        theLevelManager.amountToGive = theLevelManager.amountToGive * 2;
        doubleXpCount -= 1;
        PlayerPrefs.SetInt("DoubleXPCount", doubleXpCount);
        PlayerPrefs.Save();
    }

    public void FreezeTime()
    {
        // LevelManager's ActivationRoutine clears stopCount one second after the next answer, so
        // the freeze lasts only until the current question ends.
        theLevelManager.stopCount = true;
        freezeTimeCount -= 1;
        PlayerPrefs.SetInt("FreezeTimeCount", freezeTimeCount);
        PlayerPrefs.Save();
    }

    public void AddTime()
    {
        // ActivationRoutine resets timerCount to 5 after each answer, so the extra 5 seconds apply
        // only to the current question.
        theLevelManager.timerCount += 5;
        addTimeCount -= 1;
        PlayerPrefs.SetInt("AddTimeCount", addTimeCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Raises both lifeCount (the heart index) and health. addLife makes LifeManager show the heart
    /// at the new lifeCount. At ten hearts, the most LifeManager holds, the boost is kept.
    /// </summary>
    public void ExtraLife()
    {
        if (theLifeManager.lifeCount >= 9) return;
        theLifeManager.lifeCount += 1;
        theLifeManager.health += 1;
        theLifeManager.addLife = true;
        extraLifeCount -= 1;
        PlayerPrefs.SetInt("ExtraLifeCount", extraLifeCount);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Keeps each button's visibility in line with its saved count.
    /// </summary>
    private void Update()
    {
        if(doubleXpCount <= 0)
        {
            doubleXpObject.SetActive(false);
        }
        else if (doubleXpCount > 0)
        {
            doubleXpObject.SetActive(true);
        }

        if(freezeTimeCount <= 0)
        {
            freezeTimeObject.SetActive(false);
        }
        else if (freezeTimeCount > 0)
        {
            freezeTimeObject.SetActive(true);
        }

        if (addTimeCount <= 0)
        {
            addTimeObject.SetActive(false);
        }
        else if (addTimeCount > 0)
        {
            addTimeObject.SetActive(true);
        }

        if (extraLifeCount <= 0)
        {
            extraLifeObject.SetActive(false);
        }
        else if (extraLifeCount > 0)
        {
            extraLifeObject.SetActive(true);
        }
    }
}
