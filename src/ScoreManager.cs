using UnityEngine.UI;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public Text scoreText, adRewardText;
    /// <summary>
    /// LevelManager keeps scoreCount and raises roundCount on each correct answer; AdHandler adds the
    /// coins of each finished ad to adRewardAmount.
    /// </summary>
    public int scoreCount, roundCount, adRewardAmount;

    // Update is called once per frame
    void Update()
    {
        scoreText.text = "" + scoreCount;
        adRewardText.text = "+ " + adRewardAmount;
    }
}
