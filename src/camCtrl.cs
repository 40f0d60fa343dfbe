using UnityEngine;

public class camCtrl : MonoBehaviour {
    public Transform player;
    private Vector3 pPosOrg, posOrg;

	// Use this for initialization
	void Start () {
        pPosOrg = player.position;
        posOrg = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        // Only z follows the player, keeping the starting offset; x and y stay where the camera
        // began.
        transform.position = new Vector3(transform.position.x, transform.position.y, player.position.z - pPosOrg.z + posOrg.z);
	}
}
