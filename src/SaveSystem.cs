/*
 * Saves and loads score counters as JSON in a file named playerScore under
 * Application.persistentDataPath.
 */
using System.IO;
using UnityEngine;

public static class SaveSystem
{
    public static void SavePlayer(ScoreSystem score) {
        string path = Application.persistentDataPath + "/playerScore";

        // The values come from ScoreSystem's static counters, read in the PlayerData_ForSave
        // constructor.
        PlayerData_ForSave data = new PlayerData_ForSave();

        // WriteAllText replaces any earlier save.
        File.WriteAllText(path, JsonUtility.ToJson(data));
    }

    public static PlayerData_ForSave LoadScore() {
        string path = Application.persistentDataPath + "/playerScore";
        if (File.Exists(path))
        {
            Debug.Log("Find it.");

            PlayerData_ForSave data = JsonUtility.FromJson<PlayerData_ForSave>(File.ReadAllText(path));

            return data;
        }
        else {
            Debug.LogError("File not found.");
            // Callers get null when there is no save file and must check for it.
            return null;
        }
    }
}
