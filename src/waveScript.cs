/*
 * Grows a wave sphere until it passes scale 15, then destroys it; SetColor picks its material from
 * the colour it is given. On trigger contact, a player wave cancels a same-coloured drummer wave,
 * player waves hurt the drummer and drummer waves hurt the player, 20 hp per hit, reloading the
 * scene at zero hp.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class waveScript : MonoBehaviour {
    public Color color;
    public Material[] waveMats;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Starting from scale 1, the wave passes 15 after about 280 frames.
        gameObject.transform.localScale += Vector3.one * 0.05f;

        if(transform.localScale.x > 15)
            Destroy(gameObject);
    }

    public void SetColor(Color c)
    {
        color = c;

        // Colour must equal one of these five constants exactly; any other colour leaves the
        // material unchanged.
        if (c == Color.red)
            GetComponent<MeshRenderer>().material = waveMats[1];
        else if (c == Color.green)
            GetComponent<MeshRenderer>().material = waveMats[2];
        else if (c == Color.blue)
            GetComponent<MeshRenderer>().material = waveMats[3];
        else if (c == Color.yellow)
            GetComponent<MeshRenderer>().material = waveMats[4];
        else if (c == Color.white)
            GetComponent<MeshRenderer>().material = waveMats[0];
    }

    public Color GetColor()
    {
        return color;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only a player wave meeting a drummer wave of its colour cancels, and both are destroyed together.
        if(gameObject.CompareTag("Wave") && other.gameObject.CompareTag("DrummerWave") &&
            other.gameObject.GetComponent<waveScript>().color == color)
        {
            print("boom!!!!!");
            Destroy(other.gameObject);
            Destroy(gameObject);
        }

        // Still runs after the Destroy calls above, because Destroy only takes effect at the end
        // of the frame.
        if(other.gameObject.name == "Drummer" && gameObject.CompareTag("Wave"))
        {
            print("hit drummer!");
            other.GetComponent<drummerScript>().hp -= 20;

            if(other.GetComponent<drummerScript>().hp <= 0)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }

        }
        
        else if(other.gameObject.CompareTag("Player") && gameObject.CompareTag("DrummerWave"))
        {
            print("hit player!");
            other.GetComponent<playerScript>().hp -= 20;

            if (other.GetComponent<playerScript>().hp <= 0)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }

        }
    }

    /// <summary>
    /// A disabled collider raises no more trigger hits, though the wave keeps growing.
    /// </summary>
    public void Expire()
    {
        gameObject.GetComponent<SphereCollider>().enabled = false;
    }
}
