using UnityEngine;

public class AudioManager : MonoBehaviour
{
    AudioSource myAudio;
    public bool loopAudio;
    public bool muteAudio;

    // Start is called before the first frame update
    public void Start()
    {
        myAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    public void Update()
    {
        if (muteAudio)
        {
            myAudio.mute = true;
        }
        else
        {
            myAudio.mute = false;
        }
        if (loopAudio)
        {
            myAudio.loop = true;
        }
        else
        {
            myAudio.loop = false;
        }
    }

    public void PlayAudio()
    {
        myAudio.Play();
    }
}
