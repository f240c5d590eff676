using UnityEngine;

public class DieAfterUse : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Assumes a ParticleSystem on this object; it removes itself once every particle has
        // expired.
        if (!gameObject.GetComponent<ParticleSystem>().IsAlive())
            Destroy(gameObject);
	}
}
