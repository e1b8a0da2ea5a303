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
            // Paused or resumed first: a paused source reports that it isn't playing, so the
            // check below would otherwise start another song.
            if (pause)
            {
                myAudio.Pause();
            }
            else if (!pause)
            {
                myAudio.UnPause();
            }
            if (!myAudio.isPlaying && !pause)
            {
                // The int overload of Random.Range excludes its upper bound, so any index from 0
                // to Length-1 can be picked, repeats included.
                myAudio.clip = songList[Random.Range(0, songList.Length)];
               
                myAudio.Play();
            }
        }
        else
        {
            // Runs every frame while play is false.
            myAudio.Stop();
        }
    }
}
