/*
 * Shows a loading message whose alpha blinks, starts loading the scene named in playLevel three
 * seconds later, then shows a green prompt. The coroutine sets touched once the load has begun,
 * and Update then activates the scene when the screen is touched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class SceneLoader : MonoBehaviour
{

    private bool loadScene;
    private bool touched;
    private bool loading = true;

    private AsyncOperation async;

    [SerializeField]
    private string playLevel = "";

    [SerializeField]
    private Text loadingText = null;

    private void Update()
    {
        if (!loadScene)
        {
            // Set before the coroutine starts, so the load starts only on the first frame.
            loadScene = true;
            if (loading)
            {
                loadingText.text = "Loading...";
            }

            StartCoroutine(LoadNewScene());

        }

        

        if (loadScene)
        {
            // PingPong swings alpha between 0 and 1 over two seconds; at 1.5 seconds it is 0.5.
            loadingText.color = new Color(loadingText.color.r, loadingText.color.g, loadingText.color.b, Mathf.PingPong(Time.time, 1));
        }

        // touched is set only after async has been assigned, so async is never null here.
        if (touched && Input.touches.Length > 0)
        {
            touched = true;
            async.allowSceneActivation = true;
        }
    }

    IEnumerator LoadNewScene()
    {
        yield return new WaitForSeconds(3);

        async = SceneManager.LoadSceneAsync(playLevel);

        //Don't let the scene activate until you allow it to.
        if (!touched)
        {
            // While activation is held back, Unity's load progress stops at 0.9.
            async.allowSceneActivation = false;
        }


        if (async.progress <= 1f)
        {
            Debug.Log(async.progress);
            touched = true;
            loading = false;
            loadingText.text = "PRESS TO PLAY";
            loadingText.color = Color.green;

        }

        if (!async.isDone)
        {
            yield return async;
        }

    }
}
