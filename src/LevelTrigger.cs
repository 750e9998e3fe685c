/*
 * Loads the scene at build index nextLevel when the object named Player enters its trigger, and
 * offers begin and quit actions for menu buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelTrigger : MonoBehaviour
{
    public int nextLevel; //create a variable to know load next scene

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        //make sure that only player can resolve to go
        if(collision.gameObject.name == "Player")
        {
            SceneManager.LoadScene(nextLevel);
        }
    }
    public void BeginGame() //For Page use
    {
        SceneManager.LoadScene(nextLevel);
    }
    public void QuitGame() //For Page use
    {
        Debug.Log("Quit啦");
        // Application.Quit does nothing in the Editor, so the log line is the only visible effect
        // there.
        Application.Quit();
    }
}
