/*
 * When an object tagged Player collides, hands Scene to fogOut and activates it if one is
 * assigned. Otherwise it loads Scene directly, quits on "Quit" and does nothing on "None".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_onCollide : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (fogOut)
            {
                fogOut.Scene = Scene;
                fogOut.gameObject.SetActive(true);
            }
            else
            {
                if (Scene == "None")
                    return;
                if (Scene != "Quit")
                    SceneManager.LoadScene(Scene);
                else Application.Quit();
            }
        }

    }
    public FogOut fogOut;
    public string Scene = "None";
}
