/*
 * Spawns copies of the Npc prefab one after another, NpcCount times in all. Each copy appears at a
 * random integer grid position. There is a wait of SpawnTime seconds between spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NpcSpawn : MonoBehaviour
{
    public GameObject Npc;
    int xPos;
    int yPos;
    public int NpcCount;
    public float SpawnTime;
    public int XSpawnMax;
    public int XSpawnMin;
    public int YSpawnMax;
    public int YSpawnMin;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(NpcSpawning());
    }

   IEnumerator NpcSpawning() {
        while (NpcCount != 0)
        {
            // Integer Random.Range never returns the max. With a min of 0 and a max of 5, the
            // result is 0 to 4.
            xPos = Random.Range(XSpawnMin, XSpawnMax);
            yPos = Random.Range(YSpawnMin, YSpawnMax);
            Instantiate(Npc, new Vector2(xPos, yPos), Quaternion.identity);
            yield return new WaitForSeconds(SpawnTime);
            // The count drops only after the wait, so the loop checks it again after each pause.
            NpcCount -= 1;
        }
  }
}
