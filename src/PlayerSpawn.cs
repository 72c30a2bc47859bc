using UnityEngine;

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
	/// <summary>
	/// Runs in Awake so positions are set before any Start runs.
	/// </summary>
	void Awake () {

        System.Collections.Generic.List<int> ints = new System.Collections.Generic.List<int>();

        for (int i = 0; i < Keys.Length; i++)
        {

            int value = Random.Range(0, KeySpawns.Length);

            if (ints == null)
            {
                ints.Add(value);
            }

            if (ints.Contains(value))
            {
                // Redraws until an unused spawn index is found. Once every spawn is taken it
                // stops, so with more Keys than KeySpawns positions repeat.
                while (ints.Contains(value) && ints.Count < KeySpawns.Length)
                {
                    value = Random.Range(0, KeySpawns.Length);
                }

                ints.Add(value);
            }else
            {
                ints.Add(value);
            }

            Keys[i].position = new Vector3(KeySpawns[value].position.x, 1.5f, KeySpawns[value].position.z);
            print("Added First " + value);

        }

        // One index picks both spawns, so EnemySpawnerArray must be at least as long as
        // SpawnerArray.
        int num = Random.Range(0, SpawnerArray.Length);


        // Translate adds the spawn's x and z as an offset in the player's local space.
        player.Translate(SpawnerArray[num].position.x, 0, SpawnerArray[num].position.z);
        Enemy.position = new Vector3(EnemySpawnerArray[num].position.x, 0.25f, EnemySpawnerArray[num].position.z);
       
	
	}
}
