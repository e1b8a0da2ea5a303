/*
 * Waits waitTime seconds after the scene starts, then loads nextScene.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;

public class NewSplatch : MonoBehaviour
{
    public int waitTime;
    public string nextScene;
    
    private void Awake()
    {
        // WaitForSeconds uses scaled time and would never finish if an earlier scene left
        // Time.timeScale at 0.
        Time.timeScale = 1;
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Init());
    }

    IEnumerator Init()
    {
        yield return new WaitForSeconds(waitTime);
        SceneManager.LoadScene(nextScene);
    }
}
