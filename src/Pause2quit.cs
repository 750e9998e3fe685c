/*
 * Escape toggles a pause. While paused, a tip and a button are shown and Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Pause2quit : MonoBehaviour
{
    public GameObject Tip;
    public GameObject button;

    private bool AlreadyPaused;

    // Start is called before the first frame update
    void Start()
    {
        Tip.SetActive(false);
        button.SetActive(false);
        AlreadyPaused = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Update still runs at a timeScale of 0, so Escape can still resume the game.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (AlreadyPaused == false)
            {
                Tip.SetActive(true);
                button.SetActive(true);
                // A timeScale of 0 stops FixedUpdate and makes scaled deltaTime zero. Physics and
                // timers that use deltaTime freeze.
                Time.timeScale = 0;
                AlreadyPaused = true;
            }
            else {
                Time.timeScale = 1;
                AlreadyPaused = false;
                Tip.SetActive(false);
                button.SetActive(false);
            }

        }
    }
}
