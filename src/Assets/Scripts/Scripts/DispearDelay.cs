/*
 * Fades a UI Text by one alpha unit per second while growing its scale 30% per second, then
 * destroys it, so fully opaque text lasts about one second.
 */
using UnityEngine;
using UnityEngine.UI;
public class DispearDelay : MonoBehaviour {
    public Text text;
    public RectTransform rt;
	// Use this for initialization
	void Start () {
        text = GetComponent<Text>();
        rt = GetComponent<RectTransform>();
        rt.localScale = Vector3.one;
    }
	
	// Update is called once per frame
	void Update () {
        Color c = text.color;
        c.a -= Time.deltaTime;
        text.color = c;
        var s = transform.localScale;
        s.x += Time.deltaTime * s.x * 0.3f;
        s.y += Time.deltaTime * s.y * 0.3f;
        transform.localScale = s;
        if (c.a <= 0)
        {
            Destroy(gameObject);
        }
	}
}
