/*
 * Turns a finished touch into a colour-button press. Each frame, unless paused, it checks whether
 * the first touch is in the Ended phase. If so, it converts the touch to a world point and
 * raycasts in 2D. It then matches the hit object's name against six button names. A match passes
 * that button's configured number to theLevelManager.ColorPressed and then plays a sound through
 * theAudioManager.
 */
using UnityEngine;

public class ObjectClick : MonoBehaviour
{
    public AudioManager theAudioManager;
    public LevelManager theLevelManager;

    /// <summary>
    /// Each number is the value ColorPressed receives for the matching button. The names are
    /// compared exactly, including case and spaces.
    /// </summary>
    public int redButtonNumber;
    public int blueButtonNumber;
    public int greenButtonNumber;
    public int orangeButtonNumber;
    public int purpleButtonNumber;
    public int yellowButtonNumber;

    /// <summary>
    /// While true, Update ignores every touch.
    /// </summary>
    public bool paused;
    private string objName;

    /// <summary>
    /// Only touches in this phase are handled, so a button reacts when the finger lifts rather than
    /// while it is held.
    /// </summary>
    private TouchPhase touchPhase = TouchPhase.Ended;
    private Vector3 touchPosWorld;

    // Update is called once per frame
    void Update()
    {
        if (!paused && Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == touchPhase)
            {
                touchPosWorld = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                // Only x and y are kept because the raycast is two-dimensional.
                Vector2 touchPosWorld2D = new Vector2(touchPosWorld.x, touchPosWorld.y);

                RaycastHit2D hitInformation = Physics2D.Raycast(touchPosWorld2D, Camera.main.transform.forward);
                if (hitInformation.collider != null)
                {
                    GameObject touchedObject = hitInformation.transform.gameObject;
                    objName = touchedObject.transform.name;
                    // The hit object's name alone picks the button.
                    switch (objName)
                    {
                        case "Red Button":
                            theLevelManager.ColorPressed(redButtonNumber);
                            theAudioManager.PlayAudio();
                            break;
                        case "Blue Button":
                            theLevelManager.ColorPressed(blueButtonNumber);
                            theAudioManager.PlayAudio();
                            break;
                        case "Green Button":
                            theLevelManager.ColorPressed(greenButtonNumber);
                            theAudioManager.PlayAudio();
                            break;
                        case "Orange Button":
                            theLevelManager.ColorPressed(orangeButtonNumber);
                            theAudioManager.PlayAudio();
                            break;
                        case "Purple Button":
                            theLevelManager.ColorPressed(purpleButtonNumber);
                            theAudioManager.PlayAudio();
                            break;
                        case "Yellow Button":
                            theLevelManager.ColorPressed(yellowButtonNumber);
                            theAudioManager.PlayAudio();
                            break;
                        // Any other collider only logs a message and is never passed to the level
                        // manager.
                        default:
                            Debug.Log("Button Missed");
                            break;
                    }
                }
            }
        }
    }
}
