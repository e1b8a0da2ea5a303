using UnityEngine;

public class AchievementHandler : MonoBehaviour
{
    public bool firstStart;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // firstStart is cleared on the first frame it is seen set, so this branch runs only once
        // per enable.
        if (firstStart)
        {
            firstStart = false;
        }
    }
}
