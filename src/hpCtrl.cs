using UnityEngine;
using UnityEngine.UI;

public class hpCtrl : MonoBehaviour {
    public GameObject character;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Tag picks which script supplies hp; any non-Player character must carry drummerScript.
		if(character.CompareTag("Player"))
            GetComponent<Slider>().value = character.GetComponent<playerScript>().hp;
        else
            GetComponent<Slider>().value = character.GetComponent<drummerScript>().hp;
    }
}
