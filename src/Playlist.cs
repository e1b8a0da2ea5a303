using UnityEngine;

public class Playlist : MonoBehaviour
{

    public AudioClip[] songList = null;

    private AudioSource myAudio;

    public bool play = false;
    public bool pause = false;

    // Use this for initialization
    void Start()
    {
        myAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (play)
        {
            if (!myAudio.isPlaying)
            {
                // The int overload of Random.Range excludes its upper bound, so any index from 0
                // to Length-1 can be picked, repeats included.
                myAudio.clip = songList[Random.Range(0, songList.Length)];
               
                myAudio.Play();
            }
            if (pause)
            {
                myAudio.Pause();
            }
            else if (!pause)
            {
                myAudio.UnPause();
            }
        }
        else
        {
            // Runs every frame while play is false.
            myAudio.Stop();
        }
    }
}
