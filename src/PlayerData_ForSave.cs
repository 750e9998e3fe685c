/*
 * Takes a JSON-serializable snapshot of ScoreSystem's static kill and pickup counters.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData_ForSave 
{
    public int NpcSlayed;
    public int Collected;

    public PlayerData_ForSave() {
        NpcSlayed = ScoreSystem.NpcSlayed;
        Collected = ScoreSystem.Collected;
    }
}
