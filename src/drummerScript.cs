/*
 * Spawns a tagged, colored wave at the drummer when U, I, O or P is pressed and briefly swaps the
 * stage sprite to match. Each key picks an index from 1 to 4 into both the color array and
 * sprites. After about 0.8 seconds, sprites[0] is restored as the resting sprite.
 */
using UnityEngine;
using System.Collections;

public class drummerScript : MonoBehaviour {
    public GameObject stage;
    public Sprite[] sprites;
    public GameObject wave;

    public int hp = 100;
	
	void Start () {

    }
	
	void Update () {
        Color[] colors = new Color[] { Color.white,Color.red,Color.green,Color.blue,Color.yellow};

        if (Input.GetKeyDown(KeyCode.U))
        {
            int index = 1;
            GameObject waveObject = Instantiate(wave, transform.position, Quaternion.identity, transform.parent);
            waveObject.tag = "DrummerWave";
            // SendMessage needs a SetColor method on the wave's components that takes a Color.
            waveObject.SendMessage("SetColor", colors[index]);
            // Hits within 0.8 seconds run side by side, and the first to finish restores
            // sprites[0].
            StartCoroutine("stageColor", index);
        }
        else if (Input.GetKeyDown(KeyCode.I))
        {
            int index = 2;
            GameObject waveObject = Instantiate(wave, transform.position, Quaternion.identity, transform.parent);
            waveObject.tag = "DrummerWave";
            waveObject.SendMessage("SetColor", colors[index]);
            StartCoroutine("stageColor", index);
        }
        else if (Input.GetKeyDown(KeyCode.O))
        {
            int index = 3;
            GameObject waveObject = Instantiate(wave, transform.position, Quaternion.identity, transform.parent);
            waveObject.tag = "DrummerWave";
            waveObject.SendMessage("SetColor", colors[index]);
            StartCoroutine("stageColor", index);
        }
        else if (Input.GetKeyDown(KeyCode.P))
        {
            int index = 4;
            GameObject waveObject = Instantiate(wave, transform.position, Quaternion.identity, transform.parent);
            waveObject.tag = "DrummerWave";
            waveObject.SendMessage("SetColor", colors[index]);
            StartCoroutine("stageColor", index);
        }
    }

    IEnumerator stageColor(int i)   //visual effect for a drum hit
    {
        stage.GetComponent<SpriteRenderer>().sprite = sprites[i];
        float t = 0;
        // Adds up frame time rather than counting frames, so at 60 fps this lasts about 48 frames.
        while (t < .8f)
        {
            t += Time.deltaTime;
            yield return null;
        }
        stage.GetComponent<SpriteRenderer>().sprite = sprites[0];
    }
}
