/*
 * Builds the track in batches of 20 rows of three platforms, and marks one row per batch as a
 * checkpoint whose platforms call SpawnPlats again on player contact, extending the track ahead.
 */
using UnityEngine;

public class logic : MonoBehaviour {
    public GameObject platformSpawner, platform;
    public GameObject[] platforms;
    int rowCount;
    // Use this for initialization
    void Start () {
        SpawnPlats();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SpawnPlats()
    {
        Color[] colors = { Color.white, Color.red, Color.green, Color.blue, Color.yellow };
        
        for(int i = rowCount; i < rowCount + 20; i++)
        {
            for(int j = 0; j < 3; j++)
            {
                // Integer Range excludes 5, so r is 1 to 4 and white at index 0 is never picked.
                int r = Random.Range(1, 5);
                GameObject cube = Instantiate(platforms[r], new Vector3((j-1)*5, 0, i*3.5f), 
                    Quaternion.identity, platformSpawner.transform);
                cube.GetComponent<platformScript>().color = colors[r];
                
                // Rows 10, 30, 50 and so on, one per batch.
                if ((i - 10) % 20 == 0)
                {
                    cube.SendMessage("SetCheckpoint");
                    print("ccc");
                }
            }
        }
        rowCount += 20;
    }
}
