/*
 * Shows Unity Ads videos and gives a coin reward that grows each time a video finishes. Both show
 * methods send the result to HandleAdResult. On a finished video it adds coinsToGive to
 * ScoreManager.adRewardAmount, saves that sum under CoinAmount, flashes the amount for one
 * real-time second and raises the next reward by 25 until it reaches 250. A skipped or failed
 * video changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;

public class AdHandler : MonoBehaviour
{

    public GameObject RewardDisplay;
    public ScoreManager theScoreManager;
    public Text rewardDisplayText, rewardText;

    int coinsToGive, capAmount;

    private void Awake()
    {
        coinsToGive = 25;
        capAmount = 250;

        rewardText.text = "" + Mathf.Round(coinsToGive);
    }

    void Update()
    {
        // Refreshed every frame because HandleAdResult raises coinsToGive after each finished
        // video.
        rewardText.text = "" + Mathf.Round(coinsToGive);
    }


    public void ShowAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show("video", new ShowOptions
            {
                resultCallback = HandleAdResult
            });
        }
    }
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo", new ShowOptions
            {
                resultCallback = HandleAdResult
            });
        }
    }
    void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // StartCoroutine runs DisplayReward up to its first yield at once, so the popup
                // shows the amount credited here, before the raise below.
                StartCoroutine(DisplayReward());
                theScoreManager.adRewardAmount += coinsToGive;
                PlayerPrefs.SetInt("CoinAmount", theScoreManager.adRewardAmount);
                PlayerPrefs.Save();
                // Steps of 25 from 25 reach 250 after nine finished videos, and the reward then
                // stays at 250.
                if (coinsToGive != capAmount)
                {
                    coinsToGive += 25;
                }
                break;
            case ShowResult.Skipped:

                break;
            case ShowResult.Failed:

                break;
        }
    }
    IEnumerator DisplayReward()
    {
        RewardDisplay.SetActive(true);
        rewardDisplayText.text = "+ " + Mathf.Round(coinsToGive);

        // Real-time wait, so the popup still closes while DeathMenu.GameOver holds Time.timeScale
        // at 0.
        yield return new WaitForSecondsRealtime(1f);

        RewardDisplay.SetActive(false);

    }
}
