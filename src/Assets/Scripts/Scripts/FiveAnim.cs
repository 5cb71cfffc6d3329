/*
 * Floats a text upward while scaling it from 1x to 2x over Duration, then destroys it. In the
 * "PlayerAI" pattern the text is blanked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FiveAnim : MonoBehaviour {
    public float Duration = 1f;
    public float UpSpeed = 100f;
    private Text uitext;
    // Use this for initialization
    void Awake () {
        uitext = GetComponent<Text>();
		if (PlayerAIRobot.pattern == "PlayerAI") {
			uitext.text = string.Empty;
		}
    }
	
	IEnumerator Start () {
        float t = 0;
        float speed = UpSpeed;
        while(t<Duration)
        {
            t += Time.deltaTime;
            // Speed decays as UpSpeed/(4t+1): 100 at the start, 20 at t = 1.
            speed = UpSpeed / (4 * t + 1);
            transform.Translate(0, speed * Time.deltaTime, 0);
            Color col = uitext.color;
            // Alpha runs from 2 to 0 and is clamped to 1, so the text stays opaque for the first
            // half of Duration.
            col.a = Mathf.Lerp(2f, 0, t / Duration);
            if(col.a>1)
            {
                col.a = 1;
            }
            uitext.color = col;
            transform.localScale = Vector3.Lerp(new Vector3(1f, 1f, 1f), new Vector3(2f, 2f, 2f), t / Duration);
            yield return null;
        }
        Destroy(gameObject);
    }
}
