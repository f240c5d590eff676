using UnityEngine;

/// <summary>
/// Menu button that toggles the Pause two levels up the hierarchy.
/// </summary>
public class PushPause : MonoBehaviour {
    public AudioClip a_push;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Push()
    {
        if (UI_Sounds.source)
        {
            UI_Sounds.source.clip = a_push;
            UI_Sounds.source.Play();
        }
        // The Pause component must sit on the grandparent.
        this.transform.parent.transform.parent.GetComponent<Pause>().Push();
    }
}
