using System.Collections.Generic;
using UnityEngine;

public class LifeManager : MonoBehaviour
{
    public LevelManager theLevelManger;
    public DeathMenu theDeathMenu;
    public ScoreManager theScoreManager;
    public GameObject heartSymbol;
    public List<GameObject> heartSymbols;

    public bool loseLife, addLife;
    public int lifeCount, health, score;
    public float posX, posY;

    // Start is called before the first frame update
    void Start()
    {
        // Ten hearts are created up front, each 0.35 left of the previous one. lifeCount indexes
        // this list, so it must stay within 0–9.
        for (int i = 0; i < 10; i++ )
        {
            GameObject heart = Instantiate(heartSymbol);
            heart.SetActive(false);
            heartSymbols.Add(heart);
            heartSymbols[i].transform.position = new Vector2(posX, posY);
            posX -= .35f;
        }
        for (int i = 0; i < health; i++)
        {
            heartSymbols[i].SetActive(true);
        }

        loseLife = false;
        addLife = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (loseLife)
        {
            // lifeCount is the index of the last heart shown, so that heart is hidden before the
            // count goes down.
            heartSymbols[lifeCount].SetActive(false);
            loseLife = false;
            lifeCount -= 1;
            health -= 1;
            score = 0;         
        }

        // Grants a bonus heart when the score since the last lost life is exactly 100, while fewer
        // than ten hearts show.
        if(score == 100 && lifeCount < 9)
        {
            lifeCount += 1;
            health += 1;
            score = 0;
            addLife = true;
        }

        // Runs once: called every frame, GameOver would set Time.timeScale back to 0 after a menu
        // button had set it to 1, and the next scene would wait forever.
        if (health == 0 && theLevelManger.start)
        {
            theLevelManger.xMark.SetActive(false);
            theLevelManger.start = false;
            theDeathMenu.GameOver();
        }

        // Comes after the bonus step, so a heart gained this frame shows at once.
        // BoostsManager.ExtraLife also sets addLife.
        if (addLife)
        {
            heartSymbols[lifeCount].SetActive(true);
            addLife = false;
        }
    }
}
