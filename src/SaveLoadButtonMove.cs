/*
 * Slides the save and load buttons to x = moveX with DOTween over one second. After ButtonOutTime
 * seconds they slide back to movebackX, and the timer is reset for the next time.
 */
using DG.Tweening;
using UnityEngine;

public class SaveLoadButtonMove : MonoBehaviour
{
    public Transform saveButton;
    public Transform loadButton;

    public float ButtonOutTime;
    float Timer;
    bool IsButtonOut;

    public float moveX;
    public float movebackX;
    // Start is called before the first frame update
    void Start()
    {
        IsButtonOut = false;
        Timer = ButtonOutTime;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (IsButtonOut)
        {
            // The countdown starts when the buttons go out and runs only while they are out. For
            // example, with a ButtonOutTime of 3, the slide back starts 3s later.
            Timer -= Time.deltaTime;
            if(Timer <= 0)
            {
                MoveButtonBack();
                IsButtonOut = false;
                Timer = ButtonOutTime;
            }
        }
        
    }

    public void MoveButton() {
        // Calls made while the buttons are out are ignored, so the timer is not restarted.
        if (!IsButtonOut)
        {
            // DOMoveX tweens the world x position. The second argument is the duration in seconds.
            saveButton.DOMoveX(moveX, 1f);
            loadButton.DOMoveX(moveX, 1f);
            IsButtonOut = true;
        }
    }

    void MoveButtonBack() {
        saveButton.DOMoveX(movebackX, 1f);
        loadButton.DOMoveX(movebackX, 1f);
    }
    
}
