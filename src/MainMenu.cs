/*
 * Starts the menu audio looping and loads the scene named by loadScreen or store from two button
 * handlers. Each handler clears loopAudio first, and AudioManager applies that flag to its
 * AudioSource every frame.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public AudioManager theAudioManager;
    public string loadScreen, store;

    // Start is called before the first frame update
    public void Start()
    {
        theAudioManager.loopAudio = true;
        theAudioManager.PlayAudio();
    }

    public void PlayGame()
    {
        theAudioManager.loopAudio = false;
        SceneManager.LoadScene(loadScreen);
        
        
    }

    public void StoreScene()
    {
        theAudioManager.loopAudio = false;
        SceneManager.LoadScene(store);
        
        
    }
}
