/*
 * Settles coins on each load of the game scene and runs the game-over screen. Its Awake comment
 * covers the coin handling. GameOver stops time, shows an ad when the load counter equals
 * displayCount and then picks a new target from 2 to 5. It also shows this menu and pauses clicks
 * and music. Update saves the counter and total every frame, which also stores the increment made
 * in Awake. Both exit buttons set time back to 1 before loading a scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class DeathMenu : MonoBehaviour
{
    public string mainMenu, currentLevel;

    public int adCounter, coinAmount, coinTotal, displayCount;

    public AdHandler theAdHandler;

    public Playlist thePlayslist;
    public ObjectClick objectClickScript;

    /// <summary>
    /// Runs on every load of this scene: the saved CoinAmount is added to the total once, then
    /// cleared, and the load counts toward the next ad.
    /// </summary>
    private void Awake()
    {
        if (PlayerPrefs.HasKey("AdCounter"))
        {
            adCounter = PlayerPrefs.GetInt("AdCounter");
        }
        if (PlayerPrefs.HasKey("CoinAmount"))
        {
            coinAmount = PlayerPrefs.GetInt("CoinAmount");
        }
        if (PlayerPrefs.HasKey("CoinTotal"))
        {
            coinTotal = PlayerPrefs.GetInt("CoinTotal");
        }

        coinTotal += coinAmount;
        PlayerPrefs.SetInt("CoinTotal", coinTotal);
        PlayerPrefs.SetInt("CoinAmount", 0);
        PlayerPrefs.Save();
        adCounter += 1;


    }

    public void GameOver()
    {
        // With time at 0, LevelManager's timer, driven by Time.deltaTime, stops.
        Time.timeScale = 0;

        // Example: with displayCount 3, the third load shows an ad. A counter already past the
        // target resets to 0 without an ad.
        if(adCounter == displayCount)
        {
            theAdHandler.ShowAd();
            adCounter = 0;
            // The integer overload of Random.Range excludes its upper bound, so this yields 2 to
            // 5.
            displayCount = Random.Range(2, 6); 
        }
        else if(adCounter > displayCount)
        {
            adCounter = 0;
        }
        gameObject.SetActive(true);

        objectClickScript.paused = true;
        thePlayslist.play = false;
        
    }

    public void RestartGame()
    {
        // GameOver left time at 0, and the next scene's timers depend on it.
        Time.timeScale = 1;
        SceneManager.LoadScene(currentLevel);
    }

    public void QuitToMain()
    {
        
        Time.timeScale = 1;
        SceneManager.LoadScene(mainMenu);
    }

    public void Update()
    {
        PlayerPrefs.SetInt("AdCounter", adCounter);
        PlayerPrefs.SetInt("CoinTotal", coinTotal);
        PlayerPrefs.Save();
    }
}
