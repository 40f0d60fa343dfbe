using UnityEngine;

public class playerScript : MonoBehaviour {
    
    public int hp = 100;

    void Start () {
        print(Physics.gravity.y);
        // Physics.gravity is global, so this affects every rigidbody in the scene.
        Physics.gravity = Vector3.down * 20; //make gravity stronger (original gravity was too weak)
	}
	
	void Update () {
        transform.Translate(0, 0, Input.GetAxis("Vertical")* .1f); //player moving forward
        if (Input.GetKey(KeyCode.A))
        {
            // Each frame halves the remaining gap to the lane. From x = 0, holding A gives -2.5,
            // -3.75, -4.375.
            transform.position = new Vector3(transform.position.x + (-5 - transform.position.x)*.5f, transform.position.y, transform.position.z);  //player moves gradually instead translating instantly
                                                                                                                                  
        }else if (Input.GetKey(KeyCode.D))
        {

            transform.position = new Vector3(transform.position.x + (5 - transform.position.x)*.5f, transform.position.y, transform.position.z);

        }
        else
        {

            transform.position = new Vector3(transform.position.x + (0 - transform.position.x)*.5f, transform.position.y, transform.position.z);
        }
        if (transform.position.y < -6)
        {
            // This also resets z, so the run restarts from the beginning of the track.
            transform.position = new Vector3(0, 2, 0);    //player gets placed back on track when he falls of
        }
        transform.Translate(Vector3.forward * .1f); // player is constantly moving forwards
    }
}
