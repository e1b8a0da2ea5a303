/*
 * Tints a canvas element and a text each frame from six colours. In round 1 both use
 * LevelManager.colorSelector, so the tint matches the colour being called. In other rounds one
 * random colour is drawn and kept until LevelManager's ActivationRoutine sets change, which allows
 * one new draw.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class BackGroundColor : MonoBehaviour
{
    /// <summary>
    /// Same order as LevelManager's colour names, so colorSelector indexes both lists.
    /// </summary>
    List<Color> colors = new List<Color>
    {
        Color.red,
        Color.blue,
        Color.green,
        new Color32(255, 132, 0, 255),
        new Color32(146, 0, 255, 255),
        Color.yellow
    };
    public CanvasRenderer rend;
    public Text textColor;
    public ScoreManager theScoreManager;
    public LevelManager theLevelManager;
    public bool change;
    float counter;
    bool on;
    
    // Start is called before the first frame update
    void Start()
    {
        counter = 0;
        on = true;
        change = false;
    }


    // Update is called once per frame
    void Update()
    {
        counter += Time.deltaTime;

        if (theLevelManager.round1)
        {
            rend.SetColor(colors[theLevelManager.colorSelector]);
            textColor.color = colors[theLevelManager.colorSelector];
        }
        else if (!theLevelManager.round1)
        {
            if (on)
            {
                rend.SetColor(colors[Random.Range(0, colors.Count)]);
                // Drawn separately from the background, so text and background can differ.
                textColor.color = colors[Random.Range(0, colors.Count)];
                on = false;
            }
            
            if (change)
            {
                // Re-arms the draw for the next frame and clears change so that only one new
                // colour is picked per answer.
                on = true;
                change = false;
            }
        }     
    }
}
