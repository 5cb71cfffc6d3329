using UnityEngine;

public class ParticleControl : MonoBehaviour {
	void Start () {
        // Removes the effect one second after it starts.
        Destroy(gameObject, 1);
	}

    // Update is called once per frame
    void Update()
    {

    }
}
