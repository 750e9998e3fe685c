/*
 * Holds kill and pickup counts in static fields, so every instance and scene shares them. The text
 * labels are refreshed from them each frame. Saving goes through SaveSystem, and loading
 * overwrites the counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreSystem : MonoBehaviour
{   public static ScoreSystem instance { get; private set; }
    public static int NpcSlayed;
    public Text ScoreText;

    public static int Collected;
    public Text CollectedText;

    void Awake() {
        // The last object to run Awake becomes the instance.
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Labels are rewritten every frame, so changes to the counters show up without any extra
        // call.
        ScoreText.text = "击杀数：" + NpcSlayed;
        CollectedText.text = "拾取数：" + Collected;
    }

    public void CountKill() {
        NpcSlayed++;
    }

    public void CollectItem() {
        Collected++;
    }

    public void SaveScore()
    {
        SaveSystem.SavePlayer(this);
        Debug.Log("Save");
    }

    public void LoadScore() {
        PlayerData_ForSave data = SaveSystem.LoadScore();
        if (data == null)
        {
            // When no save exists, the current counts are left as they are.
            return;
        }
        NpcSlayed = data.NpcSlayed;
        Collected = data.Collected;
        Debug.Log("Load");
    }

}
