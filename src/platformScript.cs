using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;

public class platformScript : MonoBehaviour {
    public GameObject wave;
    public Color color;
    private GameObject player;
    public Material[] mats;
    private GameObject logic;
    private bool isCheckpoint;
    private bool standing;

    // Use this for initialization
    void Start () {
        logic = GameObject.FindGameObjectWithTag("GameController");
        player = GameObject.FindGameObjectWithTag("Player");
    }
    
	// Update is called once per frame
	void Update () {
            // The key is read here, once a frame, while the player stands on this platform.
            if(standing && Input.GetKeyDown(KeyCode.Space))
            {
                print("shoot");

                // Wave is parented two levels up so it survives independently of this platform.
                GameObject newWave = Instantiate(wave, player.transform.position, Quaternion.identity, transform.parent.parent);
                newWave.SendMessage("SetColor", color);
            }
	}

    /// <summary>
    /// Stay rather than Enter keeps standing set while the player is on this platform, so it can fire repeatedly.
    /// </summary>
    private void OnCollisionStay(Collision col)
    {
        if(col.gameObject.CompareTag("Player"))
            standing = true;
    }

    private void OnCollisionExit(Collision col)
    {
        if(col.gameObject.CompareTag("Player"))
            standing = false;
    }

    private void OnCollisionEnter(Collision col)
    {
        // Reaching a checkpoint spawns the next twenty rows ahead of the player.
        if(isCheckpoint && col.gameObject.CompareTag("Player"))
        {
            logic.SendMessage("SpawnPlats");
        }

    }

    public void SetCheckpoint()
    {
        isCheckpoint = true;
    }
}
