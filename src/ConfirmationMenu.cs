using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Confirms a scene change or backs out to the previous menu.
/// </summary>
public class ConfirmationMenu : MonoBehaviour {
    public GameObject Menu;
    public string Scene = "None";
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //Referenced by button in menu
    public void BackOut()
    {
        Menu.SetActive(true);
        this.gameObject.SetActive(false);
    }

    //Referenced by button in menu
    public void Confirm()
    {
        // "None" does nothing; "Restart" reloads the current scene.
        if (Scene == "None")
            return;
        if (Scene != "Restart")
        {
            // Time must be unpaused before loading, or the new scene starts frozen.
            Time.timeScale = 1;
            SceneManager.LoadScene(Scene);
        }
        else
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
