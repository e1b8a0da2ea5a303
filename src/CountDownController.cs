/*
 * Runs the countdown before play. Start sets normal time scale and builds the buttons through
 * Spawner. Update then lowers theCount by frame time, shows its rounded value and plays one sound
 * as each whole number from 5 down to 0 is first reached. Once the count drops below 1, it hides
 * the countdown object, starts the playlist and sets the LevelManager flags that begin the first
 * question.
 */
using UnityEngine.UI;
using UnityEngine;

public class CountDownController : MonoBehaviour
{
    public Text countText;
    public float theCount;
    public Spawner spawner;
    public LevelManager levelManager;
    public Playlist thePlaylist;
    public AudioManager theAudioManager;

    bool play5, play4, play3, play2, play1, play0;

    // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale may still be 0 from DeathMenu.GameOver, and Time.deltaTime would then not
        // advance the count.
        Time.timeScale = 1f;
        spawner.CreateButtons();

        play5 = true;
        play4 = true;
        play3 = true;
        play2 = true;
        play1 = true;
        play0 = true;

    }

    // Update is called once per frame
    void Update()
    {
        theCount -= Time.deltaTime;

        countText.text = "" + Mathf.Round(theCount);

        // The rounded value stays the same over many frames, so each flag lets its number sound
        // only once. The else-if chain plays at most one sound per frame.
        if (Mathf.Round(theCount) == 5 && play5)
        {
            theAudioManager.PlayAudio();
            play5 = false;
        }
        else if (Mathf.Round(theCount) == 4 && play4)
        {
            theAudioManager.PlayAudio();
            play4 = false;
        }
        else if(Mathf.Round(theCount) == 3 && play3)
        {
            theAudioManager.PlayAudio();
            play3 = false;
        }
        else if (Mathf.Round(theCount) == 2 && play2)
        {
            theAudioManager.PlayAudio();
            play2 = false;
        }
        else if (Mathf.Round(theCount) == 1 && play1)
        {
            theAudioManager.PlayAudio();
            play1 = false;
        }
        else if (Mathf.Round(theCount) == 0 && play0)
        {
            theAudioManager.PlayAudio();
            play0 = false;
        }

        // Mathf.Round(0.9) is 1, so this branch is reached while the display still reads 1.
        if (theCount < 1)
        {
            GameObject.FindWithTag("InitialCountDown").SetActive(false);
            thePlaylist.play = true;
            // selectRound together with start makes LevelManager's next Update choose the first
            // question.
            levelManager.selectRound = true;
            levelManager.start = true;     
        }
    }
}
