/*
 * Scatters each key to a random key spawn, avoiding spawns already taken while free ones remain,
 * then places the player and enemy using one shared random spawn index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Script that randomly spawns players on a specific spawn position
/// </summary>
public class PlayerSpawn : MonoBehaviour {

    public Transform[] SpawnerArray;
    public Transform[] EnemySpawnerArray;
    public Transform player;
    public Transform Enemy;
    public Transform[] Keys;
    public Transform[] KeySpawns; 
	void Awake () {

        List<int> usedKeySpawns = new List<int>();

        for (int i = 0; i < Keys.Length; i++)
        {

            int value = Random.Range(0, KeySpawns.Length);

            if (usedKeySpawns == null)
            {
                usedKeySpawns.Add(value);
            }

            if (usedKeySpawns.Contains(value))
            {
                // Rerolls until an unused index comes up; once every spawn is used, the count
                // check ends the loop, so extra keys reuse a spawn.
                while (usedKeySpawns.Contains(value) && usedKeySpawns.Count < KeySpawns.Length)
                {
                    value = Random.Range(0, KeySpawns.Length);
                }

                usedKeySpawns.Add(value);
            }else
            {
                usedKeySpawns.Add(value);
            }

            // Keys keep the spawn's x and z but sit at height 1.5.
            Keys[i].position = new Vector3(KeySpawns[value].position.x, 1.5f, KeySpawns[value].position.z);
            print("Added First " + value);

        }

        // One index serves both arrays, so EnemySpawnerArray needs at least as many entries as
        // SpawnerArray.
        int spawnIndex = Random.Range(0, SpawnerArray.Length);


        player.Translate(SpawnerArray[spawnIndex].position.x, 0, SpawnerArray[spawnIndex].position.z);
        Enemy.position = new Vector3(EnemySpawnerArray[spawnIndex].position.x, 0.25f, EnemySpawnerArray[spawnIndex].position.z);
       
	
	}
}
